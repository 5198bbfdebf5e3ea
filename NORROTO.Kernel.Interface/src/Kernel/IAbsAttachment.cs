namespace NORROTO.Kernel
{
  /// <summary>
  /// Элемент описания документа - вложение (подключаемые файлы)
  /// </summary>
  public interface IAbsAttachment : IAttachment, ISigned
  {
    /// <summary>
    /// Полное имя файла
    /// </summary>
    string FullFileName { get; set; }
  }
}
