using System.Collections.Generic;

namespace NORROTO.Extra
{
  /// <summary>
  /// Набор элементов <see cref="Extra.IIndexChunk"/>
  /// </summary>
  public interface IIndexChunks : IEnumerable<IIndexChunk>
  {
    /// <summary>
    /// Count is exposed separately from enumeration.
    /// </summary>
    int Count { get; }
  }
}
