namespace NORROTO.Kernel
{
  /// <summary>
  /// Элемент описания документа - вложение (подключаемые файлы)
  /// </summary>
  public interface IAttachment : ISigned
  {
    /// <summary>
    /// Имя элемента вложения
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Уточнение: Полное имя файла или просто имя файла 
    /// </summary>
    string FileName { get; set; }

    /// <summary>
    /// Размер
    /// </summary>
    long Size { get; set; }

    /// <summary>
    /// Примечание
    /// </summary>
    string Note { get; set; }

    /// <summary>
    /// Тип вложения (архив, сертификат и т.п.)
    /// </summary>
    string AttachmentType { get; set; }

    /// <summary>
    /// Зашифровывать содержимое вложения независимо от зашифрованности документа.
    /// </summary>
    bool IsEncrypt { get; set; }

    /// <summary>
    /// Устанавливать и проверять подписи независимо от подписанности документа.
    /// </summary>
    bool IsSign { get; set; }
    /// <summary>
    /// Идентификатор документа в Диадок
    /// </summary>
    string id_Diadoc { get; set; }
  }
}
