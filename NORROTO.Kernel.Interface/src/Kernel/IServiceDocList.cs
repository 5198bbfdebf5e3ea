/*
 * A countable, enumerable sequence of IServiceDoc items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IServiceDocList: IEnumerable<IServiceDoc>
	{
		int Count { get; }
	}
}
