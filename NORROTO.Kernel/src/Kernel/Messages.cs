/*
 * Defines message, envelope and attachment data with list wrappers, plus the file operations that
 * keep attachment contents on disk. Attachment holds two static base paths: the server path comes
 * from application settings and roots a nested directory per message, while the client path roots
 * numbered folders for new messages. Content is read, written and hashed through paths that are
 * resolved and checked to lie inside the message directory. Copy helpers move fields between
 * interface views, with Message's building on Envelope's, and field attributes attach readable
 * state names.
 */
using NORROTO.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Configuration;
using log4net;
using System.Diagnostics;

namespace NORROTO.Kernel
{
    #region MessageList

    [Serializable]
    public class MessageList : System.Collections.Generic.List<Message>, IMessageList
    {
        System.Collections.Generic.IEnumerator<IMessage> System.Collections.Generic.IEnumerable<IMessage>.GetEnumerator()
        {
            // Null entries are dropped by OfType, so the interface enumeration may be shorter than
            // Count; AttachmentList below does the same.
            return this.OfType<IMessage>().GetEnumerator();
        }
    }

    #endregion

    #region AttachmentList

    [Serializable]
    public class AttachmentList : System.Collections.Generic.List<Attachment>, IAttachmentList
    {
        System.Collections.Generic.IEnumerator<IAttachment> System.Collections.Generic.IEnumerable<IAttachment>.GetEnumerator()
        {
            return this.OfType<IAttachment>().GetEnumerator();
        }

        IAttachment IAttachmentList.this[int index]
        {
            get { return this[index]; }
        }
    }

    public class AttachmentArray : IAttachmentList
    {
        /// <summary>
        /// Holds the array passed to the constructor as is, so later changes to that array show
        /// through; Count throws NullReferenceException if it is null.
        /// </summary>
        public IAttachment[] m_Attachments;

        public int Count { get { return m_Attachments.Length; } }

        public IEnumerator<IAttachment> GetEnumerator()
        {
            // Unlike Count, enumeration skips null elements of the array.
            return m_Attachments.OfType<IAttachment>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        IAttachment IAttachmentList.this[int index]
        {
            get { return m_Attachments[index]; }
        }

        public AttachmentArray(IAttachment[] a)
        {
            m_Attachments = a;
        }
    }

    #endregion

    [Serializable]
    public class Attachment : IAttachment
    {
        #region Fields

        public const string EncryptedFileExtension = ".p7s.p7m";

        private static ILog log = LogManager.GetLogger(typeof(Attachment));

        public static String BasePathOnServer = null;
        private static String _BasePathOnClient = null;
        #endregion

        #region Implementation of Interfaces

        public String Name { get; set; }

        public string FileName { get; set; }

        [DefaultValue(true)]
        public bool IsEncrypt { get; set; }

        [DefaultValue(true)]
        public bool IsSign { get; set; }

        public long Size { get; set; }

        public string Note { get; set; }

        public string AttachmentType { get; set; }

        [DefaultValue(null)]
        public string id_Diadoc { get; set; }

        #endregion

        /// <summary>
        /// XmlSerializer omits a property whose value equals its DefaultValue, so a missing element
        /// must read back as true; setting both flags here makes that hold on deserialization.
        /// </summary>
        public Attachment()
        {
            IsEncrypt = true;
            IsSign = true;
        }

        #region Implementation of Interfaces

        /// <summary>
        /// Left null unless assigned; CopyFromTo does not copy signatures, so an Attachment built
        /// from another IAttachment starts with none.
        /// </summary>
        [DefaultValue(null)]
        public SignatureList Signatures { get; set; }
        ISignatureList ISigned.Signatures { get { return Signatures; } }

        #endregion

        /// <summary>
        /// Strips the encryption suffix from a file name. Examples: "a.pdf.p7s.p7m" gives "a.pdf",
        /// matched without regard to case; "a.b.c" drops the last token and gives "a.b"; with more
        /// tokens the last two are dropped; a name with fewer than three dot-separated tokens,
        /// such as "a.p7m", gains ".decrypted".
        /// </summary>
        public static string BuildDecryptedFileName(string encryptedFileName)
        {
            if (encryptedFileName.ToUpper().EndsWith(EncryptedFileExtension.ToUpper()))
                return encryptedFileName.Substring(0, encryptedFileName.Length - EncryptedFileExtension.Length);

            // A name with no dot is a single token and so also gains ".decrypted"; each length
            // subtracted below covers one dropped token plus one for its dot.
            String[] tokens = encryptedFileName.Split('.');
            int L = tokens.Length;

            if (L < 3)
                return encryptedFileName + ".decrypted";

            if (L == 3)
                return encryptedFileName.Substring(0, encryptedFileName.Length - tokens[L - 1].Length - 1);

            return encryptedFileName.Substring(0, encryptedFileName.Length - tokens[L - 1].Length - 1 - tokens[L - 2].Length - 1);
        }

        static public String BasePathOnClient
        {
            get { return _BasePathOnClient; }
            // Relative paths are resolved against the current directory at the moment of setting,
            // so later directory changes do not move the stored path; null stays null.
            set { _BasePathOnClient = value == null ? null : Path.GetFullPath(value); }
        }

        static public void SafeReadBaseDirectoriesFromAppSettings()
        {
            // Reads the setting only when no server path is set, so a value assigned in code is
            // kept.
            if (String.IsNullOrEmpty(BasePathOnServer))
                ReadBaseDirectoriesFromAppSettings();
        }

        static public void ReadBaseDirectoriesFromAppSettings()
        {
            // Overwrites any current value; a missing key yields null, which SafeGetDirForMessage
            // then replaces with the current directory.
            BasePathOnServer = ConfigurationManager.AppSettings["server.dir.attachments"];
        }

        public static DirectoryInfo SafeGetDirForMessage(String id_message)
        {
            // A null server path falls back to the current directory; Create does nothing if the
            // directory already exists.
            DirectoryInfo baseDir = new DirectoryInfo(Attachment.BasePathOnServer ?? Directory.GetCurrentDirectory());
            baseDir.Create();

            // Pads the id to eleven characters and inserts a backslash every three characters from
            // the right, stopping once the index is three or less. Example: "12345" becomes
            // "00000012345", and inserts at 8, 5 and 2 give "00\000\012\345", a four-level path
            // that CreateSubdirectory builds in full.
            String st = id_message.PadLeft(11, '0');
            int i = st.Length;
            do
            {
                i -= 3;
                st = st.Insert(i, "\\");
            } while (i > 3);

            return baseDir.CreateSubdirectory(st);
        }

        public static void CopyFromTo(IAttachment from, IAttachment to)
        {
            to.Name = from.Name;
            to.FileName = from.FileName;
            to.Size = from.Size;
            to.Note = from.Note;
            to.AttachmentType = from.AttachmentType;
            to.IsEncrypt = from.IsEncrypt;
            to.IsSign = from.IsSign;
            to.id_Diadoc = from.id_Diadoc;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor; IsEncrypt and IsSign come from the
        /// source through CopyFromTo.
        /// </summary>
        public Attachment(IAttachment a)
        {
            CopyFromTo(a, this);
        }

        private static String GetContentPath(DirectoryInfo dir, String fileName)
        {
            // The trailing separator keeps a sibling such as "msg12" from passing a prefix test
            // against "msg1". Path.Combine returns a rooted fileName unchanged and GetFullPath
            // resolves ".." segments, so names pointing elsewhere fail the StartsWith check and
            // throw ArgumentException.
            String basePath = Path.GetFullPath(dir.FullName);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            String fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("attachment file name is outside the message directory: " + fileName, "fileName");

            return fullPath;
        }

        public static byte[] ReadContent(IAttachment a, DirectoryInfo id_msg_DirOnServer)
        {
            // Reads the whole file into memory; WriteContent below creates or overwrites the file
            // with the given bytes.
            return File.ReadAllBytes(GetContentPath(id_msg_DirOnServer, a.FileName));
        }

        public static void WriteContent(IAttachment a, DirectoryInfo id_msg_DirOnServer, byte[] content)
        {
            File.WriteAllBytes(GetContentPath(id_msg_DirOnServer, a.FileName), content);
        }

        public ReceivedAttachment CreateReceivedAttachment(DirectoryInfo id_msg_DirOnServer)
        {
            String fname = GetContentPath(id_msg_DirOnServer, FileName);

            ReceivedAttachment ra = new ReceivedAttachment();

            // A missing file is logged and reported as length 0 with Hash left unset rather than
            // throwing; a name outside the directory still throws from GetContentPath.
            if (!File.Exists(fname))
            {
                log.ErrorFormat("CreateReceivedAttachment: file not exists!\r\n" + fname);
                ra.Length = 0;
            }
            else
            {
                using (FileStream fs = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (HashAlgorithm hashAlg = MD5.Create())
                {
                    ra.Length = fs.Length;
                    // ComputeHash reads the stream to its end; BitConverter gives uppercase hex
                    // pairs joined by dashes, which are removed, leaving 32 hex characters for
                    // MD5.
                    Byte[] hashValue = hashAlg.ComputeHash(fs);
                    ra.Hash = BitConverter.ToString(hashValue).Replace("-", "");
                }
            }

            return ra;
        }

        static public byte[] LoadContent(String fname, long position, int portionSize)
        {
            byte[] portion = null;
            using (FileStream fa = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Returns at most portionSize bytes starting at position, or null when position is
                // at or past the end. Example: for a 10-byte file with portionSize 4, position 4
                // gives bytes 4 to 7, position 8 gives the last 2 bytes and position 10 gives
                // null.
                long Remained = fa.Length - position;
                if (Remained > 0)
                {
                    Int32 hvost = (Int32)Math.Min(Remained, portionSize);
                    fa.Seek(position, SeekOrigin.Begin);
                    portion = new byte[hvost];
                    fa.Read(portion, 0, hvost);
                }
            }
            return portion;
        }

        /// <summary>
        /// A public static field, so any change to it alters every folder name
        /// CreateDirectoryForNewMessage tries.
        /// </summary>
        public static String prefixNewMessage = "new";

        static public string CreateDirectoryForNewMessage()
        {
            // Appends BasePathOnClient, a separator and the prefix once, then each pass truncates
            // back to that length and appends the counter. Example: with base "C:\work" it tries
            // "C:\work\new0", then "C:\work\new1", and creates and returns the first that does not
            // exist. A null base appends nothing, so the path starts at the separator.
            StringBuilder sb = new StringBuilder();
            sb.Append(BasePathOnClient);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(prefixNewMessage);
            Int32 BaseEnd = sb.Length;

            String tmpDir;

            for (Int32 i = 0; i < 1000; i++)
            {
                sb.Length = BaseEnd;
                sb.Append(i);
                tmpDir = sb.ToString();

                if (!Directory.Exists(tmpDir))
                {
                    Directory.CreateDirectory(tmpDir);
                    return tmpDir;
                }
            }

            // Reached only when all 1000 names, new0 to new999, already exist.
            throw new NORROTOException("не могу найти свободную папку для нового сообщения!");
        }

        #region RestoreBackup

        static public void RestoreBackup(String backup_path, String backup_name)
        {
            log.Debug("RestoreBackup {");

            log.DebugFormat("backup_path=\"{0}\"", backup_path);
            log.DebugFormat("backup_name=\"{0}\"", backup_name);

            try
            {
                log.Debug("clear old attachments..");
                log.DebugFormat("BasePathOnServer=\"{0}\"", BasePathOnServer);
                // Deletes every subdirectory of the server attachment path with its contents,
                // except one named .svn in any letter case; files directly in that path are kept.
                DirectoryInfo dir_attachments = new DirectoryInfo(BasePathOnServer);
                foreach (DirectoryInfo di in dir_attachments.GetDirectories())
                {
                    if (di.Name.ToUpper() != ".SVN")
                    {
                        log.DebugFormat("delete dir \"{0}\"", di.FullName);
                        di.Delete(true);
                    }
                }

                String dir_backup_path;
                // The backup's attachment tree is read from a folder inside backup_path named
                // after the backup with ".a" appended.
                dir_backup_path = Path.Combine(backup_path, backup_name + ".a");
                log.DebugFormat("dir_backup_path=\"{0}\"", dir_backup_path);
                RestoreBackup(new DirectoryInfo(dir_backup_path), dir_attachments);
            }
            catch (Exception e)
            {   
                // Any failure is logged and thrown on; the finally block logs the closing marker
                // in both cases.
                log.Error("can not restore backup", e);
                throw e;
            }
            finally
            {
                log.Debug("RestoreBackup }");
            }
        }

        static private void RestoreBackup(DirectoryInfo dir_backup, DirectoryInfo dir_attachments)
        {
            // Walks the backup tree depth first, recreating each directory other than .svn under
            // the target and copying its files. Files directly in the backup root are not copied.
            // CopyTo without an overwrite flag throws IOException if a target file exists.
            foreach (DirectoryInfo di in dir_backup.GetDirectories())
                if (di.Name.ToUpper() != ".SVN")
                {   //copy item
                    log.Debug("create new subdir..");
                    DirectoryInfo new_sub = dir_attachments.CreateSubdirectory(di.Name);
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        log.Debug("copy file..");
                        fi.CopyTo(Path.Combine(new_sub.FullName, fi.Name));
                    }

                    RestoreBackup(di, new_sub);
                }
        }
        #endregion
    }

    [Serializable]
    public class AbsAttachment : Attachment, IAbsAttachment
    {
        #region Implementation of Interfaces

        public string FullFileName { get; set; }

        #endregion

        public AbsAttachment()
        {
        }

        public AbsAttachment(FileInfo finfo)
        {
            this.FileInfo = finfo;
        }

        FileInfo FileInfo
        {
            set
            {
                FullFileName = value.FullName;
                FileName = value.Name;
                // Name drops only the last extension: "report.pdf.p7m" keeps FileName
                // "report.pdf.p7m" and gets Name "report.pdf".
                Name = Path.GetFileNameWithoutExtension(FileName);

                // FileInfo.Length throws FileNotFoundException for a missing file, so Size is set
                // only when the file exists and otherwise stays 0.
                if (File.Exists(FullFileName))
                    Size = (Int64)(value.Length);
            }
        }
    }

    #region RegisteredMessage

    [Serializable]
    public class RegisteredMessage : IRegisteredMessage
    {
        #region Implementation of Interfaces

        public String id_Workflow { get; set; }

        public String id_Message { get; set; }

        public DateTime? DateSent { get; set; }

        #endregion

        public RegisteredMessage()
        {
        }

        public RegisteredMessage(IRegisteredMessage msg)
        {
            id_Message = msg.id_Message;
            DateSent = msg.DateSent;
        }
    }

    #endregion

    #region Envelope

    [Serializable]
    public class Envelope : RegisteredMessage, IEnvelope
    {
        #region Implementation of Interfaces

        public String Subject { get; set; }

        public DateTime DateLastEdit { get; set; }

        #endregion

        /// <summary>
        /// Copies the three IRegisteredMessage fields through that interface, then Subject and
        /// DateLastEdit; Message.CopySimpleFieldsFromTo calls this first.
        /// </summary>
        public static void CopyFromTo(IEnvelope from, IEnvelope to)
        {
            ((IRegisteredMessage)to).id_Workflow = ((IRegisteredMessage)from).id_Workflow;
            ((IRegisteredMessage)to).id_Message = ((IRegisteredMessage)from).id_Message;
            ((IRegisteredMessage)to).DateSent = ((IRegisteredMessage)from).DateSent;

            to.Subject = from.Subject;
            to.DateLastEdit = from.DateLastEdit;
        }
    }

    #endregion

    #region Message

    [Serializable]
    public class Message : Envelope, IMessage, NORROTO.Kernel.ISignable
    {
        #region Fields

        public const String HashReadablePrefix = "Служебная информация письма: хэш по ГОСТ Р 34.11-2012 (256):\r\n";

        #endregion

        #region Implementation of Interfaces

        public String id_Reaction { get; set; }

        public String id_MethodOfDeliveryMessages { get; set; }

        [DefaultValue(null)]
        public String id_ServiceBox { get; set; }

        [DefaultValue(null)]
        public String TextFrom { get; set; }

        [DefaultValue(null)]
        public String TextTo { get; set; }

        public String AttachmentsCount { get; set; }

        [DefaultValue(null)]
        public String id_ReplyTo { get; set; }

        public String State { get; set; }

        [DefaultValue(null)]
        public DateTime? Activated { get; set; }

        public String id_SenderMessage { get; set; }

        public virtual Boolean ToSign { get; set; }

        public Boolean Signed { get; set; }

        [DefaultValue(null)]
        public User From { get; set; }
        IUser IMessage.From
        {
            get { return From; }
            set { From = (User)value; }
        }

        public RecipientsInfo To { get; set; }
        IRecipientsInfo IMessage.To
        {
            get { return To; }
            set { To = (RecipientsInfo)value; }
        }

        [DefaultValue(null)]
        public String ReportFormName { get; set; }

        [DefaultValue(null)]
        public DateTime? ReportIntervalStartDate { get; set; }

        [DefaultValue(null)]
        public DateTime? ReportIntervalFinishDate { get; set; }

        [DefaultValue(null)]
        public Int32? ReportType { get; set; }
        #endregion

        #region ctor

        public Message()
        {
            // Matches DefaultValue(true) on IsWorkflowOwner, so a serialized message that omits
            // the element reads back as owner.
            this.IsWorkflowOwner = true;
        }

        #endregion

        [DefaultValue(true)]
        public bool IsWorkflowOwner { get; set; }

        /// <summary>
        /// Copies the scalar and nullable fields of the envelope and the message; From, To,
        /// TextFrom and TextTo on the target keep their values, and ToSign and Signed are copied
        /// through ISignable.
        /// </summary>
        public static void CopySimpleFieldsFromTo(IMessage from, IMessage to)
        {
            Envelope.CopyFromTo(from, to);

            to.id_Reaction = from.id_Reaction;
            to.id_MethodOfDeliveryMessages = from.id_MethodOfDeliveryMessages;
            to.id_ServiceBox = from.id_ServiceBox;
            to.AttachmentsCount = from.AttachmentsCount;
            to.id_ReplyTo = from.id_ReplyTo;
            to.State = from.State;
            to.Activated = from.Activated;
            to.id_SenderMessage = from.id_SenderMessage;
            to.IsWorkflowOwner = from.IsWorkflowOwner;
            ((NORROTO.Kernel.ISignable)to).ToSign = ((NORROTO.Kernel.ISignable)from).ToSign;
            ((NORROTO.Kernel.ISignable)to).Signed = ((NORROTO.Kernel.ISignable)from).Signed;
            to.ReportFormName = from.ReportFormName;
            to.ReportIntervalStartDate = from.ReportIntervalStartDate;
            to.ReportIntervalFinishDate = from.ReportIntervalFinishDate;
            to.ReportType = from.ReportType;
        }
    }

    #endregion

    #region MessageState class

    /// <summary>
    /// Placed on fields to give each one a state description: six readable names, short and full
    /// for operator, sender and receiver, plus an IsFinish flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class MSAttribute : Attribute, IMessageState
    {
        internal string State;

        #region Implementation of Interfaces

        public string ReadableName_ForOperator_Short { get; internal set; }

        public string ReadableName_ForOperator { get; internal set; }

        public string ReadableName_ForSender_Short { get; internal set; }

        public string ReadableName_ForSender { get; internal set; }

        public string ReadableName_ForReceiver_Short { get; internal set; }

        public string ReadableName_ForReceiver { get; internal set; }

        internal Boolean _IsFinish;
        public Boolean IsFinish { get { return _IsFinish; } internal set { _IsFinish = value; } }

        public string SystemName { get; internal set; }

        #endregion

        /// <summary>
        /// One name is used for all six texts.
        /// </summary>
        internal MSAttribute(String ReadableName)
        {
            ReadableName_ForOperator_Short = ReadableName;
            ReadableName_ForOperator = ReadableName;
            ReadableName_ForSender_Short = ReadableName;
            ReadableName_ForSender = ReadableName;
            ReadableName_ForReceiver_Short = ReadableName;
            ReadableName_ForReceiver = ReadableName;
        }

        /// <summary>
        /// s fills the three short names and n the three full names.
        /// </summary>
        internal MSAttribute(string s, string n)
        {
            ReadableName_ForOperator_Short = s;
            ReadableName_ForOperator = n;
            ReadableName_ForSender_Short = s;
            ReadableName_ForSender = n;
            ReadableName_ForReceiver_Short = s;
            ReadableName_ForReceiver = n;
        }

        /// <summary>
        /// The same short name everywhere; nos is the full name for operator and sender, nr the
        /// full name for the receiver.
        /// </summary>
        internal MSAttribute(string s, string nos, string nr)
        {
            ReadableName_ForOperator_Short = s;
            ReadableName_ForOperator = nos;
            ReadableName_ForSender_Short = s;
            ReadableName_ForSender = nos;
            ReadableName_ForReceiver_Short = s;
            ReadableName_ForReceiver = nr;
        }

        /// <summary>
        /// so and no serve the operator; su and nu serve both sender and receiver.
        /// </summary>
        internal MSAttribute(string so, string no, string su, string nu)
        {
            ReadableName_ForOperator_Short = so;
            ReadableName_ForOperator = no;
            ReadableName_ForSender_Short = su;
            ReadableName_ForSender = nu;
            ReadableName_ForReceiver_Short = su;
            ReadableName_ForReceiver = nu;
        }
    }
    

    /// <summary>
    /// Takes the same names as MSAttribute but marks the state as final by setting IsFinish to
    /// true; only the two- and three-name forms exist.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class MSFinishAttribute : MSAttribute
    {
        internal MSFinishAttribute(string s, string n)
            : base(s, n)
        {
            this.IsFinish = true;
        }

        internal MSFinishAttribute(string s, string nos, string nr)
            : base(s, nos, nr)
        {
            IsFinish = true;
        }
    }

    #endregion
}
