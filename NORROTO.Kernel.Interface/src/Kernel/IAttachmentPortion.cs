namespace NORROTO.Kernel
{
  /// <summary>
  /// Порция загружаемых или скачиваемых данных для вложения
  /// </summary>
  public interface IAttachmentPortion
  {
    /// <summary>
    /// AttachmentNumber picks the attachment. Position is a long, like IAttachment.Size.
    /// </summary>
    int AttachmentNumber { get; set; }
    long Position { get; set; }
    byte[] Content { get; set; }
  }
}
