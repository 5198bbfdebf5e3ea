/*
 * A sequence of ICustomQuery items given its own type, with nothing beyond enumeration.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface ICustomQueries: IEnumerable<ICustomQuery>
	{
	}
}
