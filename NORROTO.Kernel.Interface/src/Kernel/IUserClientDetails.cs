/*
 * User details with group ids, additional correspondent data and a certificate date.
 */
namespace NORROTO.Kernel
{
	public interface IUserClientDetails : IUserNamedBase, IUserBase, IBlockable, IUserCertificateInfo
	{
		string[] id_Groups { get; set; }
		ICorrespondentAdditionally Additionally { get; set; }
	}
}
