/*
 * A countable, enumerable sequence of IRecipientUser items without an indexer.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IRecipientUserList: IEnumerable<IRecipientUser>
	{
		int Count { get; }
	}
}
