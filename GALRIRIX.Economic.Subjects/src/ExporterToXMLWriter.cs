/*
 * Writes subjects as XML under an EconomicMembers root. It uses either a writer given to the
 * constructor or one that a subclass sets before Do; the static helper renders a list to an
 * indented string.
 */
using System.IO;
using System.Xml;

namespace GALRIRIX.Economic.Subjects
{
	public class ExporterToXMLWriter : AbstractExporterBase
	{
		protected XmlWriter m_XmlWriter;

		public ExporterToXMLWriter(System.Collections.IEnumerable Subjects, int Count) : base(Subjects, Count)
		{
		}

		public ExporterToXMLWriter(System.Collections.IList Subjects) : base(Subjects)
		{
		}

		public ExporterToXMLWriter(IHome home) : base(home)
		{
		}

		public ExporterToXMLWriter(System.Collections.IList Subjects, XmlWriter writer) : base(Subjects)
		{
			m_XmlWriter = writer;
		}

		/// <summary>
		/// Builds the writer over a StringWriter and returns the text the StringWriter holds after
		/// Do.
		/// </summary>
		public static string WriteToXMLString(System.Collections.IList Subjects)
		{
			var sw = new StringWriter();

			var tw = new XmlTextWriter(sw);
			tw.Formatting = Formatting.Indented;

			var e = new ExporterToXMLWriter(Subjects, tw);

			e.Do();
			return sw.ToString();
		}

		public override void Do()
		{
			try
			{
				m_XmlWriter.WriteStartDocument();
				m_XmlWriter.WriteStartElement("EconomicMembers");

				ProcessProgress_Start(m_Count, CreateStartMessage());

				// пишем последовательно
				var i = 1;
				foreach(var olddo in m_Subjects)
				{
					var em = olddo as ISubject;

					if(em != null)
					{
						SubjectUtil.WriteToXml(m_XmlWriter, em);

						if(ProcessProgress_DoStop(m_Count, i, CreateInfoMessage(em, i)))
							return;
					}
					
					i++;
				}

				ProcessProgress_Finish(m_Count, m_Count, CreateFinishMessage());
			}
			finally
			{
				// Closes the root element even after an early stop; Do leaves the writer itself
				// open for its owner.
				m_XmlWriter.WriteFullEndElement();
			}
		}
	}
}
