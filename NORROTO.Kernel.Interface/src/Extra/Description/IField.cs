using System;
using NORROTO.Extra;

namespace NORROTO.Extra.Description
{
  /// <summary>
  /// Тип общей таблицы
  /// </summary>
  public interface IField : IIdentity
  {
    /// <summary>
    /// Type is a free string. The flags below say who may decrypt this field's data.
    /// </summary>
    string Type { get; set; }

    /// <summary>
    /// Разрешено расшифровывать данные клиенту.
    /// </summary>
    bool EncryptedToClient { get; set; }

    /// <summary>
    /// Разрешено расшифровывать данные поставщику.
    /// </summary>
    bool EncryptedToSupplier { get; set; }

    /// <summary>
    /// Только на чтение
    /// </summary>
    bool ReadOnly { get; set; }
  }
}
