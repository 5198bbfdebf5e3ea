/*
 * Exposes append and prepare events of Logger delegate types, plus a call that writes a log entry.
 */
using System.IO;

namespace NORROTO.Kernel
{
	public interface ILoggerHome
	{
		event Logger.Append appender;

		event Logger.Prepare preparer;

		void WriteLog(LogEventType et, StringWriter writer, string sCurDate);
	}
}
