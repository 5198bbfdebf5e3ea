/*
 * Holds network settings that are round-tripped through XmlSerializer, including a proxy login
 * whose password is stored only as Triple DES encrypted Base64. The serializer ignores Password;
 * EncryptedPassword encrypts it on write and decrypts it back into Password on read, using a key
 * and IV shared by all Credential objects. The Settings constructor sets the defaults, and these
 * remain for any element missing from the file.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.ComponentModel;

namespace NORROTO.ActiveX
{
	[Serializable]
	public class Credential
	{
		static TripleDESCryptoServiceProvider m_TripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
		static byte[] m_Veil_key = Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_24_BYTES");
		static byte[] m_Veil_iv = Encoding.ASCII.GetBytes("IV_PLACE");

		public string Login { get; set; }
		
		[XmlIgnore]		
		public string Password { get; set;}
		
		public string EncryptedPassword {
			get {
				if (Password == null)
					return null;
                // Example: a 5-byte password is padded to one 8-byte Triple DES block, which
                // becomes 12 Base64 characters.
                return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(Password),Encryptor));
            }
            set {
            	 Password = Encoding.UTF8.GetString(Transform(Convert.FromBase64String(value), Decryptor));
            }
		}
		
		static ICryptoTransform Encryptor {
			get { return m_TripleDESCryptoServiceProvider.CreateEncryptor(m_Veil_key, m_Veil_iv) ;}
		}
		
		static ICryptoTransform Decryptor {
			get { return m_TripleDESCryptoServiceProvider.CreateDecryptor(m_Veil_key, m_Veil_iv) ;}
		}
		
		static byte[] Transform(byte[] input, ICryptoTransform transform)
		{
			if (input == null)
				return null;
			 
			using (var memStream = new MemoryStream())
            using (var stream = new CryptoStream(memStream, transform, CryptoStreamMode.Write))
            {
                stream.Write(input, 0, input.Length);
            	// FlushFinalBlock writes the last padded block; without it, ToArray would return
            	// the data without that block.
            	stream.FlushFinalBlock();
                return memStream.ToArray();
            }
		}
		
		public ICredentials Create()
		{
			return new NetworkCredential(Login,Password);
		}
	}
	
	
	[Serializable]
	public class Settings
	{
		public Credential ProxyCredential { get; set; }
		public bool Expect100Continue { get; set; }

        /// <summary>
        /// XmlSerializer leaves out properties that equal their DefaultValue when writing;
        /// Expect100Continue has no DefaultValue, so it is always written.
        /// </summary>
        [DefaultValue(false)]
		public bool PreAuthenticate { get; set; }

        [DefaultValue(DefaultTimeoutSeconds)]
		public int TimeoutSeconds { get; set; }

        [DefaultValue(DefaultMaxLoadPortionSize)]
        public int PortionSize { get; set; }

        [DefaultValue(false)]
		public bool UseUnsafeHeaderParsing { get; set; }

        [DefaultValue(false)]
		public bool TraceNetwork { get; set; }

        [DefaultValue(false)]
		public bool UseEmbeddedXpsViewer { get; set; }

        public const int DefaultMaxLoadPortionSize = 1024 * 1024;
        public const int DefaultTimeoutSeconds = 100;

		public Settings()
		{
			Expect100Continue = true;
			PreAuthenticate = false;
			UseEmbeddedXpsViewer = false;
			TimeoutSeconds = DefaultTimeoutSeconds;
			PortionSize = DefaultMaxLoadPortionSize;
		}

		/// <summary>
		/// A missing file yields constructor defaults, but errors from a file that exists, such as
		/// malformed XML, reach the caller.
		/// </summary>
		public static Settings SafeReadFromXmlFile(string xml_file_name)
		{
			if(File.Exists(xml_file_name)) {
				return ReadFromXmlFile(xml_file_name);
			}
			return new Settings();
		}

		public static Settings ReadFromXmlFile(string xml_file_name)
		{
			using (TextReader r = new StreamReader(xml_file_name)){
				XmlSerializer s = new XmlSerializer(typeof(Settings));
				return (Settings) s.Deserialize(r);
			}
		}
		
		public void WriteToXmlFile(string xml_file_name)
		{
			// StreamWriter creates the file or overwrites an existing one.
			using (TextWriter w = new StreamWriter(xml_file_name)){
				XmlSerializer s = new XmlSerializer(typeof(Settings));
				s.Serialize(w,this);
				w.Flush();
			}
		}
	}
	
}
