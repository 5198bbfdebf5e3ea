/*
 * Writes subjects to a semicolon-separated text file: first a fixed header row, then one row per
 * subject written by SubjectUtil.WriteToCsv. Progress is reported after each row, and the export
 * stops when the progress call asks it to.
 */
using System.IO;
using System.Text;

namespace GALRIRIX.Economic.Subjects
{
	public class ExporterToCSV : AbstractExporterToFileBase
	{
		const string csv_splitter = ";";

		public ExporterToCSV(System.Collections.IEnumerable Subjects, int Count, string fname) : base(Subjects, Count, fname)
		{
		}

		public ExporterToCSV(System.Collections.IList Subjects, string fname) : base(Subjects, fname)
		{
		}

		public ExporterToCSV(IHome home, string fname) : base(home, fname)
		{
		}

		public ExporterToCSV(IHome home, string fname, bool WriteAbsolutePathForFile) : base(home, fname, WriteAbsolutePathForFile)
		{
		}

		private void WriteHeader(TextWriter writer)
		{
			writer.Write("Краткое наименование K_NAME");
			writer.Write(csv_splitter);
			writer.Write("Почтовый индекс (юрид) INDEX");
			writer.Write(csv_splitter);
			writer.Write("Адрес (юрид) ADRESS");
			writer.Write(csv_splitter);
			writer.WriteLine("Email");
		}

		public override void Do()
		{
            // The false argument overwrites any existing file. The finally block closes the writer
            // on every exit, including an early stop.
            StreamWriter the_csv_writer = new StreamWriter(m_FileName, false, Encoding.Default);
			try
			{
				WriteHeader(the_csv_writer);

				ProcessProgress_Start(m_Count, CreateStartMessage());
				
				// i counts every item, subject or not, so the progress position follows the place
				// in the sequence; items that are not ISubject produce no row.
				var i = 1;
				foreach(var olddo in m_Subjects)
				{
					var em = olddo as ISubject;
					if(em != null)
					{
						SubjectUtil.WriteToCsv(the_csv_writer, em, csv_splitter);
						if(ProcessProgress_DoStop(m_Count, i, CreateInfoMessage(em, i)))
							return;
					}
					i++;
				}

				ProcessProgress_Finish(m_Count, m_Count, CreateFinishMessage());
			}
			finally
			{
				the_csv_writer.Close();
			}
		}
   }
}
