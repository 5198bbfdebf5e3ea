/*
 * Describes one file attached to a letter and turns its metadata to and from a small XML block.
 * Reading AttachmentsInfo builds the XML from Name, FileName, AttachmentType, id_Diadoc and, for
 * unencrypted attachments, Note; assigning it parses that XML back into these properties. On read
 * the file name is rebuilt under a folder derived from the settings' files path, the current
 * sender and the letter, so Letter and CurrentSender.Sender must be set before AttachmentsInfo is
 * assigned.
 */
using System;
using System.IO;
using System.Xml;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Вложение
    /// </summary>
    [Serializable]
    public class Attachment : DeleteableEditable, IAttachmentProxy, IAttachment
    {
        #region Fields

        private Guid _AttachmentId;
        private ILetter _Letter;
        private string _AttachmentInfo;
        private String _Name = String.Empty;
        private String _Note = String.Empty;
        private String _FileName = String.Empty;
        private String _AttachmentType = String.Empty;
        private string _id_Diadoc = string.Empty;
        /// <summary>
        /// Defaults to true, which leaves Note out of the XML written by WriteAttachmentInfoToXml.
        /// </summary>
        private bool _IsEncrypt = true;
        #endregion

        #region Constructors

        public Attachment()
        {
        }

        public Attachment(Letter letter)
        {
            _Letter = letter;
        }

        #endregion

        #region Propirties

        public Guid AttachmentId
        {
            get { return this._AttachmentId; }
            set { this._AttachmentId = value; }
        }
        public ILetter Letter
        {
            get { return _Letter; }
            set { this._Letter = value; }
        }

        /// <summary>
        /// Not a stored copy: each read regenerates the XML from the current properties and
        /// overwrites _AttachmentInfo, and each write parses the value at once, so properties
        /// missing from the XML keep their earlier values.
        /// </summary>
        public string AttachmentsInfo
        {
            get
            {
                _AttachmentInfo = WriteAttachmentInfoToXml();
                return _AttachmentInfo;
            }
            set
            {
                _AttachmentInfo = value;
                ReadAttachmentInfoFromXml(_AttachmentInfo);
            }
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public String Note
        {
            get { return _Note; }
            set { _Note = value; }
        }
        public String FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        public String AttachmentType
        {
            get { return _AttachmentType; }
            set { _AttachmentType = value; }
        }

        public string id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }

        public Boolean IsEncrypt
        {
            get { return _IsEncrypt; }
            set { _IsEncrypt = value; }
        }

        /// <summary>
        /// Length in bytes of the file at FileName, or 0 when no file exists there, as with an
        /// empty FileName.
        /// </summary>
        public Int64 Size
        {
            get
            {
                FileInfo fi = File.Exists(_FileName) ? new FileInfo(_FileName) : null;
                if (fi != null)
                    return fi.Length;
                return 0;
            }
        }

        /// <summary>
        /// Combines four parts: the files path from settings, the sender's folder name, "out" when
        /// the letter's sender is the current sender and "in" otherwise, and the letter's
        /// id_Message, or its LetterId when id_Message is null or empty. For example, an incoming
        /// letter with no id_Message resolves to &lt;files&gt;/&lt;user
        /// folder&gt;/in/&lt;LetterId&gt;.
        /// </summary>
        private string PathFolderWithAttachments
        {
            get
            {
                return Path.Combine(SettingsHelper.Instance.FilesPath,
                                     CurrentSender.Sender.UserFolderName,
                                     Letter.From.IsTheSameAs(CurrentSender.Sender) ? "out" : "in",
                                     string.IsNullOrEmpty(Letter.id_Message) ? ((ILetterProxy)Letter).LetterId.ToString() : Letter.id_Message);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds an Attachment root with child elements in a fixed order; an empty or null value
        /// is written as a single space, and only the file's own name is kept, without its folder.
        /// </summary>
        public string WriteAttachmentInfoToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<Attachment></Attachment>");

            XmlNode root = xmlDoc.DocumentElement;

            XmlElement elem = xmlDoc.CreateElement("Name");
            elem.InnerText = String.IsNullOrEmpty(Name) ? " " : Name;
            root.AppendChild(elem);

            elem = xmlDoc.CreateElement("FileName");
            elem.InnerText = String.IsNullOrEmpty(FileName) ? " " : Path.GetFileName(FileName);
            root.AppendChild(elem);

            elem = xmlDoc.CreateElement("AttachmentType");
            elem.InnerXml = string.IsNullOrEmpty(AttachmentType) ? " " : AttachmentType;
            root.AppendChild(elem);

            elem = xmlDoc.CreateElement("id_Diadoc");
            elem.InnerXml = string.IsNullOrEmpty(id_Diadoc) ? " " : id_Diadoc;
            root.AppendChild(elem);

            if(!IsEncrypt)
            {
                elem = xmlDoc.CreateElement("Note");
                elem.InnerText = String.IsNullOrEmpty(Note) ? " " : Note;
                root.AppendChild(elem);
            }

            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Scans the string for the Attachment element and hands the same reader to the overload
        /// below, which then reads the rest of the input; elements before it are skipped. DTDs are
        /// ignored and no external resources are resolved.
        /// </summary>
        public void ReadAttachmentInfoFromXml(String attachment)
        {
            StringReader stringReader = new StringReader(attachment);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.DtdProcessing = DtdProcessing.Ignore;
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.Name)
                    {
                        case ("Attachment"):
                            {
                                ReadAttachmentInfoFromXml(xmlReader);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Matches elements by name and, for each known one, steps to the following node and takes
        /// its value as the property's new value; unknown elements are skipped.
        /// </summary>
        public void ReadAttachmentInfoFromXml(XmlTextReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.Name == "Name")
                    {
                        xmlReader.Read();
                        Name = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "FileName")
                    {
                        xmlReader.Read();
                        // Backslashes become the platform separator before the folder is stripped,
                        // so a stored Windows path such as C:\docs\a.pdf gives a.pdf on any
                        // platform, which is then placed under PathFolderWithAttachments.
                        FileName = Path.Combine(PathFolderWithAttachments, Path.GetFileName(xmlReader.Value.Replace('\\', Path.DirectorySeparatorChar)));
                    }
                    else if (xmlReader.Name == "AttachmentType")
                    {
                        xmlReader.Read();
                        AttachmentType = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "id_Diadoc")
                    {
                        xmlReader.Read();
                        id_Diadoc = xmlReader.Value;
                    }
                    else if (xmlReader.Name == "Note")
                    {
                        xmlReader.Read();
                        Note = xmlReader.Value;
                    }
                }
            }
        }

        #region IEntityComparable Members

        /// <summary>
        /// Two attachments match when they are the same object or the other is an IAttachmentProxy
        /// with an equal AttachmentId; null and other types never match.
        /// </summary>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (object.ReferenceEquals(o, this))
                return true;
            if (object.ReferenceEquals(o, null))
                return false;
            if (this == null)
                return false;
            if (!(o is IAttachmentProxy))
                return false;
            IAttachmentProxy item = (IAttachmentProxy)o;
            return this.AttachmentId.Equals(item.AttachmentId);
        }

        #endregion

        #region static

        /// <summary>
        /// Returns a new array of five one-letter codes on each call, so changing the returned
        /// array does not affect later calls.
        /// </summary>
        public static string[] AttachmentTypeFormalize
        {
            get
            {
                return new[]{"f",
                    "i", 
                    "c", 
                    "v",
                    "r"};
            }
        }
        #endregion

        #endregion
    }
}
