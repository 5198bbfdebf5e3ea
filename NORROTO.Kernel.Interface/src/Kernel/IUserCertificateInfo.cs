/*
 * Holds an optional date until which the active certificate applies.
 */
using System;


namespace NORROTO.Kernel
{
	public interface IUserCertificateInfo
	{
		DateTime? ActiveCertificateTill { get; set; }
	}
}
