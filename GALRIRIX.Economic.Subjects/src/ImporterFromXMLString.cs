/*
 * Imports subjects from XML text held in memory. The text is passed where the base expects a file
 * name, so m_FileName holds the XML itself. Progress is measured in lines: the reader's line
 * number is the position and the line count is the length.
 */
namespace GALRIRIX.Economic.Subjects
{
    using GALRIRIX.BLL;

    using System;
    using System.IO;
    using System.Xml;

    using GALRIRIX.Common;
    using System.Text;

    public class ImporterFromXMLString : ImportFromXMLBase
    {
        public ImporterFromXMLString(IHome home, string xmlstring)
            : base(home, xmlstring)
        {
        }

        /// <summary>
        /// There is no file, so nothing about a file is added to the import note.
        /// </summary>
        public override void AppendFileNameNote(StringBuilder txt)
        {
        }

        /// <summary>
        /// Counts '\n' characters only; a lone '\r' is not counted as a line break.
        /// </summary>
        int CountNewLines(String txt)
        {
            int n = 0;
            foreach (char c in txt)
            {
                if ('\n' == c)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Replaces the base start message with one that states the number of lines.
        /// </summary>
        protected override IMessageBuilder CreateStartMessage(long length)
        {
            return new StartMessageBuilder(length);
        }

        public override void Do()
        {
            StringReader sreader = null;
            XmlTextReader xmlReader = null;
            int read_count = 0;
            int add_count = 0;
            try
            {
                // Lines are newlines plus one: "a\nb\nc" has two newlines, giving 3.
                process_length = CountNewLines(m_FileName) + 1;
                sreader = new StringReader(m_FileName);
                xmlReader = new XmlTextReader(sreader);
                xmlReader.XmlResolver = null;
                Do(xmlReader, null, ref read_count, ref add_count);
            }
            catch (XmlException ex)
            {
                String a_txt = String.Format("Ошибка в структуре xml-строки - {0}", ex.Message);
                ProcessProgress_Error(process_length, process_length, new StringMessageBuilder(a_txt));
                ProcessProgress_Finish(process_length, process_length, CreateFinishMessage(read_count, add_count));
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                if (sreader != null) sreader.Close();
            }
        }

        #region MessageBuiders

        private class StartMessageBuilder : IMessageBuilder
        {
            private long m_Length;

            public StartMessageBuilder(long length)
            {
                this.m_Length = length;
            }

            public string MessageText
            {
                get
                {
                    return String.Format("Начинается чтение xml текста ({0} строк)", m_Length);
                }
            }
        }
        #endregion
    }
}
