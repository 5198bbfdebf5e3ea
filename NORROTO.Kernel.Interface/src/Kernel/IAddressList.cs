using System.Collections.Generic;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Набор адресов
  /// </summary>
  public interface IAddressList : IEnumerable<IAddress>
  {
    /// <summary>
    /// Count is exposed separately from enumeration.
    /// </summary>
    int Count { get; }
  }
}
