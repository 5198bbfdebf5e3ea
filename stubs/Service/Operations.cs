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
    public partial class Operations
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
                || (m.To.Clients != null && user.Client != null && m.To.Clients.Any(c => c.id_Client == user.Client.id_Client))
                || (m.To.Groups != null && user.id_Groups != null && m.To.Groups.Any(g => user.id_Groups.Contains(g.id_Group))));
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
            var inFolder = string.IsNullOrEmpty(cond.id_MessageGroup) ? null : storage.Load<Members>("messagegroupitems", cond.id_MessageGroup) ?? new Members();
            var found = storage.All<MessageDetails>("messages").Where(m => Sees(user, m)
                    && m.State != NORROTO.Kernel.MessageState.Uploading
                    && (!cond.ShowIncoming && !cond.ShowOutcoming || cond.ShowIncoming && IsRecipient(user, m) || cond.ShowOutcoming && IsSender(user, m))
                    && (inFolder == null || inFolder.ids.Contains(m.id_Message))
                    && (string.IsNullOrEmpty(cond.id_Message) || m.id_Message == cond.id_Message)
                    && (string.IsNullOrEmpty(cond.id_SenderMessage) || m.id_SenderMessage == cond.id_SenderMessage)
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
    

        // Service documents: one record per recipient.

        /// <summary>A service document as its recipient sees it.</summary>
        public class StoredServiceDoc
        {
            public string id_User;
            public ServiceDocDetails Doc;
        }

        public ReactionServiceDoc CreateServiceDoc(string authToken, string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, ServiceDocRecipient[] recipients, string id_User, string creationDate)
        {
            UserOf(authToken);
            var id = Guid.NewGuid().ToString();
            foreach (var r in recipients ?? new ServiceDocRecipient[0])
                storage.Save("servicedocs", id + "." + r.id_User, new StoredServiceDoc
                {
                    id_User = r.id_User,
                    Doc = new ServiceDocDetails { id_ServiceDoc = id, ServiceDocType = type, Subject = title, Body = text, id_Workflow = id_Workflow, id_Message = id_Message, ToSign = r.ToSign, DateSent = DateTime.Now, DateLastEdit = DateTime.Now, Signatures = new Signature[0] }
                });
            return new ReactionServiceDoc { id_ServiceDoc = id, ServiceDocType = type, Subject = title, id_Message = id_Message, id_Workflow = id_Workflow, Signatures = new Signature[0] };
        }

        public ServiceDoc[] GetServiceDocsCount(string authToken, ServiceDocConditions cond, out int maxCount)
        {
            var user = UserOf(authToken);
            var found = storage.All<StoredServiceDoc>("servicedocs").Where(d => d.id_User == user.id_User).Select(d => d.Doc)
                .Where(d => (string.IsNullOrEmpty(cond.id_Message) || d.id_Message == cond.id_Message)
                    && (string.IsNullOrEmpty(cond.ServiceDocType) || d.ServiceDocType == cond.ServiceDocType)
                    && (!cond.toSignAndNotSignedOnly || d.ToSign && !d.Signed)
                    && (cond.ChangedLaterThan == null || d.DateLastEdit > cond.ChangedLaterThan.Value));
            found = cond.OrderByChangedDesc ? found.OrderByDescending(d => d.DateLastEdit) : found.OrderBy(d => d.DateLastEdit);
            var list = found.ToList();
            maxCount = list.Count;
            return list.Skip(cond.position).Take(cond.maxSize > 0 ? cond.maxSize : int.MaxValue).Select(d => Copy<ServiceDoc>(d)).ToArray();
        }

        public ServiceDoc[] GetServiceDocs(string authToken, ServiceDocConditions cond)
        {
            int maxCount;
            return GetServiceDocsCount(authToken, cond, out maxCount);
        }

        public ServiceDocDetails GetServiceDocDetails(string authToken, string id_ServiceDoc, string id_User)
        {
            var user = UserOf(authToken);
            var d = storage.Load<StoredServiceDoc>("servicedocs", id_ServiceDoc + "." + (id_User ?? user.id_User));
            if (d == null || d.id_User != user.id_User)
                throw new NORROTO.InsufficientRightsException();
            return d.Doc;
        }

        /// <summary>The recipient's signature of the document's body: checked against the body and the user's active certificate, then kept.</summary>
        public bool PostSignature(string authToken, string id_Workflow, string id_Message, string id_ServiceDoc, Signature signature)
        {
            var user = UserOf(authToken);
            var d = storage.Load<StoredServiceDoc>("servicedocs", id_ServiceDoc + "." + user.id_User);
            if (d == null || signature == null || signature.RawData == null)
                return false;
            var cms = new SignedCms(new ContentInfo(System.Text.Encoding.UTF8.GetBytes(d.Doc.Body ?? "")), true);
            cms.Decode(signature.RawData);
            cms.CheckSignature(true);
            if (!cms.SignerInfos[0].Certificate.RawData.SequenceEqual(user.ActiveCertificateRawData))
                return false;
            signature.Time = DateTime.Now;
            signature.Thumbprint = cms.SignerInfos[0].Certificate.Thumbprint;
            d.Doc.Signatures = (d.Doc.Signatures ?? new Signature[0]).Concat(new[] { signature }).ToArray();
            d.Doc.Signed = true;
            d.Doc.DateLastEdit = DateTime.Now;
            storage.Save("servicedocs", id_ServiceDoc + "." + user.id_User, d);
            return true;
        }


        /// <summary>A viewer's signatures of the message's text and attachments, kept with the message.</summary>
        public bool PostSignaturesForMessage(string authToken, string id_Workflow, string id_Message, string id_User, MessageSignature[] signatures)
        {
            var user = UserOf(authToken);
            var m = Visible(user, id_Message);
            foreach (var sg in signatures ?? new MessageSignature[0])
                sg.Time = DateTime.Now;
            m.Signatures = (m.Signatures ?? new Signature[0]).Concat(signatures ?? new MessageSignature[0]).ToArray();
            m.DateLastEdit = DateTime.Now;
            storage.Save("messages", m.id_Message, m);
            return true;
        }    

        // Contragents and users: the clients are those of the registered users.

        /// <summary>The ids a folder holds.</summary>
        public class Members
        {
            public List<string> ids = new List<string>();
        }

        static IEnumerable<T> Page<T>(List<T> list, int position, int maxSize)
        {
            return list.Skip(position).Take(maxSize > 0 ? maxSize : int.MaxValue);
        }

        ClientDetails Details(string id_ClientViewer, string id_client)
        {
            var users = storage.All<UserDetails>("users").Where(u => u.Client != null && u.Client.id_Client == id_client).ToList();
            if (users.Count == 0)
                return null;
            var note = storage.Load<Members>("clientnotes", id_ClientViewer + "." + id_client);
            return new ClientDetails
            {
                id_Client = id_client,
                Name = users[0].Client.Name,
                ShortName = users[0].Client.ShortName,
                Type = users[0].Client.Type,
                Inn = users[0].Client.Inn,
                DateLastEdit = users.Max(u => u.DateLastEdit),
                Note = note == null ? null : note.ids.FirstOrDefault(),
                Groups = storage.All<Group>("groups").Where(g => g.Client != null && g.Client.id_Client == id_client)
                    .Select(g => new UserGroupBase { id_Group = g.id_Group, Name = g.Name, Note = g.Note, id_ParentGroup = g.id_ParentGroup }).ToArray(),
                Addresses = storage.All<Address>(Path.Combine("addresses", id_client)).ToArray(),
                Users = users.Select(u => new UserClientDetails { id_User = u.id_User, Name = u.Name, Type = u.Type, isAdministrator = u.isAdministrator, isManager = u.isManager }).ToArray()
            };
        }

        public ClientDetails GetClientDetails(string authToken, string id_ClientViewer, string id_client)
        {
            UserOf(authToken);
            return Details(id_ClientViewer, id_client);
        }

        public ClientDetails GetClientDetailsIfChangedSince(string authToken, string id_ClientViewer, string id_client, DateTime dt)
        {
            var d = GetClientDetails(authToken, id_ClientViewer, id_client);
            return d != null && d.DateLastEdit > dt ? d : null;
        }

        public void StoreNoteForClient(string authToken, string id_ClientNoter, string id_Client, string note)
        {
            UserOf(authToken);
            var m = new Members();
            m.ids.Add(note);
            storage.Save("clientnotes", id_ClientNoter + "." + id_Client, m);
        }

        /// <summary>A contragent's card: its users' client record changes.</summary>
        public bool ChangeClientFields(string authToken, ClientFields client)
        {
            UserOf(authToken);
            var users = storage.All<UserDetails>("users").Where(u => u.Client != null && u.Client.id_Client == client.id_Client).ToList();
            foreach (var u in users)
            {
                u.Client.Name = client.Name;
                u.Client.Inn = client.Inn;
                u.Client.Kpp = client.Kpp;
                u.DateLastEdit = DateTime.Now;
                storage.Save("users", u.id_User, u);
            }
            return users.Count > 0;
        }

        /// <summary>A contragent's address, by its id (a new one gets an id).</summary>
        public bool StoreContragentAddress(string authToken, string id_Client, Address address)
        {
            UserOf(authToken);
            if (string.IsNullOrEmpty(address.id_Address))
                address.id_Address = Guid.NewGuid().ToString();
            storage.Save(Path.Combine("addresses", id_Client), address.id_Address, address);
            return true;
        }

        /// <summary>A user's card: names and e-mail.</summary>
        public bool ChangeUserFields(string authToken, bool adminMode, UserFields usr)
        {
            UserOf(authToken);
            var u = storage.Load<UserDetails>("users", usr.id_User);
            if (u == null)
                return false;
            u.Name = usr.Name;
            u.LastName = usr.LastName;
            u.FirstName = usr.FirstName;
            u.MiddleName = usr.MiddleName;
            u.Email = usr.Email;
            u.DateLastEdit = DateTime.Now;
            storage.Save("users", u.id_User, u);
            return true;
        }

        public Client[] GetClientsCount(string authToken, ClientConditions conditions, out int maxCount)
        {
            UserOf(authToken);
            var inFolder = string.IsNullOrEmpty(conditions.id_ContragentGroup) ? null : storage.Load<Members>("contragentgroupitems", conditions.id_ContragentGroup) ?? new Members();
            var list = storage.All<UserDetails>("users").Where(u => u.Client != null).GroupBy(u => u.Client.id_Client).Select(g => g.First().Client)
                .Where(c => (string.IsNullOrEmpty(conditions.id_Client) || c.id_Client == conditions.id_Client)
                    && (string.IsNullOrEmpty(conditions.Type) || c.Type == conditions.Type)
                    && (string.IsNullOrEmpty(conditions.NamePrefix) || (c.Name ?? "").StartsWith(conditions.NamePrefix, StringComparison.CurrentCultureIgnoreCase))
                    && (string.IsNullOrEmpty(conditions.TextPattern) || (c.Name ?? "").IndexOf(conditions.TextPattern, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    && (string.IsNullOrEmpty(conditions.INNPrefix) || (c.Inn ?? "").StartsWith(conditions.INNPrefix))
                    && (inFolder == null || inFolder.ids.Contains(c.id_Client)))
                .OrderBy(c => c.Name).ToList();
            maxCount = list.Count;
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        public Client[] GetClients(string authToken, ClientConditions conditions)
        {
            int maxCount;
            return GetClientsCount(authToken, conditions, out maxCount);
        }

        public User[] GetUsersCount(string authToken, UserConditions conditions, out int maxCount)
        {
            UserOf(authToken);
            var list = storage.All<UserDetails>("users")
                .Where(u => (string.IsNullOrEmpty(conditions.id_User) || u.id_User == conditions.id_User)
                    && (string.IsNullOrEmpty(conditions.id_Group) || u.id_Groups != null && u.id_Groups.Contains(conditions.id_Group))
                    && (string.IsNullOrEmpty(conditions.NamePrefix) || (u.Name ?? "").StartsWith(conditions.NamePrefix, StringComparison.CurrentCultureIgnoreCase))
                    && (!conditions.NotShowBlocked || !u.isBlocked))
                .Select(u => new User { id_User = u.id_User, Name = u.Name, Type = u.Type, isAdministrator = u.isAdministrator, isManager = u.isManager, Client = u.Client })
                .OrderBy(u => u.Name).ToList();
            maxCount = list.Count;
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        public User[] GetUsers(string authToken, UserConditions conditions)
        {
            int maxCount;
            return GetUsersCount(authToken, conditions, out maxCount);
        }

        public Group[] GetGroupsCount(string authToken, GroupConditions conditions, out int maxCount)
        {
            UserOf(authToken);
            var list = storage.All<Group>("groups")
                .Where(g => (string.IsNullOrEmpty(conditions.id_Group) || g.id_Group == conditions.id_Group)
                    && (string.IsNullOrEmpty(conditions.id_Client) || g.Client != null && g.Client.id_Client == conditions.id_Client)
                    && (string.IsNullOrEmpty(conditions.id_ParentGroup) || g.id_ParentGroup == conditions.id_ParentGroup))
                .OrderBy(g => g.Name).ToList();
            maxCount = list.Count;
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        public Group[] GetGroups(string authToken, GroupConditions conditions)
        {
            int maxCount;
            return GetGroupsCount(authToken, conditions, out maxCount);
        }

        public string AddUserGroup(string authToken, Group g)
        {
            UserOf(authToken);
            g.id_Group = Guid.NewGuid().ToString();
            storage.Save("groups", g.id_Group, g);
            return g.id_Group;
        }

        public bool ChangeUserGroup(string authToken, Group g)
        {
            UserOf(authToken);
            if (storage.Load<Group>("groups", g.id_Group) == null)
                return false;
            storage.Save("groups", g.id_Group, g);
            return true;
        }

        public bool SetUserGroups(string authToken, string id_Client, string id_User, string[] id_Groups)
        {
            UserOf(authToken);
            var u = storage.Load<UserDetails>("users", id_User);
            if (u == null)
                return false;
            u.id_Groups = id_Groups;
            u.DateLastEdit = DateTime.Now;
            storage.Save("users", id_User, u);
            return true;
        }

        // Folders of letters and of contragents, each user's own, with the ids they hold.

        public MessageGroup[] GetMessageGroups(string authToken, string id_User)
        {
            var user = UserOf(authToken);
            return storage.All<MessageGroup>("messagegroups").Where(g => g.id_User == user.id_User).ToArray();
        }

        public string AddMessageGroup(string authToken, MessageGroup group)
        {
            group.id_User = UserOf(authToken).id_User;
            group.id_Group = Guid.NewGuid().ToString();
            storage.Save("messagegroups", group.id_Group, group);
            return group.id_Group;
        }

        public bool ChangeMessageGroup(string authToken, MessageGroup group)
        {
            var user = UserOf(authToken);
            var old = storage.Load<MessageGroup>("messagegroups", group.id_Group);
            if (old == null || old.id_User != user.id_User)
                return false;
            group.id_User = user.id_User;
            storage.Save("messagegroups", group.id_Group, group);
            return true;
        }

        public bool DeleteMessageGroup(string authToken, string id_User, string id_Group)
        {
            var old = storage.Load<MessageGroup>("messagegroups", id_Group);
            if (old == null || old.id_User != UserOf(authToken).id_User)
                return false;
            storage.Delete("messagegroups", id_Group);
            storage.Delete("messagegroupitems", id_Group);
            return true;
        }

        bool ChangeMembers(string kind, string id_Group, string id, bool add)
        {
            var m = storage.Load<Members>(kind, id_Group) ?? new Members();
            if (add == m.ids.Contains(id))
                return false;
            if (add) m.ids.Add(id); else m.ids.Remove(id);
            storage.Save(kind, id_Group, m);
            return true;
        }

        public bool AddMessageToGroup(string authToken, string id_User, string id_Message, string id_Group)
        {
            Visible(UserOf(authToken), id_Message);
            return ChangeMembers("messagegroupitems", id_Group, id_Message, true);
        }

        public bool RemoveMessageFromGroup(string authToken, string id_User, string id_Message, string id_Group)
        {
            UserOf(authToken);
            return ChangeMembers("messagegroupitems", id_Group, id_Message, false);
        }

        public string[] GetIdMessagesForGroup(string authToken, string id_User, string id_MessageGroup)
        {
            UserOf(authToken);
            var m = storage.Load<Members>("messagegroupitems", id_MessageGroup);
            return m == null ? new string[0] : m.ids.ToArray();
        }

        public ContragentGroup[] GetContragentGroups(string authToken, string id_User)
        {
            var user = UserOf(authToken);
            return storage.All<ContragentGroup>("contragentgroups").Where(g => g.id_User == user.id_User).ToArray();
        }

        public string AddContragentGroup(string authToken, ContragentGroup group)
        {
            group.id_User = UserOf(authToken).id_User;
            group.id_Group = Guid.NewGuid().ToString();
            storage.Save("contragentgroups", group.id_Group, group);
            return group.id_Group;
        }

        public bool ChangeContragentGroup(string authToken, ContragentGroup group)
        {
            var user = UserOf(authToken);
            var old = storage.Load<ContragentGroup>("contragentgroups", group.id_Group);
            if (old == null || old.id_User != user.id_User)
                return false;
            group.id_User = user.id_User;
            storage.Save("contragentgroups", group.id_Group, group);
            return true;
        }

        public bool DeleteContragentGroup(string authToken, string id_User, string id_Group)
        {
            var old = storage.Load<ContragentGroup>("contragentgroups", id_Group);
            if (old == null || old.id_User != UserOf(authToken).id_User)
                return false;
            storage.Delete("contragentgroups", id_Group);
            storage.Delete("contragentgroupitems", id_Group);
            return true;
        }

        public bool AddContragentToGroup(string authToken, string id_User, string id_Client, string id_Group)
        {
            UserOf(authToken);
            return ChangeMembers("contragentgroupitems", id_Group, id_Client, true);
        }

        public bool RemoveContragentFromGroup(string authToken, string id_User, string id_Client, string id_Group)
        {
            UserOf(authToken);
            return ChangeMembers("contragentgroupitems", id_Group, id_Client, false);
        }

        public string[] GetIdClientsForGroup(string authToken, string id_User, string id_ContragentGroup)
        {
            UserOf(authToken);
            var m = storage.Load<Members>("contragentgroupitems", id_ContragentGroup);
            return m == null ? new string[0] : m.ids.ToArray();
        }
    }
}
