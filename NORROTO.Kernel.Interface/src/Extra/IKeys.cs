using System.Collections.Generic;

namespace NORROTO.Extra
{
  /// <summary>
  /// Набор ключей
  /// </summary>
  public interface IKeys : IEnumerable<string>
  {
    /// <summary>
    /// Keys are plain strings. A set is used even for one key.
    /// </summary>
    int Count { get; }
  }
}
