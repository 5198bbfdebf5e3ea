/*
 * Holds a snapshot of document-processing counters and renders it three ways: a readable
 * name=value listing, a semicolon-separated CSV row appended to a file, and a parser that reads
 * such a row back. The static parameterSpecs table drives all three. Each entry maps a column
 * title to a property name resolved by reflection on IStatistic or IStandardStatistic, so the
 * table's order fixes the column order. AppendCSVHeader overwrites the file, so it is meant to run
 * before AppendToCSV adds rows, and ParseCSVLine expects that same layout. MergeFromTo folds one
 * snapshot into a running aggregate of earlier ones.
 */
using System;
using NORROTO;
using System.IO;
using System.Reflection;
using log4net;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace NORROTO.Kernel
{
	/// <summary>
	/// Статистика работающей системы обработки документов
	/// </summary>
	public class Statistic : StandardStatistic, NORROTO.Kernel.IStatistic
	{
		/// <summary>
		/// Количество пользователей использующих систему
		/// </summary>
		public ulong CountAuthorisedUsers { get; set; }


		/// <summary>
		/// Количество "НЕ УДАЛЁННЫХ" сообщений, циркулирующих в системе. 
		/// "Не удалённых" означает, что клиент при обработке документа 
		/// НЕ ВЫЗЫВАЕТ удаления сообщения  в котором был получен документ!!!
		/// </summary>
		public ulong CountMessages { get; set; }

		/// <summary>
		/// Количество "НЕ УДАЛЕННЫХ" вложений
		/// </summary>
		public ulong CountAttachments { get; set; }

		/// <summary>
		/// Размер вложений
		/// </summary>
		public ulong SizeOfAttachments { get; set; }

		/// <summary>
		/// Количество служебных док-ов
		/// </summary>
		public ulong CountServiceDocuments { get; set; }

		/// <summary>
		/// Количество танзакций подтверждения
		/// </summary>
		public ulong CountConfirmations { get; set; }

		/// <summary>
		/// Количество танзакций получения
		/// </summary>
		public ulong CountReceipts { get; set; }

		/// <summary>
		/// Количество транзаций уведомления
		/// </summary>
		public ulong CountNotifications { get; set; }

		/// <summary>
		/// Количество активных документоооротов 
		/// </summary>
		public ulong CountActiveWorkflow { get; set; }

		/// <summary>
		/// Количество НЕЗАВЕРШЁННЫХ документоооротов
		/// </summary>
		public ulong CountUnfinishedWorkflows { get; set; }

		/// <summary>
		/// Количество сообщений c не доставленными транзакциями
		/// </summary>
		public ulong CountUndeliveredMessages { get; set; }

		/// <summary>
		/// Количество сообщений, в которых транзакции имеют статус upload
		/// </summary>
		public ulong CountUploadingMessages { get; set; }

		/// <summary>
		/// Количество документоооротов в памяти
		/// </summary>
		public ulong CountWorkflowInMemory { get; set; }

		/// <summary>
		///  Количество документоооротов в очереди
		/// </summary>
		public ulong CountWorkflowInQueue { get; set; }

		/// <summary>
		/// Количество Workflow-Event
		/// </summary>
		public ulong CountWorkflowEvents { get; set; }

		/// <summary>
		/// Количество Workflow-Event новых в статусе New
		/// </summary>
		public ulong CountWorkflowEventsNew { get; set; }

		/// <summary>
		/// Количество Workflow-Event c фактом подписания
		/// </summary>
		public ulong CountWorkflowEventsSign { get; set; }
		
		/// <summary>
		/// Количество Workflow-Event в очереди на обработку
		/// </summary>
		public ulong CountWorkflowEventsInQueue { get; set; }
		
		/// <summary>
		/// Количество Workflow-Event в обработке
		/// </summary>
		public ulong CountWorkflowEventsInMemory { get; set; }
		/// <summary>
		/// Самый-самый "старый" активный документооборот по времени активации
		/// </summary>
		public DateTime? MinTimeOfActivation { get; set; }

		/// <summary>
		/// Самый "новый" активный документооборот по времени активации
		/// </summary>
		public DateTime? MaxTimeOfActivation { get; set; }

		/// <summary>
		/// Документоооборот с самым ранним (min) временем активации, 
		/// НЕ ЗАВЕРШЕННЫЙ к моменту GetStatistics
		/// </summary>
		public DateTime? MinTimeOfUnfinished { get; set; }

		/// <summary>
		/// Interface access goes through to the concrete property. The setter casts, so a null
		/// value passes through and any other ITokenSessionTimeUsingPolicy implementation throws
		/// InvalidCastException.
		/// </summary>
		ITokenSessionTimeUsingPolicy NORROTO.Kernel.IStatistic.TokenSessionTimeUsingPolicy
		{
			get {
				return TokenSessionTimeUsingPolicy;
			}
			set {
				TokenSessionTimeUsingPolicy=(NORROTO.TokenSessionTimeUsingPolicy)value;
			}
		}

		public TokenSessionTimeUsingPolicy TokenSessionTimeUsingPolicy { get; set; }


		public string AutoChangeCertOptions { get; set; }


		/// <summary>
		/// Writes one line per spec as property name, '=', the value, then the title and comment,
		/// each after ' # ' when present. WriteCSVValue also appends the ';' delimiter, so a line
		/// reads like "CountMessages=12; # Messages". The policy and the certificate options
		/// follow, or a ':null' marker when they are missing.
		/// </summary>
		public void WriteReadable(TextWriter writer)
		{
			foreach( ParameterSpec spec in parameterSpecs)
			{
				writer.Write(spec.Name);
				writer.Write("=");
				spec.WriteCSVValue(writer, this);

				if(string.IsNullOrEmpty(spec.Title) == false)
				{
					writer.Write(" # ");
					writer.Write(spec.Title);					
				}
				if(string.IsNullOrEmpty(spec.Comment) == false)
				{
					writer.Write(" # ");
					writer.Write(spec.Comment);					
				}
				writer.WriteLine();
			}
			if(TokenSessionTimeUsingPolicy != null) 
			{
				TokenSessionTimeUsingPolicy.WriteReadable(writer);
			} else 
			{
				writer.WriteLine("TokenSessionTimeUsingPolicy:null");
			}

			if(AutoChangeCertOptions != null) 
			{
				writer.WriteLine("# AutoChangeCertOptions:");
				writer.WriteLine(AutoChangeCertOptions);
			} else 
			{
				writer.WriteLine("AutoChangeCertOptions:null");
			}
		}

		/// <summary>
		/// countTo is how many snapshots 'to' already represents. Averaged fields become the
		/// running mean (from + to*countTo)/(countTo+1) in integer arithmetic: with countTo=3,
		/// to=10 and from=14 the result is (14+30)/4 = 11. Message, attachment, attachment-size and
		/// service-document counts keep the larger of the two values instead. Fields not listed
		/// here stay unchanged in 'to'.
		/// </summary>
		public static void MergeFromTo(IStatistic from, IStatistic to,ulong countTo)
		{
			// z is the sample count after this merge; with countTo of 0 it is 1, and every
			// averaged field simply takes the value from 'from'.
			ulong z = countTo; 
			z++;
			to.CountAuthorisedUsers = (from.CountAuthorisedUsers + to.CountAuthorisedUsers*countTo)/z;
			to.CountMessages = Math.Max(to.CountMessages,from.CountMessages);
			to.CountAttachments = Math.Max(to.CountAttachments,from.CountAttachments);
			to.SizeOfAttachments = Math.Max(to.SizeOfAttachments,from.SizeOfAttachments);
			to.CountServiceDocuments = Math.Max(to.CountServiceDocuments,from.CountServiceDocuments);
			to.CountActiveWorkflow = (from.CountActiveWorkflow + to.CountActiveWorkflow*countTo)/z;
			to.CountUnfinishedWorkflows = (from.CountUnfinishedWorkflows + to.CountUnfinishedWorkflows*countTo)/z;
			to.CountUndeliveredMessages = (from.CountUndeliveredMessages + to.CountUndeliveredMessages*countTo)/z;
			to.CountUploadingMessages = (from.CountUploadingMessages + to.CountUploadingMessages*countTo)/z;
			to.CountWorkflowInMemory = (from.CountWorkflowInMemory + to.CountWorkflowInMemory*countTo)/z;
			to.CountWorkflowInQueue = (from.CountWorkflowInQueue + to.CountWorkflowInQueue*countTo)/z;
			to.MemoryAvailable = (from.MemoryAvailable + to.MemoryAvailable*countTo)/z;
			to.ProcessorUsage = (from.ProcessorUsage + to.ProcessorUsage*countTo)/z;
			// For this field the count and the divisor are cast to long so the arithmetic runs in
			// long.
			to.DiskFreeSpace = (from.DiskFreeSpace + to.DiskFreeSpace*(long)countTo)/(long)z;
		}

		/// <summary>
		/// Shared by the nested ParameterSpec methods to log missing properties and formatting
		/// failures.
		/// </summary>
		private static ILog log=LogManager.GetLogger(typeof(Statistic));

		/// <summary>
		/// Each entry pairs a column title (first argument) with the property name read by
		/// reflection (second); the optional third argument is a note shown only by WriteReadable.
		/// This order is the column order for headers, rows and parsing, so inserting an entry
		/// shifts every later column and makes older files parse into the wrong properties.
		/// </summary>
		static ParameterSpec[] parameterSpecs = new ParameterSpec[] {
				new ParameterSpec("Messages"	, "CountMessages"),
				new ParameterSpec("Unfinish"	, "CountUnfinishedWorkflows"),
				new ParameterSpec("Uploading"	, "CountUploadingMessages"),
				new ParameterSpec("Oldest"		, "MinTimeOfUnfinished"),
				new ParameterSpec("Active"		, "CountActiveWorkflow"),
				new ParameterSpec("Min"			, "MinTimeOfActivation"),
				new ParameterSpec("Max"			, "MaxTimeOfActivation"),
				new ParameterSpec("Authorized"	, "CountAuthorisedUsers"),
				new ParameterSpec("Undeliver"	, "CountUndeliveredMessages"),
				new ParameterSpec("ServDocs"	, "CountServiceDocuments"),
				new ParameterSpec("DocCount"	, "CountAttachments"),
				new ParameterSpec("DocsMB"		, "SizeOfAttachments"),
				new ParameterSpec("InMemory"	, "CountWorkflowInMemory"),
				new ParameterSpec("InQueue"		, "CountWorkflowInQueue"),
				new ParameterSpec("Events"		, "CountWorkflowEvents"),
				new ParameterSpec("ENew"		, "CountWorkflowEventsNew"),
				new ParameterSpec("ESign"		, "CountWorkflowEventsSign"),
				new ParameterSpec("EInQueue"	, "CountWorkflowEventsInQueue"),
				new ParameterSpec("EInMemory"	, "CountWorkflowEventsInMemory"),

				new ParameterSpec("CPU%"		, "ProcessorUsage", @"% PerformanceCounter(""Processor"", ""% Processor Time"", ""_Total"")"),
				
				new ParameterSpec("RAM_Mb"			, "MemoryAvailable", @"Mb, RAM - ullAvailPhys/1024/1024 from WinAPI GlobalMemoryStatusEx"),
				new ParameterSpec("Heap_Mb"			, "MemoryAllocated", @"bytes, RAM - GC.GetTotalMemory(false)"),
				
				// diffs with .net native Statistc
				new ParameterSpec("IsServerGC"	, "IsServerGC"),
				new ParameterSpec("LatencyMode"	, "LatencyMode"),
				new ParameterSpec("Assems"		, "CountAssemblies"),
				// end of diffs with .net native Statistc
				new ParameterSpec("HD_Mb"		, "DiskFreeSpace", @"Mb DriveInfo.GetDrives()[Attachment.BasePathOnServer].TotalFreeSpace / 1024 / 1024"),
				new ParameterSpec("Handles"		, "CountProcessHandle", @"Process.GetCurrentProcess().HandleCount"),
				new ParameterSpec("net_bSent"	, "net_bSent" , "Bytes Sent/sec"),
				new ParameterSpec("net_bReceived"	, "net_bReceived" , "Bytes Received/sec"),
				new ParameterSpec("net_Bandwidth"	, "net_Bandwidth" , "estimate of the current bandwidth of the network interface in bits per second (BPS)"),

				new ParameterSpec("Confrms"		, "CountConfirmations"),
				new ParameterSpec("Recepts"		, "CountReceipts"),
				new ParameterSpec("Notifs"		, "CountNotifications"),
				new ParameterSpecRealTime("MTimeStart"	, "MeasurementStartTime"),
				new ParameterSpecRealTime("MTimeFinish"	, "MeasurementFinishTime"),


			};

		/// <summary>
		/// Describes one statistic column. Name must match a property of IStatistic or
		/// IStandardStatistic for a value to be written or read.
		/// </summary>
		public class ParameterSpec
		{
			public string Name;
			public string Title;
			public string Comment;

			/// <summary>
			/// Matches the ';' that AppendCSVHeader, AppendToCSV and ParseCSVLine use as a literal;
			/// changing one alone breaks the round trip.
			/// </summary>
			public const char csv_delimiter = ';';
			
			/// <summary>
			/// The arguments come title first, then property name, the reverse of the field
			/// declaration order.
			/// </summary>
			public ParameterSpec(string Title, string Name)
			{
				this.Name = Name;
				this.Title = Title;
			}
			
			public ParameterSpec(string Title, string Name, string Comment) :
				this(Title, Name)
			{
				this.Comment = Comment;
			}

			public  void WriteCSVTitle(TextWriter swriter)
			{
				swriter.Write(Title);
				swriter.Write(csv_delimiter);
			}
			/// <summary>
			/// Writes the time of day only and drops the date; the output depends on the current
			/// culture. ParameterSpecRealTime overrides this to keep the date.
			/// </summary>
			public virtual void WriteCSVValueDateTime(TextWriter swriter, DateTime dt) 
			{
				swriter.Write(dt.ToLongTimeString());
			}

			/// <summary>
			/// Formats a boxed property value by its exact runtime type.
			/// </summary>
			public void WriteCSVValue(TextWriter swriter, object value)
			{
				// Null covers both unset references and unset nullable properties such as
				// MinTimeOfActivation.
				if(value == null)
				{
					swriter.Write("null");
					return;
				}
				Type tvalue = value.GetType();
				if(typeof(ulong)==tvalue)
				{
					swriter.Write((ulong)value);
				}else
				if(typeof(long)==tvalue)
				{
					swriter.Write((long)value);
				}else
				if(typeof(int)==tvalue)
				{
					swriter.Write((int)value);
				}else
				if(typeof(bool)==tvalue)
				{
					swriter.Write((bool)value);
				}else
				if(typeof(DateTime?)==tvalue)
				{
					DateTime? dt = (DateTime?)value;
					swriter.Write(dt.HasValue? dt.Value.ToLongTimeString() : "null");
				}else 
				if(typeof(DateTime)==tvalue)
				{
					DateTime dt = (DateTime)value;
					WriteCSVValueDateTime(swriter,dt);
				}else
				{
					swriter.Write("unknown type");
				}
			}

			/// <summary>
			/// Tries IStatistic, then IStandardStatistic, for the property named by Name. A missing
			/// property is logged and leaves an empty cell, but the delimiter is still written so
			/// later columns keep their positions. An exception while reading or formatting is
			/// logged and swallowed, and no delimiter is written for that column.
			/// </summary>
			public void WriteCSVValue(TextWriter swriter, IStatistic s)
			{
				try
				{
					PropertyInfo p = typeof(IStatistic).GetProperty(Name);
					if(p == null)
					{
						p =typeof(IStandardStatistic).GetProperty(Name);
					}
					if( p == null)
					{
						log.ErrorFormat("can not find property \"{0}\" for statistic",this.Name);
					}else
					{
						object value = p.GetValue(s,null);
						WriteCSVValue(swriter, value);
					}
					
					swriter.Write(csv_delimiter);
				} 
				catch(Exception ecsv)
				{
					log.ErrorFormat("error in WriteCSVValue(Name=\"{0}\",Title=\"{1}\")",this.Name,this.Title);
					log.Error(ecsv);
				}
			}

			/// <summary>
			/// Parses one cell into the named property according to the property's declared type.
			/// An unparsable number becomes 0, because TryParse sets its out value to the default
			/// on failure. An empty or unparsable date becomes null. Properties of any other
			/// declared type, such as bool, are left untouched.
			/// </summary>
			public void ReadCSVTextValue(string txtvalue, IStatistic s)
			{
				PropertyInfo p = typeof(IStatistic).GetProperty(Name);
				if(p == null)
				{
					p =typeof(IStandardStatistic).GetProperty(Name);
				}
				Type tvalue = p.PropertyType;
				if(typeof(ulong)==tvalue)
				{
					ulong v=0;
					ulong.TryParse(txtvalue,out v);
					p.SetValue(s,v,null);
				}else
				if(typeof(long)==tvalue)
				{
					long v=0;
					long.TryParse(txtvalue,out v);
					p.SetValue(s,v,null);
				}else
				if(typeof(int)==tvalue)
				{
					int v=0;
					int.TryParse(txtvalue,out v);
					p.SetValue(s,v,null);
				}else
				if(typeof(DateTime?)==tvalue)
				{
					DateTime? v=null;
					if(!string.IsNullOrEmpty(txtvalue))
					{
						DateTime dt;
						// A time-only cell like the ones WriteCSVValue writes parses as that time
						// on the current date.
						if(DateTime.TryParse(txtvalue,out dt))
						{
							v=dt;
						}
					}
					p.SetValue(s,v,null);
				}
			}

		}

		/// <summary>
		/// A column variant that writes DateTime values with both date and time; the table uses it
		/// for the measurement start and finish columns.
		/// </summary>
		public class ParameterSpecRealTime : ParameterSpec
		{
			public ParameterSpecRealTime(string Title, string Name):
				base(Title, Name)
			{
			}

			public override void WriteCSVValueDateTime(TextWriter swriter, DateTime dt) 
			{
				swriter.Write(dt.ToString());
			}
		}

		/// <summary>
		/// The two wrappers choose whether the ten elapsed-time column titles are added to the
		/// header.
		/// </summary>
		public static void AppendCSVHeader(string resultFileName) { AppendCSVHeader(resultFileName, false); }
		public static void AppendCSVHeaderWithElapsedStatistic(string resultFileName) { AppendCSVHeader(resultFileName, true); }
		/// <summary>
		/// A null or empty file name does nothing. Otherwise StreamWriter without append creates or
		/// truncates the file, then writes 'time' and each spec title, each followed by ';'. The
		/// ten elapsed titles line up, in order, with the ten values AppendToCSV writes when it is
		/// given an elapsed statistic.
		/// </summary>
		public static void AppendCSVHeader(string resultFileName, bool with_elapsed_statistic)
		{
			if(string.IsNullOrEmpty(resultFileName))
			{
				return;
			}
			using(TextWriter wr = new StreamWriter(resultFileName))
			{
				wr.Write("time");
				wr.Write(';');
				foreach( ParameterSpec spec in parameterSpecs)
				{
					spec.WriteCSVTitle(wr);
				}
				if(with_elapsed_statistic)
				{
					wr.Write("w_max;wr_max;w_avg;wr_avg;w_count;w0_max;w0r_max;w0_avg;w0r_avg;w0_count");
				}

				wr.WriteLine();
			}
		}

		public static void AppendToCSV(	IStatistic s, string resultFileName)
		{
			AppendToCSV(s,resultFileName,null);
		}
		/// <summary>
		/// A null or empty file name does nothing. Otherwise the file is opened in append mode and
		/// one row is added: the local time of day (no date), each spec's cell, and, when es is not
		/// null, the ten elapsed-time values. Each value is followed by ';'.
		/// </summary>
		public static void AppendToCSV(	IStatistic s, string resultFileName, WorkflowElapsedTimeStatistic es)
		{
			if(string.IsNullOrEmpty(resultFileName))
				return;

			using(TextWriter wr = new StreamWriter(resultFileName, true))
			{
				wr.Write(DateTime.Now.ToLongTimeString());
				wr.Write(';');
				foreach( ParameterSpec spec in parameterSpecs)
				{
					spec.WriteCSVValue(wr, s);
				}
				if( es != null)
				{
					wr.Write(es.ElapsedMilliseconds.max);   wr.Write(';');
					wr.Write(es.ElapsedFromReg.max);        wr.Write(';');
					wr.Write(es.ElapsedMilliseconds.avg);   wr.Write(';');
					wr.Write(es.ElapsedFromReg.avg);        wr.Write(';');
					wr.Write(es.ElapsedFromReg.count);      wr.Write(';');
					wr.Write(es.StartElapsedMilliseconds.max); wr.Write(';');
					wr.Write(es.StartElapsedFromReg.max);      wr.Write(';');
					wr.Write(es.StartElapsedMilliseconds.avg); wr.Write(';');
					wr.Write(es.StartElapsedFromReg.avg);      wr.Write(';');
					wr.Write(es.StartElapsedFromReg.count); wr.Write(';');
				}


				wr.WriteLine();
			}

		}

		/// <summary>
		/// Reads a row in AppendToCSV's layout. Cell 0 is the time, which becomes null when it is
		/// empty or unparsable, and cell i+1 feeds the i-th spec. The row must have at least one
		/// cell per spec after the time, or indexing throws IndexOutOfRangeException. Extra cells,
		/// such as elapsed-time values, are ignored.
		/// </summary>
		public static void ParseCSVLine(
			string line, 
			out DateTime? time,
			IStatistic s)
		{
			string [] arr = line.Split(';');
			if( arr == null || arr.Length==0)
			{
				time = null;
				return;
			}
			string stime = arr[0];
			if(string.IsNullOrEmpty(stime))
			{
				time = null;
			}else
			{
				DateTime dt;
				if(DateTime.TryParse(stime, out dt))
				{
					time =dt;
				}else
				{
					time = null;
				}
			}
			// Starts at 1 to skip the time cell.
			int i = 1;
			foreach( ParameterSpec spec in parameterSpecs)
			{
				spec.ReadCSVTextValue(arr[i],s);
				i++;
			}
		}
	}
}
