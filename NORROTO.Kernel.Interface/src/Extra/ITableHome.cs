namespace NORROTO.Extra
{
  /// <summary>
  /// Общая таблица
  /// </summary>
  /// <remarks>
  /// Записями общей таблицы управляют организации - пользователи (id_OwnerClient),
  /// данные сформированы для сервиса id_Service.
  /// Набор полей в таблице может содержать непрямоугольные группы полей,
  /// содержимое которых зашифровано с участи
  /// </remarks>
  public interface ITableHome
  {
    // работа с описанием таблицы
    IIndexChunkConditions CreateIndexChunkConditions();
    /// <summary>
    /// The Create methods supply the argument objects that the methods below accept.
    /// </summary>
    IRowConditions CreateExtraRowConditions();

    ITableIdentity CreateTableIdentity();
    IRow CreateRow();
    IRowIdentity CreateRowIdentity();
    IInitiator CreateInitiator();

    /// <summary>
    /// Full description with metadata, unlike GetExtraTableState below.
    /// </summary>
    NORROTO.Extra.Description.ITable GetExtraTableDescription(IInitiator initiator, ITableIdentity table);
    
    /// <summary>
    /// Получение состава общей таблицы без метаинформации
    /// </summary>
    NORROTO.Extra.Description.ITable GetExtraTableState(IInitiator initiator, ITableIdentity table);


    /// <summary>
    /// Получение состава общей таблицы без метаинформации, но при полном составе индексации (все 
    /// поля, а не только id_Service или id_Recipient - и те, которые доступные данному пользователю) 
    /// </summary>
    NORROTO.Extra.Description.ITableList GetAllExtraTables();

    /// <summary>
    /// Создние связи общей таблицы с сервисом
    /// </summary>
    bool LinkExtraTableToService(string id_ExtraTable, string id_ServiceBox);

    // работа с данными общей таблицы
    string InsertExtraRow(Extra.IInitiator initiator, Extra.IRow row);
    /// <summary>
    /// Insert returns the row name as a string. Update and delete only report success.
    /// </summary>
    bool UpdateExtraRow(Extra.IInitiator initiator, Extra.IRow row);
    /// <summary>
    /// Takes just the identity, not a full row.
    /// </summary>
    bool DeleteExtraRow(Extra.IInitiator initiator, Extra.IRowIdentity row);

    /// <summary>
    /// Попытка произвести транзакции. С помощью <see cref="row.isNew"/> и <see cref="row.isDeleted"/>
    /// указывается текущая трактовка функции метода. При данной попытке не фиксируется read,
    /// а возвращается его результат.
    /// Если транзакция не прошла в полном составе, то результат пустой.
    /// </summary>
    bool ExecuteExtraRows(Extra.IInitiator initiator, Extra.IRowSet rows);

    /// <summary>
    /// Ручное обновление зашифрованных данных
    /// </summary>
    bool UpdateExtraRowEncryptedData(Extra.IInitiator initiator, Extra.IRow row);

    /// <summary>
    /// Members of conditions left null are ignored, per IRowConditions.
    /// </summary>
    Extra.IRowSet GetExtraRows(Extra.IRowConditions conditions);
    /// <summary>
    /// Returns rows and also the total count through maxCount.
    /// </summary>
    Extra.IRowSet GetExtraRowsCount(Extra.IRowConditions conditions, out int maxCount);
    Extra.IRow GetExtraRowDetails(Extra.IInitiator initiator, Extra.IRowIdentity row);
    /// <summary>
    /// Same arguments as GetExtraRowDetails, but for the earlier revision of the row.
    /// </summary>
    IRow GetPrevExtraRowDetails(IInitiator initiator, IRowIdentity row);

    /// <summary>
    /// Получение индексов
    /// </summary>
    Extra.IIndexChunks GetExtraIndexChunks(Extra.IInitiator initiator, Extra.IIndexChunkConditions conditions);
    /// <summary>
    /// Single chunk by id_Chunk and id_IndexContract.
    /// </summary>
    Extra.IIndexChunk GetExtraIndexChunk(Extra.IInitiator initiator, Extra.IIndexChunkIdentity chunk);
    /// <summary>
    /// Saves a whole change set covering StartRevision to FinalRevision.
    /// </summary>
    bool SaveExtraIndexChunks(Extra.IInitiator initiator, Extra.IIndexChangeSet chunks);
    /// <summary>
    /// Updates one chunk, unlike the batch save above.
    /// </summary>
    bool UpdateExtraIndexChunk(Extra.IInitiator initiator, Extra.IIndexChunk chunk);

    /// <summary>
    /// Получение сертификатов для шифрования
    /// </summary>
    /// <param name="initiator">Инициатор обращения</param>
    /// <param name="table">Общая таблица</param>
    /// <param name="toClient">Нужны те сертификаты, которые будут использованы для шифрования данных (цы со всеми подпунтами), отдаваемых клиенту</param>
    /// <param name="toSupplier">Нужны те сертификаты, которые будут использованы для шифрования данных (цы со всеми подпунтами), отдаваемых поставщику</param>
    Extra.ICertificatesToEncryptTo GetCertificatesForExtraTable(Extra.IInitiator initiator, Extra.ITableIdentity table, bool toClient, bool toSupplier);

    /// <summary>
    /// Очистка удалённых или устаревших ревизий отработавших заявок направленных
    /// в данную общую таблицу.
    /// </summary>
    int ClearUnnecessaryExtraRowRevisions(ITableIdentity table);

  }
}
