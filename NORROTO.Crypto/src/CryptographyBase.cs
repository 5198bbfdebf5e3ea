using System.Collections.Generic;
using log4net;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


namespace NORROTO
{
    /// <summary>
    /// Signatures whose algorithm defaults to null leave the hash algorithm to the implementation.
    /// Encrypt comes in two forms: one recipient certificate, or a collection of recipients.
    /// </summary>
    public interface ICryptography
    {
        IList<X509Certificate2> GetPersonalCertificates();
        IList<X509Certificate2> GetPersonalCertificatesWithPrivateKey();
        IList<X509Certificate2> GetTrustedPersonalCertificatesWithPrivateKey();
        IList<X509Certificate2> GetLocalMachineCertificateWithPrivateKey();


        X509Certificate2 GetCertificateWithPrivateKey(string thumbprint);


        void EncryptFile(string fpath_from, string fpath_to, X509Certificate2 cert);
        void DecryptFile(string fpath_from, string fpath_to, X509Certificate2 cert);


        /// <summary>
        /// Зашифровать с помощью заданного сертификата (один получатель)
        /// </summary>        
        /// <param name="content">Исходные данные, которые необходимо зашифровать</param>
        /// <param name="cert">Получатель для шифрования (сертификат получателя)</param>
        /// <returns>Зашифрованная информация</returns>
        byte[] Encrypt(byte[] content, X509Certificate2 cert);

        /// <summary>
        /// Расшифровать информацию.
        /// </summary>        
        /// <param name="encryptedContent">Зашофрованная информация, которую необходимо расшифровать</param>
        /// <returns>Расшифрованная информация</returns>
        byte[] Decrypt(byte[] encryptedContent);


        /// <summary>
        /// Unlike Decrypt, which takes only the data, this method is given the certificate to
        /// decrypt with.
        /// </summary>
        byte[] DecryptCMS(byte[] encryptedContent, X509Certificate2 cert);


        /// <summary>
        /// Подписать с помощью сертификата.
        /// </summary>        
        /// <param name="content">Исходные данные, которые необходимо подписать</param>
        /// <param name="cert">Сертификат для подписания</param>
        /// <returns>Подписанная информация</returns>
        byte[] Sign(byte[] content, X509Certificate2 cert);

        /// <summary>
        /// Проверить подпись с помощью сертификата открытого ключа.
        /// </summary>
        /// <param name="content">Исходная информация, которая подписана</param>
        /// <param name="signature">Информация о подписи</param>
        /// <returns>Список сертификатов, которыми подписан данный документ</returns>
        IList<X509Certificate2> VerifySignature(byte[] content, byte[] signature);
        /// <summary>
        /// Content and signatures are passed separately, as in VerifySignature. Returns the
        /// certificates of the signers.
        /// </summary>
        IList<X509Certificate2> VerifySignatureCMS(byte[] data, byte[] signatures);
        /// <summary>
        /// Извлечь сертификаты подписанта
        /// </summary>        
        /// <param name="data">Информация о подписи</param>
        /// <returns>Семейство сертификатов подписанта</returns>
        IList<X509Certificate2> ExtractSignatureCMS(byte[] data);



        /// <summary>
        /// Рассчитать хэш с помощью заданного алгоритма для заданного семейства массивов строк
        /// </summary>
        /// <param name="data">Исходные данные</param>
        /// <returns>Результат выполнения функции хэширования</returns>
        byte[] GetHashForArrayOfBytes(byte[] data, string algorithm = null);
        /// <summary>
        /// Several byte arrays in, one hash out. A null algorithm leaves the choice to the
        /// implementation.
        /// </summary>
        byte[] GetHashForArrayOfArrayOfBytes(byte[][] data, string algorithm = null);

        byte[] GetHashPKCS7ForFile(string fpath, string algorithm = null);



        /// <summary>
        /// One signer certificate and any number of recipient certificates. The int result is
        /// defined by the implementation.
        /// </summary>
        int SignAndEncryptFile(string filenameIn, string filenameOut, X509Certificate2 _signer, X509Certificate2Collection _recipients);

        bool DecryptAndVerify(string filename, string filenameOut);

        byte[] SignAndEncrypt(byte[] content, X509Certificate2 _signer, X509Certificate2Collection _recipients);
        byte[] SignAttached(byte[] content, X509Certificate2 _signer);

        /// <summary>
        /// Multi-recipient form of Encrypt, taking a collection instead of a single certificate.
        /// </summary>
        byte[] Encrypt(byte[] content, X509Certificate2Collection _recipients);
    }

    /// <summary>
    /// A narrower hashing contract with no algorithm argument. ICryptography does not extend it, so
    /// a class must declare both interfaces to serve as both.
    /// </summary>
    public interface IHasher
    {
        byte[] GetHashPKCS7ForFile(string fpath);
        byte[] GetHashForArrayOfBytes(byte[] hashData);
    }
}
