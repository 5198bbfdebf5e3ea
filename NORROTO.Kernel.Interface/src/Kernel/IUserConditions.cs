/*
 * User query options that add user, group and client name filters, a certificate byte match, and
 * INNNP and Snils prefixes.
 */
namespace NORROTO.Kernel
{
	public interface IUserConditions: IUserClientConditions
	{
		string id_User { get; set; }
		string id_Group { get; set; }

		string ClientName { get; set; }

		byte[] CertificateRawData { get; set; }

		bool OrderByClientName { get; set; }

		string INNNPPrefix { get; set; }
		string SnilsPrefix { get; set; }
	}
}
