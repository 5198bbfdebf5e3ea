/*
 * Editable user fields: person name, INN identity, certificate date, email, job title and Snils.
 */
namespace NORROTO.Kernel
{
	public interface IUserFields : IUser, IUserNamedBase, IUserBase, IBlockable, INaturalPersonName, IInnIdentity, IUserCertificateInfo
	{
		string Email { get; set; }
		string JobTitle { get; set; }
		string Snils { get; set; }
	}
}
