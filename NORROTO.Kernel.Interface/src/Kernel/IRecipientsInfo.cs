/*
 * Groups a message's recipients into user, group and client lists, each settable.
 */
namespace NORROTO.Kernel
{
	public interface IRecipientsInfo
	{
		IRecipientUserList Users { get; set; }
		IRecipientGroupList Groups { get; set; }
		IRecipientClientList Clients { get; set; }
	}
}
