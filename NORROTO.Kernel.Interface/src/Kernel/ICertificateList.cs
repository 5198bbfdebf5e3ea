/*
 * Countable enumerable of detailed certificates, each carrying its isActive flag.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
  public interface ICertificateList : IEnumerable<ICertificateDetails>
  {
    int Count { get; }
  }
}
