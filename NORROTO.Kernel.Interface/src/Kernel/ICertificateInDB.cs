namespace NORROTO.Kernel
{
  /// <summary>
  /// Сертификат, как он записан на сервере
  /// </summary>
  public interface ICertificateInDB
  {
    /// <summary>
    /// Идентификатор Hash-кода (sha1) сертификата
    /// </summary>
    string id_Certificate { get; set; }
  }
}
