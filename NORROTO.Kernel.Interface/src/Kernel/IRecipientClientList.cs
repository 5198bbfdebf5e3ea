/*
 * A countable, enumerable sequence of IRecipientClient items without an indexer.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IRecipientClientList: IEnumerable<IRecipientClient>
	{
		int Count { get; }
	}
}
