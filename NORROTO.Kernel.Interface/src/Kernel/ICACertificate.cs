/*
 * Certificate authority certificate given as a file name and its raw byte content.
 */
namespace NORROTO.Kernel
{
  public interface ICACertificate
  {
    string fileName { get; set; }
    byte[] content { get; set; }
  }
}
