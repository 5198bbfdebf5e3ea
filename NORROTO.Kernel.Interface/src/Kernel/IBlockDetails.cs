using System;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Информация о причинах блокировки объекта
  /// </summary>
  public interface IBlockDetails : IBlockInfo
  {
    /// <summary>
    /// Дата блокировки
    /// </summary>
    DateTime? BlockDate { get; set; }

    /// <summary>
    /// Имя заблокировавшего
    /// </summary>
    string BlockerName { get; set; }
  }
}
