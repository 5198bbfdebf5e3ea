/*
 * Result of IKernel.CheckCertificateInfo: a Trusted flag and a type string for the certificate.
 */
using System;

namespace NORROTO.Kernel
{
  public interface ICheckedCertificateInfo
  {
    bool Trusted { get; set; }

    string Type { get; set; }
  }
}
