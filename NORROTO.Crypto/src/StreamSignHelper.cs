/*
 * Signs a stream as a CMS signed message through the Windows CryptoAPI streaming functions and
 * writes the encoded result to another stream. Encode passes the chain certificates and a signer
 * description to CryptMsgOpenToEncode, then feeds the input to CryptMsgUpdate in blocks. The
 * native code hands the encoded bytes back through StreamOutputCallback, which writes them to the
 * output stream that Encode stored in a field. The pinned buffer, the unmanaged memory, the
 * provider handle and the message handle are released in a finally block, whatever fails.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using NORROTO.Crypto;
namespace NORROTO {

  internal class StreamSignHelper {
    /// <summary>
    /// Output stream of the current Encode call; it is set before the message is opened because the
    /// callback writes every encoded chunk here.
    /// </summary>
    private Stream m_callbackFile;
    private const int BlockSize = 1024 * 1000;

    /// <summary>
    /// Copies each native chunk into a new managed array, because Stream.Write cannot take an
    /// unmanaged pointer; returning true lets encoding continue.
    /// </summary>
    private bool StreamOutputCallback(IntPtr pvArg, IntPtr pbData, int cbData, bool fFinal) {
      if (cbData == 0) {
        return true; //done
      }
      byte[] data = new byte[cbData];
      Marshal.Copy(pbData, data, 0, cbData);
      m_callbackFile.Write(data, 0, cbData);
      return true;
    }

    public delegate void ProgressBar(long dwFileSize, long dwRemaining);

    public ProgressBar progress;

    /// <summary>
    /// The message ends with the last Win32 error number, and the same error code is wrapped as the
    /// inner Win32Exception.
    /// </summary>
    private static Exception CreateException(string txt) {
      System.ComponentModel.Win32Exception exception = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
      return new CryptographicException(txt + Marshal.GetLastWin32Error(), exception);
    }

    public void Encode(X509Certificate2 cert, Stream inFile, Stream outFile, bool detached) {
      GCHandle pinnedArray = new GCHandle();
      IntPtr hCryptProv = IntPtr.Zero;
      IntPtr signerPtr = IntPtr.Zero;
      IntPtr certCollectionPtr = IntPtr.Zero;
      IntPtr hCryptMsg = IntPtr.Zero;
      IntPtr ptr = IntPtr.Zero;
      try {
        long fileSize = inFile.Length;
        byte[] fileData = new byte[BlockSize];
        m_callbackFile = outFile;

        X509Chain chain = new X509Chain();
        chain.Build(cert);

        // The array holds one fewer certificate than the chain, so the last chain element is left
        // out, except for a chain of one. Element 0 is the certificate being signed with.
        X509Certificate2[] rawChainCertificates = new X509Certificate2[Math.Max(chain.ChainElements.Count - 1, 1)];
        int i = 0;
        foreach (X509ChainElement element in chain.ChainElements) {
          rawChainCertificates[i] = element.Certificate;
          i++;
          if (i == rawChainCertificates.Length) {
            break;
          }
        }

        WinApi.CERT_CONTEXT[] chainCertificates = new WinApi.CERT_CONTEXT[rawChainCertificates.Length];
        i = 0;
        foreach (X509Certificate2 rawCert in rawChainCertificates) {
          // The copied CERT_CONTEXT holds pointers into the certificate's native memory, so the
          // blobs and pCertInfo built from it stay valid only while the certificates are alive.
          chainCertificates[i] = (WinApi.CERT_CONTEXT)Marshal.PtrToStructure(rawCert.Handle, typeof(WinApi.CERT_CONTEXT));
          i++;
        }

        // build array of CRYPT_BLOB
        WinApi.CRYPT_BLOB[] blobs = new WinApi.CRYPT_BLOB[chainCertificates.Length];
        for (i = 0; i < chainCertificates.Length; i++) {
          blobs[i].dataSize = chainCertificates[i].encodedCertificateSize;
          blobs[i].data = chainCertificates[i].encodedCertificate;
        }

        // The key must be CSP-based so that its container and provider can be reopened natively
        // below.
        ICspAsymmetricAlgorithm privKey = rawChainCertificates[0].PrivateKey as ICspAsymmetricAlgorithm;
        if (null == privKey)
          throw new CryptographicException("Private key dosn't support ICspAsymmetricAlgorithm interface");

        if (!WinApi.CryptAcquireContext(
          ref hCryptProv,
          privKey.CspKeyContainerInfo.KeyContainerName,
          privKey.CspKeyContainerInfo.ProviderName,
          privKey.CspKeyContainerInfo.ProviderType,
          0))
          throw CreateException("CryptAcquireContext error #");

        // build signer info
        WinApi.CMSG_SIGNER_ENCODE_INFO signerInfo = new WinApi.CMSG_SIGNER_ENCODE_INFO();
        signerInfo.cbSize = Marshal.SizeOf(signerInfo);
        signerInfo.pCertInfo = chainCertificates[0].certificateInformation;
        signerInfo.hCryptProvOrhNCryptKey = hCryptProv;
        signerInfo.dwKeySpec = (int)privKey.CspKeyContainerInfo.KeyNumber;
        signerInfo.HashAlgorithm.objectIdAnsiString = cert.SignatureAlgorithm.Value;

        // build signed info
        WinApi.CMSG_SIGNED_ENCODE_INFO signedInfo = new WinApi.CMSG_SIGNED_ENCODE_INFO();
        signedInfo.cbSize = Marshal.SizeOf(signedInfo);
        signedInfo.cSigners = 1;
        // The signer struct is copied to unmanaged memory because rgSigners takes a pointer; the
        // memory is freed in finally.
        signerPtr = Marshal.AllocHGlobal(Marshal.SizeOf(signerInfo));
        Marshal.StructureToPtr(signerInfo, signerPtr, false);
        signedInfo.rgSigners = signerPtr;
        signedInfo.cCertEncoded = blobs.Length;
        // The blobs are laid out back to back, with blob i at offset i times the struct size.
        certCollectionPtr = Marshal.AllocHGlobal(Marshal.SizeOf(blobs[0])*blobs.Length);
        for (i = 0; i < blobs.Length; i++) {
          Marshal.StructureToPtr(blobs[i],new IntPtr(certCollectionPtr.ToInt64()+Marshal.SizeOf(blobs[i])*i), false);
        }
        signedInfo.rgCertEncoded = certCollectionPtr;

        // create stream recipient
        WinApi.CMSG_STREAM_INFO streamInfo = new WinApi.CMSG_STREAM_INFO();
        // A size that does not fit the int field is passed as -1 rather than being truncated.
        if (fileSize > Int32.MaxValue)
          streamInfo.cbContent = -1;
        else
          streamInfo.cbContent = (int)fileSize;
        streamInfo.pfnStreamOutput = new WinApi.StreamOutputCallbackDelegate(StreamOutputCallback);

        int dwFlags = 0;
        if (detached)
          dwFlags |= WinApi.CMSG_DETACHED_FLAG;
        dwFlags |= 512;

        // open stream for encoding
        hCryptMsg = WinApi.CryptMsgOpenToEncode(
          WinApi.X509_ASN_OR_PKCS7_ENCODING, // our encoding type
          dwFlags, // flags - see documentation
          WinApi.CMSG_SIGNED, // message type - we need an encoded and signed message
          ref signedInfo, // signing info - as above
          null, // OID of the inner content - we don't use it
          ref streamInfo); // struct with streaming parameters


        if (hCryptMsg.Equals(IntPtr.Zero))
          throw CreateException("CryptMsgOpenToEncode error #");

        // read file, put in chunks of BlockSize
        pinnedArray = GCHandle.Alloc(fileData, GCHandleType.Pinned);
        ptr = pinnedArray.AddrOfPinnedObject();

        long remaining = fileSize;
        int last;
        // The first read asks for one block, or for the whole input when it is smaller than a
        // block.
        if (fileSize < BlockSize) {
          last = (int)fileSize;
        } else {
          last = BlockSize;
        }
        // The final flag is set when a read covers all that is left. With 2,500,000 bytes the
        // reads are 1,024,000, 1,024,000 and 452,000, and the last is marked final. Empty input
        // makes no update call at all, and a stream that ends early throws EndOfStreamException.
        for (; remaining > 0; ) {
          int read = inFile.Read(fileData, 0, last);
          if (read == 0)
            throw new EndOfStreamException();
          if (!WinApi.CryptMsgUpdate(hCryptMsg, ptr, read, remaining <= read)) {
            throw CreateException("CryptMsgUpdate error #");
          }
          remaining -= read;
          if (remaining < last)
            last = (int)remaining;
          // Progress receives the total size and the bytes still unread after each block.
          if (null != progress)
            progress(fileSize, remaining);
        }
        // Native code calls the delegate and reads the certificates' data up to the final update,
        // so neither may be collected before here.
        GC.KeepAlive(streamInfo.pfnStreamOutput);
        GC.KeepAlive(rawChainCertificates);
      } finally {
        // Each release is guarded, so a failure partway through frees only what was actually
        // acquired.
        if (pinnedArray.IsAllocated)
          pinnedArray.Free();
        if (!certCollectionPtr.Equals(IntPtr.Zero))
          Marshal.FreeHGlobal(certCollectionPtr);
        if (!signerPtr.Equals(IntPtr.Zero))
          Marshal.FreeHGlobal(signerPtr);
        if (!hCryptProv.Equals(IntPtr.Zero))
          WinApi.CryptReleaseContext(hCryptProv, 0);
        if (!hCryptMsg.Equals(IntPtr.Zero))
          WinApi.CryptMsgClose(hCryptMsg);
      }
    }
  }
}
