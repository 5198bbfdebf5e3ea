/*
 * Declares logging callback delegates and a group-membership extension for recipient users.
 */
using System;
using System.IO;
using System.Linq;

namespace NORROTO.Kernel
{
	public class Logger
	{
		public delegate void Prepare(ILogRecord lrecord);
		public delegate void Append(TextWriter writer);
	}

	public static class IRecipientUser_IM
	{
		public static bool IsMemberOf(this IRecipientUser u, IRecipientGroup g)
		{
			// Linear search of the group's user ids for this user's id.
			return Enumerable.Contains(g.id_Users, u.id_User);
		}
	}
}
