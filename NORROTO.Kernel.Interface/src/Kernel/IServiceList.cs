/*
 * A countable, enumerable sequence of IService items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IServiceList: IEnumerable<IService>
	{
		int Count { get; }
	}
}
