/*
 * Imports subjects from an XML file on disk. It opens the file, sets the progress length to the
 * file size in bytes and runs the shared element loop with the underlying stream, so progress is a
 * byte offset into the file.
 */
namespace GALRIRIX.Economic.Subjects
{
    using System;
    using GALRIRIX.BLL;
    using System.IO;
    using System.Text;
    using System.Xml;
    using GALRIRIX.Common;

    public class ImporterFromXMLFile : ImportFromXMLBase
    {
        public ImporterFromXMLFile(IHome home, string fname)
            : base(home, fname)
        {
        }
        public ImporterFromXMLFile(IHome home, string fname, bool WriteAbsolutePathForFile)
            : base(home, fname, WriteAbsolutePathForFile)
        {
        }

        public override void Do()
        {
            StreamReader reader = null;
            XmlTextReader xmlReader = null;
            Stream stream = null;

            int read_count = 0;
            int add_count = 0;

            try
            {
                // The text is decoded with the system default encoding by the StreamReader, and
                // the XML reader works on the already decoded characters.
                reader = new StreamReader(m_FileName, Encoding.Default);
                xmlReader = new XmlTextReader(reader);
                // With no resolver, external resources named in the document are not fetched.
                xmlReader.XmlResolver = null;
                stream = reader.BaseStream;
                process_length = stream.Length;
                Do(xmlReader, stream, ref read_count, ref add_count);
            }
            catch (XmlException ex)
            {
                // A malformed document is reported as an error, and the run is then finished with
                // the counts reached so far. Other exceptions propagate, after the readers are
                // closed in finally.
                String a_txt = String.Format("Ошибка в структуре xml-файла (возможно он испорчен) - {0}", ex.Message);
                ProcessProgress_Error(process_length, process_length, new StringMessageBuilder(a_txt));
                ProcessProgress_Finish(process_length, process_length, CreateFinishMessage(read_count, add_count));
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                if (reader != null) reader.Close();
            }
        }
    }
}
