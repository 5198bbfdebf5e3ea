/*
 * Extends the standard snapshot with workflow and message counts. These cover active, unfinished,
 * queued and in-memory workflows, plus totals for messages, documents, confirmations, receipts,
 * notifications and attachments. Its time fields are nullable, so an implementation can leave them
 * unset.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IStatistic : IStandardStatistic
	{
		ulong CountActiveWorkflow { get; set; }

		DateTime? MinTimeOfActivation { get; set; }

		DateTime? MaxTimeOfActivation { get; set; }

		DateTime? MinTimeOfUnfinished { get; set; }

		ulong CountMessages { get; set; }

		ulong CountUnfinishedWorkflows { get; set; }

		ulong CountUndeliveredMessages { get; set; }

		ulong CountUploadingMessages { get; set; }

		ulong CountServiceDocuments { get; set; }

		ulong CountConfirmations { get; set; }

		ulong CountReceipts { get; set; }

		ulong CountNotifications { get; set; }

		ulong CountAttachments { get; set; }

		ulong SizeOfAttachments { get; set; }

		ulong CountAuthorisedUsers { get; set; }

		ulong CountWorkflowInMemory { get; set; }

		ulong CountWorkflowInQueue { get; set; }

		/// <summary>
		/// Five workflow event counters: a total and counts named new, sign, in queue and in
		/// memory.
		/// </summary>
		ulong CountWorkflowEvents { get; set; }
		ulong CountWorkflowEventsNew { get; set; }
		ulong CountWorkflowEventsSign { get; set; }
		ulong CountWorkflowEventsInQueue { get; set; }
		ulong CountWorkflowEventsInMemory { get; set; }

		/// <summary>
		/// Also carries a token session time policy object and certificate options as a string.
		/// </summary>
		ITokenSessionTimeUsingPolicy TokenSessionTimeUsingPolicy { get; set; }
		string AutoChangeCertOptions { get; set; }
	}
}
