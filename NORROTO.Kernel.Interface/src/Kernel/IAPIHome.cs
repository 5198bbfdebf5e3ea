using System.Security.Cryptography.X509Certificates;

namespace NORROTO.Kernel
{
  public interface IAPIHome
  {
    /// <summary>
    /// Returns a URL string.
    /// </summary>
    string GetURLforUI();

    /// <summary>
    /// Информация о сертификате СОС для назначения общей таблицы.
    /// null -- информация не найдена
    /// </summary>
    string GetSOSCertificateInfo();
  }
}
