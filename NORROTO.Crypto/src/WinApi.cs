/*
 * Declares P/Invoke signatures and sequential-layout mirrors of CryptoAPI structures from crypt32
 * and advapi32. Struct fields follow native order, and size fields are filled with Marshal.SizeOf,
 * so layout depends on process bitness. Every import sets SetLastError, so callers can build a
 * Win32Exception after a failed call. Several functions follow a two-call pattern: a first call
 * with a null output buffer returns the needed size, and a second call fills the buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace NORROTO.Crypto
{
    /// <summary>
    /// CryptoAPI (crypt32, advapi32) structures, constants and functions that Cryptography and
    /// StreamSignHelper call.
    /// </summary>
    public static class WinApi
    {
        public const int X509_ASN_ENCODING = 0x00000001;
        public const int PKCS_7_ASN_ENCODING = 0x00010000;
        /// <summary>
        /// Both encoding flags OR'ed into one int (0x00010001), which the message and certificate
        /// functions accept together.
        /// </summary>
        public const int X509_ASN_OR_PKCS7_ENCODING = X509_ASN_ENCODING | PKCS_7_ASN_ENCODING;
        public const int CMSG_SIGNED = 2;
        /// <summary>
        /// Detached signing keeps the signed content out of the encoded message, so it must be
        /// supplied again for verification.
        /// </summary>
        public const int CMSG_DETACHED_FLAG = 0x00000004;
        /// <summary>
        /// Declared uint because the high bit is set; as an int constant it would need an unchecked
        /// cast.
        /// </summary>
        public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
        /// <summary>
        /// Returned when an output buffer is smaller than the size the call needs.
        /// </summary>
        public const int ERROR_MORE_DATA = 234;
        /// <summary>
        /// An HRESULT with the high bit set; the unchecked cast keeps its bit pattern as a negative
        /// int.
        /// </summary>
        public const int NTE_BAD_SIGNATURE = unchecked((int)0x80090006);
        /// <summary>
        /// With this find type, pvFindPara is a CRYPT_BLOB that holds the 20-byte SHA-1 hash, as
        /// CertHelper builds it.
        /// </summary>
        public const int CERT_FIND_SHA1_HASH = 0x00010000;
        /// <summary>
        /// CertHelper queries this property to decide whether a private key is linked to a
        /// certificate.
        /// </summary>
        public const int CERT_KEY_PROV_INFO_PROP_ID = 2;

        /// <summary>
        /// A count followed by a pointer. On 64-bit the int is padded so the pointer is 8-aligned.
        /// The struct does not own data; the caller keeps the bytes pinned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_BLOB
        {
            public int dataSize;
            public IntPtr data;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_ALGORITHM_IDENTIFIER
        {
            /// <summary>
            /// Marshalled as a pointer to an ANSI string, matching the native pszObjId field that
            /// holds an OID.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string objectIdAnsiString;
            public CRYPT_BLOB parameters;
        }

        /// <summary>
        /// Mirrors the native CERT_CONTEXT, so a context pointer such as the one CertHelper returns
        /// can be read with Marshal.PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CERT_CONTEXT
        {
            public int certificateEncodingType;
            public IntPtr encodedCertificate;
            public int encodedCertificateSize;
            public IntPtr certificateInformation;
            public IntPtr certificateStore;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_SIGN_MESSAGE_PARA
        {
            /// <summary>
            /// Must be set to Marshal.SizeOf of this struct before the call; the algorithm
            /// identifier below is embedded by value, not by pointer.
            /// </summary>
            public int size;
            public int encoding;
            public IntPtr signerCertificate;
            public CRYPT_ALGORITHM_IDENTIFIER hashAlgorithm;
            public IntPtr hashAuxInfo;
            public int certificatesCount;
            public IntPtr certificates;
            public int crlCount;
            public IntPtr crls;
            public int authenticatedAttributesCount;
            public IntPtr authenticatedAttributes;
            public int unauthenticatedAttributesCount;
            public IntPtr unauthenticatedAttributes;
            public int flags;
            public int innerContentType;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_VERIFY_MESSAGE_PARA
        {
            public int size;
            public int encoding;
            public IntPtr cryptProvider;
            /// <summary>
            /// Raw function pointer and argument, passed through as given.
            /// </summary>
            public IntPtr getSignerCertificateCallback;
            public IntPtr callbackArgument;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CRYPT_DECRYPT_MESSAGE_PARA
        {
            public int size;
            public int encoding;
            /// <summary>
            /// Number of handles in the array that certStores points to.
            /// </summary>
            public int certStoresCount;
            public IntPtr certStores;
            public int flags;

            /// <summary>
            /// Parameters that look the key up in the one store whose handle is pinned in storeHandle.
            /// </summary>
            public static CRYPT_DECRYPT_MESSAGE_PARA CreateForPinnedStoreHandle(GCHandle storeHandle)
            {
                CRYPT_DECRYPT_MESSAGE_PARA para = new CRYPT_DECRYPT_MESSAGE_PARA();
                // Differs by bitness: on 64-bit three ints, 4 bytes of padding, an 8-byte pointer
                // and a padded int give 32; on 32-bit the five 4-byte fields give 20.
                para.size = Marshal.SizeOf(typeof(CRYPT_DECRYPT_MESSAGE_PARA));
                para.encoding = X509_ASN_OR_PKCS7_ENCODING;
                para.certStoresCount = 1;
                para.certStores = storeHandle.AddrOfPinnedObject();
                return para;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CMSG_SIGNER_ENCODE_INFO
        {
            public int cbSize;
            /// <summary>
            /// Pointer to the signer's CERT_INFO, the structure that a CERT_CONTEXT's
            /// certificateInformation field points to.
            /// </summary>
            public IntPtr pCertInfo;
            public IntPtr hCryptProvOrhNCryptKey;
            public int dwKeySpec;
            public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
            public IntPtr pvHashAuxInfo;
            public int cAuthAttr;
            public IntPtr rgAuthAttr;
            public int cUnauthAttr;
            public IntPtr rgUnauthAttr;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CMSG_SIGNED_ENCODE_INFO
        {
            public int cbSize;
            public int cSigners;
            /// <summary>
            /// Points to an unmanaged array of cSigners CMSG_SIGNER_ENCODE_INFO structures.
            /// </summary>
            public IntPtr rgSigners;
            public int cCertEncoded;
            public IntPtr rgCertEncoded;
            public int cCrlEncoded;
            public IntPtr rgCrlEncoded;
        }

        /// <summary>
        /// Native code calls this with successive chunks of encoded output, with fFinal true on the
        /// last chunk. Because the delegate is marshalled as a function pointer, it must stay
        /// referenced while the message is open.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate bool StreamOutputCallbackDelegate(IntPtr pvArg, IntPtr pbData, int cbData, [MarshalAs(UnmanagedType.Bool)] bool fFinal);

        [StructLayout(LayoutKind.Sequential)]
        public struct CMSG_STREAM_INFO
        {
            public int cbContent;
            /// <summary>
            /// Marshalled as a native function pointer when the struct is passed by ref.
            /// </summary>
            public StreamOutputCallbackDelegate pfnStreamOutput;
            public IntPtr pvArg;
        }

        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, int dwProvType, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, int dwFlags);

        /// <summary>
        /// Hash lifecycle: create, feed with CryptHashData, read with CryptGetHashParam, then
        /// release with CryptDestroyHash.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr hProv, uint algId, IntPtr hKey, int dwFlags, ref IntPtr phHash);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, int dwDataLen, int dwFlags);

        /// <summary>
        /// pdwDataLen carries the buffer size in and the actual length out; a null buffer queries
        /// the size.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptGetHashParam(IntPtr hHash, int dwParam, byte[] pbData, ref uint pdwDataLen, int dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyHash(IntPtr hHash);

        /// <summary>
        /// With stream info, encoded output goes to the callback instead of a buffer.
        /// CryptMsgUpdate is called per chunk with fFinal set on the last one, then CryptMsgClose.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern IntPtr CryptMsgOpenToEncode(int dwMsgEncodingType, int dwFlags, int dwMsgType, ref CMSG_SIGNED_ENCODE_INFO pvMsgEncodeInfo, [MarshalAs(UnmanagedType.LPStr)] string pszInnerContentObjID, ref CMSG_STREAM_INFO pStreamInfo);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptMsgUpdate(IntPtr hCryptMsg, IntPtr pbData, int cbData, bool fFinal);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptMsgClose(IntPtr hCryptMsg);

        /// <summary>
        /// Call with pbSignedBlob as IntPtr.Zero to get the size in pcbSignedBlob, then again with
        /// a buffer that large.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptSignMessage(ref CRYPT_SIGN_MESSAGE_PARA pSignPara, bool fDetachedSignature, int cToBeSigned, IntPtr[] rgpbToBeSigned, int[] rgcbToBeSigned, IntPtr pbSignedBlob, ref int pcbSignedBlob);

        /// <summary>
        /// Same two-call sizing: pbDecrypted as IntPtr.Zero first returns the needed length in
        /// pcbDecrypted.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptDecryptMessage(ref CRYPT_DECRYPT_MESSAGE_PARA pDecryptPara, IntPtr pbEncryptedBlob, int cbEncryptedBlob, IntPtr pbDecrypted, ref int pcbDecrypted, IntPtr ppXchgCert);

        /// <summary>
        /// Because ppSignerCert is an out parameter, a pointer is always passed, and the signer
        /// context it receives is freed with CertFreeCertificateContext.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptVerifyDetachedMessageSignature(ref CRYPT_VERIFY_MESSAGE_PARA pVerifyPara, int dwSignerIndex, byte[] pbDetachedSignBlob, int cbDetachedSignBlob, int cToBeSigned, IntPtr[] rgpbToBeSigned, int[] rgcbToBeSigned, out IntPtr ppSignerCert);

        /// <summary>
        /// The provider is an IntPtr because predefined providers are small integer ids, and pvPara
        /// is byte[] so a null-terminated UTF-16 store name can be passed.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern IntPtr CertOpenStore(IntPtr lpszStoreProvider, int dwMsgAndCertEncodingType, IntPtr hCryptProv, int dwFlags, byte[] pvPara);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertCloseStore(IntPtr hCertStore, int dwFlags);

        /// <summary>
        /// pPrevCertContext as IntPtr.Zero starts the search at the beginning of the store; a match
        /// is returned as a context the caller frees.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern IntPtr CertFindCertificateInStore(IntPtr hCertStore, int dwCertEncodingType, int dwFindFlags, int dwFindType, ref CRYPT_BLOB pvFindPara, IntPtr pPrevCertContext);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertGetCertificateContextProperty(IntPtr pCertContext, int dwPropId, IntPtr pvData, ref int pcbData);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CertFreeCertificateContext(IntPtr pCertContext);
    }
}
