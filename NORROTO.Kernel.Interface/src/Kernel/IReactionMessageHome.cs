/*
 * Message operations beyond IMessageHomeBase that act on IMessageDetails objects and workflow ids.
 * They change state, deliver to a user, load a workflow's messages and store plans and hashes.
 * They also record signature requests, validation results and recipient updates.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IReactionMessageHome: IMessageHomeBase
	{
		void SafeDeactivate(IMessageDetails msg);
		void UpdateState(IMessageDetails msg);
		void Deliver(IMessageDetails msg, string id_user);
		/// <summary>
		/// GetReactionMessages returns nothing and fills the supplied list, so callers pass in a
		/// list and read it afterwards.
		/// </summary>
		void GetReactionMessages(string id_Workflow, IList<IMessageDetails> res);
		void StoreWorkflowPlan(string id_Workflow, string id_User, IWorkflowPlan plan);
		void StoreMessageGostHash(string id_Message, string hash);

		int CancelMessageSignatureRequest(string id_Message, IEnumerable<string> id_users);
		void UpdateValidationOfSignatureDocument(string id_Envelope,string documentType, ISignature signature);
		void UpdateValidationOfSignatureEncryptedPackage(string id_Message, bool certificateIsValid);
		bool SetDateDeliveredSignature(string id_Workflow, string id_Message, string id_User, IList<IMessageSignature> signatures);

		void UpdateRecipientsOfMessage(string id_Message, IRecipientsInfo recipients);
	}
}
