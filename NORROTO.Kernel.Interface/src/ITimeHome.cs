using System;

namespace NORROTO
{
  /// <summary>
  /// Доступ к поставщику времени.
  /// <remarks>
  /// Поставщик времени реализует метод, возвращающий текущее время (Now)
  /// </remarks>
  /// </summary>
  public interface ITimeHome
  {
    /// <summary>
    /// Поставщик времени
    /// </summary>
    ITimeProvider TimeProvider { get; }
  }

}
