/*
 * Certificate with raw data, extended with a settable isActive flag.
 */
namespace NORROTO.Kernel
{
  public interface ICertificateDetails : ICertificate
  {
    bool isActive { get; set; }
  }
}
