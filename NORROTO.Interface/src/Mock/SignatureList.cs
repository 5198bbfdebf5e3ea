/*
 * Keeps signatures in an untyped list and converts the whole list to and from XML under a
 * Signatures root element. ParseXmlString and ToXmlString both get their serializer from
 * CreateSerializerForSignatures, so text written by one reads back with the other.
 */
using System;
using System.Collections.Generic;

namespace NORROTO.Mock
{
	using System.Collections;
	using System.Xml;
	using System.Xml.Serialization;
	using System.IO;

	[Serializable]
	[XmlInclude(typeof(Signature))]
	public class SignatureList : ISignatureList
	{
		/// <summary>
		/// Created with the object and never replaced, because Signatures has only a getter. The
		/// serializer fills this existing list by adding items to it.
		/// </summary>
		private ArrayList _Signatures = new ArrayList();

		public SignatureList()
		{

		}

		[XmlArrayItem(typeof(Signature))]
		public IList Signatures { get { return _Signatures; } }

		private static XmlSerializer CreateSerializerForSignatures()
		{
			XmlRootAttribute xmlRoot = new XmlRootAttribute();

			// Replaces the default root name; both directions must use this same root.
			xmlRoot.ElementName = "Signatures";

			return new XmlSerializer(typeof(SignatureList), xmlRoot);
		}

		public static SignatureList ParseXmlString(string xml)
		{
			SignatureList res = new SignatureList();

			// Null or empty text gives an empty list instead of an error.
			if (String.IsNullOrEmpty(xml))
			{
				return res;
			}

			using (MemoryStream memoryStream = new MemoryStream())
			{
				try
				{
					using (StreamWriter writer = new StreamWriter(memoryStream))
					{
						try
						{
							writer.WriteLine(xml);
							writer.Flush();

							// Rewinds after writing so that the reader starts at the first byte.
							memoryStream.Seek(0, SeekOrigin.Begin);

							XmlSerializer serializer = CreateSerializerForSignatures();

							XmlReaderSettings settings = new XmlReaderSettings();
							// DTDs are rejected, and no external resources are resolved while
							// reading.
							settings.DtdProcessing = DtdProcessing.Prohibit;
							settings.XmlResolver = null;

							using (XmlReader xmlReader = XmlReader.Create(memoryStream, settings))
							{
								// Malformed XML or a different root element makes Deserialize
								// throw an InvalidOperationException.
								res = serializer.Deserialize(xmlReader) as SignatureList;
							}
						}
						finally
						{
							writer.Close();
						}

						return res;
					}
				}
				finally
				{
					memoryStream.Close();
				}
			}
		}

		public string ToXmlString()
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				try
				{
					XmlSerializer serializer = CreateSerializerForSignatures();

					serializer.Serialize(memoryStream, this);
					memoryStream.Flush();
					// Rewinds so that ReadToEnd returns the whole serialized document.
					memoryStream.Seek(0, SeekOrigin.Begin);

					using (StreamReader reader = new StreamReader(memoryStream))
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
					memoryStream.Close();
				}
			}
		}
	}
}
