/*
 * A countable, enumerable sequence of IUserClientDetails items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IUserClientList: IEnumerable<IUserClientDetails>
	{
		int Count { get; }
	}
}
