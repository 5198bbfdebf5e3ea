/*
 * Converts a ConditionList and its nested conditions and comparisons to and from XML. Reading
 * comes from a file or a string, writing goes to a string or the console. Each method takes a
 * serializer from one shared static factory for the duration of a single call and disposes the
 * handle afterwards. Both read paths wrap their text in an XmlReader built with the same reader
 * settings.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NORROTO.Xml;

namespace NORROTO.Kernel.CustomFilter
{
    // Serializable
    public partial class ConditionList
    {
        /// <summary>
        /// The factory is built for the root ConditionList and for the nested Condition,
        /// ComparisionList and Comparision types, so any of them can appear in the XML.
        /// </summary>
        static SerializerFabric xml_serizlizer_fabric = 
            new SerializerFabric(typeof(ConditionList),
                typeof(Condition), typeof(ComparisionList), typeof(Comparision));

        static XmlReaderSettings CreateSafeReaderSettings()
        {
            // DTDs are skipped rather than processed, and with a null resolver no external
            // resource named in the document is fetched.
            return new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
        }

        /// <summary>
        /// Сделать себя из файла 
        /// </summary>
        /// <param name="fname">Полное имя файла</param>
        /// <returns></returns>
        public static ConditionList ReadFromXmlFile(string fname)
        {
            using (TextReader rdr = new StreamReader(fname))
            {
                using (var xmlrdr = XmlReader.Create(rdr, CreateSafeReaderSettings()))
                {
                    using (var xmlserr = xml_serizlizer_fabric.Use())
                    {
                        // Throws InvalidOperationException if the XML does not match the
                        // ConditionList shape.
                        return (ConditionList)xmlserr.serializer.Deserialize(xmlrdr);
                    }
                }
            }
        }

        /// <summary>
        /// преобразовать в строку
        /// </summary>
        /// <returns>Строка xml</returns>
        public string ToXmlString()
        {
            using (var wtr = new StringWriter())
            {
                using (var xmlserr = xml_serizlizer_fabric.Use())
                {
                    xmlserr.serializer.Serialize(wtr, this);
                    // The text is read before the writer is disposed. A StringWriter makes the XML
                    // declaration say utf-16.
                    return wtr.ToString();
                }
            }
        }

        /// <summary>
        /// Сделать себя из строки
        /// </summary>
        /// <param name="xml_text">строка из которого делается</param>
        /// <returns></returns>
        public static ConditionList ReadFromXmlString(string xml_text)
        {
            using (TextReader rdr = new StringReader(xml_text))
            {
                using (var xmlrdr = XmlReader.Create(rdr, CreateSafeReaderSettings()))
                {
                    using (var xmlserr = xml_serizlizer_fabric.Use())
                    {
                        return (ConditionList)xmlserr.serializer.Deserialize(xmlrdr);
                    }
                }
            }
        }

        /// <summary>
        /// Вывести себя в консоль
        /// </summary>
        public void DeserializeToConsole()
        {
            using (var xmlserr = xml_serizlizer_fabric.Use())
            {
                // Writes the XML of this list to the console. Nothing is read back.
                xmlserr.serializer.Serialize(Console.Out, this);
            }
        }
    }
}
