using System;

namespace NORROTO.Extra
{
  /// <summary>
  /// Элемент индекса
  /// </summary>
  public interface IIndexChunk : IIndexChunkIdentity
  {
    /// <summary>
    /// Текущая ревизия
    /// </summary>
    long Revision { get; set; }

    /// <summary>
    /// Сырые данные элемента
    /// </summary>
    byte[] RawData { get; set; }

    /// <summary>
    /// Этот элемент отражает удаление
    /// </summary>
    bool isDeleted { get; set; }

    /// <summary>
    /// На этом уровне может быть необходимость показывать, что добавлен новый элемент, а не модифицирован старый.
    /// Таки функции предусмотренны в этом интерфейсе.
    /// </summary>
    bool isNew { get; set; }

    /// <summary>
    /// Дата/время последнего шифрования данных с участием открытого ключа сертификата,
    /// чей hash-код записан в id_CertificatesHash
    /// </summary>
    DateTime? TimeLastEncryption { get; set; }

    /// <summary>
    /// Hash-код сертификата
    /// </summary>
    string id_CertificatesHash { get; set; }
  }
}
