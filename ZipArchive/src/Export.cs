/*
 * Writes a user's messages and service documents into a folder tree under a "zip" staging folder,
 * packs that folder with ZipArchive.DoExport and then deletes it. The tree nests a client folder,
 * a user folder, a messages folder and one folder per message id. Each message folder gets the
 * message XML, sender user and client XML, XML for individual recipient users, recipient groups
 * and their clients, service document XML and an attachments folder. User, client and group
 * details and attachment files come from the four static delegates, which must be assigned before
 * export reaches them. Files already present are not rewritten, so a user, client or group named
 * twice in one message folder is written once.
 */
using System;
using System.IO;
using NORROTO.Kernel;

namespace ZipArchive
{
    //-------------------------------------------------------------------------
    public class Export
    {
        //---------------------------------------------------------------------
        public static GetUserDetails   delegateGetUserDetails;
        /// <summary>
        /// Invoked by ZipClient for each non-empty client id reached. If this field is still null
        /// at that point, the call throws NullReferenceException.
        /// </summary>
        public static GetClientDetails delegateGetClientDetails;
        /// <summary>
        /// Invoked by ZipGroup for each recipient group. The Client id of the returned group names
        /// the client file written beside the group file.
        /// </summary>
        public static GetGroupDetails  delegateGetGroupDetails;
        /// <summary>
        /// Called once per attachment index with the message id and the attachments folder, and it
        /// writes the file itself. Any exception it throws is caught in ZipAttachments.
        /// </summary>
        public static SaveAttachment   delegateSaveAttachment;
        //---------------------------------------------------------------------
        public delegate IUserDetails GetUserDetails(string id_User);
        //---------------------------------------------------------------------
        public delegate IClientDetails GetClientDetails(string id_Client);
        //---------------------------------------------------------------------
        public delegate IGroup GetGroupDetails(string id_Group);
        //---------------------------------------------------------------------
        public delegate void SaveAttachment(string id_Message, int num, string path);
        //---------------------------------------------------------------------
        public static void DoExport(string zipFullName, string dirFilesPath,
            IUser user, System.Collections.Generic.IList<IMessageDetails> messages,
            System.Collections.Generic.IList<IServiceDocDetails> documents
        )
        {
            // All output goes under a "zip" subfolder so the whole tree can be archived and then
            // removed as one unit.
            dirFilesPath = Path.Combine(dirFilesPath, "zip");
            // dirFilesPath keeps the staging root for archiving and deletion. dirPath is moved by
            // the two calls below into the nested client folder and then the user folder.
            string dirPath = dirFilesPath; ;
            // Order matters: the user folder lands inside the client folder only because
            // ZipCurrentClient has already moved dirPath there through ref.
            ZipCurrentClient(ref dirPath, user.Client.id_Client);
            ZipCurrentUser(ref dirPath, user.id_User);
            ZipMessages(messages, dirPath);
            ZipServiceDocuments(documents, dirPath);
            // Packs the staging root, so the top level of the archive holds the client folder.
            ZipArchive.DoExport(zipFullName, dirFilesPath);
            // The recursive delete runs only after packing. An exception in any step above skips
            // it and leaves the staging folder on disk.
            Directory.Delete(dirFilesPath, true);
        }
        //---------------------------------------------------------------------
        public static void ZipCurrentClient(ref string dirPath, string id_Client)
        {
            // For client id "7", a dirPath ending in "zip" becomes that path plus ClientFolder +
            // "7". The caller sees the new path through ref.
            dirPath = Path.Combine(dirPath, string.Format("{0}{1}", ZipArchive.ClientFolder, id_Client));
            Directory.CreateDirectory(dirPath);
            // Writes the id as the first line of the Id_Client file, replacing any earlier content
            // because append is false. Import reads the client id back from this line.
            using (StreamWriter sw = new StreamWriter(Path.Combine(dirPath, ZipArchive.Id_Client), false))
            {
                sw.WriteLine(id_Client);
                sw.Flush(); sw.Close();
            }
        }
        //---------------------------------------------------------------------
        public static void ZipCurrentUser(ref string dirPath, string id_User)
        {
            // Nests the user folder inside the client folder built by ZipCurrentClient, and hands
            // it on through ref to the message and document writers.
            dirPath = Path.Combine(dirPath, string.Format("{0}{1}", ZipArchive.UserFolder, id_User));
            Directory.CreateDirectory(dirPath);
            // Import.ReadIdFromFile reads the first line of this file back as the user id.
            using (StreamWriter sw = new StreamWriter(Path.Combine(dirPath, ZipArchive.Id_User), false))
            {
                sw.WriteLine(id_User);
                sw.Flush(); sw.Close();
            }
        }
        //---------------------------------------------------------------------
        public static string CreateDirMessages(string dirPath)
        {
            // Only the path of the messages folder is built here. The folder itself comes into
            // existence when GetFilePath calls Create on it for the first message or document.
            string dirMessagesPath = Path.Combine(dirPath, ZipArchive.MessagesFolder);
            Directory.CreateDirectory(dirPath);
            return dirMessagesPath;
        }
        //---------------------------------------------------------------------
        public static string GetFilePath(string dirPath, string id_Message)
        {
            // Create and CreateSubdirectory both succeed when the folder already exists, so a
            // message and service documents with the same id_Message share one folder.
            DirectoryInfo drir = new DirectoryInfo(dirPath);
            drir.Create();
            string num = id_Message;
            DirectoryInfo result = drir.CreateSubdirectory(num);
            dirPath = result.FullName;
            return dirPath;
        }
        //---------------------------------------------------------------------
        static string ZipUser(string id_User, string dirPath)
        {
            // An empty id, or an empty path from GetFullNameFile meaning the file is already
            // written, returns "" before the delegate is called. That "" in turn makes ZipClient
            // skip the client.
            if (string.IsNullOrEmpty(id_User) ||
                string.IsNullOrEmpty(dirPath)
            )
            {
                return string.Empty;
            }
            // Fetches full details by id and copies them into a UserDetails that can be written as
            // XML. The fields after CopyFromTo are set one by one.
            IUserDetails user = delegateGetUserDetails(id_User);
            UserDetails dst = new UserDetails();
            UserFields.CopyFromTo(user, dst);
            dst.DateLastEdit = user.DateLastEdit;
            dst.FirstName = user.FirstName;
            dst.LastName =  user.LastName;
            dst.MiddleName = user.MiddleName;
            dst.Name = user.Name;
            dst.id_Groups = user.id_Groups;
            dst.ActiveCertificateTill = user.ActiveCertificateTill;
            // The client is copied rather than shared. A user with no client is still written, but
            // "" is returned, so no client file follows.
            dst.Client = user.Client == null ? null : new Client(user.Client);
            dst.WriteToXmlFile(dirPath);
            if (dst.Client == null)
                return string.Empty;
            return dst.Client.id_Client;
        }
        //---------------------------------------------------------------------
        static void ZipClient(string id_Client, string dirPath)
        {
            // An empty id comes from a user with no client or a user or group file that already
            // existed. An empty path means the client file already exists in this folder.
            if (string.IsNullOrEmpty(id_Client) ||
                string.IsNullOrEmpty(dirPath)
            )
            {
                return;
            }
            IClientDetails userClient = delegateGetClientDetails(id_Client);
            ClientDetails dst = new ClientDetails();
            ClientFields.CopyFromTo(userClient, dst);
            dst.DateLastEdit = userClient.DateLastEdit;
            dst.isBlocked = userClient.isBlocked;
            dst.Note = userClient.Note;
            // Groups and Addresses are always replaced with new lists, empty when the source has
            // none, so the written XML holds copies only.
            dst.Groups = new UserGroupBaseList();
            if (userClient.Groups != null)
            {
                foreach (IGroupBase group in userClient.Groups)
                {
                    // Precondition: every entry of Groups must also implement IUserGroupBase, or
                    // this cast throws InvalidCastException.
                    IUserGroupBase ugb = (IUserGroupBase)group;
                    UserGroupBase userGroupBase = new UserGroupBase(ugb);
                    dst.Groups.Add(userGroupBase);
                }
            }
            dst.Addresses = new AddressList();
            if (userClient.Addresses != null)
            {
                foreach (IAddress item in userClient.Addresses)
                {
                    Address address = new Address(item);
                    dst.Addresses.Add(address);
                }
            }
            dst.WriteToXmlFile(dirPath);
        }
        //---------------------------------------------------------------------
        static string ZipGroup(string id_Group, string dirPath)
        {
            if (string.IsNullOrEmpty(id_Group) ||
                string.IsNullOrEmpty(dirPath)
            )
            {
                return string.Empty;
            }
            // The client id returned below names the client file that ZipGroupAndClient writes
            // next.
            IGroup group = delegateGetGroupDetails(id_Group);
            Group dst = new Group();
            Group.CopyFromTo(group, dst);
            dst.WriteToXmlFile(dirPath);
            return dst.Client.id_Client;
        }
        //---------------------------------------------------------------------
        static void ZipUserAndClient(string id_User, string dirPath)
        {
            // Example: for user "3" whose client is "7", this writes UserFile + "3.xml", then
            // ClientFile + "7.xml". If UserFile + "3.xml" already exists, ZipUser gets "" and
            // neither file is touched.
            string id_Client = ZipUser(id_User, GetFullNameFile(dirPath, string.Format("{0}{1}.xml", ZipArchive.UserFile, id_User)));
            ZipClient(id_Client, GetFullNameFile(dirPath, string.Format("{0}{1}.xml", ZipArchive.ClientFile, id_Client)));
        }
        //---------------------------------------------------------------------
        static void ZipGroupAndClient(string id_Group, string dirPath)
        {
            // Same two-step pattern as ZipUserAndClient, keyed by group id instead of user id.
            string id_Client = ZipGroup(id_Group, GetFullNameFile(dirPath, string.Format("{0}{1}.xml", ZipArchive.GroupFile, id_Group)));
            ZipClient(id_Client, GetFullNameFile(dirPath, string.Format("{0}{1}.xml", ZipArchive.ClientFile, id_Client)));
        }
        //---------------------------------------------------------------------
        static string GetFullNameFile(string dirPath, string fileName)
        {
            // Returns "" instead of the path when the file exists. Callers treat "" as already
            // written and skip the write.
            string pathFile = Path.Combine(dirPath, fileName);
            if (File.Exists(pathFile))
            {
                return string.Empty;
            }
            return pathFile;
        }
        //---------------------------------------------------------------------
        static void ZipMessages(System.Collections.Generic.IList<IMessageDetails> messages, string dirPath)
        {
            string dirMessagesPath = CreateDirMessages(dirPath);
            // Each message gets its own folder under the messages folder, named by its id_Message.
            foreach (IMessageDetails msg in messages)
            {
                ZipMessage(msg, dirMessagesPath);
            }
        }
        //---------------------------------------------------------------------
        static void ZipMessage(IMessageDetails msg, string dirPath)
        {
            // The message folder is created first. The message XML, sender, recipients and
            // attachments are then written into it.
            string dirMessage = GetFilePath(dirPath, msg.id_Message);
            ZipMeassageXml(msg, dirMessage);
            ZipSenderMessage(msg.From, dirMessage);
            ZipRecipients(msg.To, dirMessage);
            ZipAttachments(msg.id_Message, msg.Attachments, dirMessage);
        }
        //---------------------------------------------------------------------
        static void ZipMeassageXml(IMessageDetails msg, string dirPath)
        {
            // If the message XML already exists, for example from a repeated id_Message, the
            // record is left as is. Sender, recipients and attachments are still processed.
            string message = Path.Combine(dirPath, ZipArchive.MessageFile);
            if (!File.Exists(message))
            {
                MessageDetails messageDetails = new MessageDetails(msg.Subject, msg.Body, msg.Attachments, msg.id_Reaction, msg.id_MethodOfDeliveryMessages);
                Envelope.CopyFromTo(msg, messageDetails);
                // Recipient users and groups are copied one by one into the new record's To lists.
                // msg.To must be non-null here; a null list of it is skipped.
                messageDetails.To = new RecipientsInfo { Users = new RecipientUserList(), Groups = new RecipientGroupList() };
                if (msg.To.Users != null)
                foreach (IRecipientUser user in msg.To.Users)
                {
                    messageDetails.To.Users.Add(new RecipientUser(user));
                }
                messageDetails.Activated = msg.Activated;
                if (msg.To.Groups != null)
                foreach (IRecipientGroup @group in msg.To.Groups)
                {
                    messageDetails.To.Groups.Add(new RecipientGroup(@group));
                }
                messageDetails.id_ReplyTo = msg.id_ReplyTo;
                messageDetails.isArchived = msg.isArchived;
                messageDetails.id_SenderMessage = msg.id_SenderMessage;
                messageDetails.Note = msg.Note;
                messageDetails.State = msg.State;
                messageDetails.EncryptedPackage = msg.EncryptedPackage;
                messageDetails.WriteToXmlFile(message);
            }
        }
        //---------------------------------------------------------------------
        static void ZipSenderMessage(IUserBase user, string dirPath)
        {
            // A message without a sender writes no sender files.
            if (user == null)
            {
                return;
            }
            // Sender files use fixed names and do not go through GetFullNameFile, so they are
            // written even when the same user also appears as a recipient.
            string id_Client = ZipUser(user.id_User, Path.Combine(dirPath, ZipArchive.SenderUserFile));
            ZipClient(id_Client, Path.Combine(dirPath, ZipArchive.SenderClientFile));
        }
        //---------------------------------------------------------------------
        static void ZipRecipients(IRecipientsInfo info, string dirPath)
        {
            if (info != null)
            {
                IRecipientUserList userList = info.Users;
                if (userList != null)
                {
                    foreach (IRecipientUser user in userList)
                    {
                        // Only recipients flagged Individual get user and client files; the others
                        // are skipped.
                        if (user.Individual)
                        {
                            ZipUserAndClient(user.id_User, dirPath);
                        }
                    }
                }
                IRecipientGroupList groupList = info.Groups;
                if (groupList != null)
                {
                    foreach (IRecipientGroup group in groupList)
                    {
                        // Every group recipient gets a group file plus a file for the group's
                        // client, each written once per message folder.
                        ZipGroupAndClient(group.id_Group, dirPath);
                    }
                }
            }
        }
        //---------------------------------------------------------------------
        static void ZipAttachments(string id_Message, IAttachmentList attachments, string dirPath)
        {
            if (attachments == null)
            {
                return;
            }
            // The attachments folder is created whenever the list is non-null, even if it holds no
            // items.
            dirPath = Path.Combine(dirPath, ZipArchive.AttachmentsFolder);
            Directory.CreateDirectory(dirPath);
            for (int i = 0; i < attachments.Count; i++)
            {
                try
                {
                    // The delegate receives the zero-based index. An exception from one attachment
                    // is caught, so the loop goes on with the next index.
                    delegateSaveAttachment(id_Message, i, dirPath);
                }
                catch (Exception)
                {
                }
            }
        }
        //---------------------------------------------------------------------
        static void ZipServiceDocument(IServiceDocDetails document, string dirPath)
        {
            // Documents go into the folder named by their id_Message, the same folder ZipMessage
            // uses for a message with that id.
            dirPath = GetFilePath(dirPath, document.id_Message);
            // Spaces in the readable type become underscores: readable type "A B" and document id
            // "5" give "A_B_5.xml". Import recognises documents by this prefix.
            string readbleTypeDoc = ServiceDocType.Readable(document.ServiceDocType).Replace(" ", "_");
            string nameFile = string.Format("{0}_{1}.xml", readbleTypeDoc, document.id_ServiceDoc);
            string pathFile = Path.Combine(dirPath, nameFile);
            // A file already written for the same type and id is not rewritten, so a document
            // listed twice is stored once.
            if (!File.Exists(pathFile))
            {
                ServiceDocDetails doc = new ServiceDocDetails();
                ServiceDocBase.CopyFromTo(document, doc);
                ((IServiceDocContent)doc).Body = document.Body;
                doc.ServiceDocType = document.ServiceDocType;
                doc.Signed = document.Signed;
                doc.ToSign = document.ToSign;
                doc.Signatures = new SignatureList();
                // Each signature is copied field by field. A signer's user and client are also
                // written into the document's folder, with repeats dropped by GetFullNameFile.
                foreach (ISignature signature in document.Signatures)
                {
                    Signature sig = new Signature();
                    sig.RawData = signature.RawData;
                    if (signature.Signer != null)
                    {
                        Signer signer = new Signer();
                        signer.id_User = signature.Signer.id_User;
                        signer.Name = signature.Signer.Name;
                        sig.Signer = signer;
                        ZipUserAndClient(signer.id_User, dirPath);
                    }
                    sig.Time = signature.Time;
                    doc.Signatures.Add(sig);
                }
                doc.WriteServiceDocToXmlFile(pathFile);
            }
        }
        //---------------------------------------------------------------------
        static void ZipServiceDocuments(System.Collections.Generic.IList<IServiceDocDetails> documents, string dirPath)
        {
            // A null list writes nothing, not even the messages folder path.
            if (documents == null)
            {
                return;
            }
            // Uses the same messages folder as ZipMessages, so documents sit beside the messages
            // they refer to.
            string dirMessagesPath = CreateDirMessages(dirPath);
            foreach (IServiceDocDetails doc in documents)
            {
                ZipServiceDocument(doc, dirMessagesPath);
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
}
