/*
 * A countable, enumerable sequence of IMessage items with no indexer.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IMessageList: IEnumerable<IMessage>
	{
		int Count { get; }
	}
}
