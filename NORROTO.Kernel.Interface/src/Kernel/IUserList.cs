/*
 * A countable, enumerable sequence of IUser items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IUserList: IEnumerable<IUser>
	{
		int Count { get; }
	}
}
