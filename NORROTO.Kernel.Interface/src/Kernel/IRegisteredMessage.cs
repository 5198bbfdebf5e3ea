/*
 * Identifies a message by workflow and message ids, with an optional send time.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IRegisteredMessage
	{
		string id_Workflow { get; set; }

		string id_Message { get; set; }

		DateTime? DateSent { get; set; }
	}
}
