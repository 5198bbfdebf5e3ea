/*
 * A countable, enumerable sequence of IServiceDocRecipient items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IServiceDocRecipientList : IEnumerable<IServiceDocRecipient>
	{
		int Count { get; }
	}
}
