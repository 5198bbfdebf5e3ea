/*
 * Keeps a list of Signature objects and converts it to and from XML with XmlSerializer under a
 * root element named Signatures. ParseXmlString and ToXmlString both go through a MemoryStream and
 * log a marker before and after the work.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using log4net;

namespace NORROTO.NHiber
{
	[System.Serializable]
    [XmlInclude(typeof(Signature))]
    public class SignatureList : ISignatureList
	{
        private static ILog log = LogManager.GetLogger( typeof(SignatureList) );

		/// <summary>
		/// Exposes the backing ArrayList without a setter; XmlArrayItem tells XmlSerializer that
		/// each item is a Signature.
		/// </summary>
		[XmlArrayItem(typeof(Signature))]
		public IList Signatures
		{
			get { return this._Signatures; }
		}

		private ArrayList _Signatures = new ArrayList();

        #region xml serialize methods

        /// <summary>
        /// Each call makes a new serializer for SignatureList with the root element renamed to
        /// Signatures, so parsing and output use the same root name.
        /// </summary>
        private static XmlSerializer CreateSerializerForSignatures()
        {
            XmlRootAttribute root = new XmlRootAttribute();
            root.ElementName = "Signatures";
            return new XmlSerializer(typeof(SignatureList), root);
        }


        /// <summary>
        /// Writes the string into a memory stream, rewinds it and deserializes from the start;
        /// without the Flush and Seek the serializer would start at the end of the stream and see
        /// no data. The as cast gives null if the result is not a SignatureList.
        /// </summary>
        public static SignatureList ParseXmlString(string xml)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    log.Error("parse XmlString to SignatureList {");
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        try
                        {
                            writer.WriteLine(xml);
                            writer.Flush();
                            stream.Seek(0, SeekOrigin.Begin);

                            XmlSerializer s = CreateSerializerForSignatures();
                            return s.Deserialize(stream) as SignatureList;
                        }
                        finally
                        {
                            writer.Close();
                        }
                    }
                }
                finally
                {
                    log.Error("parse XmlString to SignatureList }");
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// Serializes into a memory stream, rewinds it and reads the whole stream back as text, so
        /// the result includes the XML declaration that XmlSerializer writes.
        /// </summary>
        public string ToXmlString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    log.Error("SignatureList to XmlString {");
                    XmlSerializer s = CreateSerializerForSignatures();
                    s.Serialize(stream, this);
                    stream.Flush();
                    stream.Seek(0, SeekOrigin.Begin);

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        try
                        {
                            return reader.ReadToEnd();
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    log.Error("SignatureList to XmlString {");
                    stream.Close();
                }
            }
        }
        #endregion
    }
}
