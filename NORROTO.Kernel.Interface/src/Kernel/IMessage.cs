/*
 * Describes a message as an envelope that is registered and signable. It adds routing identifiers,
 * sender and recipient data, a text state, an optional activation time and optional report
 * metadata.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IMessage: IEnvelope, IRegisteredMessage, ISignable
	{
		string id_Reaction { get; set; }
		string id_MethodOfDeliveryMessages { get; set; }
		string id_ServiceBox { get; set; }
		string TextFrom { get; set; }
		string TextTo { get; set; }
		/// <summary>
		/// AttachmentsCount is typed as string, not int, so callers must parse it to count.
		/// </summary>
		string AttachmentsCount { get; set; }
		IUser From { get; set; }
		IRecipientsInfo To { get; set; }
		string State { get; set; }
		DateTime? Activated { get; set; }
		bool IsWorkflowOwner { get; set; }
		string id_ReplyTo { get; set; }
		string id_SenderMessage { get; set; }

		string ReportFormName { get; set; }
		DateTime? ReportIntervalStartDate { get; set; }
		DateTime? ReportIntervalFinishDate { get; set; }
		int? ReportType { get; set; }
	}
}
