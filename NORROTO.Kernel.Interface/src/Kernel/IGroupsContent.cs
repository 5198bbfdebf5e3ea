/*
 * An enumerable set of IGroupContent items that also exposes a Count.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
    public interface IGroupsContent : IEnumerable<IGroupContent>
    {
        int Count { get; }
    }
}
