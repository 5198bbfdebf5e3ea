using System.Collections.Generic;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Список сертификатов на открытых ключах которых данные могут быть зашифрованы,
  /// согласно назначению
  /// </summary>
  public interface ICertificatesToEncrypt : IEnumerable<ICertificateToEncrypt>
  {
    /// <summary>
    /// Count is exposed separately from enumeration.
    /// </summary>
    int Count { get; }
  }
}
