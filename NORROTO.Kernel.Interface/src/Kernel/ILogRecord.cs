 /*
  * Defines one log entry: string identifiers, an integer type code, a timestamp, descriptive text,
  * the acting IUser and three integer measurements.
  */
 using System;

namespace NORROTO.Kernel
{
	public interface ILogRecord
	{
		string id_Record { get; set; }
		int RecordType { get; set; }
		DateTime When { get; set; }
		string Description { get; set; }
		string id_Object { get; set; }
		string Reason { get; set; }
		IUser Actor { get; set; }
		int ElapsedMilliseconds { get; set; }
		int ElapsedFromReg { get; set; }
		int CountOfDeadlocks { get; set; }
	}
}
