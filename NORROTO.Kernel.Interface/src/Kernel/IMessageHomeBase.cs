/*
 * Read and maintenance operations shared by message homes: build conditions, list messages with or
 * without a total, and fetch details. It also moves attachments whole or in portions, confirms or
 * cancels a post, and handles per-user notes, archiving, blocking and workflow activation.
 * Conditions objects come from CreateMessageConditions and are passed to the four list calls.
 */
namespace NORROTO.Kernel
{
	public interface IMessageHomeBase
	{
		IMessageConditions CreateMessageConditions();
		IMessageList GetMessages(IMessageConditions conditions);
		/// <summary>
		/// The Count variants also report maxCount through an out parameter, which the language
		/// requires to be assigned on every normal return, even for an empty list.
		/// </summary>
		IMessageList GetMessagesCount(IMessageConditions conditions, out int maxCount);
		IMessageList GetAllMessages(IMessageConditions conditions);
		IMessageList GetAllMessagesCount(IMessageConditions conditions, out int maxCount);
		IMessageDetails GetMessageDetails(string id_User, string id_Message);
		void SaveAttachment(string id_User, string id_Message, int num, string dstPathOnClient);
		/// <summary>
		/// Position is a long and PortionSize an int, so offsets can pass the int range while one
		/// portion stays within it.
		/// </summary>
		void SaveAttachmentPart(string id_User, string id_Message, int num, string dstPathOnClient, long Position, int PortionSize);
		bool PostMessageAttachmentPart(string id_User, string id_Message, IAttachmentPortion part);
		/// <summary>
		/// Cancel and Confirm take the same user and message ids as PostMessageAttachmentPart and
		/// report success as bool.
		/// </summary>
		bool CancelPostMessage(string id_User, string id_Message);
		bool ConfirmPostMessage(string id_User, string id_Message);
		IReceivedAttachmentList GetReceivedAttachments(string id_User, string id_Message);

		void StoreNoteForMessage(string id_User, string id_Message, string note);
		void ArchiveMessage(string id_User, string id_Message, bool isArchived);

		void SetMessageBlocked(string id_Message, IBlockMessageInfo info);
		void ApplyBlockMessages(string id_User, string ProfileName, int TimeServerDiffClient);

		string[] GetIdMessagesForGroup(string id_User, string id_MessageGroup);

		bool ActivateWorkflow(string id_User, string id_Workflow);
	}
}
