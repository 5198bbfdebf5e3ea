/*
 * Collects filter and sort options for message queries on top of IEnvelopeConditions. These cover
 * direction flags, identifier matches, text prefixes, date bounds, order flags and an integer
 * client clock offset. Nothing in the contract stops both flags of one order pair from being true
 * at once.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IMessageConditions: IEnvelopeConditions
	{
		bool ShowIncoming { get; set; }
		bool ShowOutcoming { get; set; }
		/// <summary>
		/// ShowArchives is an int rather than a bool, so it can carry more than two archive modes.
		/// </summary>
		int ShowArchives { get; set; }

		string id_Message { get; set; }
		string id_Workflow { get; set; }
		string id_Reaction { get; set; }

		string FromPrefix { get; set; }
		string ToPrefix { get; set; }
		string ThemePrefix { get; set; }
		DateTime? DateSendStart { get; set; }

		/// <summary>
		/// Sort options come as separate ascending and descending booleans per field, plus
		/// ascending-only flags for id_Message and activation time.
		/// </summary>
		bool OrderByFromAsc { get; set; }
		bool OrderByFromDesc { get; set; }
		bool OrderByToAsc { get; set; }
		bool OrderByToDesc { get; set; }
		bool OrderByThemeAsc { get; set; }
		bool OrderByThemeDesc { get; set; }
		bool OrderByDateSendAsc { get; set; }
		bool OrderByDateSendDesc { get; set; }
		bool OrderBy_id_MessageAsc { get; set; }
		bool ActiveOnly { get; set; }
		bool OrderByActivatedAsc { get; set; }
		string id_MessageGroup { get; set; }
		string State { get; set; }
		string id_System { get; set; }
		string id_SenderMessage { get; set; }
		bool LoadDetails { get; set; }
		string id_ReplyTo { get; set; }

		string Role { get; set; }

		string ReportFormPrefix { get; set; }
		string ReportType { get; set; }
		DateTime? ReportIntervalInclude { get; set; }
		DateTime? IntervalStartDate { get; set; }
		DateTime? IntervalFinishDate { get; set; }
		int TimeServerDiffClient { get; set; }
	}
}
