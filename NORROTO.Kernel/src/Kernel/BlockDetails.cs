/*
 * Extends the block state with the moment of blocking. Built from plain block info, it copies the
 * three block fields and stamps BlockDate from the time provider only when blocked. Trace prints
 * nothing for null or unblocked details.
 */
using System;
using System.IO;

namespace NORROTO.Kernel
{
	[Serializable]
	public class BlockDetails : BlockInfo, IBlockDetails
	{
		public BlockDetails()
		{ }

		public BlockDetails(IBlockDetails bi)
		{
			CopyFromTo(bi,this);
		}

		public DateTime? BlockDate { get; set; }
		
		public string BlockerName { get; set; }


		public BlockDetails(IBlockInfo b, ITimeProvider tp) 
		{ 
			BlockInfo.CopyFromTo(b,this);
			BlockDate = BlockInfo.CreateBlockerDate(b,tp);
		}

		public static void Trace(IBlockDetails b, TextWriter writer)
		{
			if(b!=null && b.isBlocked)
			{
				BlockInfo.Trace(b, b.BlockDate, writer);
			}
		}


		public static void CopyFromTo(IBlockDetails from, IBlockDetails to)
		{
			BlockInfo.CopyFromTo(from,to);
			to.BlockDate	= from.BlockDate;
		}
	}
}
