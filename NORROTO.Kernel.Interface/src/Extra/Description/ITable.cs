namespace NORROTO.Extra.Description
{
  /// <summary>
  /// Описание общей таблицы
  /// </summary>
  public interface ITable : ITableIdentity // id_Supplier
  {
    /// <summary>
    /// Отношения когда-либо зашифрованы на чей-либо сертификат
    /// </summary>
    bool Encrypted { get; set; }

    /// <summary>
    /// Состав полей
    /// </summary>
    IFieldSet Fields { get; set; }

    /// <summary>
    /// Набор индексов
    /// </summary>
    IIndexSet Indexes { get; set; }

    /// <summary>
    /// Имя таблицы, используемое сервисом
    /// </summary>
    string id_ServiceBox { get; set; }

    /// <summary>
    /// Имя таблицы
    /// </summary>
    string RealTableName { get; set; }

    /// <summary>
    /// Общее название сервиса
    /// </summary>
    string NameService { get; set; }

    /// <summary>
    /// Уникальное самоназвание сервиса
    /// </summary>
    string NameSA { get; set; }

    /// <summary>
    /// Описание сервиса
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// Наименование таблицы
    /// </summary>
    string id_ExtraTable { get; set; }

    /// <summary>
    /// Same name as id_TableContract in IIndexChangeSetParams, the contract used when updating
    /// data.
    /// </summary>
    string id_TableContract { get; set; }

    /// <summary>
    /// Ревизия
    /// </summary>
    long Revision { get; set; }
  }
}
