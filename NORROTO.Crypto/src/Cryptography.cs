/*
 * Signs, encrypts, decrypts and verifies data with X.509 certificates by mixing managed CMS
 * classes from System.Security.Cryptography.Pkcs with native CryptoAPI calls made through WinApi,
 * and manages the current user's and the machine's certificate stores. SignAndEncrypt first has
 * CheckSignatureAlgorithm confirm that the signer and every recipient agree on whether they use
 * sha1RSA; it then signs through managed SignedCms for sha1RSA or through native CryptSignMessage
 * (SignDiadoc) otherwise, and wraps the result in EnvelopedCms. Decrypt runs CryptDecryptMessage
 * against the current user's personal store, and the DecryptAndVerify overloads add a SignedCms
 * signature check on top of it. A second encryption format stores an RSA-wrapped AES-256 key and
 * IV ahead of CBC ciphertext, and hashing goes through a native GOST provider. The static install
 * and uninstall helpers reach instance methods through the shared Instance, which is set up by a
 * static initializer at the end of the class.
 */
#region Usings



using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading;
using NORROTO.Crypto;
using Microsoft.Win32;
using log4net;






#endregion
namespace NORROTO
{
    /// <summary>
    /// The static helpers use a single shared instance, built by the last static field initializer,
    /// whenever they need instance methods such as Encrypt, Decrypt or
    /// GetPersonalCertificatesWithPrivateKey.
    /// </summary>
    public class Cryptography : ICryptography
    {
		
        /// <summary>
        /// Both static and instance methods share this logger, and every failure path writes to it
        /// before it throws or returns false.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(Cryptography));

        /// <summary>
        /// This is true only when the OS version is exactly 5.0. SafeDecrypt reads it to shrink the
        /// size it reports for the decrypt parameter structure.
        /// </summary>
        private static readonly bool isWin2000 = Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor == 0;

        public TripleDESCryptoServiceProvider m_TripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();

        /// <summary>
        /// Both CheckSignatureAlgorithm and SignAndEncrypt compare against this friendly name, and
        /// a match sends signing down the managed SignedCms path.
        /// </summary>
        private const string txtFriendlyName_sha1RSA = "sha1RSA";

        public const string ActiveXVersion = "2.4";
        public const string ActiveXMinorVersion = "1.5";     
	    public const string MeoAppVersion = "1.1";

        /// <summary>
        /// SafeReadAllBytes makes up to 10 read attempts. It sleeps 100 ms after each of the first
        /// nine IOExceptions, so it waits at most about 900 ms before the tenth failure propagates.
        /// </summary>
        private const int NumberOfRetries = 10;
        private const int DelayOnRetry = 100;

        /// <summary>
        /// The getter returns the object that the static field initializer created when the type
        /// was initialized. The instance is never created lazily or replaced.
        /// </summary>
        public static Cryptography Instance
        {
            get { return m_Instance; }
        }
        /// <summary>
        /// The hash is returned as uppercase hex. Null or empty input gives an empty string instead
        /// of the MD5 of zero bytes, and any other input gives 32 characters for the 16-byte
        /// digest.
        /// </summary>
        public static string md5(byte[] token)
        {
            if (token == null || token.Length == 0)
            {
                return "";
            }
            using (MD5 md5Hasher = MD5.Create())
            {
                // Aggregate appends each byte as two uppercase hex digits, so byte 0x0A becomes
                // "0A" and a leading zero is never dropped.
                return md5Hasher.ComputeHash(token).Aggregate(new StringBuilder(), (sb, b) => { sb.Append(b.ToString("X2")); return sb; }).ToString();
            }
        }

        /// <summary>
        /// The result holds every unexpired certificate in the current user's personal store,
        /// whether or not it has a private key.
        /// </summary>
        public IList<X509Certificate2> GetPersonalCertificates()
        {
            return GetPersonalCertificates(false, StoreName.My, StoreLocation.CurrentUser, null);
        }

        /// <summary>
        /// The filter is the same as in the overload above, but certificates without a private key
        /// are skipped. GetCertificateWithPrivateKey and FindLocalCertificateByThumbprint search
        /// this list.
        /// </summary>
        public IList<X509Certificate2> GetPersonalCertificatesWithPrivateKey()
        {
            return GetPersonalCertificates(true, StoreName.My, StoreLocation.CurrentUser, null);
        }

        #region authinfo operations

        /// <summary>
        /// The key sits under HKEY_CURRENT_USER, so clearing it affects only the user the process
        /// runs as.
        /// </summary>
        public const string txtRegisterAuthPoolPath = @"Software\SelnoRia\AuthenticationPool";

        public static void ClearAuthInfoInRegister()
        {
            // Passing false means no exception is thrown when the key does not exist, so the call
            // can be repeated.
            Registry.CurrentUser.DeleteSubKeyTree(txtRegisterAuthPoolPath, false);
        }

        #endregion authinfo operations

        /// <summary>
        /// The chain is built with revocation checking disabled, so the result reflects chain
        /// building and validity only. Any exception is logged and turned into false, which makes
        /// the method usable as a filter in GetTrustedPersonalCertificatesWithPrivateKey.
        /// </summary>
        public static bool ValidateCertificate(X509Certificate2 cert)
        {
            try
            {
                X509Chain _chain = new X509Chain();
                _chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                _chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                _chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 0, 30);
                _chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                // Build returns false when the chain cannot be completed or an element fails
                // policy. The chain status details are not returned to the caller.
                return _chain.Build(cert);
            }
            catch (Exception e)
            {
                log.Error("can not validate certificate", e);
                return false;
            }
        }

        /// <summary>
        /// The whole input file is read into memory, signed and enveloped, then written out in one
        /// piece. The return value is the output size in bytes, not the input size.
        /// </summary>
        public int SignAndEncryptFile(string filenameIn, string filenameOut, X509Certificate2 _signer, X509Certificate2Collection _recipients)
        {
            byte[] bytesOut = Crypto.Utils.ReadByteFileContent(filenameIn);
            byte[] byteContentOut = SignAndEncrypt(bytesOut, _signer, _recipients);
            Crypto.Utils.WriteByteFileContent(filenameOut, byteContentOut);
            return byteContentOut.Length;
        }


        /// <summary>
	    /// Удостовериться, что алгоритмы верны и совпадают
	    /// </summary>
	    /// <param name="_signer">One certificate</param>
	    /// <param name="_recipients">collection of other certificates</param>
	    /// <returns>имя алгоритма</returns>
	    private string CheckSignatureAlgorithm(X509Certificate2 _signer, X509Certificate2Collection _recipients)
        {
            // Only the question "sha1RSA or not" is compared, so a signer and recipients that use
            // two different non-sha1RSA algorithms pass. An empty recipient collection also passes
            // and simply returns the signer's name.
            string sAlgFN = _signer.SignatureAlgorithm.FriendlyName;
            bool fOldRegSys = (sAlgFN == txtFriendlyName_sha1RSA);

            var enumer = _recipients.GetEnumerator();

            while (enumer.MoveNext())
            {
                X509Certificate2 recipient = enumer.Current;
                string signatureAlgorithm = recipient.SignatureAlgorithm.FriendlyName;
                // When the signer is sha1RSA, any non-sha1RSA recipient throws; otherwise any
                // sha1RSA recipient throws. For example, a GOST signer with a GOST recipient
                // followed by a sha1RSA recipient throws on the second one, before anything is
                // signed.
                if (fOldRegSys ? signatureAlgorithm != txtFriendlyName_sha1RSA : signatureAlgorithm == txtFriendlyName_sha1RSA)
                {
                    throw new Exception("Нельзя в одном крипто-пакете использовать сертификаты с разными алгоритмами!");
                }
            }

            return sAlgFN;
        }

        /// <summary>
        /// Подписать и зашифровать
        /// </summary>
        /// <param name="content">данные</param>
        /// <param name="_signer">подписант</param>
        /// <param name="_recipients">коллекция, кому зашифрованно</param>
        /// <returns>зашифровання подписанная информация</returns>
        public byte[] SignAndEncrypt(byte[] content, X509Certificate2 _signer, X509Certificate2Collection _recipients)
        {
            // The returned friendly name picks the signing path below, and the recipients have
            // already been checked against it.
            string regSystem = this.CheckSignatureAlgorithm(_signer, _recipients);

            // A non-sha1RSA signer goes through native CryptSignMessage; a sha1RSA signer goes
            // through managed SignedCms. Both produce an attached signature that is then enveloped
            // for the recipients only, so the signer can decrypt the result only if the signer's
            // certificate is also in _recipients.
            if (txtFriendlyName_sha1RSA != regSystem)
            {
                byte[] signedData = SignDiadocAttached(content, _signer);
                return Encrypt(signedData, _recipients);
            }
            else
            {
                byte[] signedData = SignAttached(content, _signer);
                return Encrypt(signedData, _recipients);
            }
        }

        #region Song version of signing methods

        /// <summary>
        /// This does the same work as SignStreamed(data, signingCert, true). Input and output are
        /// both held fully in memory, so the streaming helper gives no memory saving here.
        /// </summary>
        public byte[] DettachedSignStreamed(byte[] data, X509Certificate2 signingCert)
        {
            using (System.IO.MemoryStream dataStream = new System.IO.MemoryStream(data))
            {
                using (System.IO.MemoryStream resultStream = new System.IO.MemoryStream())
                {
                    StreamSignHelper helper = new StreamSignHelper();
                    helper.Encode(signingCert, dataStream, resultStream, true);
                    return resultStream.ToArray();
                }
            }
        }

        /// <summary>
        /// This passes true for the detached flag of SignStreamed.
        /// </summary>
        public byte[] SignStreamedDettached(byte[] data, X509Certificate2 signingCert)
        {
            return this.SignStreamed(data, signingCert, true);
        }

        /// <summary>
        /// This passes false for the detached flag of SignStreamed.
        /// </summary>
        public byte[] SignStreamedAttached(byte[] data, X509Certificate2 signingCert)
        {
            return this.SignStreamed(data, signingCert, false);
        }

        /// <summary>
        /// StreamSignHelper.Encode writes the encoded result into resultStream, and the method
        /// returns all of it after the helper finishes and before either stream is disposed.
        /// </summary>
        public byte[] SignStreamed(byte[] data, X509Certificate2 signingCert, bool dettached)
        {
            using (System.IO.MemoryStream dataStream = new System.IO.MemoryStream(data))
            {
                using (System.IO.MemoryStream resultStream = new System.IO.MemoryStream())
                {
                    StreamSignHelper helper = new StreamSignHelper();
                    helper.Encode(signingCert, dataStream, resultStream, dettached);
                    return resultStream.ToArray();
                }
            }
        }

        #endregion

        #region CMS signing methods

        /// <summary>
        /// подписать прикреплённо с административным алгоритмом
        /// </summary>
        /// <param name="data">данные для подписи</param>
        /// <param name="signingCert">сертификат, который выпустит подпись</param>
        /// <returns>подпись</returns>
        public byte[] SignAttached(byte[] data, X509Certificate2 signingCert)
        {
            // ContentInfo uses the default data content type. Passing false to SignedCms embeds
            // the content, so the encoded output carries both the data and the signature.
            ContentInfo content = new ContentInfo(data);
            SignedCms signedCms = new SignedCms(content, false);
            CmsSigner signer = new CmsSigner(signingCert);
            // ComputeSignature needs the private key of signingCert and throws if the key is
            // missing or unusable.
            signedCms.ComputeSignature(signer);

            byte[] signature = signedCms.Encode();
            return signature;
        }
		
		
        /// <summary>
        /// Every certificate becomes a recipient identified by its issuer and serial number, and
        /// EnvelopedCms encrypts the content once with its default content encryption algorithm for
        /// all of them.
        /// </summary>
        public byte[] Encrypt(byte[] data, X509Certificate2Collection encryptingCerts)
        {
            ContentInfo content = new ContentInfo(data);
            EnvelopedCms envelopedCms = new EnvelopedCms(content);
            CmsRecipientCollection collection = new CmsRecipientCollection(SubjectIdentifierType.IssuerAndSerialNumber, encryptingCerts);

            envelopedCms.Encrypt(collection);
            byte[] encryptedContent = envelopedCms.Encode();
            return encryptedContent;
        }

        #endregion


        /// <summary>
        /// ValidateCertificate runs only on certificates that already passed the private-key and
        /// expiry filters, which limits the number of chain builds.
        /// </summary>
        public IList<X509Certificate2> GetTrustedPersonalCertificatesWithPrivateKey()
        {
            IList<X509Certificate2> list = GetPersonalCertificates(true, StoreName.My, StoreLocation.CurrentUser, ValidateCertificate);
            return list;
        }

        /// <summary>
        /// The certificates come from the machine-wide personal store rather than the current
        /// user's store, so reading private keys there may depend on the process's rights.
        /// </summary>
        public IList<X509Certificate2> GetLocalMachineCertificateWithPrivateKey()
        {
            IList<X509Certificate2> list = GetPersonalCertificates(true, StoreName.My, StoreLocation.LocalMachine, null);
            return list;
        }

        /// <summary>
        /// This matches ValidateCertificate's signature, so that method can be passed directly as
        /// the filter.
        /// </summary>
        private delegate bool CheckSertificate(X509Certificate2 cert);

        /// <summary>
        /// The three filters apply in order: the private-key check when requested, NotAfter later
        /// than now, then the optional check delegate. NotBefore is never tested, so a certificate
        /// that is not valid yet is still returned. The store opens read-only and is closed in
        /// finally even if the delegate throws.
        /// </summary>
        private IList<X509Certificate2> GetPersonalCertificates(bool onlyWithPrivateKey, StoreName storeName, StoreLocation storeLocation, CheckSertificate check)
        {
            List<X509Certificate2> toret = new List<X509Certificate2>();
            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Enumerator certificates = store.Certificates.GetEnumerator();
                while (certificates.MoveNext())
                {
                    X509Certificate2 acert = certificates.Current;
                    if (!onlyWithPrivateKey || (acert.HasPrivateKey))
                    {
                        // Both NotAfter and DateTime.Now are local times, so the comparison is
                        // consistent. A certificate that expires exactly at this moment is
                        // excluded.
                        if (acert.NotAfter > DateTime.Now)
                        {
                            if (check == null || check(acert))
                            {
                                toret.Add(acert);
                            }
                        }
                    }
                }
            }
            finally
            {
                store.Close();
            }
            return toret;
        }

        /// <summary>
        /// The thumbprint must match exactly, ignoring case, and the first matching certificate is
        /// returned or null if none matches. FindLocalCertificateByThumbprint differs because it
        /// matches on a prefix.
        /// </summary>
        public X509Certificate2 GetCertificateWithPrivateKey(string tmb)
        {
            foreach (X509Certificate2 acert in this.GetPersonalCertificatesWithPrivateKey())
            {
                string ActiveX_Thumbprint = acert.Thumbprint;
                if ((ActiveX_Thumbprint != null) && (ActiveX_Thumbprint.Equals(tmb, StringComparison.InvariantCultureIgnoreCase)))
                    return acert;
            }
            return null;
        }

        #region CTypeLinks

        /// <summary>
        /// Pinning the array keeps its address fixed while native code reads or writes through
        /// AddrOfPinnedObject. Dispose frees the handle, which unpins the array, so any pointer
        /// taken from it must not be used afterwards.
        /// </summary>
        private class DisposableBuffer : IDisposable
        {
            internal GCHandle gchandle;

            internal DisposableBuffer(byte[] bytes)
            {
                gchandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            }

            public void Dispose()
            {
                gchandle.Free();
            }
        }

        /// <summary>
        /// Decryption uses the usual two-call pattern. The first call passes a null output buffer
        /// and gets the needed size in flush; the second fills a buffer of that size and may report
        /// a smaller length. For example, if the first call reports 1024 bytes and 1000 are
        /// written, a 1000-byte copy is returned.
        /// </summary>
        private byte[] SafeDecrypt(byte[] encryptedContent, GCHandle pinnedStoreHandle)
        {
            // The parameter structure points at the pinned store handle, so CryptDecryptMessage
            // looks in that store for a recipient certificate whose private key can decrypt the
            // message.
            WinApi.CRYPT_DECRYPT_MESSAGE_PARA msgDecryptPara =
                WinApi.CRYPT_DECRYPT_MESSAGE_PARA.CreateForPinnedStoreHandle(pinnedStoreHandle);

            if (isWin2000)
            {
                // Для Windows 2000 запрещаем ставить последний флаг CRYPT_DECRYPT_MESSAGE_PARA.flags

                msgDecryptPara.size -= Marshal.SizeOf(msgDecryptPara.flags.GetType());
            }

            using (DisposableBuffer encryptedContentBuffer = new DisposableBuffer(encryptedContent))
            {
                // This is an in/out size. It starts at zero for the size query, and the first call
                // replaces it with the required buffer length.
                int flush = 0;

                if (!WinApi.CryptDecryptMessage(
                    ref msgDecryptPara,
                    encryptedContentBuffer.gchandle.AddrOfPinnedObject(),
                    encryptedContent.Length,
                    IntPtr.Zero,
                    ref flush,
                    IntPtr.Zero)
                    )
                {
                    // The exception is created before logging so that it captures the last Win32
                    // error code before the logger runs any code of its own.
                    Win32Exception ex = new Win32Exception();
                    log.Error("can not allocate buffer");
                    throw ex;
                }

                // The buffer is sized from the first call's report, and the second call overwrites
                // flush with the number of bytes actually written.
                byte[] big = new byte[flush];

                using (DisposableBuffer destBuf = new DisposableBuffer(big))
                {
                    if (!WinApi.CryptDecryptMessage(
                        ref msgDecryptPara,
                        encryptedContentBuffer.gchandle.AddrOfPinnedObject(),
                        encryptedContent.Length,
                        destBuf.gchandle.AddrOfPinnedObject(),
                        ref flush,
                        IntPtr.Zero)
                        )
                    {
                        Win32Exception ex = new Win32Exception();
                        log.Error("can not decrypt!");
                        throw ex;
                    }

                    // Copying only flush bytes drops any unused tail of the buffer that was sized
                    // from the first estimate.
                    byte[] small = new byte[flush];
                    Array.Copy(big, small, flush);
                    return small;
                }
            }

        }

        public byte[] Decrypt(byte[] encryptedContent)
        {
            if (encryptedContent == null)
                throw new ArgumentNullException("encryptedContent");

            // CERT_SYSTEM_STORE_CURRENT_USER | CERT_STORE_READONLY_FLAG
            IntPtr pStore = OpenStoreHandle("my", 0x10000 | 0x8000);
            // GCHandle.Alloc boxes the handle value and pins the box, which gives a stable address
            // of the store handle for the parameter structure. The handle is freed before the
            // store is closed, and both happen in finally even when decryption throws.
            GCHandle pinnedStoreHandle = GCHandle.Alloc(pStore, GCHandleType.Pinned);

            try
            {
                return this.SafeDecrypt(encryptedContent, pinnedStoreHandle);
            }
            finally
            {
                pinnedStoreHandle.Free();
                this.CloseStore(pStore);
            }
        }

        /// <summary>
        /// Зашифровать PKCS7 или CMS
        /// </summary>
        /// <param name="content">данные</param>
        /// <param name="cert">сертификат шифрующего</param>
        /// <returns>зашифрованные данные в PKCS7</returns>
        public static byte[] sEncrypt(byte[] content, X509Certificate2 cert)
        {
            // Only one recipient is used, identified by issuer and serial number.
            // CheckEncryptDecryptByCertificate relies on this through the instance Encrypt
            // overload for its round-trip test.
            ContentInfo contentInfo = new ContentInfo(content);
            EnvelopedCms envelopedCms = new EnvelopedCms(contentInfo);
            CmsRecipient cmsRecipient = new CmsRecipient(SubjectIdentifierType.IssuerAndSerialNumber, cert);
            envelopedCms.Encrypt(cmsRecipient);
            return envelopedCms.Encode();
        }
        /// <summary>
        /// This instance wrapper lets callers that hold the ICryptography object use the static
        /// single-recipient encryption.
        /// </summary>
        public byte[] Encrypt(byte[] content, X509Certificate2 cert)
        {
            return Cryptography.sEncrypt(content, cert);
        }

        /// <summary>
        /// KeySize, BlockSize and Mode are set, and padding stays at the default PKCS7. Each call
        /// returns a new object whose key and IV are generated at random when first read, so every
        /// encrypted file gets its own key.
        /// </summary>
        private AesManaged CreateAesManaged()
        {
            AesManaged managed = new AesManaged();
            managed.KeySize = 256;
            managed.BlockSize = 128;
            managed.Mode = CipherMode.CBC;
            return managed;
        }

        /// <summary>
        /// The output file holds a 4-byte wrapped-key length, a 4-byte IV length, the RSA-wrapped
        /// AES key, the IV, and then the AES-CBC ciphertext of the input file. ReadKey, DecryptCMS
        /// and DecryptFile read back exactly this layout.
        /// </summary>
        public void EncryptFile(string fpath_from, string fpath_to, X509Certificate2 cert)
        {
            using (AesManaged aes = CreateAesManaged())
            {
                using (ICryptoTransform cryptoTransform = aes.CreateEncryptor())
                {
                    using (FileStream outFs = new FileStream(fpath_to, FileMode.Create))
                    {
                        // The certificate's public key must be exposed as
                        // RSACryptoServiceProvider; any other key type fails the cast before
                        // anything is written. The AES key is wrapped with PKCS#1 v1.5 padding,
                        // which matches the Decrypt(keyEncrypted, false) calls on the decrypting
                        // side.
                        byte[] keyEncrypted = new RSAPKCS1KeyExchangeFormatter((System.Security.Cryptography.RSACryptoServiceProvider)cert.PublicKey.Key).CreateKeyExchange(aes.Key, aes.GetType());
                        this.WriteKey(outFs, keyEncrypted, aes.IV);
                        // With a 128-bit block this gives 16, so the input file is read and
                        // encrypted 16 bytes at a time.
                        int bufferSize = aes.BlockSize / 8;
                        this.WriteEncriptedFileToStream(fpath_from, outFs, cryptoTransform, bufferSize);
                        outFs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// BitConverter writes the lengths in machine byte order. With a 2048-bit RSA key the
        /// wrapped key is 256 bytes and the IV is 16, so the header takes 4 + 4 + 256 + 16 = 280
        /// bytes ahead of the ciphertext.
        /// </summary>
        private void WriteKey(System.IO.FileStream outFs, byte[] keyEncrypted, byte[] iv)
        {
            int lenKey = keyEncrypted.Length;
            int lenIV = iv.Length;

            byte[] arLenKey = System.BitConverter.GetBytes(lenKey);
            byte[] arLenIV = System.BitConverter.GetBytes(lenIV);

            outFs.Write(arLenKey, 0, 4);
            outFs.Write(arLenIV, 0, 4);

            outFs.Write(keyEncrypted, 0, lenKey);
            outFs.Write(iv, 0, lenIV);
        }

        /// <summary>
        /// The fields are read in the order WriteKey wrote them, and the stream is left positioned
        /// at the first ciphertext byte. The stream must support Length and Position, as the file
        /// and memory streams used here do.
        /// </summary>
        private void ReadKey(System.IO.Stream inFs, out byte[] keyEncrypted, out byte[] iv)
        {
            byte[] arLenKey = new byte[4];
            inFs.Read(arLenKey, 0, 4);
            int lenKey = System.BitConverter.ToInt32(arLenKey, 0);

            byte[] arLenIV = new byte[4];
            inFs.Read(arLenIV, 0, 4);
            int lenIV = System.BitConverter.ToInt32(arLenIV, 0);

            long remaining = inFs.Length - inFs.Position;
            // The sum is done in long, so huge values cannot wrap around and pass the check. For
            // example, lenKey = int.MaxValue and lenIV = 1 give 2147483648, which exceeds any real
            // remainder and throws.
            if (lenKey < 0 || lenIV < 0 || (long)lenKey + lenIV > remaining)
            {
                throw new CryptographicException("Invalid key or IV length in encrypted content");
            }

            keyEncrypted = new byte[lenKey];
            inFs.Read(keyEncrypted, 0, lenKey);
            iv = new byte[lenIV];
            inFs.Read(iv, 0, lenIV);
        }

        private void WriteEncriptedFileToStream(string fpath, System.IO.Stream to, ICryptoTransform transform, int bufferSize)
        {
            // Disposing the CryptoStream also closes the underlying output stream, so the caller's
            // stream is unusable after this method returns.
            using (CryptoStream cryptStream = new CryptoStream(to, transform,
                CryptoStreamMode.Write))
            {
                using (FileStream fsIn = new FileStream(fpath, FileMode.Open))
                {
                    this.WriteStreamContentToStreamUsingBuffer(fsIn, cryptStream, bufferSize);
                    fsIn.Close();
                }

                //Write the remaining bytes of data
                cryptStream.FlushFinalBlock();
                // FlushFinalBlock writes the last padded block. For a 20-byte file, the first 16
                // bytes leave as one full block and the remaining 4 are padded to a second 16-byte
                // block here, giving 32 bytes of ciphertext.
                cryptStream.Close();
            }
        }

        /// <summary>
        /// Each pass writes exactly the number of bytes read. The final read returns 0, which leads
        /// to one zero-length write and ends the loop, so an empty source produces only that empty
        /// write.
        /// </summary>
        private void WriteStreamContentToStreamUsingBuffer(System.IO.Stream from, System.IO.Stream to, int bufferSize)
        {
            int data = 0;
            //Read bufferSize bytes at a time and write them to the output stream.
            byte[] buffer = new byte[bufferSize];
            do
            {
                data = from.Read(buffer, 0, bufferSize);

                to.Write(buffer, 0, data);

            } while (data > 0);
        }

        /// <summary>
        /// The input is the header-plus-AES layout produced by EncryptFile, read from a byte array
        /// rather than parsed as a CMS structure. The certificate must have an RSA private key
        /// exposed as RSACryptoServiceProvider.
        /// </summary>
        public byte[] DecryptCMS(byte[] encryptedContent, X509Certificate2 cert)
        {
            using (AesManaged aes = CreateAesManaged())
            {
                using (System.IO.MemoryStream inFs = new System.IO.MemoryStream(encryptedContent))
                {
                    byte[] keyEncrypted; byte[] iv;
                    // After this call inFs sits at the start of the ciphertext, and the copy loop
                    // below continues from that position.
                    ReadKey(inFs, out keyEncrypted, out iv);

                    //Create the crypto block and use it to transform the file.
                    byte[] keyDecrypted = ((System.Security.Cryptography.RSACryptoServiceProvider)cert.PrivateKey).Decrypt(keyEncrypted, false);

                    // The key and IV from the header are passed explicitly and override the random
                    // pair that the fresh AES object would otherwise use.
                    using (ICryptoTransform cryptoTransform = aes.CreateDecryptor(keyDecrypted, iv))
                    {
                        byte[] result;
                        using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
                        {

                            using (CryptoStream cryptStream = new CryptoStream(outStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                int bufferSize = aes.BlockSize / 8;
                                this.WriteStreamContentToStreamUsingBuffer(inFs, cryptStream, bufferSize);

                                //Write the remaining bytes of data...
                                cryptStream.FlushFinalBlock();
                                cryptStream.Close();
                            }

                            outStream.Close();

                            // MemoryStream.ToArray still returns the contents after Close, so
                            // reading the result after closing is valid.
                            result = outStream.ToArray();
                        }

                        inFs.Close();
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// The output file is created, or truncated, before decryption completes, so an exception
        /// in the middle leaves a partially written file at fpath_to.
        /// </summary>
        public void DecryptFile(string fpath_from, string fpath_to, X509Certificate2 cert)
        {
            using (AesManaged aes = CreateAesManaged())
            {
                using (System.IO.FileStream inFs = new System.IO.FileStream(fpath_from, FileMode.Open))
                {
                    byte[] keyEncrypted; byte[] iv;
                    ReadKey(inFs, out keyEncrypted, out iv);

                    //Create the crypto block and use it to transform the file.
                    byte[] keyDecrypted = ((System.Security.Cryptography.RSACryptoServiceProvider)cert.PrivateKey).Decrypt(keyEncrypted, false);

                    using (ICryptoTransform cryptoTransform = aes.CreateDecryptor(keyDecrypted, iv))
                    {
                        using (System.IO.Stream outStream
                            = new System.IO.FileStream(fpath_to, System.IO.FileMode.Create))
                        {
                            using (CryptoStream cryptStream = new CryptoStream(outStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                int bufferSize = aes.BlockSize / 8;
                                this.WriteStreamContentToStreamUsingBuffer(inFs, cryptStream, bufferSize);

                                //Write the remaining bytes of data...
                                cryptStream.FlushFinalBlock();
                                cryptStream.Close();
                            }

                            outStream.Close();
                        }

                        inFs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// библиотечная подпись
        /// </summary>
        /// <param name="content">содержимое контента для подписи</param>
        /// <param name="cert">возможности контейнера подписи
        /// содержит линки на пограничные блоки сертификатов, и на закрытый ключ
        /// </param>
        /// <returns>отактированная подпись, в формате PKCS#7, возможно с открепленным signed-контентом</returns>
        private byte[] SignByHandles(byte[] content, IntPtr cert, GCHandle certificatesHandle, GCHandle contentHandle, bool detachedSignature, string alg_obj_id)
        {
            // The parameters name the signer context, the hash algorithm OID and one included
            // certificate whose pointer array is pinned by the caller. The first CryptSignMessage
            // call only asks for the signature size; the loop below then allocates buffers and
            // retries with doubled sizes while the native call reports ERROR_MORE_DATA.
            WinApi.CRYPT_SIGN_MESSAGE_PARA tagParams = new WinApi.CRYPT_SIGN_MESSAGE_PARA();
            tagParams.size = Marshal.SizeOf(tagParams);
            tagParams.encoding = WinApi.PKCS_7_ASN_ENCODING | WinApi.X509_ASN_ENCODING;
            tagParams.signerCertificate = cert;
            tagParams.hashAlgorithm.objectIdAnsiString = alg_obj_id;
            tagParams.certificatesCount = 1;
            tagParams.certificates = certificatesHandle.AddrOfPinnedObject();
            tagParams.flags = 512;

            var cpParam = tagParams;

            // определяем размер буфера под подпись
            int iSigBufSize = 0;
            // Passing IntPtr.Zero as the output buffer makes this a size query, and the required
            // length comes back in iSigBufSize.
            if (!WinApi.CryptSignMessage(
                ref cpParam,
                detachedSignature,
                1,
                new IntPtr[] { contentHandle.AddrOfPinnedObject() },
                new int[] { content.Length },
                IntPtr.Zero,
                ref iSigBufSize))
            {
                int errCode = Marshal.GetLastWin32Error();
                log.ErrorFormat("error in WinApi.CryptSignMessage, Marshal.GetLastWin32Error()={0}", errCode);
                throw new Win32Exception(errCode);
            }
            int getted;

            //коректируем размер буфера на всякий случай
            for (getted = iSigBufSize; ; getted *= 2)
            {
                byte[] tmpDummySigBuf = new byte[getted];
                GCHandle gchSigBuf = GCHandle.Alloc(tmpDummySigBuf, GCHandleType.Pinned);

                try
                {
                    if (!WinApi.CryptSignMessage(
                       ref tagParams,
                       detachedSignature,
                       1,
                       new IntPtr[] { contentHandle.AddrOfPinnedObject() },
                       new int[] { content.Length },
                       gchSigBuf.AddrOfPinnedObject(),
                       ref getted))
                    {
                        Win32Exception ex = new Win32Exception();
                        throw ex;
                    }

                    // Resizing trims the buffer to the length the successful call reported, so no
                    // zero padding is returned.
                    Array.Resize(ref tmpDummySigBuf, getted);
                    return tmpDummySigBuf;
                }
                catch (Exception ex)
                {
                    // The Win32 error may arrive directly or as the inner exception, so both
                    // places are checked for the error code.
                    Win32Exception win32Exception = (ex as Win32Exception) ?? (ex.InnerException as Win32Exception);
                    // Only ERROR_MORE_DATA is swallowed, which lets the loop try again with a
                    // larger buffer; any other error is rethrown. The finally block unpins each
                    // attempt's buffer either way.
                    if ((win32Exception != null) && (WinApi.ERROR_MORE_DATA == win32Exception.NativeErrorCode))
                    {
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    gchSigBuf.Free();
                }
            }
        }

        /// <summary>
        /// подписать данные
        /// </summary>
        /// <param name="content">данные для подписи</param>
        /// <param name="acert">сертификат, которым проводится подпись</param>
        /// <returns>подпись, отдетаченый</returns>
        public byte[] SignDiadocDettached(byte[] content, X509Certificate2 acert)
        {
            return this.SignDiadoc(content, acert, true);
        }

        /// <summary>
        /// подписать данные
        /// </summary>
        /// <param name="content">данные для подписи</param>
        /// <param name="acert">сертификат, которым проводится подпись</param>
        /// <returns>подпись, аттаченая</returns>
        public byte[] SignDiadocAttached(byte[] content, X509Certificate2 acert)
        {
            return this.SignDiadoc(content, acert, false);
        }

        /// <summary>
        /// CertHelper turns the certificate's raw bytes into a native context with its private key
        /// attached, and the method pins a one-element array holding that pointer plus the content
        /// itself. The certificate's SignatureAlgorithm OID is what gets passed as the hash
        /// algorithm identifier.
        /// </summary>
        public byte[] SignDiadoc(byte[] content, X509Certificate2 acert, bool detachedSignature)
        {
            IntPtr cert = CertHelper.GetCertificateWithPrivateKey(acert.RawData);
            GCHandle certificatesHandle = GCHandle.Alloc(new IntPtr[] { cert }, GCHandleType.Pinned);
            GCHandle contentHandle = GCHandle.Alloc(content, GCHandleType.Pinned);

            try
            {
                return this.SignByHandles(content, cert, certificatesHandle, contentHandle, detachedSignature, acert.SignatureAlgorithm.Value);
            }

            finally
            {
                // Both pins are released before the native certificate context is freed, so
                // nothing pinned still points at it when it goes away. All three steps also run
                // when signing throws.
                certificatesHandle.Free();
                contentHandle.Free();
                WinApi.CertFreeCertificateContext(cert);
            }
        }

        /// <summary>
        /// административный метод подписи
        /// </summary>
        /// <param name="data">данные для подписи</param>
        /// <param name="signingCert">сертификат, который выпустит подпись</param>
        /// <returns>подпись</returns>
        public byte[] SignCMS(byte[] data, X509Certificate2 signingCert)
        {
            // привести в согласованное состояние
            ContentInfo content = new ContentInfo(data);
            // Passing true makes the signature detached, so the encoded output does not contain
            // data. Verifying it needs the original bytes, as VerifySignatureCMS requires.
            SignedCms signedCms = new SignedCms(content, true);
            CmsSigner signer = new CmsSigner(signingCert);

            signedCms.ComputeSignature(signer);

            // получить подпись отдельно
            byte[] signature = signedCms.Encode();
            return signature;
        }


        /// <summary>
        /// подписать данные способом, зависящим от алгоритма сертификата
        /// </summary>
        /// <param name="content">данные</param>
        /// <param name="cert">сертификат алгоритма</param>
        /// <returns>открепленная подпись</returns>
        public byte[] Sign(byte[] content, X509Certificate2 cert)
        {
            // The decision is made by exact friendly name. The GOST R 34.11/34.10-2001 name tries
            // the native detached signature first, and on any exception logs it and falls back to
            // SignCMS. Every other name goes straight to SignCMS, so each branch returns a
            // detached signature.
            switch (cert.SignatureAlgorithm.FriendlyName)
            {
                case "ГОСТ Р 34.11/34.10-2001":
                    // тут стандартный функционал для подписи, делаем быстрее библиотечным способом
                    try
                    {
                        return this.SignDiadocDettached(content, cert);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }

                    return this.SignCMS(content, cert);

                default:
                    // воспроизведён стандартный метод создания подписи SMIME
                    return this.SignCMS(content, cert);
            }
        }

        #endregion CTypeLinks

        /// <summary>
        /// Signer indexes are walked from 0 until the native call reports that no signer exists at
        /// that index, and the certificate of each verified signer is collected. For a message with
        /// two signers, indexes 0 and 1 succeed and index 2 ends the loop, giving a list of two.
        /// Any other failure throws instead of returning a partial list.
        /// </summary>
        public IList<X509Certificate2> VerifySignatureDD(byte[] content, byte[] signatures)
        {
            GCHandle hContent = GCHandle.Alloc(content, GCHandleType.Pinned);
            try
            {
                WinApi.CRYPT_VERIFY_MESSAGE_PARA tagParams;
                tagParams = new WinApi.CRYPT_VERIFY_MESSAGE_PARA();
                tagParams.size = Marshal.SizeOf(tagParams);
                tagParams.encoding = WinApi.PKCS_7_ASN_ENCODING | WinApi.X509_ASN_ENCODING;

                // CRYPT_E_NO_SIGNER
                const int noMoreSigners = unchecked((int)0x8009200E);

                List<X509Certificate2> result = new List<X509Certificate2>();
                // The loop has no upper bound; it ends only on the no-more-signers error or when
                // an exception is thrown.
                for (int i = 0; ; i++)
                {
                    IntPtr thumbBA;

                    bool ret = WinApi.CryptVerifyDetachedMessageSignature(
                        ref tagParams,
                        i,
                        signatures,
                        signatures.Length,
                        1,
                        new IntPtr[] { hContent.AddrOfPinnedObject() },
                        new int[] { content.Length },
                        out thumbBA);
                    if (!ret)
                    {
                        int lastError = Marshal.GetLastWin32Error();
                        if (noMoreSigners == lastError)
                        {
                            // подписантов больше нет
                            break;
                        }
                        if (WinApi.NTE_BAD_SIGNATURE == lastError)
                        {
                            throw new Exception("Неправильная подпись (NTE_BAD_SIGNATURE)");
                        }
                        else
                        {
                            throw new Exception("Неправильная подпись", new Win32Exception(lastError));
                        }
                    }
                    
                    // The certificate is built from a managed copy of its encoded bytes, so
                    // freeing the native context right after this does not affect the returned
                    // X509Certificate2.
                    result.Add(new X509Certificate2(SerializeCert(thumbBA)));
                    // освобождаем ресурсы
                    WinApi.CertFreeCertificateContext(thumbBA);
                }
                return result;
            }
            finally
            {
                hContent.Free();
            }
        }

        /// <summary>
        /// The CERT_CONTEXT structure is read at the pointer, and encodedCertificateSize bytes are
        /// copied from its encodedCertificate pointer into a managed array, which stays valid after
        /// the context is freed.
        /// </summary>
        private byte[] SerializeCert(IntPtr cert)
        {
            WinApi.CERT_CONTEXT o = (WinApi.CERT_CONTEXT)Marshal.PtrToStructure(cert, typeof(WinApi.CERT_CONTEXT));
            byte[] certRaw = new byte[o.encodedCertificateSize];
            Marshal.Copy(o.encodedCertificate, certRaw, 0, o.encodedCertificateSize);
            return certRaw;
        }

        /// <summary>
        /// The data must be an attached signed message. CheckSignature(true) verifies the
        /// signatures only, without building chains, and throws if any is invalid. The result lists
        /// each signer's certificate in SignerInfos order.
        /// </summary>
        public IList<X509Certificate2> ExtractSignatureCMS(byte[] data)
        {
            SignedCms cms = new SignedCms();
            cms.Decode(data);
            cms.CheckSignature(true);
            List<X509Certificate2> toret = new List<X509Certificate2>();
            SignerInfoEnumerator enumer = cms.SignerInfos.GetEnumerator();
            while (enumer.MoveNext())
            {
                SignerInfo info = enumer.Current;
                toret.Add(info.Certificate);
            }
            return toret;
        }

        /// <summary>
        /// This is the detached counterpart of ExtractSignatureCMS: data supplies the signed
        /// content and signatures holds the encoded message. A mismatch between them makes
        /// CheckSignature throw.
        /// </summary>
        public IList<X509Certificate2> VerifySignatureCMS(byte[] data, byte[] signatures)
        {
            ContentInfo contentInfo = new ContentInfo(data);
            SignedCms cms = new SignedCms(contentInfo, true);
            cms.Decode(signatures);
            cms.CheckSignature(true);
            List<X509Certificate2> toret = new List<X509Certificate2>();
            SignerInfoEnumerator enumer = cms.SignerInfos.GetEnumerator();
            while (enumer.MoveNext())
            {
                SignerInfo info = enumer.Current;
                toret.Add(info.Certificate);
            }
            return toret;
        }

        /// <summary>
        /// Проверить подпись
        /// </summary>
        /// <param name="content">оригинальные данные</param>
        /// <param name="signatures">подпись</param>
        /// <returns>список подписантов</returns>
        public IList<X509Certificate2> VerifySignature(byte[] content, byte[] signatures)
        {
            return this.VerifySignatureDD(content, signatures);
        }

        #region Store operation

        /// <summary>
        /// The store name is passed as null-terminated UTF-16 bytes, which is what the system-store
        /// provider reads. A zero handle becomes a Win32Exception carrying the last error.
        /// </summary>
        private IntPtr OpenStoreHandle(string name, int flags)
        {
            // CERT_STORE_PROV_SYSTEM_W
            IntPtr pStore = WinApi.CertOpenStore(new IntPtr(10), 0, IntPtr.Zero, flags, Encoding.Unicode.GetBytes(name + "\0"));

            if (IntPtr.Zero == pStore)
            {
                throw new Win32Exception();
            }

            return pStore;
        }

        /// <summary>
        /// Passing 0 as the flags closes the handle without forcing other open references to the
        /// store to be freed.
        /// </summary>
        private void CloseStore(IntPtr storeHandle)
        {
            WinApi.CertCloseStore(storeHandle, 0);
        }

        #endregion

        #region Hashing

        /// <summary>
        /// The arrays are concatenated in order and hashed once, so the result is the hash of the
        /// joined bytes, not a combination of separate hashes. For example, {1,2} and {3} hash the
        /// same as the single array {1,2,3}. A null element throws.
        /// </summary>
        public byte[] GetHashForArrayOfArrayOfBytes(byte[][] hashes, string algorithm = null)
        {
            int sumLen = 0;
            foreach (byte[] b in hashes)
            {
                sumLen += b.Length;
            }
            byte[] bytes = new byte[sumLen];
            int startIdx = 0;
            foreach (byte[] b in hashes)
            {
                b.CopyTo(bytes, startIdx);
                startIdx += b.Length;
            }
            return GetHashForArrayOfBytes(bytes, algorithm);
        }

        /// <summary>
        /// Callers wrap work in a using block, so the tracer is disposed when that block ends.
        /// </summary>
        private MethodTracer Tracer(string mname)
        {
            return new MethodTracer(log, mname);
        }

        /// <summary>
        /// Only IOException is retried, and every other exception propagates on the first attempt.
        /// On the tenth attempt the IOException is rethrown, so the final return statement is
        /// reached only if the loop exits without returning or throwing.
        /// </summary>
        private static byte[] SafeReadAllBytes(string fpath)
        {
            for (int i = 1; i <= NumberOfRetries; ++i)
            {
                try
                {
                    return File.ReadAllBytes(fpath);
                }
                catch (IOException)
                {
                    if (i >= NumberOfRetries)
                        throw;
                    // The format places the delay at index 1 and the path at index 0, which is why
                    // the arguments appear in the order path, delay.
                    log.ErrorFormat("can not read file because of IOException, will wait for {1} ms and try again. fpath=\"{0}\"", fpath, DelayOnRetry);
                    System.Threading.Thread.Sleep(DelayOnRetry);
                }
            }
            return null;
        }

        /// <summary>
        /// ContentInfo only wraps the bytes here, so the hash is computed over the file's bytes as
        /// Content returns them. The tracer covers the read and the hashing.
        /// </summary>
        public byte[] GetHashPKCS7ForFile(string fpath, string algorithm = null)
        {
            using (Tracer("GetHashPKCS7ForFile"))
            {
                byte[] fcontent = SafeReadAllBytes(fpath);
                ContentInfo contentInfo = new ContentInfo(fcontent);
                byte[] data = contentInfo.Content;
                return GetHashForArrayOfBytes(data, algorithm);
            }
        }

        /// <summary>
        /// The defaults are the provider and algorithm named in the first comment. Only the exact
        /// string "94" switches to the older pair, and any other value, including null, keeps the
        /// default. A verify-only context is acquired because no key container is needed, and each
        /// failure releases the handles acquired so far before throwing.
        /// </summary>
        public byte[] GetHashForArrayOfBytes(byte[] hashData, string algorithm = null)
        {
            // PROV_GOST_2012_256, CALG_GR3411_2012_256
            int prov_type = 80;
            uint lAlgId = 0x8021;
            if (algorithm == "94")
            {
                // PROV_GOST_2001_DH, CALG_GR3411
                prov_type = 75;
                lAlgId = 0x801E;
            }
            
            IntPtr hProv = IntPtr.Zero;
            
            if (!WinApi.CryptAcquireContext(ref hProv, null, null, prov_type, WinApi.CRYPT_VERIFYCONTEXT))
            {
                throw new Exception("CryptAcquireContext failed");
                
            }

            IntPtr hHash = IntPtr.Zero;
            
            if (!WinApi.CryptCreateHash(hProv, lAlgId, IntPtr.Zero, 0, ref hHash))
            {
                WinApi.CryptReleaseContext(hProv, 0);
                throw new Exception("CryptCreateHash failed");
            }

            if (!WinApi.CryptHashData(hHash, hashData, hashData.Length, 0))
            {
                WinApi.CryptDestroyHash(hHash);
                WinApi.CryptReleaseContext(hProv, 0);
                throw new Exception("CryptHashData failed");
            }

            // Both algorithms produce 256-bit digests, so 32 bytes fit either one. The returned
            // array is always 32 bytes long, whatever length the call writes back into
            // cbHashValue.
            uint cbHashValue = 32;
            
            byte[] bHashValue = new byte[cbHashValue];
            
            if (!WinApi.CryptGetHashParam(hHash, 2, bHashValue, ref cbHashValue, 0))
            {
                WinApi.CryptDestroyHash(hHash);
                WinApi.CryptReleaseContext(hProv, 0);
                throw new Exception("CryptGetHashParam failed");
            }

            // On the success path both handles are released here, the hash handle before the
            // provider context it was created from.
            if (IntPtr.Zero != hHash)
            {
                WinApi.CryptDestroyHash(hHash);
            }

            if (IntPtr.Zero != hProv)
            {
                WinApi.CryptReleaseContext(hProv, 0);
            }

            return bHashValue;
        }
        #endregion

        #region Debug Helpers

        /// <summary>
        /// The result is the friendly name followed by the OID in parentheses when a friendly name
        /// exists, otherwise just the dotted OID value.
        /// </summary>
        private static string OidToString(Oid oid)
        {
            string st = oid.FriendlyName;
            return string.IsNullOrEmpty(st) ? oid.Value : string.Format("{1} ({0})", oid.Value, st);
        }


        /// <summary>
        /// The prefix, a separator and the value go out as three separate debug entries.
        /// </summary>
        private static void TraceAsnEncodedData(string prefix, AsnEncodedData aed)
        {
            log.Debug(prefix);
            log.Debug(" - ");
            log.Debug(aed.ToString());
        }

        /// <summary>
        /// Content type, signing time and document description attributes get a labeled trace. Any
        /// other attribute is logged through ToString and then Format(false), which gives a
        /// single-line rendering.
        /// </summary>
        private static void TraceAsnEncodedData(AsnEncodedData aed)
        {
            Pkcs9ContentType ct = aed as Pkcs9ContentType;
            if (ct != null)
            {
                TraceAsnEncodedData(Cryptography.OidToString(ct.ContentType), aed);
                return;
            }

            Pkcs9SigningTime st = aed as Pkcs9SigningTime;
            if (st != null)
            {
                TraceAsnEncodedData("some time", aed);
                return;
            }

            Pkcs9DocumentDescription dn = aed as Pkcs9DocumentDescription;
            if (dn != null)
            {
                TraceAsnEncodedData(dn.DocumentDescription, aed);
                return;
            }

            log.Debug(aed.ToString());
            log.Debug(" ");
            log.Debug(aed.Format(false));
        }

        /// <summary>
        /// For each attribute the OID line is logged first, followed by an indented trace of every
        /// value it carries.
        /// </summary>
        private static void TraceCryptographicAttributes(CryptographicAttributeObjectCollection attributes)
        {
            CryptographicAttributeObjectEnumerator ee = attributes.GetEnumerator();
            while (ee.MoveNext())
            {
                CryptographicAttributeObject obj = ee.Current;
                log.Debug(Cryptography.OidToString(obj.Oid));
                log.Debug(":");
                log.Debug("");

                var ee2 = obj.Values.GetEnumerator();
                while (ee2.MoveNext())
                {
                    log.Debug("    ");
                    TraceAsnEncodedData(ee2.Current);
                    log.Debug("");
                }
            }
        }

        /// <summary>
        /// For each signer the thumbprint is logged, followed by its signed and then its unsigned
        /// attributes.
        /// </summary>
        private static void TraceSignedCms(SignedCms signedMessage)
        {
            SignerInfoEnumerator ee = signedMessage.SignerInfos.GetEnumerator();
            while (ee.MoveNext())
            {
                SignerInfo signerInfo = ee.Current;
                log.DebugFormat("thumbprint: \"{0}\"", signerInfo.Certificate.Thumbprint);
                log.Debug("SignedAttributes:");
                Cryptography.TraceCryptographicAttributes(signerInfo.SignedAttributes);
                log.Debug("UnsignedAttributes:");
                Cryptography.TraceCryptographicAttributes(signerInfo.UnsignedAttributes);
            }
        }
        #endregion

        /// <summary>
        /// The input must be an enveloped, attached signed message addressed to a certificate in
        /// the current user's personal store. A bad signature or a failed decryption throws rather
        /// than returning false, so true is the only value ever returned. Only the embedded content
        /// is written out.
        /// </summary>
        public bool DecryptAndVerify(string filename, string filenameOut)
        {
            byte[] content = File.ReadAllBytes(filename);
            byte[] decrypted = Decrypt(content);

            SignedCms p7 = new SignedCms();
            p7.Decode(decrypted);
            p7.CheckSignature(true);
            File.WriteAllBytes(filenameOut, p7.ContentInfo.Content);
            return true;
        }

        public bool DecryptAndVerify(string encryptedContent, ref string decryptedContent)
        {
            // The input is Base64, and the verified content is decoded as UTF-8, so binary content
            // does not come through this overload intact.
            byte[] decoded = Convert.FromBase64String(encryptedContent);
            byte[] decrypted = Decrypt(decoded);

            SignedCms p7 = new SignedCms();
            p7.Decode(decrypted);
            p7.CheckSignature(true);
            decryptedContent = System.Text.Encoding.UTF8.GetString(p7.ContentInfo.Content);
            return true;
        }

        /// <summary>
        /// This works like the file-to-file overload, but it hands back the verified content bytes
        /// instead of writing them to disk.
        /// </summary>
        public bool DecryptAndVerify(string filename, ref byte[] decryptedContent)
        {
            byte[] content = File.ReadAllBytes(filename);
            byte[] decrypted = Decrypt(content);

            SignedCms p7 = new SignedCms();
            p7.Decode(decrypted);
            p7.CheckSignature(true);
            decryptedContent = p7.ContentInfo.Content;
            return true;
        }

        /// <summary>
        /// The message is decrypted and decoded but its signature is never checked. The first
        /// signer's certificate is returned after its serial number is logged, or null if the
        /// message has no signers.
        /// </summary>
        public X509Certificate2 getCertificateByContent(byte[] fileContent)
        {
            byte[] decrypted = Decrypt(fileContent);

            SignedCms p7 = new SignedCms();
            p7.Decode(decrypted);
            SignerInfoEnumerator enumer = p7.SignerInfos.GetEnumerator();
            while (enumer.MoveNext())
            {
                SignerInfo next = enumer.Current;
                log.Debug(next.Certificate.SerialNumber);
                return next.Certificate;
            }
            return null;
        }

        /// <summary>
        /// The output is Base64 of the transformed bytes, and null input gives null.
        /// FlushFinalBlock runs before ToArray so the last padded block is included. For example,
        /// an encryptor with 8-byte blocks and PKCS7 padding turns empty input into 8 bytes, which
        /// is 12 Base64 characters.
        /// </summary>
        public string Transform(byte[] text, ICryptoTransform transform)
        {
            if (text == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(text, 0, text.Length);
                cs.FlushFinalBlock();
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// This does the same work as Transform but returns the raw transformed bytes instead of
        /// Base64.
        /// </summary>
        public static byte[] sTransform(byte[] bytes, ICryptoTransform transform)
        {
            if (bytes == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
            {
                cs.Write(bytes, 0, bytes.Length);
                cs.FlushFinalBlock();
                return stream.ToArray();
            }
        }


        /// <summary>
        /// The text holds the subject, the validity dates as short dates in the current culture,
        /// and the serial number, each on its own indented line.
        /// </summary>
        public static string TraceCertificate(X509Certificate2 cert)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendFormat("    subject: {0}", cert.Subject);
            sb.AppendLine();
            sb.AppendFormat("    valid date: {0} - {1}", cert.NotBefore.ToShortDateString(), cert.NotAfter.ToShortDateString());
            sb.AppendLine();
            sb.AppendFormat("    serial number: {0}", cert.SerialNumber);
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// The certificate is first looked up in the given store, which is opened read-only.
        /// Outside the personal store, presence is enough for true. For the personal store,
        /// CheckEncryptDecryptByCertificate must also find a local copy with a private key and,
        /// when asked, pass a round-trip test.
        /// </summary>
        public static bool CheckCertificateInstalled(X509Certificate2 acert, StoreName sName, StoreLocation sLocation, bool check_encrypt_decrypt)
        {
            X509Store store = new X509Store(sName, sLocation);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection certs = store.Certificates;
                if (certs == null || (!certs.Contains(acert)))
                {
                    log.Debug("can not find certificate in store..");
                    return false;
                }
            }
            finally
            {
                store.Close();
                store = null;
                GC.Collect();
            }

            if (StoreName.My != sName)
                return true;

            return CheckEncryptDecryptByCertificate(acert, check_encrypt_decrypt);
        }

        /// <summary>
        /// The certificate is located by thumbprint among the current user's certificates with
        /// private keys. The round-trip test encrypts to that certificate, decrypts through the
        /// native store, and compares the result with the original text. Any exception during the
        /// test counts as false.
        /// </summary>
        private static bool CheckEncryptDecryptByCertificate(X509Certificate2 acert, bool check_encrypt_decrypt)
        {
            X509Certificate2 real_cert = FindLocalCertificateByThumbprint(acert.Thumbprint);
            if (real_cert == null)
            {
                log.Debug("can not find local certificate with key..");
                return false;
            }
            if (!check_encrypt_decrypt)
                return true;
            try
            {
                Cryptography cryptography = Cryptography.Instance;
                const string test = "premature optimization is the root of all evil";
                // Each char takes two bytes in the copy, so the 46-character test string becomes
                // 92 bytes in machine byte order.
                byte[] testBytes = new byte[test.Length*2];
                Buffer.BlockCopy(test.ToCharArray(), 0, testBytes, 0, testBytes.Length);
                byte[] encrypted = cryptography.Encrypt(testBytes, real_cert);
                byte[] decrypted = cryptography.Decrypt(encrypted);
                // The conversion reverses the byte copy above. The string compares equal only if
                // the decrypt found the matching private key and returned all 92 bytes unchanged.
                char[] chars = new char[decrypted.Length / 2];
                Buffer.BlockCopy(decrypted, 0, chars, 0, decrypted.Length);
                string decValue = new String(chars);
                log.DebugFormat("text \"{0}\" descrypted to \"{1}\"", test, decValue);
                return decValue.Equals(test);
            }
            catch (Exception ex)
            {
                log.Error("can not check personal certificate installation", ex);
                return false;
            }
        }

        /// <summary>
        /// The thumbprint is matched as a case-insensitive prefix, so "AB12" matches any thumbprint
        /// that starts with those characters. The first match in store enumeration order is
        /// returned.
        /// </summary>
        public static X509Certificate2 FindLocalCertificateByThumbprint(string thumbprint)
        {
            foreach (X509Certificate2 acert in Instance.GetPersonalCertificatesWithPrivateKey())
            {
                string ActiveX_Thumbprint = acert.Thumbprint;
                if ((ActiveX_Thumbprint != null) && (ActiveX_Thumbprint.StartsWith(thumbprint, StringComparison.InvariantCultureIgnoreCase)))
                    return acert;
            }
            return null;
        }

        /// <summary>
        /// If the certificate is already present, the method returns true at once without the
        /// private-key or round-trip checks. Otherwise it adds the certificate, closes the store,
        /// and returns the result of CheckCertificateInstalled. Any exception is logged along with
        /// the certificate details and gives false.
        /// </summary>
        public static bool InstallCertificateIfNotInstalled(X509Certificate2 cert, StoreName sName
            , StoreLocation sLocation, bool check_encrypt_decrypt)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Certificate: {0}", TraceCertificate(cert));
                }
                X509Store store = new X509Store(sName, sLocation);
                store.Open(OpenFlags.ReadWrite);
                try
                {
                    X509Certificate2Collection present = store.Certificates;
                    if (present != null)
                    {
                        if (present.Contains(cert))
                        {
                            log.Debug("certificete is installed already!");
                            return true;
                        }
                    }
                    log.Debug("installing..");
                    store.Add(cert);
                    log.Debug("certificate is installed.");
                }
                finally
                {
                    store.Close();
                    store = null;
                    GC.Collect();
                }
                return CheckCertificateInstalled(cert, sName, sLocation, check_encrypt_decrypt);
            }
            catch (Exception e)
            {
                log.Error("can not instal certificete", e);
                log.Error(TraceCertificate(cert));
                return false;
            }
        }

        /// <summary>
        /// This removes the certificate when the store holds it and returns true when it is already
        /// absent. After a removal the method returns the negation of CheckCertificateInstalled, so
        /// success means the certificate can no longer be found, or for the personal store no
        /// longer passes the key checks.
        /// </summary>
        public static bool UninstallCertificateIfNotInstalled(X509Certificate2 cert, StoreName sName
            , StoreLocation sLocation, bool check_encrypt_decrypt)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Certificate: {0}", TraceCertificate(cert));
                }
                X509Store store = new X509Store(sName, sLocation);
                store.Open(OpenFlags.ReadWrite);
                try
                {
                    X509Certificate2Collection present = store.Certificates;
                    if ((present == null) || (!present.Contains(cert)))
                    {
                        log.Debug("certificete is not installed already!");
                        return true;
                    }
                    log.Debug("uninstalling..");
                    store.Remove(cert);
                    log.Debug("certificate is uninstalled.");
                }
                finally
                {
                    store.Close();
                    store = null;
                    GC.Collect();
                }
                return !CheckCertificateInstalled(cert, sName, sLocation, check_encrypt_decrypt);
            }
            catch (Exception e)
            {
                log.Error("can not uninstal certificete", e);
                log.Error(TraceCertificate(cert));
                return false;
            }
        }
        /// <summary>
        /// Static fields are initialized in textual order and this one comes last, so log and
        /// isWin2000 are already set when the constructor runs and when Instance is first read.
        /// </summary>
        static Cryptography m_Instance = new Cryptography();
    }
}
