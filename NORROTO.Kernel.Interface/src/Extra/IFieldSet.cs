using System.Collections.Generic;

namespace NORROTO.Extra
{
  /// <summary>
  /// Набор из общеупотребимых типов
  /// </summary>
  public interface IFieldSet : IEnumerable<IField>
  {
    /// <summary>
    /// Count is exposed separately from enumeration.
    /// </summary>
    int Count { get; }
  }
}
