/*
 * Finds a certificate in the current user's personal system store by the SHA-1 hash of its encoded
 * bytes. It returns the certificate's native context only when the certificate carries a key
 * provider property. The hash is computed in managed code and pinned so the native search can read
 * it through a CRYPT_BLOB. The store handle and the pin are released in the finally block on every
 * path. The caller owns the returned context.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace NORROTO.Crypto
{
    public static class CertHelper
    {
        /// <summary>
        /// Finds the certificate with these raw bytes in the current user's My store and returns
        /// its context (PCCERT_CONTEXT) when a private key is linked to it. The caller frees it
        /// with CertFreeCertificateContext.
        /// </summary>
        public static IntPtr GetCertificateWithPrivateKey(byte[] raw)
        {
            // CertFindCertificateInStore with CERT_FIND_SHA1_HASH matches the SHA-1 of the whole
            // encoded certificate, so hashing raw gives the value to search for; a null raw makes
            // ComputeHash throw before any store is opened.
            byte[] thumbprint;
            using (SHA1 sha1 = SHA1.Create())
            {
                thumbprint = sha1.ComputeHash(raw);
            }

            // CERT_STORE_PROV_SYSTEM_W, CERT_SYSTEM_STORE_CURRENT_USER | CERT_STORE_READONLY_FLAG
            IntPtr store = WinApi.CertOpenStore(new IntPtr(10), 0, IntPtr.Zero, 0x10000 | 0x8000, Encoding.Unicode.GetBytes("my\0"));
            // CertOpenStore is declared with SetLastError, so the parameterless Win32Exception
            // picks up the native error code.
            if (IntPtr.Zero == store)
                throw new Win32Exception();

            // Pinned so the address placed in blob.data stays fixed while native code reads it;
            // freed in finally.
            GCHandle hash = GCHandle.Alloc(thumbprint, GCHandleType.Pinned);
            try
            {
                WinApi.CRYPT_BLOB blob = new WinApi.CRYPT_BLOB();
                blob.dataSize = thumbprint.Length;
                blob.data = hash.AddrOfPinnedObject();

                IntPtr cert = WinApi.CertFindCertificateInStore(store, WinApi.X509_ASN_OR_PKCS7_ENCODING, 0, WinApi.CERT_FIND_SHA1_HASH, ref blob, IntPtr.Zero);
                if (IntPtr.Zero == cert)
                    throw new CryptographicException("Сертификат не найден в хранилище \"Личные\"", new Win32Exception());

                // Passing IntPtr.Zero only asks for the property size, so success alone shows the
                // key provider property is present.
                int size = 0;
                if (!WinApi.CertGetCertificateContextProperty(cert, WinApi.CERT_KEY_PROV_INFO_PROP_ID, IntPtr.Zero, ref size))
                {
                    // The error is captured before CertFreeCertificateContext runs, since that
                    // call may overwrite the last Win32 error.
                    Win32Exception ex = new Win32Exception();
                    WinApi.CertFreeCertificateContext(cert);
                    throw new CryptographicException("У сертификата нет закрытого ключа", ex);
                }
                // Closing the store with flag 0 in finally leaves this context usable; the caller
                // must free it.
                return cert;
            }
            finally
            {
                hash.Free();
                WinApi.CertCloseStore(store, 0);
            }
        }
    }
}
