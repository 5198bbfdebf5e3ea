using System;

namespace NORROTO.Kernel
{
	/// <summary>
	/// Everything known about a user, including the active certificate and the time of the last
	/// edit.
	/// </summary>
	public interface IUserDetails : IUserFields, IUser, IUserNamedBase, IUserBase, IBlockable, INaturalPersonName, IInnIdentity, IUserCertificateInfo, IBlockableDetails, IUserClientDetails
	{
		byte[] ActiveCertificateRawData { get; set; }
		DateTime DateLastEdit { get; set; }
		string id_Diadoc { get; set; }
		/// <summary>
		/// Certificate the user signs with in Diadoc.
		/// </summary>
		byte[] DiadocCertificateRawData { get; set; }
    }
}
