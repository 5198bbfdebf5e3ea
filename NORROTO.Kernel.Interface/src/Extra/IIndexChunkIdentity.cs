namespace NORROTO.Extra
{
  /// <summary>
  /// id_Chunk together with id_IndexContract identifies one chunk for GetExtraIndexChunk.
  /// </summary>
  public interface IIndexChunkIdentity
  {
    /// <summary>
    /// Наименование данных, на которые была вычислена ссылка (на вх. документе или notification)
    /// </summary>
    string id_Chunk { get; set; }

    /// <summary>
    /// Наименование экземпляра контракта при работе с индексом
    /// </summary>
    string id_IndexContract { get; set; }
  }
}
