/*
 * Countable enumerable of index descriptions, so the size is known without enumerating.
 */
using System.Collections.Generic;

namespace NORROTO.Extra.Description
{
  public interface IIndexSet : IEnumerable<IIndex>
  {
    int Count { get; }
  }
}
