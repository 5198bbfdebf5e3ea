/*
 * One signature: optional time, signer, raw bytes, thumbprint, validity flags for certificate and
 * signature, and two ids.
 */
using System;

namespace NORROTO.Kernel
{
	public interface ISignature
	{
		DateTime? Time { get; set; }
		ISigner Signer { get; set; }
		byte[] RawData { get; set; }
		string Thumbprint { get; set; }
		bool CertificateIsValid { get; set; }
		bool SignartureIsValid { get; set; }
		string id_Signature { get; set; }
		string id_Diadoc { get; set; }
	}
}
