using System;
using System.Collections.Generic;

namespace NORROTO.Extra
{
  /// <summary>
  /// Набор данных
  /// </summary>
  public interface IRowSet : IEnumerable<IRow>
  {
    /// <summary>
    /// Количество элементов
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Index must be below Count.
    /// </summary>
    IRow this[Int32 index] { get; }
  }
}
