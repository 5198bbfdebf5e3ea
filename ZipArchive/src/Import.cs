/*
 * Unpacks an archive into a folder, checks its top-level version file and reads the folder tree
 * back into ZipInfo, ClientInfo, UserInfo and MessageInfo objects. The walk goes through client
 * folders, then user folders, then the messages folder, then one folder per message, matching
 * folder and file names against prefixes from ZipArchive. In each message folder, the message XML,
 * service documents and sender files are stored directly on the MessageInfo. User, client and
 * group files are merged into RecipientInfo entries by matching client and group ids. Folders or
 * files that match no prefix are ignored, and array slots for ignored folders stay null.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using NORROTO.Kernel;

namespace ZipArchive
{
    //-------------------------------------------------------------------------
    public class Import
    {
        //---------------------------------------------------------------------
        public static ZipInfo DoImport(string pathFileZip, string pathForExtractFile)
        {
            // Extraction happens before the version check, so the extracted files stay in
            // pathForExtractFile even when null is returned.
            ZipArchive.DoImport(pathFileZip, pathForExtractFile);
            // Only files at the top level of the extracted folder are searched for the version
            // file.
            if (CheckVersion(Directory.GetFiles(pathForExtractFile)))
            {
                return ReadZipInfo(pathForExtractFile);
            }
            return null;
        }
        //---------------------------------------------------------------------
        static bool CheckVersion(string[] files)
        {
            // Returns true as soon as a file named exactly VersionFile holds the expected version.
            // A top level without such a file, or with another version in it, gives false.
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = new FileInfo(files[i]);
                if (file.Name == ZipArchive.VersionFile && CheckVersion(file.FullName))
                {
                    return true;
                }
            }
            return false;
        }
        //---------------------------------------------------------------------
        static bool CheckVersion(string file)
        {
            string version = string.Empty;
            using (StreamReader sr = new StreamReader(file))
            {
                // Only the first line counts, with surrounding whitespace removed.
                version = sr.ReadLine().Trim();
                sr.Close();
            }
            // CompareTo returns 0 only for matching strings. Any other version, older or newer,
            // rejects the archive and DoImport returns null.
            return version.CompareTo(ZipArchive.ZipFormatVersion) == 0;
        }
        //---------------------------------------------------------------------
        static string ReadIdFromFile(string[] files)
        {
            // Returns the id from the first file whose name starts with Id_Client or Id_User, in
            // the order Directory.GetFiles lists them, or "" when none matches. Either prefix is
            // accepted in both client and user folders.
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = new FileInfo(files[i]);
                if (file.Name.StartsWith(ZipArchive.Id_Client) ||
                    file.Name.StartsWith(ZipArchive.Id_User))
                {
                    return ReadIdFromFile(file.FullName);
                }
            }
            return string.Empty;
        }
        //---------------------------------------------------------------------
        static string ReadIdFromFile(string file)
        {
            string id = string.Empty;
            using (StreamReader sr = new StreamReader(file))
            {
                // The id is the trimmed first line, matching what Export wrote with WriteLine.
                id = sr.ReadLine().Trim();
                sr.Close();
            }
            return id;
        }
        //---------------------------------------------------------------------
        static ZipInfo ReadZipInfo(string pathExtractFile)
        {
            // Each top-level folder is a candidate client; with none, no ZipInfo is built and null
            // is returned.
            string[] folders = Directory.GetDirectories(pathExtractFile);
            if (folders.Length == 0)
            {
                return null;
            }
            ZipInfo zipInfo = new ZipInfo();
            zipInfo.m_Clients = ReadClients(folders);
            return zipInfo;
        }
        //---------------------------------------------------------------------
        static ClientInfo[] ReadClients(string[] folders)
        {
            int clientsLength = folders.Length;
            // One slot per top-level folder. A folder not starting with ClientFolder leaves a null
            // slot at its index: folders [client, other] give a two-slot array whose second slot
            // is null.
            ClientInfo[] clients = new ClientInfo[clientsLength];
            for (int i = 0; i < folders.Length; i++)
            {
                DirectoryInfo folder = new DirectoryInfo(folders[i]);
                if (folder.Name.StartsWith(ZipArchive.ClientFolder))
                {
                    ClientInfo client = new ClientInfo();
                    client.id_Client = ReadIdFromFile(Directory.GetFiles(folder.FullName));
                    // The subfolders of a client folder are its candidate user folders.
                    string[] foldersClient = Directory.GetDirectories(folder.FullName);
                    // A client with no subfolders keeps its empty m_Users, so it has no users.
                    if (foldersClient.Length != 0)
                    {
                        client.m_Users = ReadUsers(foldersClient);
                    }
                    clients[i] = client;
                }
            }
            return clients;
        }
        //---------------------------------------------------------------------
        static UserInfo[] ReadUsers(string[] folders)
        {
            int clientsLength = folders.Length;
            // Same slot scheme as ReadClients: a folder at index i whose name does not start with
            // UserFolder leaves users[i] null.
            UserInfo[] users = new UserInfo[clientsLength];
            for (int i = 0; i < folders.Length; i++)
            {
                DirectoryInfo folder = new DirectoryInfo(folders[i]);
                if (folder.Name.StartsWith(ZipArchive.UserFolder))
                {
                    UserInfo user = new UserInfo();
                    user.id_User = ReadIdFromFile(Directory.GetFiles(folder.FullName));
                    // Messages are filled only from a messages subfolder; a user without one keeps
                    // Messages null.
                    ReadUserInfo(folder.FullName, user);
                    users[i] = user;
                }
            }
            return users;
        }
        //---------------------------------------------------------------------
        static void ReadUserInfo(string folder, UserInfo user)
        {
            string[] foldersUser = Directory.GetDirectories(folder);
            foreach (string folderUser in foldersUser)
            {
                DirectoryInfo folderIn = new DirectoryInfo(folderUser);
                // Folders other than the messages folder are ignored. If several names match the
                // prefix, the last one read sets Messages.
                if (folderIn.Name.StartsWith(ZipArchive.MessagesFolder))
                {
                    user.Messages = ReadMessages(folderIn.FullName, user);
                }
            }
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IMessageInfo> ReadMessages(string folder, UserInfo user)
        {
            string[] foldersMessages = Directory.GetDirectories(folder);
            // With no message folders, Messages is null rather than an empty list.
            if (foldersMessages.Length != 0)
            {
                return ReadMessages(foldersMessages);
            }
            return null;
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IMessageInfo> ReadMessages(string[] folders)
        {
            IList<IMessageInfo> messages = new List<IMessageInfo>();
            for (int i = 0; i < folders.Length; i++)
            {
                // Every subfolder of the messages folder is taken as a message, with no name
                // filter, and added even if it holds no files.
                MessageInfo message = new MessageInfo();
                DirectoryInfo folder = new DirectoryInfo(folders[i]);
                // GetDirectories with a search pattern finds the attachments folder by name. Only
                // its path is kept, without reading the files, and it is "" when the folder is
                // absent.
                DirectoryInfo[] foldersInFolderMessage = folder.GetDirectories(ZipArchive.AttachmentsFolder);
                message.PathFolderAttachments = (foldersInFolderMessage.Length > 0) ? foldersInFolderMessage[0].FullName : string.Empty;
                string[] messageFiles = Directory.GetFiles(folder.FullName);
                if (messageFiles.Length != 0)
                {
                    ReadMessage(message, messageFiles);
                }
                messages.Add(message);
            }
            return messages;
        }
        //---------------------------------------------------------------------
        static void ReadMessage(MessageInfo message, String[] files)
        {
            // Each file goes to the first branch whose test it passes, so branch order decides
            // names that fit more than one prefix. The sender prefixes are tested before the plain
            // user and client prefixes.
            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);
                if (fileInfo.Name == ZipArchive.MessageFile)
                {
                    message.MessageDetails = ReadMessageXml(fileInfo.FullName, files);
                }
                else if (fileInfo.Name.StartsWith(ServiceDocType.Readable("c").Replace(" ", "_")))
                {
                    // Service documents of three types are recognised by their readable names with
                    // spaces replaced by underscores, as Export names them. Documents of any other
                    // type are not read.
                    message.Documents.Add(ReadServiceDocument(fileInfo.FullName));
                }
                else if (fileInfo.Name.StartsWith(ServiceDocType.Readable("n").Replace(" ", "_")))
                {
                    message.Documents.Add(ReadServiceDocument(fileInfo.FullName));
                }
                else if (fileInfo.Name.StartsWith(ServiceDocType.Readable("r").Replace(" ", "_")))
                {
                    message.Documents.Add(ReadServiceDocument(fileInfo.FullName));
                }
                else if (fileInfo.Name.StartsWith(ZipArchive.SenderUserFile))
                {
                    // Sender details are kept in their own properties and never merged into
                    // Recipients.
                    message.SenderUser = ReadUser(fileInfo.FullName);
                }
                else if (fileInfo.Name.StartsWith(ZipArchive.SenderClientFile))
                {
                    message.SenderClient = ReadClient(fileInfo.FullName);
                }
                else if (fileInfo.Name.StartsWith(ZipArchive.UserFile))
                {
                    // User, client and group files become recipients, and the pairing depends on
                    // which file of a pair is read first. User and client files written for
                    // document signers carry the same prefixes and are merged the same way.
                    SaveUser(ReadUser(fileInfo.FullName), message);
                }
                else if (fileInfo.Name.StartsWith(ZipArchive.ClientFile))
                {
                    SaveClient(ReadClient(fileInfo.FullName), message);
                }
                else if (fileInfo.Name.StartsWith(ZipArchive.GroupFile))
                {
                    SaveGroup(ReadGroup(fileInfo.FullName), message);
                }
            }
        }
        //---------------------------------------------------------------------
        static MessageDetails ReadMessageXml(string file, String[] files)
        {
            return MessageDetails.ReadFromXmlFile(file);
        }
        //---------------------------------------------------------------------
        static ServiceDocDetails ReadServiceDocument(string file)
        {
            return ServiceDocDetails.ReadServiceDocFromXmlFile(file);
        }
        //---------------------------------------------------------------------
        static IUserDetails ReadUser(string file)
        {
            return UserDetails.ReadFromXmlFile(file);
        }
        //---------------------------------------------------------------------
        static IClientDetails ReadClient(string file)
        {
            return ClientDetails.ReadFromXmlFile(file);
        }
        //---------------------------------------------------------------------
        static IGroup ReadGroup(string file)
        {
            return Group.ReadFromXmlFile(file);
        }
        //---------------------------------------------------------------------
        static void SaveUser(IUserDetails user, MessageInfo message)
        {
            if (user == null)
            {
                return;
            }
            // Worked example with user 3 in client 7: if ClientFile7 is read first, SaveClient
            // adds a recipient holding only client 7, and this loop then sets its User. In the
            // reverse order, SaveClient later fills the client of the user-only recipient added
            // below.
            foreach (IRecipientInfo info in message.Recipients)
            {
                // Only a recipient that already holds this user's client and has no user yet is
                // filled, and the first one found wins.
                if ((info.Client != null) &&
                    (info.Client.id_Client == user.Client.id_Client) &&
                    (info.User == null)
                )
                {
                    info.User = user;
                    return;
                }
            }
            // No partner was found, so the user starts a new recipient that a later client file
            // can complete.
            RecipientInfo rci = new RecipientInfo();
            rci.User = user;
            message.Recipients.Add(rci);
        }
        //---------------------------------------------------------------------
        static void SaveClient(IClientDetails client, MessageInfo message)
        {
            if (client == null)
            {
                return;
            }
            // A client completes the first recipient whose user or group belongs to it and that
            // has no client yet.
            foreach (IRecipientInfo info in message.Recipients)
            {
                if ((info.User != null) &&
                    (info.User.Client.id_Client == client.id_Client) &&
                    (info.Client == null)
                )
                {
                    info.Client = client;
                    return;
                }
                else if ((info.Group != null) &&
                    (info.Group.Client.id_Client == client.id_Client) &&
                    (info.Client == null)
                )
                {
                    info.Client = client;
                    return;
                }
            }
            // An unmatched client, such as one read before its user or group, starts a client-only
            // recipient. A later user or group file of that client can then fill it.
            RecipientInfo rci = new RecipientInfo();
            rci.Client = client;
            message.Recipients.Add(rci);
        }
        //---------------------------------------------------------------------
        static void SaveGroup(IGroup group, MessageInfo message)
        {
            if (group == null)
            {
                return;
            }
            // A group replaces the group of the first recipient with the same group id, or fills
            // the first recipient that has only the group's client.
            foreach (IRecipientInfo info in message.Recipients)
            {
                if (((info.Group != null) &&
                    (info.Group.id_Group == group.id_Group)) ||
                    ((info.Group == null) && (info.User == null) &&
                    (info.Client != null) &&
                    (info.Client.id_Client == group.Client.id_Client))
                )
                {
                    info.Group = group;
                    return;
                }
            }
            // With no recipient to fill, the group starts its own recipient.
            RecipientInfo rci = new RecipientInfo();
            rci.Group = group;
            message.Recipients.Add(rci);
        }
        //---------------------------------------------------------------------
        static void ReadNotes(string folder, UserInfo user)
        {
            string[] foldersUser = Directory.GetDirectories(folder);
            foreach (string folderUser in foldersUser)
            {
                DirectoryInfo folderIn = new DirectoryInfo(folderUser);
                if (folderIn.Name.StartsWith(ZipArchive.LetterNotes))
                {
                }
                else if (folderIn.Name.StartsWith(ZipArchive.ClientNotes))
                {
                }
            }
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IMessageNote> ReadLetterNotes(string folder, UserInfo user)
        {
            // An empty folder yields null rather than an empty list.
            string[] filesNotes = Directory.GetFiles(folder);
            if (filesNotes.Length != 0)
            {
                return ReadLetterNotes(filesNotes);
            }
            return null;
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IMessageNote> ReadLetterNotes(string[] files)
        {
            // Each file becomes one note, whatever its name or extension.
            IList<IMessageNote> notes = new List<IMessageNote>();
            foreach (string file in files)
            {
                MessageNote note = new MessageNote();
                ReadLetterNote(note, file);
                notes.Add(note);
            }
            return notes;
        }
        //---------------------------------------------------------------------
        static void ReadLetterNote(MessageNote note, string file)
        {
            // The file name without its extension is the message id, so "123.txt" gives "123". The
            // note text is the trimmed first line only.
            note.id_Message = Path.GetFileNameWithoutExtension(file);
            using (StreamReader sr = new StreamReader(file))
            {
                note.Note = sr.ReadLine().Trim();
                sr.Close();
            }
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IClientNote> ReadClientNotes(string folder, UserInfo user)
        {
            // An empty folder yields null, as in ReadLetterNotes.
            string[] filesNotes = Directory.GetFiles(folder);
            if (filesNotes.Length != 0)
            {
                return ReadClientNotes(filesNotes);
            }
            return null;
        }
        //---------------------------------------------------------------------
        static System.Collections.Generic.IList<IClientNote> ReadClientNotes(string[] files)
        {
            IList<IClientNote> notes = new List<IClientNote>();
            foreach (string file in files)
            {
                ClientNote note = new ClientNote();
                ReadClientNote(note, file);
                notes.Add(note);
            }
            return notes;
        }
        //---------------------------------------------------------------------
        static void ReadClientNote(ClientNote note, string file)
        {
            // Same scheme as ReadLetterNote, with the file name taken as the client id.
            note.id_Client = Path.GetFileNameWithoutExtension(file);
            using (StreamReader sr = new StreamReader(file))
            {
                note.Note = sr.ReadLine().Trim();
                sr.Close();
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class ZipInfo : IZipInfo, System.Collections.Generic.IEnumerable<IClientInfo>, System.Collections.IEnumerable
    {
        //---------------------------------------------------------------------
        public ClientInfo[] m_Clients;
        //---------------------------------------------------------------------
        public int Count
        {
            get
            {
                // Counts array slots, including null ones left by non-client folders, so it can be
                // larger than the number of clients enumerated.
                return m_Clients.Length;
            }
        }
        //---------------------------------------------------------------------
        public System.Collections.Generic.IEnumerator<IClientInfo> GetEnumerator()
        {
            // OfType drops null slots, so enumeration yields only the folders that were read as
            // clients.
            return m_Clients.OfType<IClientInfo>().GetEnumerator();
        }
        //---------------------------------------------------------------------
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class ClientInfo : IClientInfo, System.Collections.Generic.IEnumerable<IUserInfo>, System.Collections.IEnumerable
    {
        //---------------------------------------------------------------------
        private string _id_Client;
        /// <summary>
        /// Starts as an empty array, so Count and enumeration work for a client whose folder had no
        /// subfolders.
        /// </summary>
        public UserInfo[] m_Users = new UserInfo[0];
        //---------------------------------------------------------------------
        public string id_Client
        {
            get
            {
                return _id_Client;
            }
            set
            {
                _id_Client = value;
            }
        }
        public int Count
        {
            get
            {
                // Null slots are counted, and a client folder with no subfolders counts 0.
                return m_Users.Length;
            }
        }
        //---------------------------------------------------------------------
        public System.Collections.Generic.IEnumerator<IUserInfo> GetEnumerator()
        {
            // OfType skips the null slots left by folders that were not user folders.
            return m_Users.OfType<IUserInfo>().GetEnumerator();
        }
        //---------------------------------------------------------------------
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class UserInfo : IUserInfo
    {
        //---------------------------------------------------------------------
        private string _id_User;
        /// <summary>
        /// Stays null when the user folder has no messages folder or the messages folder has no
        /// subfolders.
        /// </summary>
        private System.Collections.Generic.IList<IMessageInfo> _Messages;
        //---------------------------------------------------------------------
        public string id_User
        {
            get
            {
                return _id_User;
            }
            set
            {
                _id_User = value;
            }
        }
        public System.Collections.Generic.IList<IMessageInfo> Messages
        {
            get
            {
                return _Messages;
            }
            set
            {
                _Messages = value;
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class MessageInfo : IMessageInfo
    {
        //---------------------------------------------------------------------
        private string _PathFolderAttachments;
        private IMessageDetails _Message;
        private IUserDetails _SenderUser;
        private IClientDetails _SenderClient;
        /// <summary>
        /// Holds one entry per merged group, user or client found in the message folder.
        /// </summary>
        private System.Collections.Generic.IList<IRecipientInfo> _Recipients;
        private System.Collections.Generic.IList<IServiceDocDetails> _Documents;
        //---------------------------------------------------------------------
        public string PathFolderAttachments
        {
            get
            {
                return _PathFolderAttachments;
            }
            set
            {
                _PathFolderAttachments = value;
            }
        }
        public IUserDetails SenderUser
        {
            get
            {
                return _SenderUser;
            }
            set
            {
                _SenderUser = value;
            }
        }
        public IClientDetails SenderClient
        {
            get
            {
                return _SenderClient;
            }
            set
            {
                _SenderClient = value;
            }
        }
        public IMessageDetails MessageDetails
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
        public System.Collections.Generic.IList<IRecipientInfo> Recipients
        {
            get
            {
                // Created on first read, so ReadMessage and the Save methods can Add without
                // checking for null. Assigning null makes the next read create a fresh empty list.
                if (_Recipients == null)
                {
                    _Recipients = new List<IRecipientInfo>();
                }
                return _Recipients;
            }
            set
            {
                _Recipients = value;
            }
        }
        public System.Collections.Generic.IList<IServiceDocDetails> Documents
        {
            get
            {
                // Created on first read like Recipients. ReadMessage adds service documents to it.
                if (_Documents == null)
                {
                    _Documents = new List<IServiceDocDetails>();
                }
                return _Documents;
            }
            set
            {
                _Documents = value;
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class RecipientInfo : IRecipientInfo
    {
        //---------------------------------------------------------------------
        private IGroup _Group;
        /// <summary>
        /// Any of group, user and client may be null. SaveUser, SaveClient and SaveGroup fill them
        /// in as matching files are read.
        /// </summary>
        private IUserDetails _User;
        private IClientDetails _Client;
        //---------------------------------------------------------------------
        public IGroup Group
        {
            get
            {
                return _Group;
            }
            set
            {
                _Group = value;
            }
        }
        public IUserDetails User
        {
            get
            {
                return _User;
            }
            set
            {
                _User = value;
            }
        }
        public IClientDetails Client
        {
            get
            {
                return _Client;
            }
            set
            {
                _Client = value;
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
    public class MessageNote : IMessageNote
    {
        //---------------------------------------------------------------------
        private string _id_Message;
        /// <summary>
        /// Holds the trimmed first line of a note file, whose name without extension supplies
        /// id_Message.
        /// </summary>
        private string _Note;
        //---------------------------------------------------------------------
        public string id_Message
        {
            get
            {
                return _id_Message;
            }
            set
            {
                _id_Message = value;
            }
        }
        public string Note
        {
            get
            {
                return _Note;
            }
            set
            {
                _Note = value;
            }
        }
        //---------------------------------------------------------------------
    }
    //-------------------------------------------------------------------------
}
