/*
 * A sequence of IResultSet items given its own type, with nothing beyond enumeration.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IResultSets: IEnumerable<IResultSet>
	{
	}
}
