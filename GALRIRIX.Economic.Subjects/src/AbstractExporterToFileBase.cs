/*
 * Extends the exporter base with a target file name and a switch that decides whether the start
 * message shows the full path or only the file name. The nested StartMessageBuilder is public so
 * that exporters outside this hierarchy, such as the XML file exporter, can build the same
 * message.
 */
using System;
using NORROTO;
using System.IO;

using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects
{
	public abstract class AbstractExporterToFileBase : AbstractExporterBase
	{
		protected string m_FileName;
		/// <summary>
		/// True by default; when false, Path.GetFileName trims e.g. C:\data\out.csv to out.csv in
		/// the start message.
		/// </summary>
		public bool WriteAbsolutePathForFile = true;

		public AbstractExporterToFileBase(System.Collections.IEnumerable Subjects, int Count, string fname) : base(Subjects, Count)
		{
			m_FileName = fname;
		}

		public AbstractExporterToFileBase(System.Collections.IList Subjects, string fname)
            : base(Subjects)
		{
			m_FileName = fname;
		}

		public AbstractExporterToFileBase(IHome home, string fname) : base(home)
		{
			m_FileName = fname;
		}

		public AbstractExporterToFileBase(IHome home, string fname, bool WriteAbsolutePathForFile) : base(home)
		{
			m_FileName = fname;
			this.WriteAbsolutePathForFile = WriteAbsolutePathForFile;
		}

		public abstract override void Do();

		public class StartMessageBuilder : IMessageBuilder
		{
			private int m_Count;
			private string m_FileName;
			private bool m_WriteAbsolutePathForFile;

			public StartMessageBuilder(int count, string fname, bool WriteAbsolutePathForFile)
			{
				m_Count = count;
				m_FileName = fname;
				m_WriteAbsolutePathForFile = WriteAbsolutePathForFile;
			}
			
			public string MessageText
			{
				get
				{
					string print_filename = m_WriteAbsolutePathForFile ? m_FileName : Path.GetFileName(m_FileName);
					return String.Format("Начинаю экспорт ({0} {1}) в файл\r\n \"{2}\"", m_Count, Russian_numeral.objects.numeral(m_Count), print_filename);
				}
			}
		}

		/// <summary>
		/// Replaces the base start message, passing the current count, file name and path setting.
		/// </summary>
		protected override IMessageBuilder CreateStartMessage()
		{
			return new StartMessageBuilder(m_Count, m_FileName, WriteAbsolutePathForFile);
		}
	}
}
