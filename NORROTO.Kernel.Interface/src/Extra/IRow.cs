using System;

namespace NORROTO.Extra
{
  /// <summary>
  /// Внешние данные
  /// </summary>
  public interface IRow : IRowIdentity
  {
    /// <summary>
    /// Состав полей
    /// </summary>
    IFieldSet Fields { get; set; }

    /// <summary>
    /// Участвует шифрование данных на открытом ключе клиента организации-инициатора
    /// </summary>
    bool isEncryptedToClient { get; set; }

    /// <summary>
    /// Зашифрованные данные для организации-инициатора
    /// </summary>
    byte[] EncryptedToClient { get; set; }

    /// <summary>
    /// Участвует шифрование данных на открытом ключе обслуживающей организации
    /// </summary>
    bool isEncryptedToSupplier { get; set; }

    /// <summary>
    /// Зашифрованные данные для организации-поставщика
    /// </summary>
    byte[] EncryptedToSupplier { get; set; }

    /// <summary>
    /// Новая ссылка в таблице
    /// </summary>
    bool isNew { get; set; }

    /// <summary>
    /// Ссылка удалена из таблицы
    /// </summary>
    bool isDeleted { get; set; }

    /// <summary>
    /// Время последнего шифрования данных с участием открытого ключа сертификата,
    /// чей hash-код записан в id_CertificatesHash
    /// </summary>
    DateTime? TimeLastEncryption { get; set; }

    /// <summary>
    /// Hash-код сертификата
    /// </summary>
    string id_CertificatesHash { get; set; }
  }
}
