/*
 * Plain data classes marked ComVisible to carry authentication, certificate, file and result data
 * across COM. Certificate and CheckedCertificate copy values from library objects into public
 * fields, FileInfo and FileContent read a file's size and content from disk, and ConfirmResult
 * offers factory methods that log each success or failure.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NORROTO.ToJavascript
{
	[ComVisible(true)]
	public class AuthInfo
	{
		public string id_User;
		public string id_Client;
		public string ClientType;
		public bool isAdministrator;
		public string token;
	}

	[ComVisible(true)]
	public class Certificate
	{
		public String Issuer;
		public String IssuerName;
		public String SubjectName;
		public String SerialNumber;
		public DateTime DeadLine;
		public DateTime NotBefore;
		public String Thumbprint;
		public String RawDataToBase64String;
		public System.Collections.IEnumerable Extensions;

		/// <summary>
		/// DeadLine is taken from NotAfter; the other fields copy the certificate's own values.
		/// </summary>
		internal Certificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
		{
			this.Issuer = cert.Issuer;
			this.IssuerName = cert.IssuerName.Name;
			this.DeadLine = cert.NotAfter;
			this.NotBefore = cert.NotBefore;
			this.SerialNumber = cert.SerialNumber;
			this.SubjectName = cert.SubjectName.Name;
			this.Thumbprint = cert.Thumbprint;
			// RawData is the certificate's DER encoding, turned into one base64 string.
			this.RawDataToBase64String = Convert.ToBase64String(cert.RawData);
			// Declared as IEnumerable but filled as an ArrayList with one Oid per extension,
			// holding the OID value and its friendly name.
			Extensions = new System.Collections.ArrayList();
			var ex = cert.Extensions.GetEnumerator();
			while (ex.MoveNext())
			{
				var extension = ex.Current;
				Oid oid = new Oid();
				oid.Id = extension.Oid.Value;
				oid.Name = extension.Oid.FriendlyName;
				((System.Collections.ArrayList)this.Extensions).Add(oid);
			}
		}
	}

	[ComVisible(true)]
	public class Oid
	{
		public String Id;
		public String Name;
	}

	[ComVisible(true)]
	public class CheckedCertificate
	{
		public bool Trusted;
		public String Type;

		internal CheckedCertificate(Kernel.ICheckedCertificateInfo info)
		{
			this.Trusted = info.Trusted;
			this.Type = info.Type;
		}
	}

	[ComVisible(true)]
	public class FileInfo
	{
		public String path;
		public String size;

		internal FileInfo()
		{
		}

		internal FileInfo(string filepath)
		{
			this.path = filepath;
			// Length is stored as a decimal string; System.IO.FileInfo.Length throws
			// FileNotFoundException if the file does not exist.
			this.size = new System.IO.FileInfo(filepath).Length.ToString();
		}
	}

	[ComVisible(true)]
	public class FileContent : FileInfo
	{
		public String content;

		internal FileContent(){}

		internal FileContent(string filepath): base(filepath)
		{
			this.ReadFile(filepath, null);
		}

		/// <summary>
		/// True reads raw bytes and stores them as base64; false reads the file as UTF-8 text.
		/// </summary>
		internal FileContent(string filepath, bool readto_base64string) : base(filepath)
		{
			if (readto_base64string)
				this.ReadFileToBase64(filepath);
			else
				this.ReadFile(filepath, null);
		}

		internal FileContent(string filepath, System.Text.Encoding encoding) : base(filepath)
		{
			this.ReadFile(filepath, encoding);
		}

		private void ReadFile(string filepath, System.Text.Encoding encoding)
		{
			// A null encoding falls back to UTF-8, so the one-argument constructor reads UTF-8.
			if (encoding == null)
				encoding = System.Text.Encoding.UTF8;
			this.content = File.ReadAllText(filepath, encoding);
		}

		private void ReadFileToBase64(string filepath)
		{
			var content = File.ReadAllBytes(filepath);
			if (null != content)
				this.content = Convert.ToBase64String(content);
		}
	}

	[ComVisible(true)]
	public class PostResult
	{
		public String NextPosition;
		public String State;
		public String ErrorMessage;
	}

	[ComVisible(true)]
	public class FileToPostInfo
	{
		public String FilePath;
		public String Length;
		public String Hash;
	}

	[ComVisible(true)]
	public class ReceivedAttachmentsInfo
	{
		public long Length;
		public String Hash;
	}

	[ComVisible(true)]
	public class ConfirmResult
	{
		private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(ConfirmResult));

		public bool Result;
		public String Error;

		internal static ConfirmResult CreateSuccesefull()
		{
            ConfirmResult cr = new ConfirmResult();
			cr.Result = true;
            log.Error("CreateSuccesefull!");
			return cr;
		}

		internal static ConfirmResult CreateUnsuccesefull(string error)
		{
			ConfirmResult cr = new ConfirmResult();
			cr.Result = false;
			cr.Error = error;
			// The message is logged with a header line before the result is returned.
			log.ErrorFormat("CreateUnsuccesefull:\r\n" + error);
			return cr;
		}

		internal static ConfirmResult CreateUnsuccesefull(string error_template, params object[] p)
		{
			// Fills the template's placeholders from p, then delegates to the single-string
			// overload.
			return CreateUnsuccesefull(String.Format(error_template, p));
		}
	}
}
