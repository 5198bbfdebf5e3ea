 /*
  * A countable, enumerable sequence of ILogRecord entries with no indexer.
  */
 using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface ILogRecordList: IEnumerable<ILogRecord>
	{
		int Count { get; }
	}
}
