/*
 * Holds whether something is blocked, why, and by whom, plus static helpers that the block-details
 * types share. The helpers copy fields, produce a blocking date that exists only while blocked,
 * and print a three-line trace only for blocked items. They also map the flag to the blocked or
 * unblocked log event for users, clients or services.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace NORROTO.Kernel
{
	[Serializable]
	public class BlockInfo : IBlockInfo
    {
		public bool isBlocked { get; set; }

		public string BlockReason { get; set; }
		
		public string id_Blocker { get; set; }

		public BlockInfo()
		{
		}

		public BlockInfo(
			bool blocked, 
			string aBlockReason,
			string aid_Blocker)
		{
			isBlocked = blocked;
			BlockReason = aBlockReason;
			id_Blocker = aid_Blocker;
		}

		public static DateTime? CreateBlockerDate(IBlockInfo b, ITimeProvider tp) 
		{
			// An unblocked item gets null, so a cleared block carries no date; the time provider
			// is read only when the item is blocked.
			return b.isBlocked? (DateTime?)tp.Now : null;
		}

		public static DateTime? CreateBlockerDate(IBlockInfo b, DateTime curDate) 
		{
			return b.isBlocked? (DateTime?)curDate : null;
		}

		public static void CopyFromTo(IBlockInfo from, IBlockInfo to)
		{
			to.isBlocked	= from.isBlocked;
			to.BlockReason	= from.BlockReason;
			to.id_Blocker	= from.id_Blocker;
		}

		public static void Trace(IBlockInfo b, DateTime? dt, TextWriter writer)
		{
			if(b!=null && b.isBlocked)
			{
				writer.WriteLine("  Заблокирован! *********** \"{0}\"", dt);
				writer.WriteLine("   оператором: \"{0}\"", b.id_Blocker);
				writer.WriteLine("   по причине: \"{0}\"", b.BlockReason);
			}
		}


		public static LogEventType GetUserEventType(IBlockInfo b)
		{
			return b.isBlocked ?
				LogEventType.UserBlocked :
				LogEventType.UserUnblocked;
		}

		public static LogEventType GetClientEventType(IBlockInfo b)
		{
			return b.isBlocked ?
				LogEventType.ClientBlocked :
				LogEventType.ClientUnblocked;
		}
		public static LogEventType GetServiceEventType(IBlockInfo b)
		{
			return b.isBlocked ?
				LogEventType.ServiceBlocked :
				LogEventType.ServiceUnblocked;
		}

	}
}
