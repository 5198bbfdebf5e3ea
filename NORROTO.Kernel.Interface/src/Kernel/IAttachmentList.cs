/*
 * Attachment collection that offers a count and read-only access by integer position as well as
 * enumeration.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Коллекция вложений
  /// </summary>
  public interface IAttachmentList : IEnumerable<IAttachment>
  {
    int Count { get; }
    IAttachment this[int index] { get; }
  }
}
