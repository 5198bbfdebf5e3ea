/*
 * Pairs certificates to encrypt for with group contents for one posting.
 */
namespace NORROTO.Kernel
{
	public interface IRecipientsToPostTo
	{
		ICertificatesToEncrypt Certificates { get; set; }
		IGroupsContent Groups { get; set; }
	}
}
