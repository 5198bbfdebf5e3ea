// Stand-in for the correspondence web service: the operations the program calls, with the proxy's
// signatures (WEB.Client.API.Service), over the folder storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public class Operations
    {
        /// <summary>A token issued by Authenticate: whose it is and when it was issued.</summary>
        public class Token
        {
            public string id_User;
            public DateTime Issued;
        }

        readonly Storage storage;
        readonly TimeSpan tokenAge;

        public Operations(Storage storage, TimeSpan tokenAge)
        {
            this.storage = storage;
            this.tokenAge = tokenAge;
        }

        UserDetails UserByCertificate(string certData)
        {
            var raw = Convert.FromBase64String(certData);
            return storage.All<UserDetails>("users").FirstOrDefault(u => u.ActiveCertificateRawData != null && u.ActiveCertificateRawData.SequenceEqual(raw) && !u.isBlocked);
        }

        /// <summary>The user of a session token; an unknown token or one older than the token age is refused.</summary>
        UserDetails UserOf(string authToken)
        {
            if (string.IsNullOrEmpty(authToken))
                throw new NORROTO.NullAuthenticationTokenException();
            var token = storage.Load<Token>("tokens", TokenId(Convert.FromBase64String(authToken)));
            if (token == null)
                throw new NORROTO.InvalidAuthenticationTokenException();
            if (DateTime.UtcNow - token.Issued > tokenAge)
            {
                storage.Delete("tokens", TokenId(Convert.FromBase64String(authToken)));
                throw new NORROTO.NeedAuthenticateAgainException("expired token");
            }
            return storage.Load<UserDetails>("users", token.id_User);
        }

        static string TokenId(byte[] token)
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(token)).Replace("-", "");
        }

        /// <summary>A new token for the certificate's user, encrypted to that certificate (PKCS#7 enveloped data).</summary>
        public byte[] Authenticate(string certData)
        {
            var user = UserByCertificate(certData);
            if (user == null)
                return null;
            var token = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(token);
            storage.Save("tokens", TokenId(token), new Token { id_User = user.id_User, Issued = DateTime.UtcNow });
            var env = new EnvelopedCms(new ContentInfo(token));
            env.Encrypt(new CmsRecipient(SubjectIdentifierType.IssuerAndSerialNumber, new X509Certificate2(Convert.FromBase64String(certData))));
            return env.Encode();
        }

        public Permissions Authorize(byte[] token)
        {
            var user = UserOf(Convert.ToBase64String(token));
            return new Permissions
            {
                id_User = user.id_User,
                id_Client = user.Client == null ? null : user.Client.id_Client,
                ClientType = user.Client == null ? null : user.Client.Type,
                isAdministrator = user.isAdministrator,
                UserName = user.Name,
                Contracts = user.Client == null ? null : storage.All<ServiceContract>("contracts." + user.Client.id_Client).ToArray()
            };
        }

        public bool CheckCertificate(string certData)
        {
            return UserByCertificate(certData) != null;
        }

        public CheckedCertificateInfo CheckCertificateInfo(string certData)
        {
            var user = UserByCertificate(certData);
            return new CheckedCertificateInfo { Trusted = user != null, Type = user == null ? null : "user" };
        }

        public CACertificate[] GetCACertificates()
        {
            return Directory.GetFiles(storage.Folder("ca"), "*.cer").OrderBy(p => p)
                .Select(p => new CACertificate { fileName = Path.GetFileName(p), content = File.ReadAllBytes(p) }).ToArray();
        }

        public string WhoAmI(string authToken)
        {
            return UserOf(authToken).id_User;
        }

        public User WhereAmI(string authToken)
        {
            var u = UserOf(authToken);
            return new User { id_User = u.id_User, Name = u.Name, Type = u.Type, isAdministrator = u.isAdministrator, isManager = u.isManager, Client = u.Client };
        }

        public UserDetails GetUserDetails(string authToken, string id_user)
        {
            UserOf(authToken);
            return storage.Load<UserDetails>("users", id_user);
        }

        public UserDetails GetUserDetailsIfChangedSince(string authToken, string id_user, DateTime dt)
        {
            var u = GetUserDetails(authToken, id_user);
            return u != null && u.DateLastEdit > dt ? u : null;
        }
    

        // Messages: one MessageDetails record each, the attachments' content in files beside them.

        static T Copy<T>(object from)
        {
            var root = new System.Xml.Serialization.XmlRootAttribute("r");
            var sw = new StringWriter();
            new System.Xml.Serialization.XmlSerializer(from.GetType(), root).Serialize(sw, from);
            return (T)new System.Xml.Serialization.XmlSerializer(typeof(T), root).Deserialize(new StringReader(sw.ToString()));
        }

        string AttachmentFile(string id_Message, int num)
        {
            return Path.Combine(storage.Folder("attachments"), id_Message + "." + num);
        }

        static bool Sees(UserDetails user, Message m)
        {
            return IsSender(user, m) || IsRecipient(user, m);
        }

        static bool IsSender(UserDetails user, Message m)
        {
            return m.From != null && m.From.id_User == user.id_User;
        }

        static bool IsRecipient(UserDetails user, Message m)
        {
            return m.To != null && ((m.To.Users != null && m.To.Users.Any(r => r.id_User == user.id_User))
                || (m.To.Clients != null && user.Client != null && m.To.Clients.Any(c => c.id_Client == user.Client.id_Client)));
        }

        MessageDetails Visible(UserDetails user, string id_Message)
        {
            var m = storage.Load<MessageDetails>("messages", id_Message);
            if (m == null || !Sees(user, m))
                throw new NORROTO.InsufficientRightsException();
            return m;
        }

        public Message Post(string authToken, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts)
        {
            var user = UserOf(authToken);
            var m = Copy<MessageDetails>(msg);
            m.id_Message = Guid.NewGuid().ToString();
            m.DateSent = m.DateLastEdit = DateTime.Now;
            m.From = new User { id_User = user.id_User, Name = user.Name, Client = user.Client };
            m.State = msg.State == NORROTO.Kernel.MessageState.Uploading ? msg.State : NORROTO.Kernel.MessageState.Отправлено;
            m.Body = Body;
            m.EncryptedPackage = EncryptedPackage;
            atts = atts ?? new AttachmentWithContent[0];
            m.Attachments = atts.Select(a => new Attachment { Name = a.Name, FileName = a.FileName ?? Path.GetFileName(a.FullFileName), Size = a.Size, Note = a.Note, AttachmentType = a.AttachmentType, IsEncrypt = a.IsEncrypt, IsSign = a.IsSign, Signatures = a.Signatures }).ToArray();
            m.AttachmentsCount = atts.Length.ToString();
            for (int i = 0; i < atts.Length; i++)
                File.WriteAllBytes(AttachmentFile(m.id_Message, i), atts[i].Content ?? new byte[0]);
            storage.Save("messages", m.id_Message, m);
            return new Message { id_Message = m.id_Message, DateSent = m.DateSent, State = m.State };
        }

        public bool PostMessageAttachmentPart(string authToken, string id_User, string id_Message, int AttachmentNumber, long Position, byte[] Content)
        {
            var m = Visible(UserOf(authToken), id_Message);
            if (m.State != NORROTO.Kernel.MessageState.Uploading)
                return false;
            using (var f = new FileStream(AttachmentFile(id_Message, AttachmentNumber), FileMode.OpenOrCreate))
            {
                f.Position = Position;
                f.Write(Content, 0, Content.Length);
            }
            return true;
        }

        public NORROTO.Kernel.ReceivedAttachment[] GetReceivedAttachments(string authToken, string id_User, string id_Message)
        {
            var m = Visible(UserOf(authToken), id_Message);
            var list = new List<NORROTO.Kernel.ReceivedAttachment>();
            for (int i = 0; i < (m.Attachments ?? new Attachment[0]).Length; i++)
                using (var f = File.OpenRead(AttachmentFile(id_Message, i)))
                using (var md5 = MD5.Create())
                    list.Add(new NORROTO.Kernel.ReceivedAttachment { Length = f.Length, Hash = BitConverter.ToString(md5.ComputeHash(f)).Replace("-", "") });
            return list.ToArray();
        }

        public bool ConfirmPostMessage(string authToken, string id_User, string id_Message)
        {
            var m = Visible(UserOf(authToken), id_Message);
            if (m.State != NORROTO.Kernel.MessageState.Uploading)
                return false;
            m.State = NORROTO.Kernel.MessageState.Отправлено;
            m.DateLastEdit = DateTime.Now;
            storage.Save("messages", m.id_Message, m);
            return true;
        }

        public bool CancelPostMessage(string authToken, string id_User, string id_Message)
        {
            var m = Visible(UserOf(authToken), id_Message);
            if (m.State != NORROTO.Kernel.MessageState.Uploading)
                return false;
            storage.Delete("messages", id_Message);
            return true;
        }

        public Message[] GetMessagesCount(string authToken, MessageConditions cond, out int maxCount)
        {
            var user = UserOf(authToken);
            var found = storage.All<MessageDetails>("messages").Where(m => Sees(user, m)
                    && m.State != NORROTO.Kernel.MessageState.Uploading
                    && (cond.ShowIncoming && IsRecipient(user, m) || cond.ShowOutcoming && IsSender(user, m))
                    && (string.IsNullOrEmpty(cond.id_Message) || m.id_Message == cond.id_Message)
                    && (cond.ChangedLaterThan == null || m.DateLastEdit > cond.ChangedLaterThan.Value));
            found = cond.OrderByChangedDesc ? found.OrderByDescending(m => m.DateLastEdit) : found.OrderBy(m => m.DateLastEdit);
            var list = found.ToList();
            maxCount = list.Count;
            var page = list.Skip(cond.position).Take(cond.maxSize > 0 ? cond.maxSize : int.MaxValue);
            return cond.LoadDetails ? page.ToArray<Message>() : page.Select(m => { var h = Copy<Message>(m); return h; }).ToArray();
        }

        public Message[] GetMessages(string authToken, MessageConditions cond)
        {
            int maxCount;
            return GetMessagesCount(authToken, cond, out maxCount);
        }

        public Message[] GetAllMessagesCount(string authToken, MessageConditions cond, out int maxCount)
        {
            return GetMessagesCount(authToken, cond, out maxCount);
        }

        public Message[] GetAllMessages(string authToken, MessageConditions cond)
        {
            return GetMessages(authToken, cond);
        }

        public MessageDetails GetMessageDetails(string authToken, string id_User, string id_message)
        {
            return Visible(UserOf(authToken), id_message);
        }

        public AttachmentWithContent[] GetAttachments(string authToken, string id_User, string id_Message, int num)
        {
            var m = Visible(UserOf(authToken), id_Message);
            return Enumerable.Range(0, m.Attachments.Length).Where(i => num < 0 || i == num)
                .Select(i => new AttachmentWithContent { Name = m.Attachments[i].Name, FileName = m.Attachments[i].FileName, Size = m.Attachments[i].Size, Note = m.Attachments[i].Note, AttachmentType = m.Attachments[i].AttachmentType, IsEncrypt = m.Attachments[i].IsEncrypt, IsSign = m.Attachments[i].IsSign, Signatures = m.Attachments[i].Signatures, Content = File.ReadAllBytes(AttachmentFile(id_Message, i)) })
                .ToArray();
        }

        public AttachmentContent GetAttachmentPart(string authToken, string id_User, string id_Message, int num, long Position, int PortionSize)
        {
            var m = Visible(UserOf(authToken), id_Message);
            using (var f = File.OpenRead(AttachmentFile(id_Message, num)))
            {
                f.Position = Position;
                var buffer = new byte[Math.Max(0, Math.Min(PortionSize, f.Length - Position))];
                int read = 0;
                while (read < buffer.Length)
                    read += f.Read(buffer, read, buffer.Length - read);
                return new AttachmentContent { FileName = m.Attachments[num].FileName, Content = buffer };
            }
        }

        public void StoreNoteForMessage(string authToken, string id_User, string id_Message, string note)
        {
            var m = Visible(UserOf(authToken), id_Message);
            m.Note = note;
            m.DateLastEdit = DateTime.Now;
            storage.Save("messages", m.id_Message, m);
        }

        public void ArchiveMessage(string authToken, string id_User, string id_Message, bool isArchived)
        {
            var m = Visible(UserOf(authToken), id_Message);
            m.isArchived = isArchived;
            m.DateLastEdit = DateTime.Now;
            storage.Save("messages", m.id_Message, m);
        }
    

        /// <summary>The active certificates of the users and of the members of the groups, to encrypt a letter to.</summary>
        public RecipientsToPostTo GetRecipientsToPostTo(string authToken, string[] id_Users, string[] id_Groups)
        {
            UserOf(authToken);
            var users = storage.All<UserDetails>("users");
            var ids = new HashSet<string>(id_Users ?? new string[0]);
            foreach (var g in id_Groups ?? new string[0])
                foreach (var u in users.Where(u => u.id_Groups != null && u.id_Groups.Contains(g)))
                    ids.Add(u.id_User);
            return new RecipientsToPostTo
            {
                Certificates = users.Where(u => ids.Contains(u.id_User) && !u.isBlocked)
                    .Select(u => new CertificateToEncrypt { id_User = u.id_User, id_Certificate = u.id_User, RawData = u.ActiveCertificateRawData }).ToArray()
            };
        }
    }
}
