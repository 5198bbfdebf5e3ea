namespace NORROTO.Kernel
{
  /// <summary>
  /// Certificate of a user to encrypt to, with its id on the server.
  /// </summary>
  public interface ICertificateToEncrypt : ICertificate, IUserBase, ICertificateInDB
  {
  }
}
