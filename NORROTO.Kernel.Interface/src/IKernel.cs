using System;
using System.Net;

namespace NORROTO
{
  public interface IKernel
    : Kernel.ITestHome, Kernel.IStatefullTetstHome, ITestTimeHome, IDisposable, Kernel.IStatisticHome, Kernel.IAPIHome, Kernel.IKernelLoggedHome
  {
    void ClearProcessor();
    /// <summary>
    /// Authorize takes decrypted_token, not the bytes returned here directly.
    /// </summary>
    byte[] Authenticate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert);
    Kernel.IPermissions Authorize(byte[] decrypted_token);

    /// <summary>
    /// Быстрая проверка сертификата (без проверки CRL)
    /// </summary>
    bool PreAuthenticate { get; set; }
    /// <summary>
    /// PreAuthenticate above describes a quick check without CRL.
    /// </summary>
    bool CheckCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert);
    /// <summary>
    /// Получение информации о сертификате. Считается, что сертификат, выданный Органом Контроллинга, проверен.
    /// Иначе будет вызван исключение.
    /// </summary>
    /// <param name="cert">сертификат</param>
    Kernel.ICheckedCertificateInfo CheckCertificateInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 cert);
    Kernel.ICACertificates GetCACertificates();

    /// <summary>
    /// Session is looked up by the same kind of token bytes as Authenticate returns.
    /// </summary>
    Kernel.ISession GetSession(byte[] authToken);
    /// <summary>
    /// Session without a certificate-based token.
    /// </summary>
    Kernel.ISession GetAnonimSession();

    int Timeout { get; set; }

    void SetProxy(IWebProxy proxy);
  }


}
