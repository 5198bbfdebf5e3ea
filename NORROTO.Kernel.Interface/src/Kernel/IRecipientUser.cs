/*
 * A recipient user that carries certificate data plus delivery and processing flags.
 */
namespace NORROTO.Kernel
{
	public interface IRecipientUser: IRecipientBaseItem, IRecipientBase, ICertificateInDB
	{
		bool Individual { get; set; }
		string id_User { get; set; }
		bool isDelivered { get; set; }
		bool isProcessed { get; set; }
	}
}
