namespace NORROTO.Kernel
{
  /// <summary>
  /// Сертификат
  /// </summary>
  public interface ICertificate : IUserBase
  {
    /// <summary>
    /// Raw certificate bytes.
    /// </summary>
    byte[] RawData { get; set; }
  }
}
