/*
 * A countable, enumerable sequence of IRecipientGroup items without an indexer.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IRecipientGroupList: IEnumerable<IRecipientGroup>
	{
		int Count { get; }
	}
}
