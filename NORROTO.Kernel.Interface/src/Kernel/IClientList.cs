/*
 * An enumerable set of IClient items that also exposes its own Count.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
    public interface IClientList : IEnumerable<IClient>
    {
        int Count { get; }
    }
}
