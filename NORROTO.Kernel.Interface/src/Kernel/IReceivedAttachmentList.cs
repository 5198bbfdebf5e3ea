/*
 * Enumerable received attachments with a count and an integer indexer.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IReceivedAttachmentList: IEnumerable<IReceivedAttachment>
	{
		int Count { get; }
		IReceivedAttachment this[int index] { get; }
	}
}
