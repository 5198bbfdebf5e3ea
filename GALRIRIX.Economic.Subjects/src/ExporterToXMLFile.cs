/*
 * Points the XML writer exporter at a file. Do opens an indented XmlTextWriter on the file and
 * lends it to the base Do through m_XmlWriter. Afterwards it clears the field, then flushes and
 * closes the writer, even when the export stops or throws.
 */
using System.Xml;

using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects
{
	public class ExporterToXMLFile : ExporterToXMLWriter
	{
		private string m_FileName;
		public bool WriteAbsolutePathForFile = true;

		public ExporterToXMLFile(System.Collections.IEnumerable Subjects, int Count, string fname) : base(Subjects, Count)
		{
			m_FileName = fname;
		}

		public ExporterToXMLFile(System.Collections.IList Subjects, string fname) : base(Subjects)
		{
			m_FileName = fname;
		}

		public ExporterToXMLFile(IHome home, string fname) : base(home)
		{
			m_FileName = fname;
		}

		public ExporterToXMLFile(IHome home, string fname, bool WriteAbsolutePathForFile) : base(home)
		{
			m_FileName = fname;
			this.WriteAbsolutePathForFile = WriteAbsolutePathForFile;
		}

		public override void Do()
		{
			var w = new XmlTextWriter(m_FileName, System.Text.Encoding.Default);
			
			try
			{
				w.Formatting = Formatting.Indented;
				m_XmlWriter = w;
				
				base.Do();
			}
			finally
			{
				m_XmlWriter = null;
				
				w.Flush();
				w.Close();
			}
		}

		protected override IMessageBuilder CreateStartMessage()
		{
			// Reuses the file exporter's public builder, since this class does not derive from
			// AbstractExporterToFileBase.
			return new AbstractExporterToFileBase.StartMessageBuilder(m_Count, m_FileName, WriteAbsolutePathForFile);
		}
	}
}
