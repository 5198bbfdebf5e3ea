/*
 * Countable enumerable of CA certificates, the result type of IKernel.GetCACertificates.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
  public interface ICACertificates : IEnumerable<ICACertificate>
  {
    int Count { get; }
  }
}
