using System;
using NORROTO.Kernel;

namespace NORROTO.Extra
{
  /// <summary>
  /// Условие выборки строк из таблицы. Null - игнорировать условие.
  /// </summary>
  public interface IRowConditions
    : IFilteredListQueryConditions
  {
    /// <summary>
    /// Инициатор обращения
    /// </summary>
    IInitiator Initiator { get; set; }

    /// <summary>
    /// Таблица, по которой будет производиться выборку
    /// </summary>
    ITableIdentity Table { get; set; }

    /// <summary>
    /// Набор ключей
    /// К сожалению для совместимости с GATE нельзя сделать поиск по одиночному ключу,
    /// иначе пришлось бы добавить и одиночный ключ
    /// </summary>
    IKeys Keys { get; set; }

    /// <summary>
    /// Минимальная ревизия
    /// </summary>
    long? MinRevision { get; set; }

    /// <summary>
    /// Максимальная ревизия
    /// </summary>
    long? MaxRevision { get; set; }

    /// <summary>
    /// Выбирать только те данные, которые возможно ранее в LastTimeEncryption уже были зашифрованы
    /// какой либо парой (в таком случае нельзя фиксировать прочитанную ревизию).
    /// null -- не важно
    /// </summary>
    DateTime? TimeLastEncryption { get; set; }
    /// <summary>
    /// Выбирать только те данные, которые зашифрованы на сертификате, чей хэш-код равен текстовому
    /// или Null (не важно)
    /// </summary>
    string CertificatesHash { get; set; }
    /// <summary>
    /// Opposite of CertificatesHash: selects rows whose certificate hash differs from this text. As
    /// for the other members, null ignores the condition.
    /// </summary>
    string CertificatesHashNotEqual { get; set; }

    /// <summary>
    /// Выбирать только данные, зашифрованные на эти удостоверения участника документооборота (ui)
    /// или Null (не важно)
    /// </summary>
    string isEncryptedTo { get; set; }
  }
}
