/*
 * Enumerable message groups whose indexer hides the IGroupBaseList one to return IMessageGroup.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IMessageGroupList: IEnumerable<IMessageGroup>, IGroupBaseList
	{
		new IMessageGroup this[int index] { get; }
	}
}
