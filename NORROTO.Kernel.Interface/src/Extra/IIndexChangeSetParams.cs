using NORROTO.Kernel;


namespace NORROTO.Extra
{
  /// <summary>
  /// Значения параметров при обмене индексами
  /// </summary>
  public interface IIndexChangeSetParams : ITableIdentity
  {
    /// <summary>
    /// Наименование экземпляра контракта при обновлении индексов. Идентификатор для кэширования.
    /// </summary>
    string id_IndexContract { get; set; }

    /// <summary>
    /// Наименование экземпляра контракта при обновлении данных
    /// </summary>
    string id_TableContract { get; set; }

    /// <summary>
    /// id индекса-источника (для проверки, что мы отдаём данные по нужному индексу)
    /// </summary>
    string id_Index { get; set; }

    /// <summary>
    /// Начальная ревизия
    /// </summary>
    long StartRevision { get; set; }

    /// <summary>
    /// Конечная ревизия
    /// </summary>
    long FinalRevision { get; set; }
  }
}
