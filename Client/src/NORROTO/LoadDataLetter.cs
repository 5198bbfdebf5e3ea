/*
 * Exports letters, their texts, attachments, service documents and signatures into folders on
 * disk, and saves letter attachments into the folder named in the program settings. The Load
 * methods each write one file or loop over a letter's parts, and FileNotExistOrReplace decides
 * whether an existing file is deleted or the write is skipped. SaveInfoLettersToFolder checks the
 * settings and the selection, then for each letter builds the target folder, saves matching
 * attachments and, when enabled, the decrypted text. Name clashes on that path go through
 * FixedCoincidentalFileName, which renames, replaces or skips according to a setting or the user's
 * answer. Progress and errors pass through AlertWarning and AlertError.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace NORROTO
{
    public class LoadDataLetter
    {
        #region мета-данные

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LoadDataLetter));
        /// <summary>
        /// Optional extra sink for alert text. While it is null, alerts reach only the dialog and
        /// the log.
        /// </summary>
        private static NORROTOProcessWriter _Writer = null;

        #endregion

        #region Properties

        public static NORROTOProcessWriter Writer
        {
            set
            {
                _Writer = value;
            }
        }

        #endregion

        #region AlertWarning and AlertError

        /// <summary>
        /// Sends a message to up to three places: a splash or dialog when an owner is given, the
        /// Writer when one is set, and the log at error level in every case. Callers that pass a
        /// null owner use it only as a progress log.
        /// </summary>
        private static void AlertWarning(IWin32Window owner, string message)
        {
            // для сообщения
            if (owner != null)
            {
                if (owner is SplashForm)
                {
                    SplashController.AlertWarningSplash(message);
                }
                else
                {
                    GALRIRIX.Common.Alert.Warning(owner, message);
                }
            }
            // для fileWriter
            if (_Writer != null)
            {
                _Writer.WriteLine(message);
            }
            // для журнала
            log.Error(message);
        }

        /// <summary>
        /// Uses the same routing as AlertWarning. The Writer gets the message joined with the
        /// exception text, and the log gets the whole exception.
        /// </summary>
        private static void AlertError(IWin32Window owner, string message, Exception ex)
        {
            // для сообщения
            if (owner != null)
            {
                if (owner is SplashForm)
                {
                    SplashController.AlertErrorSplash(message, ex);
                }
                else
                {
                    GALRIRIX.Common.Alert.Error(owner, message, ex);
                }
            }
            // для fileWriter
            if (_Writer != null)
            {
                _Writer.WriteLine(string.Format("{0}: {1}", message, ex.Message));
            }
            // для журнала
            log.Error(message, ex);
        }

        #endregion

        #region Сохранение в папку (заполнение папки для экспорта)

        #region PathForSaveFiles

        public static string GetFilePath(string filesFolderPath, NORROTO.ILetter lett)
        {
            // Create leaves an existing folder as it is, so repeated exports reuse the same
            // folders.
            DirectoryInfo dirInfo = new System.IO.DirectoryInfo(filesFolderPath);
            dirInfo.Create();
            // A letter with no id_Message is named by its LetterId, which requires it to be an
            // ILetterProxy.
            string num_letter = string.IsNullOrEmpty(lett.id_Message) ?
                ((NORROTO.NHiber.ILetterProxy)lett).LetterId.ToString() : lett.id_Message;
            DirectoryInfo messSubdir = dirInfo.CreateSubdirectory(num_letter);
            filesFolderPath = messSubdir.FullName;

            return filesFolderPath;
        }

        /// <summary>
        /// Returns true when the path is free for writing, either because it is absent or because
        /// it was deleted here. With no owner, an existing file is deleted without asking. With an
        /// owner the user chooses, and No returns false so the caller writes nothing.
        /// </summary>
        private static bool FileNotExistOrReplace(string fileFullName, IWin32Window owner)
        {
            bool result = File.Exists(fileFullName);
            if (result)
            {
                string msg = string.Format("Файл {0} уже существует. \r\nЗаменить существующий файл на новый?", fileFullName);
                if (owner == null || GALRIRIX.Common.Alert.YesNo(owner, msg))
                {
                    File.Delete(fileFullName);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region SaveXML of files

        // Метод, загружающий письмо в папку
        public static string LoadMeassage(NORROTO.ILetter lett, string filesFolderPath, IWin32Window owner)
        {
            // Заполняем заголовок письма
            Kernel.MessageDetails msg = Client.Client.PrepMessage(lett);
            // PrepMessage builds the header, and the id and encrypted package are copied over
            // afterwards.
            msg.id_Message = lett.id_Message;
            msg.EncryptedPackage = lett.EncryptedPackage;
            return LoadMessage(msg, lett.SignaturesXml, filesFolderPath, owner);
        }

        private static string LoadMessage(Kernel.MessageDetails msg, string signaturesXml, string filesFolderPath, IWin32Window owner)
        {
            // добавлем информацию о подписях для сообщения
            NORROTO.ISignatureList mockSignatures = NORROTO.Mock.SignatureList.ParseXmlString(signaturesXml);
            // A new Signatures list is made only when the XML holds at least one signature;
            // otherwise msg.Signatures is not touched here.
            if (mockSignatures.Signatures.Count > 0)
            {
                msg.Signatures = new Kernel.SignatureList();
                foreach (NORROTO.ISignature mockSign in mockSignatures.Signatures)
                {
                    NORROTO.IUser user = ((NORROTO.IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetUserInSession(mockSign.UserId);
                    Kernel.Signature sign = Kernel.Signature.CreateForUser();
                    sign.RawData = mockSign.RawData;
                    sign.Time = mockSign.Time;
                    // A signer the session does not know is written with a null Signer.
                    if (user == null)
                    {
                        sign.Signer = null;
                    }
                    else
                    {
                        sign.Signer.id_User = user.id_User;
                        sign.Signer.Name = user.UserName;
                    }
                    msg.Signatures.Add(sign);
                }
            }
            // создаем вложение, скрытое для юзера
            string msgFileName = string.Format("$$message_{0}.xml", msg.id_Message);
            string msgFileFullName = Path.Combine(filesFolderPath, msgFileName);
            // Создаем основной файл для сохранения вложений письма
            if (FileNotExistOrReplace(msgFileFullName, owner))
            {
                foreach (Kernel.AbsAttachment attach in msg.Attachments)
                {
                    // Each attachment's FullFileName is set to its bare FileName before the XML is
                    // written.
                    attach.FullFileName = attach.FileName;
                }
                // Записываем в этот XML файлы все документы
                msg.WriteToXmlFile(msgFileFullName);
                return msgFileFullName;
            }
            // An empty string tells the caller that the user declined to replace the file.
            return string.Empty;
        }

        #endregion

        #region Save content, attachments etc. in files

        // Метод, загружающий текст письма в папку
        public static string LoadContent(NORROTO.ILetter lett, string filesFolderPath, IWin32Window owner)
        {
            string contentFullFileName = Path.Combine(filesFolderPath, string.Format("Текст_письма_{0}.txt", lett.id_Message));
            if (FileNotExistOrReplace(contentFullFileName, owner))
            {
                // Append mode cannot mix old and new text, because FileNotExistOrReplace has
                // already removed any existing file.
                System.IO.StreamWriter fs = new StreamWriter(contentFullFileName, true, System.Text.Encoding.UTF8);
                fs.Write(lett.Content);
                fs.Flush();
                fs.Close();
                return contentFullFileName;
            }
            return string.Empty;
        }

        // Метод, загружающий вложение письма в папку
        public static string LoadAttachment(NORROTO.IAttachment attach, string filesFolderPath, IWin32Window owner)
        {
            System.IO.FileInfo fileInfo = new FileInfo(attach.FileName);
            string newFileName = Path.Combine(filesFolderPath, fileInfo.Name);
            // Unlike the other Load methods, this one never replaces an existing attachment: the
            // user is told and an empty string is returned.
            if (File.Exists(newFileName))
            {
                string msg = string.Format("Файл {0} уже существует.", newFileName);
                GALRIRIX.Common.Alert.Info(owner, msg);
            }
            else
            {
                fileInfo.CopyTo(Path.Combine(filesFolderPath, fileInfo.Name));
                return newFileName;
            }
            return string.Empty;
        }

        // Метод, загружающий Документ
        public static string LoadDocument(NORROTO.IDocument doc, string filesFolderPath, IWin32Window owner)
        {
            // Spaces in the type become underscores, so type "Service note" with id 42 gives
            // "Service_note_42.txt".
            string docFileName = string.Format("{0}_{1}.txt", doc.ReadableType.Replace(" ", "_"), doc.id_ServiceDoc);
            string docFileFullName = Path.Combine(filesFolderPath, docFileName);
            if (FileNotExistOrReplace(docFileFullName, owner))
            {
                System.IO.StreamWriter writer = new StreamWriter(docFileFullName, true, System.Text.Encoding.UTF8);
                writer.Write(doc.Body);
                writer.Flush();
                writer.Close();
                return docFileFullName;
            }
            return string.Empty;
        }

        // Метод, загружающий сигнатуру
        public static string LoadSignature(NORROTO.ISignature sign, string filesFolderPath, object doc, IWin32Window owner)
        {
            NORROTO.IUser user = ((NORROTO.IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetUserInSession(sign.UserId);
            // A missing user gives a fixed name; an empty first or middle name contributes no
            // initial.
            string userName = null == user ? "СОС" :
                string.Format("{0}_{1}_{2}", user.LastName,
                    string.IsNullOrEmpty(user.FirstName) ? "" : user.FirstName.Substring(0, 1),
                    string.IsNullOrEmpty(user.MiddleName) ? "" : user.MiddleName.Substring(0, 1));
            // The name format depends on what the signature belongs to: a document, an attachment
            // or the letter text. The file content is the Base64 form of RawData.
            string signFileName = string.Empty;
            // формат имени файла для документа
            if (doc is NORROTO.IDocument)
            {
                NORROTO.IDocument docIn = doc as NORROTO.IDocument;
                signFileName = string.Format("{0}_{1}_{2}.txt.sig", docIn.ReadableType.Replace(" ", "_"), docIn.id_ServiceDoc, userName);
            }
            // формат имени файла для вложения
            else if (doc is NORROTO.IAttachment)
            {
                NORROTO.IAttachment attachIn = doc as NORROTO.IAttachment;
                signFileName = string.Format("{0}_{1}.txt.sig", attachIn.Name.Replace(" ", "_"), userName);
            }
            // формат имени файла для вложения письма
            else if (doc is NORROTO.ILetter)
            {
                NORROTO.ILetter letter = doc as NORROTO.ILetter;
                signFileName = string.Format("Текст_письма_{0}_{1}.txt.sig", letter.id_Message, userName);
            }
            string signFileFullName = Path.Combine(filesFolderPath, signFileName);

            if (FileNotExistOrReplace(signFileFullName, owner))
            {
                System.IO.StreamWriter sw = new StreamWriter(signFileFullName, true, System.Text.Encoding.UTF8);
                sw.Write(Convert.ToBase64String(sign.RawData));
                sw.Flush();
                sw.Close();
                return signFileFullName;
            }
            return string.Empty;
        }

        // Метод, загружающий вложения письма в папку
        public static string LoadAttachments(NORROTO.ILetter lett, string filesFolderPath, IWin32Window owner)
        {
            int numAttachment = 0;
            foreach (NORROTO.IAttachment attach in lett.Attachments)
            {
                // загружаем вложениеe
                LoadAttachment(attach, filesFolderPath, owner);
                // добавлем информацию о подписях вложения письма
                NORROTO.ISignatureList signatures = NORROTO.Mock.SignatureList.ParseXmlString(lett.SignaturesXml);
                // Signatures are matched to attachments by zero-based position, so the second
                // attachment takes those with NumberAttachment 1. The letter's SignaturesXml is
                // parsed again for each attachment.
                foreach (NORROTO.ISignature sign in signatures.Signatures)
                {
                    if (sign.NumberAttachment == numAttachment)
                    {
                        LoadSignature(sign, filesFolderPath, attach, owner);
                    }
                }
                ++numAttachment;
            }
            return filesFolderPath;
        }

        // Метод, загружающий документы письма в папку
        public static string LoadDocuments(NORROTO.ILetter lett, string filesFolderPath, IWin32Window owner)
        {
            foreach (NORROTO.IDocument doc in lett.Documents)
            {
                // загружаем документ
                LoadDocument(doc, filesFolderPath, owner);
                // добавлем информацию о подписях для служебного документа
                NORROTO.ISignatureList signatures = NORROTO.Mock.SignatureList.ParseXmlString(doc.SignaturesXml);
                // Each document carries its own SignaturesXml, so no position matching is needed.
                foreach (NORROTO.ISignature sign in signatures.Signatures)
                {
                    LoadSignature(sign, filesFolderPath, doc, owner);
                }
            }
            return filesFolderPath;
        }

        #endregion

        #endregion

        #region Saving Info Letters

        public static void SaveInfoLettersToFolder(IHomeBase home, System.Collections.ArrayList selection, IWin32Window owner)
        {
            // Entry and exit are logged at error level. The finally block keeps the exit line even
            // when a letter throws.
            log.Error("SaveInfoLettersToFolder {");

            try
            {
                ISettings settings = ((ISettingHome)home).LastSettings;

                // Each failed check warns and returns before any letter is touched.
                if (string.IsNullOrEmpty(settings.PathForAttachments))
                {
                    AlertWarning(owner, "В настройках программы не указан путь для вложений.");
                    return;
                }
                if (!Directory.Exists(settings.PathForAttachments))
                {
                    AlertWarning(owner, "Указанная папка для вложений не существует.");
                    return;
                }
                if (selection == null || selection.Count == 0)
                {
                    AlertWarning(owner, "Не выбраны сообщения, у которых нужно сохранить вложения.");
                    return;
                }

                foreach (NORROTO.ILetter each in selection)
                {
                    // Each letter is reloaded through the home's session lookup before saving.
                    SaveInfoLetterToFolder(settings, ((NORROTO.IGetInSessionHome)home).GetLetterInSession(each), owner);
                }
            }
            finally
            {
                log.Error("SaveInfoLettersToFolder }");
            }
        }

        private static void SaveInfoLetterToFolder(ISettings settings, NORROTO.ILetter letter, IWin32Window owner)
        {
            string folderFullName = settings.PathForAttachments;

            // Unless only attachments are wanted, a subfolder path is built from the letter and
            // the OrdersSubFoldersAttachments setting. This needs the settings object to be an
            // NHiber.Settings.
            if (!settings.SaveOnlyAttachments)
            { // строим иерархию
                log.Error("строим путь для вложений");
                string folderName = FieldsFolderNameLetter.BuildOfPathForLetter(letter, ((NORROTO.NHiber.Settings)settings).OrdersSubFoldersAttachments);
                folderFullName = Path.Combine(folderFullName, folderName);
            }
            if (!Directory.Exists(folderFullName))
            {
                log.ErrorFormat("создаем папку {0}", folderFullName);
                Directory.CreateDirectory(folderFullName);
            }

            // Letters without attachments save nothing, though the folder above is still created.
            // The text is saved only after the attachments, and only when SaveContentLetter is on
            // and hEncryptedPackage is not empty.
            if (letter.AttachmentCount > 0)
            {
                log.Error("сохраняем вложения");
                SaveAttachmentsToFolder(settings, letter, folderFullName, owner);
                if (settings.SaveContentLetter && !string.IsNullOrEmpty(letter.hEncryptedPackage))
                {
                    SaveContentToFolder(settings, letter, folderFullName, owner);
                }
            }
        }

        private static void SaveContentToFolder(ISettings settings, NORROTO.ILetter letter, string folderFullName, IWin32Window owner)
        {
            try
            {
                AlertWarning(null, "сохраняем текст сообщения");

                // имя файла
                string content_file = Path.Combine(folderFullName, string.Format("Текст письма {0}.txt", letter.CodeIdMessage));
                // A null or empty name from the clash handling means the text is skipped.
                string newFile = FixedCoincidentalFileName(settings, content_file, owner);
                if (string.IsNullOrEmpty(newFile))
                {
                    AlertWarning(null, "текст сообщения не сохранен");
                    return;
                }
                // For an unencrypted letter, hEncryptedPackage serves as the text. When
                // EncryptedPackage is present, the body decrypted with the global certificate
                // replaces it, and a null body becomes an empty string. Both cases overwrite
                // Content on the letter object itself.
                if (!letter.IsEncrypt)
                {
                    letter.Content = letter.hEncryptedPackage;
                }
                if (letter.EncryptedPackage != null)
                {
                    Kernel.MessageDetails msg = Client.Client.PrepMessageBeforeEncrypted(letter);
                    msg.EncryptedPackage = letter.EncryptedPackage;
                    Kernel.MessageDetails.DecryptMessageFields(msg, Global.certificate);
                    letter.Content = (msg.Body == null) ? "" : msg.Body;
                }
                SaveContentToFile(letter.Content, newFile);
            }
            catch (Exception ex)
            {
                // The failure is reported with the owner, so a dialog can be shown, and the
                // calling loop still goes on to the next letter.
                AlertError(owner, string.Format("Не удалось сохранить текст для сообщения {0}.", letter.id_Message), ex);
            }
        }

        private static void SaveContentToFile(string content, string fullFileName)
        {
            // An empty text produces no file at all.
            if (string.IsNullOrEmpty(content))
            {
                AlertWarning(null, "текст сообщения пустой");
                return;
            }

            StreamWriter fs = new StreamWriter(fullFileName, true, System.Text.Encoding.UTF8);
            fs.Write(content);
            fs.Flush();
            fs.Close();

            AlertWarning(null, string.Format("текст сообщения сохранен в {0}", fullFileName));
        }

        private static void SaveAttachmentsToFolder(ISettings settings, NORROTO.ILetter letter, string folderFullName, IWin32Window owner)
        {
            // проверка вложений по формату
            string[] formatFiles = string.IsNullOrEmpty(settings.AttachmentsFormats) ? null : settings.AttachmentsFormats.Split(';');

            foreach (NORROTO.IAttachment attach in letter.Attachments)
            {
                // проверка вложений по формату
                bool need = CheckNeedSaveAttachment(attach.FileName, formatFiles);
                if (!need) { continue; }

                // сохраняем вложение
                AlertWarning(null, string.Format("сохраняем вложение {0}", attach.Name));
                SaveAttachmentsToFolder(settings, attach, folderFullName, owner);
            }
        }
        
        private static void SaveAttachmentsToFolder(ISettings settings, NORROTO.IAttachment attach, string folderFullName, IWin32Window owner)
        {
            try
            {
                System.IO.FileInfo info = new FileInfo(attach.FileName);
                // имя файла
                string attach_file = string.Empty;
                string newFile = string.Empty;
                // An attachment ending in ".p7s.p7m" is saved under its name without that suffix,
                // so "report.pdf.p7s.p7m" gives "report.pdf". Its content comes from
                // DecryptAndVerify rather than a plain copy.
                if (attach.FileName.EndsWith(".p7s.p7m"))
                {
                    attach_file = Path.Combine(folderFullName, info.Name.Substring(0, info.Name.Length - ".p7s.p7m".Length));
                    newFile = FixedCoincidentalFileName(settings, attach_file, owner);
                    if (!string.IsNullOrEmpty(newFile))
                    {
                        // сохранение вложения cms
                        Cryptography.Instance.DecryptAndVerify(attach.FileName, newFile);
                    }
                }
                else
                {
                    attach_file = Path.Combine(folderFullName, info.Name);
                    newFile = FixedCoincidentalFileName(settings, attach_file, owner);
                    // Overwrite is allowed only when the name was kept, which means the path was
                    // free or the old file was deleted. With a renamed target, CopyTo refuses to
                    // overwrite.
                    if (!string.IsNullOrEmpty(newFile))
                    {
                        // копируем вложение
                        info.CopyTo(newFile, (attach_file == newFile)); // true - перезапись файла
                    }
                }
                AlertWarning(null, string.IsNullOrEmpty(newFile) ? "вложение не сохранено" : string.Format("вложение сохранено в {0}", newFile));
            }
            catch (Exception ex)
            {
                // Errors are reported per attachment, so the remaining attachments are still
                // tried.
                AlertError(owner, string.Format("Не удалось сохранить вложение {0} для сообщения {1}.", attach.Name, attach.Letter.id_Message), ex);
            }
        }

        private static bool CheckNeedSaveAttachment(string fileName, string[] needFormats)
        {
            bool isFound = false;
            if (needFormats == null)
            {
                isFound = true;
            }
            else
            {
                // The ".p7s.p7m" suffix is stripped first so the format check sees the inner name.
                if (fileName.EndsWith(".p7s.p7m"))
                {
                    fileName = fileName.Substring(0, fileName.Length - ".p7s.p7m".Length);
                }
                foreach (string format in needFormats)
                {
                    // This is a plain case-sensitive suffix test, so ".pdf" matches "a.pdf" but
                    // not "a.PDF".
                    isFound |= fileName.EndsWith(format);
                    if (isFound) { break; }
                }
            }
            return isFound;
        }

        private static string FixedCoincidentalFileName(ISettings settings, string fullFileName, IWin32Window owner)
        {
            // проверяем существование файла
            if (File.Exists(fullFileName))
            {
                AlertWarning(null, string.Format("файл {0} уже существует", fullFileName));
                // новое имя файла
                string fileName = Path.GetFileNameWithoutExtension(fullFileName);
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(Path.GetDirectoryName(fullFileName));
                System.IO.FileInfo[] fileInfos = dirInfo.GetFiles(string.Format("{0}*", fileName));
                string new_fileName = string.Format("{0} ({1})", fileName, fileInfos.Length + 1);
                // The original extension is kept after the numbered name.
                string new_fullFileName = Path.Combine(Path.GetDirectoryName(fullFileName), new_fileName + Path.GetExtension(fullFileName));
                // сохраняем вложение
                if (settings.AutoSaveAttachments && owner == null)
                {
                    return FixedCoincidentalFileNameAtAutoSave(settings, fullFileName, new_fullFileName);
                }
                return FixedCoincidentalFileName(fullFileName, new_fullFileName, owner);
            }
            return fullFileName;
        }

        private static string FixedCoincidentalFileNameAtAutoSave(ISettings settings, string fullFileName, string newFullFileName)
        {
            // "r" returns the numbered name, and "o" deletes the old file and reuses its name. Any
            // other value returns null, which callers treat as not saved.
            if (settings.CoincidenceFileName == "r")
            {
                AlertWarning(null, string.Format("переименовываем файл в {0}", newFullFileName));
                return newFullFileName;
            }
            if (settings.CoincidenceFileName == "o")
            {
                AlertWarning(null, "заменяем существующий файл");
                File.Delete(fullFileName);
                return fullFileName;
            }
            
            log.Error("ничего не делаем");
            return null;
        }

        private static string FixedCoincidentalFileName(string fullFileName, string newFullFileName, IWin32Window owner)
        {
            string message = string.Format("Файл\r\n{0}\r\nуже существует.\r\n\r\nЗаменить существующий файл?\r\n\r\nПри нажатии \"Нет\" файл будет сохранен как\r\n{1}", fullFileName, newFullFileName);
            // Yes deletes the existing file and keeps the name. No keeps the file and returns the
            // numbered name.
            if (GALRIRIX.Common.Alert.YesNo(owner, message))
            {
                log.Error("заменяем существующий файл");
                File.Delete(fullFileName);
                return fullFileName;
            }
            
            // нажата кнопка нет
            log.ErrorFormat("переименовываем файл в {0}", newFullFileName);
            return newFullFileName;
        }

        #endregion
    }
}
