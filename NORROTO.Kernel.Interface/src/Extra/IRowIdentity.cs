namespace NORROTO.Extra
{
  /// <summary>
  /// Ссылка: определяет, по какой строке искать и по какой части таблицы
  /// </summary>
  public interface IRowIdentity
  {
    /// <summary>
    /// Наименование таблицы с данными
    /// </summary>
    ITableIdentity Table { get; set; }

    /// <summary>
    /// Наименование ссылки
    /// </summary>
    string id_Row { get; set; }

    /// <summary>
    /// Текущая ревизия
    /// </summary>
    long Revision { get; set; }
  }
}
