/*
 * Moves letters between this client and a zip archive, in one direction per instance chosen at
 * construction. Export collects the current user's unsent letters, their attachments and service
 * documents into a temporary "zip" folder, which ZipArchive then packs into the chosen file.
 * Import unpacks the archive into the same temporary folder and saves only the data for the
 * current client and user through the SynchronizationBase update methods. Import passes state
 * between steps through fields: SaveMessages sets the attachment folder and the saved recipient
 * list for each message before SaveMessage runs, and SaveAttachment and SaveSignatureList read
 * those fields. Each step reports progress through ProcessProgressDoStop, and a true answer from
 * it ends the current loop or step.
 */
namespace Client
{
    using NORROTO;
    using NORROTO.Kernel;
    using NORROTO.NHiber;
    using log4net;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;
    using IUser = NORROTO.IUser;
    using IAttachment = NORROTO.IAttachment;
    using ISignatureList = NORROTO.Kernel.ISignatureList;
    using ISignature = NORROTO.Kernel.ISignature;
    using SignatureList = NORROTO.NHiber.SignatureList;
    using Signature = NORROTO.NHiber.Signature;


    public class ZipFileSinchronization : SynchronizationBase
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(ZipFileSinchronization));
        public X509Certificate2 certificate;
        /// <summary>
        /// Users and groups saved from the current message's recipient entries. SaveMessages
        /// replaces it for each message, and GetRecipient searches it to resolve signature signers.
        /// </summary>
        private IList userRecipients;
        /// <summary>
        /// Chosen at construction. True runs DoExport and false runs DoImport.
        /// </summary>
        private bool IsExport = true;
        /// <summary>
        /// Path of the archive to write or read. An empty value makes both directions skip the
        /// archive work and only post their start and final messages.
        /// </summary>
        private string ZipFile = string.Empty;
        /// <summary>
        /// Folder of extracted attachment files for the message being imported. SaveMessages sets
        /// it before each SaveMessage call, and SaveAttachment copies from it; when it is empty, no
        /// attachment folder is created.
        /// </summary>
        private string pathFolderAttachments = string.Empty;

        public ZipFileSinchronization(IHomeBase home, bool isExport, string zipFile) : base(home)
        {
            this.IsExport = isExport;
            this.ZipFile = zipFile;
        }

        public override void Do()
        {
            if (this.IsExport)
            {
                this.DoExport();
            }
            else
            {
                this.DoImport();
            }
        }

        /// <summary>
        /// A stop answer from the start message is ignored here. If ZipData finds nothing to send,
        /// the method returns before the count message, so the saved count is only reported after
        /// an archive attempt or when no file name was given.
        /// </summary>
        private void DoExport()
        {
            base.ProcessProgressDoStop(base.CreateStringMessage("Начинается сохранение данных в архив"));
            if (!string.IsNullOrEmpty(this.ZipFile))
            {
                string dirWithFiles = this.ZipData();
                if (dirWithFiles == string.Empty)
                {
                    base.ProcessProgressDoStop(base.CreateStringMessage("Новых данных для отправки нет"));
                    return;
                }
                this.Export(dirWithFiles);
            }
            base.ProcessProgressDoStop(base.CreateStringMessage(string.Format("Сохранено {0} сообщений", this.read_count)));
        }

        /// <summary>
        /// Any exception from packing is logged and reported as an error message and is not
        /// rethrown. The caller then still reports the saved count.
        /// </summary>
        public void Export(string dirWithFiles)
        {
            try
            {
                base.ProcessProgressDoStop(base.CreateStringMessage("Сохраняем подготовленные данные в архив"));
                ZipArchive.ZipArchive.DoExport(this.ZipFile, dirWithFiles);
                base.ProcessProgressDoStop(base.CreateStringMessage(string.Format("Данные сохранены успешно в файл {0}", this.ZipFile)));
            }
            catch (Exception exception)
            {
                log.Error("exception при сохранении данных в архив", exception);
                base.ProcessProgressDoStop(base.CreateErrorMessage("При сохранении данных произошла ошибка", exception));
            }
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, and the export treats that as "no
        /// file". RestoreDirectory puts the process's current directory back after the dialog
        /// closes.
        /// </summary>
        public static string GetFileNameForExport(string dirContactFiles)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Сохранить изменения в файле";
            dialog.Filter = "Архив(*.zip)|*.zip";
            dialog.RestoreDirectory = true;
            dialog.InitialDirectory = dirContactFiles;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds the export folder from scratch on each call, so files from an earlier run never
        /// get into the archive. It returns the folder root for packing, or an empty string when
        /// ZipUnPostedLetter reports nothing.
        /// </summary>
        public string ZipData()
        {
            string dirPath = Path.Combine(this.m_TmpFolderPath, "zip");
            if (Directory.Exists(dirPath))
            {
                Directory.Delete(dirPath, true);
            }
            // ZipCurrentClient and ZipCurrentUser take the path by ref and may replace it with a
            // nested folder. Letters then go under that inner path, while dirPath still names the
            // root that is packed.
            string path = dirPath;
            ZipArchive.Export.ZipCurrentClient(ref path, this.em_whoAmI.Client.id_Client);
            ZipArchive.Export.ZipCurrentUser(ref path, this.em_whoAmI.id_User);
            bool flag = this.ZipUnPostedLetter(path);

            if (!flag)
            {
                return string.Empty;
            }
            return dirPath;
        }

        /// <summary>
        /// Copies each letter waiting to be posted into its own subfolder under the messages
        /// folder, then adds its attachments and documents. The return value feeds ZipData: true
        /// means there is something to pack. A stop answer at either of the first two progress
        /// messages also returns true, so ZipData keeps the folder in that case as well.
        /// </summary>
        private bool ZipUnPostedLetter(string dirPath)
        {
            bool result = false;
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage("Проверяем письма ожидающие отправки")))
            {
                return result;
            }
            string path = ZipArchive.Export.CreateDirMessages(dirPath);
            IList letterForPost = this.m_Home.GetLetterForPost(this.em_whoAmI);
            // The progress maximum is set to the number of letters. When the list is null, the
            // previous maximum is kept.
            this.maxCount = (letterForPost != null) ? letterForPost.Count : this.maxCount;
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage((letterForPost == null) || (letterForPost.Count == 0) ? "писем на отправку нет" : "подготавливаем письма")))
            {
                return result;
            }
            if (letterForPost == null)
            {
                return false;
            }
            foreach (IOutcoming outcoming in letterForPost)
            {
                if (this.ProcessProgressDoStop(base.CreateStringMessage(string.Format("сохраняем исходящее: тема - {0} получатели - {1}", outcoming.Subject, outcoming.NamesRecipients))))
                {
                    break;
                }
                string dirMessages = this.ZipMessage(path, outcoming);
                // The count goes up before the result is checked, so a letter that ZipMessage
                // could not save still counts in the final "saved N messages" text.
                this.read_count++;
                if (string.IsNullOrEmpty(dirMessages))
                {
                    result = this.ProcessProgressDoStop(base.CreateStringMessage("письмо не сохранено"));
                    continue;
                }
                this.ZipAttachments(dirMessages, outcoming.Attachments);
                this.ZipDocuments(this.m_Home, outcoming.Documents, dirMessages);
                result = this.ProcessProgressDoStop(base.CreateStringMessage("сохранили успешно"));
                if (result)
                {
                    break;
                }
            }
            // Reports whether any letters were found, not how many were written. A letter list
            // stopped after its first item still returns true.
            return (letterForPost.Count != 0);
        }

        /// <summary>
        /// The letter's stored files live in a temp subfolder named by id_SenderMessage. Only the
        /// message file is copied into a subfolder of the same name under dirPath. File.Copy
        /// without the overwrite flag throws if the target already exists.
        /// </summary>
        private string ZipMessage(string dirPath, ILetter letter)
        {
            string path = letter.id_SenderMessage;
            string sourceFileName = Path.Combine(this.m_TmpFolderPath, path);
            DirectoryInfo parentFolder = new DirectoryInfo(dirPath);
            DirectoryInfo info = parentFolder.CreateSubdirectory(path);
            File.Copy(Path.Combine(sourceFileName, ZipArchive.ZipArchive.MessageFile), Path.Combine(info.FullName, ZipArchive.ZipArchive.MessageFile));
            return info.FullName;
        }

        /// <summary>
        /// Copies each attachment by its file name only, so the source folders are dropped.
        /// FileInfo.CopyTo without overwrite throws when two attachments share a name, and that
        /// exception leaves this method.
        /// </summary>
        private void ZipAttachments(string dirMessages, IList<IAttachment> attachments)
        {
            string str = Path.Combine(dirMessages, ZipArchive.ZipArchive.AttachmentsFolder);
            Directory.CreateDirectory(str);
            foreach (IAttachment attachment in attachments)
            {
                FileInfo info = new FileInfo(attachment.FileName);
                info.CopyTo(Path.Combine(str, info.Name));
            }
        }

        /// <summary>
        /// Each document is written as XML named from its type and id. For example, ReadableType
        /// "Service Act" with id_ServiceDoc 42 gives "Service_Act_42.xml". An existing file is not
        /// rewritten, so a document listed twice is written once.
        /// </summary>
        private void ZipDocuments(IHomeBase home, IList<IDocument> documents, string dirPath)
        {
            foreach (IDocument document in documents)
            {
                ServiceDocDetails details = Client.PrepServiceDocument(home, document);
                string fileName = string.Format("{0}_{1}.xml", document.ReadableType.Replace(" ", "_"), document.id_ServiceDoc);
                string filePath = Path.Combine(dirPath, fileName);
                if (!File.Exists(filePath))
                {
                    details.WriteServiceDocToXmlFile(filePath);
                }
            }
        }

        /// <summary>
        /// Writes the note of each letter whose note changed to "&lt;id_Message&gt;.txt" in the
        /// letter notes folder. A stop answer before any note is written returns true, and
        /// otherwise the result is whether any letters were found. The per-note stop answer is
        /// stored but not returned.
        /// </summary>
        private bool ZipLetterNotes(string dirPath)
        {
            bool result = false;
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage("Проверяем письма у которых изменилось примечание")))
            {
                return result;
            }
            string dirNotes = this.CreateDirLetterNotes(dirPath);
            IList letterWithChangedNote = this.m_Home.GetLetterWithChangedNote(this.em_whoAmI);
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage((letterWithChangedNote == null) || (letterWithChangedNote.Count == 0) ? "письма не найдены" : "подготавливаем примечания к письмам")))
            {
                return result;
            }
            foreach (ILetter letter in letterWithChangedNote)
            {
                if (this.ProcessProgressDoStop(base.CreateStringMessage(string.Format("сохраняем примечание для письма {0}", letter.id_Message))))
                {
                    break;
                }
                this.WriteToFile(letter.Note, string.Format("{0}.txt", letter.id_Message), dirNotes);
                result = this.ProcessProgressDoStop(base.CreateStringMessage("сохранили успешно"));
            }
            return (letterWithChangedNote.Count != 0);
        }

        /// <summary>
        /// Works like ZipLetterNotes, but for subscribers: it writes one "&lt;id_Client&gt;.txt"
        /// per member. It has no stop check inside the loop, so once started it writes every note.
        /// </summary>
        private bool ZipClientNotes(string dirPath)
        {
            bool result = false;
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage("Проверяем абонентов у которых изменилось примечание")))
            {
                return result;
            }
            string dirNotes = this.CreateDirClientNotes(dirPath);
            IList clietWithChangedNote = this.m_Home.GetClietWithChangedNote();
            if (result = this.ProcessProgressDoStop(base.CreateStringMessage((clietWithChangedNote == null) || (clietWithChangedNote.Count == 0) ? "абоненты не найдены" : "подготавливаем примечания к абонентам")))
            {
                return result;
            }
            foreach (IEconomicMember member in clietWithChangedNote)
            {
                this.WriteToFile(member.Note, string.Format("{0}.txt", member.id_Client), dirNotes);
                result = this.ProcessProgressDoStop(base.CreateStringMessage("сохранили успешно"));
            }
            return (clietWithChangedNote.Count != 0);
        }

        /// <summary>
        /// Creates the NotesFolder and LetterNotes levels under dirPath. Directory.CreateDirectory
        /// does nothing if they already exist, and it returns the inner path.
        /// </summary>
        public string CreateDirLetterNotes(string dirPath)
        {
            string path = Path.Combine(dirPath, ZipArchive.ZipArchive.NotesFolder);
            string str2 = Path.Combine(path, ZipArchive.ZipArchive.LetterNotes);
            Directory.CreateDirectory(str2);
            return str2;
        }

        public string CreateDirClientNotes(string dirPath)
        {
            string path = Path.Combine(dirPath, ZipArchive.ZipArchive.NotesFolder);
            string str2 = Path.Combine(path, ZipArchive.ZipArchive.ClientNotes);
            Directory.CreateDirectory(str2);
            return str2;
        }

        /// <summary>
        /// The first write for a file name wins: if the file exists, the note is not written.
        /// Append mode only matters for a file that does not exist yet, so in practice it creates a
        /// new UTF-8 file.
        /// </summary>
        private void WriteToFile(string note, string fileName, string dirPath)
        {
            string path = Path.Combine(dirPath, fileName);
            if (!File.Exists(path))
            {
                StreamWriter writer = new StreamWriter(path, true, Encoding.UTF8);
                writer.Write(note);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// A null from Import covers both a failed extraction, which has already been reported as
        /// an error, and an archive with no data. The finish message is posted in every case.
        /// </summary>
        private void DoImport()
        {
            base.ProcessProgressDoStop(base.CreateStringMessage("Начинается чтение данных из архива"));
            if (!string.IsNullOrEmpty(this.ZipFile))
            {
                ZipArchive.ZipInfo data = this.Import();
                if (data == null)
                {
                    base.ProcessProgressDoStop(base.CreateStringMessage("Нет данных для импорта"));
                }
                else
                {
                    this.SaveZipData(data);
                }
            }
            base.ProcessProgressDoStop(base.CreateFinishMessage());
        }

        /// <summary>
        /// Clears and recreates the temp "zip" folder before extracting, so only files from this
        /// archive are present. Exceptions are logged and reported, and the method then returns
        /// null.
        /// </summary>
        public ZipArchive.ZipInfo Import()
        {
            try
            {
                string dirPath = Path.Combine(this.m_TmpFolderPath, "zip");
                if (Directory.Exists(dirPath))
                {
                    Directory.Delete(dirPath, true);
                }
                Directory.CreateDirectory(dirPath);
                return ZipArchive.Import.DoImport(this.ZipFile, dirPath);
            }
            catch (Exception exception)
            {
                log.Error("exception при чтении данных из архива", exception);
                base.ProcessProgressDoStop(base.CreateErrorMessage("При извлечении данных из архива произошла ошибка", exception));
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string when cancelled. DefaultExt makes the dialog add ".zip" when the
        /// user types a name without an extension.
        /// </summary>
        public static string OpenZipFileForImport(string dirContactFiles)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Выберите файл для импорта данных";
            dialog.DefaultExt = "zip";
            dialog.Filter = "Архив (*.zip)|*.zip";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return dialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the archive entries whose client id equals the current client are used. A true
        /// result from saving a client's users means a stop was requested and ends the scan.
        /// </summary>
        public void SaveZipData(ZipArchive.ZipInfo zipData)
        {
            bool flag = false;
            if (this.ProcessProgressDoStop(base.CreateStringMessage("Сохраняем данные")))
            {
                return;
            }
            foreach (ZipArchive.ClientInfo info in zipData.m_Clients)
            {
                if (info.id_Client == this.em_whoAmI.Client.id_Client)
                {
                    flag = this.SaveZipData(info.m_Users);
                    if (flag)
                    {
                        break;
                    }
                }
            }
            this.ProcessProgressDoStop(base.CreateStringMessage("Данные сохранены"));
        }

        /// <summary>
        /// Only entries for the current user are saved. The first stop result ends the loop and is
        /// passed to the caller.
        /// </summary>
        private bool SaveZipData(ZipArchive.UserInfo[] users)
        {
            bool flag = false;
            foreach (ZipArchive.UserInfo info in users)
            {
                if (info.id_User == this.em_whoAmI.id_User)
                {
                    flag = this.SaveMessages(info.Messages);
                    if (flag)
                    {
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// The progress maximum grows by the number of messages, and then by each message's
        /// document count, so the bar covers both. The attachment folder and recipient list are set
        /// in fields before SaveMessage because SaveAttachment and SaveSignatureList read them. The
        /// || operator short-circuits, so documents are saved only when saving the message did not
        /// ask to stop.
        /// </summary>
        private bool SaveMessages(IList<ZipArchive.IMessageInfo> messages)
        {
            bool flag = false;
            this.maxCount = (messages != null) ? (this.maxCount + messages.Count) : this.maxCount;
            foreach (ZipArchive.IMessageInfo info in messages)
            {
                this.pathFolderAttachments = info.PathFolderAttachments;
                IUser userFrom = this.SaveUser(info.SenderUser, info.SenderClient);
                this.userRecipients = this.SaveRecipients(info.Recipients);
                this.maxCount = (info.Documents != null) ? (this.maxCount + info.Documents.Count) : this.maxCount;
                if ((flag = this.SaveMessage(info.MessageDetails, userFrom, this.userRecipients)) || ((info.Documents != null) && (flag = this.SaveDocument(info.Documents))))
                {
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// A null message detail counts as success and is skipped. Any true result, from the start
        /// message, from a missing recipient or from UpdateLetter, is returned at once, and callers
        /// stop on it.
        /// </summary>
        private bool SaveMessage(IMessageDetails messageDetails, IUser userFrom, IList userRecipients)
        {
            bool flag = false;
            if (messageDetails == null)
            {
                return flag;
            }
            if (flag = this.ProcessProgressDoStop(base.CreateStringMessage(string.Format("обновляем письмо {0} от {1}", messageDetails.id_Message, messageDetails.DateLastEdit))))
            {
                return flag;
            }
            string str = string.Empty;

            IList<ILetterRecipient> list = this.GetRecipientList(messageDetails.To, ref flag);

            if (flag)
            {
                return flag;
            }

            // Joins recipient names with ", ". For example, recipients "A" and "B" give "A, B",
            // and a single recipient gives its name with no separator.
            foreach (ILetterRecipient recipient in list)
            {
                str = string.IsNullOrEmpty(str) ? recipient.GlobalName : string.Format("{0}, {1}", str, recipient.GlobalName);
            }
            messageDetails.TextFrom = (userFrom == null) ? string.Empty : userFrom.GlobalName;
            messageDetails.TextTo = str;
            // The letter counts as incoming when its sender is not the current user. The duplicate
            // search uses this, and a null result tells UpdateLetter to treat the letter as new.
            bool isincoming = this.em_whoAmI.id_User != messageDetails.From.id_User;
            ILetter letter = base.FindDuplicateLetter(messageDetails, isincoming);
            flag = base.UpdateLetter(messageDetails, isincoming, letter == null, letter, userFrom, list, this.SaveSignatureList(messageDetails.Signatures));
            this.read_count++;
            if (flag)
            {
                return flag;
            }
            return (flag = this.ProcessProgressDoStop(base.CreateStringMessage("обновили успешно")));
        }

        /// <summary>
        /// Saves the sender's subscriber and user data locally and then the user's certificates.
        /// Null comes back only when both details are null.
        /// </summary>
        private IUser SaveUser(IUserDetails userDetails, IClientDetails clientDetails)
        {
            if ((userDetails != null) || (clientDetails != null))
            {
                IEconomicMember client = Converter.ConvertCorespondendToEconomicMember(clientDetails, false);
                IUser user = Converter.SaveUserWithClient(this.m_Home, Converter.ConvertCorespondendToUser(userDetails, client, null), null);
                Converter.ConvertAndSaveCertificate(this.m_Home, userDetails.ActiveCertificateRawData, userDetails.DiadocCertificateRawData, user, null);
                return user;
            }
            return null;
        }

        /// <summary>
        /// Converts the client details and the group, then saves the group. It returns null only
        /// when both inputs are null.
        /// </summary>
        private NORROTO.IGroup SaveGroup(NORROTO.Kernel.IGroup groupDetails, IClientDetails clientDetails)
        {
            if ((groupDetails != null) || (clientDetails != null))
            {
                IEconomicMember client = Converter.ConvertCorespondendToEconomicMember(clientDetails, false);
                return Converter.SaveGroup(this.m_Home, Converter.ConvertCorespondendToGroup(groupDetails, client), null);
            }
            return null;
        }

        /// <summary>
        /// Keeps the archive's recipient order. Entries with a User are saved as users and all
        /// others as groups, so the list can hold both types.
        /// </summary>
        private IList SaveRecipients(IList<ZipArchive.IRecipientInfo> recipients)
        {
            ArrayList list = new ArrayList();
            foreach (ZipArchive.IRecipientInfo info in recipients)
            {
                if (info.User != null)
                {
                    list.Add(this.SaveUser(info.User, info.Client));
                    continue;
                }
                list.Add(this.SaveGroup(info.Group, info.Client));
            }
            return list;
        }

        /// <summary>
        /// Linear search of the current message's saved recipients. isUser chooses whether user ids
        /// or group ids are matched, and null means no match.
        /// </summary>
        private object GetRecipient(string id, bool isUser)
        {
            foreach (object obj2 in this.userRecipients)
            {
                if (isUser && ((obj2 is IUser) && (((IUser)obj2).id_User == id)))
                {
                    return obj2;
                }
                if (!isUser && ((obj2 is NORROTO.IGroup) && (((NORROTO.IGroup)obj2).id_Group == id)))
                {
                    return obj2;
                }
            }
            return null;
        }

        /// <summary>
        /// Groups are added first, then users. A group or user that cannot be resolved locally is
        /// left out of the list, and result takes the stop answer of its report. With several
        /// missing entries, the last one's answer is the one kept.
        /// </summary>
        private IList<ILetterRecipient> GetRecipientList(IRecipientsInfo recipients, ref bool result)
        {
            IList<ILetterRecipient> list = new List<ILetterRecipient>();
            if ((recipients.Groups != null) && (recipients.Groups.Count > 0))
            {
                foreach (IRecipientGroup group in recipients.Groups)
                {
                    Letter_Recipient item = new Letter_Recipient();

                    item.Group = Client.SaveGroup(this.m_Home, group.id_Group);

                    if (item.Group != null)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        result = this.ProcessProgressDoStop(this.CreateStringMessage(string.Format("группа {0} абонента {1} не найдена", group.id_Group, group.id_Client)));
                    }
                }
            }
            if ((recipients.Users != null) && (recipients.Users.Count > 0))
            {
                foreach (IRecipientUser user in recipients.Users)
                {
                    Letter_Recipient item = new Letter_Recipient();
                    item.Recipient = Client.SaveContact(this.m_Home, user.id_User, null);
                    if (item.Recipient != null)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        result = this.ProcessProgressDoStop(this.CreateStringMessage(string.Format("пользователь {0} абонента {1} не найден", user.id_User, user.id_Client)));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Stops on a stop answer before or after a document, or when UpdateDocument returns true.
        /// The read count goes up for each document attempted.
        /// </summary>
        private bool SaveDocument(IList<IServiceDocDetails> documents)
        {
            bool flag = false;
            foreach (IServiceDocDetails details in documents)
            {
                if (this.ProcessProgressDoStop(base.CreateStringMessage(string.Format("обновляем {0} {1}", details.Subject, details.id_ServiceDoc))))
                {
                    break;
                }
                flag = this.SaveDocument(details);
                this.read_count++;
                if (flag)
                {
                    break;
                }
                if (this.ProcessProgressDoStop(base.CreateStringMessage("обновили успешно")))
                {
                    break;
                }
            }
            return flag;
        }

        private bool SaveDocument(IServiceDocDetails docDetails)
        {
            return this.UpdateDocument(docDetails);
        }

        /// <summary>
        /// Turns each archived signature into a stored Signature. The signer is looked up among the
        /// current message's saved recipients, so userRecipients must be set first. The attachment
        /// number is 0 for signatures that are not message signatures. A null list gives the XML of
        /// an empty SignatureList.
        /// </summary>
        protected override string SaveSignatureList(ISignatureList signatures)
        {
            SignatureList list = new SignatureList();
            if (signatures != null)
            {
                foreach (ISignature signature in signatures)
                {
                    Signature item = new Signature();
                    if (signature.Signer != null)
                    {
                        item.UserId = ((IUserProxy)(this.GetRecipient(signature.Signer.id_User, true) as IUser)).UserId;
                    }
                    item.Time = signature.Time;
                    item.RawData = signature.RawData;
                    item.NumberAttachment = (signature is IMessageSignature) ? ((IMessageSignature)signature).AttachmentNumber : 0;
                    list.Signatures.Add(item);
                }
            }
            return list.ToXmlString();
        }

        /// <summary>
        /// Copies the extracted attachments into the user's files folder under "in" or "out", with
        /// one subfolder per message id. The return value is that folder, or an empty string when
        /// the message came with no attachment folder.
        /// </summary>
        protected override string SaveAttachment(IMessageDetails messageDetails, bool isIncoming, bool isSave, ref string saveWithError)
        {
            string path = string.Empty;
            if (!string.IsNullOrEmpty(this.pathFolderAttachments))
            {
                string str2 = string.Format("{0}\\{1}\\{2}", this.m_FilesFolderPath, this.em_whoAmI.UserFolderName, isIncoming ? "in" : "out");
                DirectoryInfo info = new DirectoryInfo(str2);
                info.Create();
                // The trailing separator makes the prefix check exact. Without it, a folder named
                // "out2" would pass as being inside "out".
                string basePath = info.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // A message id such as "..\x" resolves outside the base folder and is rejected
                // with an ArgumentException before any folder is created for it.
                string messagePath = Path.GetFullPath(Path.Combine(basePath, messageDetails.id_Message));
                if (!messagePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException(string.Format("Недопустимый идентификатор письма {0}", messageDetails.id_Message));
                }
                DirectoryInfo info2 = info.CreateSubdirectory(messageDetails.id_Message);
                path = info2.FullName;
                // Only files directly in the attachment folder are copied, not those in its
                // subfolders. CopyTo without overwrite throws if the message folder already holds
                // a file of the same name.
                string[] files = Directory.GetFiles(this.pathFolderAttachments);
                foreach (string fileName in files)
                {
                    FileInfo info3 = new FileInfo(fileName);
                    info3.CopyTo(Path.Combine(path, info3.Name));
                }
            }
            return path;
        }
    }
}
