using System;
using NORROTO.Kernel;


namespace NORROTO.Extra
{
  public interface IIndexChunkConditions
    : IFilteredListQueryConditions
  {
    /// <summary>
    /// Same name as in IIndexChunkIdentity, so conditions can select chunks of one index contract.
    /// </summary>
    string id_IndexContract { get; set; }
    /// <summary>
    /// Поиск индексов, зашифрованных ранее заданного времени (на не были зашифрованы)
    /// LastTimeEncryptionOfLessGreater внукается в виде строки (сравнение STRING)
    /// для совместимости с Gate.GetEntranceChunks
    /// </summary>
    DateTime? TimeLastEncryption { get; set; }
  }
}
