using System.Collections.Generic;

namespace NORROTO.Extra.Description
{
  /// <summary>
  /// Список общих таблиц.
  /// </summary>
  public interface ITableList : IEnumerable<ITable>
  {
    /// <summary>
    /// Count is exposed separately from enumeration.
    /// </summary>
    int Count { get; }
  }
}
