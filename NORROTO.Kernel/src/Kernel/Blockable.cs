/*
 * Traces an object's block details; null or unblocked details print nothing.
 */
using System.IO;
using System.Xml.Serialization;

namespace NORROTO.Kernel
{
	public class Blockable
	{
		public static void Trace(IBlockableDetails b, TextWriter writer)
		{
			var bd = b.BlockDetails;
			BlockInfo.Trace(bd, bd?.BlockDate, writer);
		}
    }
}
