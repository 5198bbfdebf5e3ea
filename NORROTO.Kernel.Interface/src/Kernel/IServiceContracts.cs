/*
 * A countable, enumerable sequence of IServiceContract items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IServiceContracts: IEnumerable<IServiceContract>
	{
		int Count { get; }
	}
}
