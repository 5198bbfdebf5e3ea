using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using NORROTO;
using NORROTO.Kernel;

using IAttachment = NORROTO.IAttachment;
using IUser = NORROTO.IUser;
using IGroup = NORROTO.IGroup;
using ICertificate = NORROTO.ICertificate;

namespace Client
{
    /// <summary>The members of the facade that prepare, post and sign letters.</summary>
    public static partial class Client
    {
        /// <summary>
        /// The letter as the service's message: header, recipients, text and attachments (with their notes)
        /// in the letter's order.
        /// </summary>
        public static MessageDetails PrepMessage(ILetter lett)
        {
            var msg = new MessageDetails();
            msg.Subject = lett.Subject;
            msg.Body = lett.Content;
            msg.id_Message = lett.id_Message;
            msg.id_SenderMessage = lett.id_SenderMessage;
            msg.id_ReplyTo = lett.id_ReplyTo;
            msg.id_Workflow = lett.id_Workflow;
            msg.id_Reaction = lett.id_Reaction;
            msg.id_Diadoc = lett.id_Diadoc;
            msg.ReportFormName = lett.ReportFormName;
            msg.ReportType = lett.ReportType;
            msg.ReportIntervalStartDate = lett.ReportIntervalStartDate;
            msg.ReportIntervalFinishDate = lett.ReportIntervalFinishDate;
            if (lett.ServiceBox != null)
                msg.id_ServiceBox = lett.ServiceBox.id_ServiceBox;
            if (lett.From != null)
                msg.From = new User { id_User = lett.From.id_User, Name = lett.From.UserName };
            var users = new RecipientUserList();
            users.AddRange(lett.GetRecipientsUser().Select(id => new RecipientUser(id)));
            var groups = new RecipientGroupList();
            groups.AddRange(lett.GetRecipientsGroup().Select(id => new RecipientGroup(id)));
            msg.To = new RecipientsInfo(users) { Groups = groups };
            msg.Attachments = new AttachmentList();
            foreach (IAttachment att in lett.Attachments)
                msg.Attachments.Add(new AbsAttachment(new FileInfo(att.FileName))
                {
                    Name = att.Name,
                    Note = att.Note,
                    AttachmentType = att.AttachmentType,
                    id_Diadoc = att.id_Diadoc,
                    IsEncrypt = att.IsEncrypt
                });
            return msg;
        }

        /// <summary>The letter's message with its plain fields, before its package is opened or made.</summary>
        public static MessageDetails PrepMessageBeforeEncrypted(ILetter lett)
        {
            return PrepMessage(lett);
        }

        /// <summary>The attachments of a prepared message are the files beside its $message.xml.</summary>
        public static void PrepAttachments(MessageDetails message, string path)
        {
            if (message.Attachments == null)
                return;
            foreach (AbsAttachment att in message.Attachments)
                att.FullFileName = Path.Combine(path, att.FileName);
        }

        /// <summary>
        /// Posts the message prepared in the folder ($$message.xml and its attachment files). Gives the posted
        /// message, or null with the reason in exceptionClient.
        /// </summary>
        public static MessageDetails PostPreparateMessage(string path, IHomeBase home, string dbPath)
        {
            exceptionClient = string.Empty;
            try
            {
                string file = Path.Combine(path, NORROTO.API.Connection.PreparedMessageFileName);
                if (!File.Exists(file))
                    throw new NORROTOException(string.Format("Подготовленное сообщение не найдено в папке\r\n\"{0}\"", path));
                MessageDetails msg = MessageDetails.ReadFromXmlFile(file);
                PrepAttachments(msg, path);
                msg.UpdateRoute(connection.GetRecipientsToPostTo(msg));
                if (!connection.Post(msg))
                    throw new NORROTOException("Отправка сообщения на сервер завершилась неудачей!");
                return msg;
            }
            catch (Exception ex)
            {
                log.Error("PostPreparateMessage " + path, ex);
                exceptionClient = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The posted message gives the local letter its server fields, and the sent files are kept in the
        /// letter's folder under pathForAttachments. The caller holds the letter in edit.
        /// </summary>
        public static void SavePostOutcoming(IHomeBase home, ILetter outcoming, MessageDetails message, string pathForAttachments)
        {
            outcoming.id_Message = message.id_Message;
            outcoming.id_Workflow = message.id_Workflow;
            outcoming.State = message.State;
            outcoming.DateOutcoming = message.DateSent ?? DateTime.Now;
            outcoming.FirstSynchronizationDate = outcoming.DateOutcoming;
            outcoming.LastSynchronizationDate = message.DateLastEdit;
            outcoming.ErrorSynchronization = null;
            outcoming.IsEncrypt = message.EncryptedPackage != null;
            if (outcoming.IsEncrypt)
                outcoming.EncryptedPackage = message.EncryptedPackage;
            if (message.Attachments == null || message.Attachments.Count == 0)
                return;
            string folder = LoadDataLetter.GetFilePath(pathForAttachments, outcoming);
            for (int i = 0; i < message.Attachments.Count && i < outcoming.Attachments.Count; i++)
            {
                var sent = (AbsAttachment)message.Attachments[i];
                string kept = Path.Combine(folder, sent.FileName);
                if (!string.Equals(Path.GetFullPath(sent.FullFileName), Path.GetFullPath(kept)))
                    File.Copy(sent.FullFileName, kept, true);
                outcoming.Attachments[i].FileName = kept;
                outcoming.Attachments[i].IsEncrypt = sent.IsEncrypt;
            }
        }

        /// <summary>
        /// Prepares the letter (its text and attachments signed and encrypted for the recipients) in the folder
        /// under dbPath's tmp, posts it and keeps the sent files under filesPath. A failure leaves its reason
        /// in the letter's ErrorSynchronization.
        /// </summary>
        public static bool PostOutcoming(ILetter letter, string dbPath, string filesPath)
        {
            return PrepPostAndSave(letter, dbPath, filesPath, true) != null;
        }

        /// <summary>Prepares the letter in dbPath's tmp, posts it and keeps it as posted; null when it failed.</summary>
        static MessageDetails PrepPostAndSave(ILetter letter, string dbPath, string filesPath, bool encryptMessageFields)
        {
            string path = null;
            try
            {
                Attachment.BasePathOnClient = Path.Combine(dbPath, "tmp");
                Directory.CreateDirectory(Attachment.BasePathOnClient);
                path = connection.PrepMessage(PrepMessage(letter), encryptMessageFields);
            }
            catch (Exception ex)
            {
                log.Error("PrepPostAndSave", ex);
                exceptionClient = ex.Message;
            }
            MessageDetails posted = path == null ? null : PostPreparateMessage(path, null, dbPath);
            if (posted == null)
            {
                letter.ErrorSynchronization = exceptionClient;
                return null;
            }
            SavePostOutcoming(null, letter, posted, filesPath);
            Directory.Delete(path, true);
            return posted;
        }

        /// <summary>
        /// Offline: prepares the letter with the certificates the local base holds for its recipients and
        /// keeps it in tmpPath under its id_SenderMessage; the synchronisation posts it. A test letter's
        /// prepared message carries no edit time.
        /// </summary>
        public static bool SaveOutcomingInOffline(ILetter letter, X509Certificate2 certificate, string tmpPath, bool isTest = false)
        {
            try
            {
                if (string.IsNullOrEmpty(letter.id_SenderMessage))
                    letter.id_SenderMessage = Guid.NewGuid().ToString();
                string path = Path.Combine(tmpPath, letter.id_SenderMessage);
                Directory.CreateDirectory(path);
                var recipients = new X509Certificate2Collection();
                foreach (ILetterRecipient r in letter.Recipients)
                    foreach (IUser user in r.Recipient != null ? new[] { r.Recipient } : r.Group.Users.Cast<IUser>())
                        foreach (ICertificate c in NORROTO.NHiber.Home.Instance.GetUserCertificates(user))
                            if (c.isActive && !c.isForDiadoc)
                                recipients.Add(new X509Certificate2(Convert.FromBase64String(c.Body)));
                if (recipients.Count == 0)
                    throw new NORROTOException("В локальной базе нет сертификатов получателей письма");
                recipients.Add(certificate);
                MessageDetails msg = PrepMessage(letter);
                msg.EncryptMessageFields(certificate, recipients);
                msg.ClearDecryptedFields();
                foreach (AbsAttachment att in msg.Attachments)
                    connection.CreatePKCS7FileForAttachment(certificate, recipients, path, att);
                msg.DateLastEdit = isTest ? DateTime.MinValue : DateTime.Now;
                msg.WriteToXmlFile(Path.Combine(path, NORROTO.API.Connection.PreparedMessageFileName));
                letter.ErrorSynchronization = null;
                return true;
            }
            catch (Exception ex)
            {
                log.Error("SaveOutcomingInOffline", ex);
                letter.ErrorSynchronization = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Posts the invoice letter to the service (its attachments open), keeps the sent files under filesPath
        /// and posts the attachments to Diadoc with the Diadoc certificate.
        /// </summary>
        public static bool PostOutcomingToDiadoc(ILetter letter, string dbPath, string filesPath, X509Certificate2 certificate)
        {
            MessageDetails posted = PrepPostAndSave(letter, dbPath, filesPath, false);
            return posted != null && PostOutcomingToDiadoc(null, posted, letter, filesPath, certificate);
        }

        /// <summary>
        /// The posted letter's attachments (kept in its folder under filesFolderPath), each signed with the
        /// certificate, go from the sender's Diadoc box to the recipient's; the service and the letter learn
        /// the Diadoc ids. A failure leaves its reason in exceptionClient.
        /// </summary>
        public static bool PostOutcomingToDiadoc(IHomeBase home, MessageDetails message, ILetter outcoming, string filesFolderPath, X509Certificate2 certificate)
        {
            exceptionClient = string.Empty;
            try
            {
                var diadoc = DiadocSignIn(certificate);
                string path = LoadDataLetter.GetFilePath(filesFolderPath, outcoming);
                var signatures = new SignatureList();
                for (int i = 0; i < message.Attachments.Count; i++)
                    signatures.Add(new MessageSignature
                    {
                        Signer = new Signer { id_User = outcoming.From.id_User },
                        AttachmentNumber = i,
                        RawData = Cryptography.Instance.Sign(File.ReadAllBytes(Path.Combine(path, message.Attachments[i].FileName)), certificate)
                    });
                IUser to = outcoming.Recipients[0].Recipient;
                var toPost = diadoc.PrepMessage(outcoming.From.Client.id_Diadoc, to.Client.id_Diadoc, message.Attachments, signatures, path, outcoming.From.id_User);
                var info = new Diadoc.Api.DiadocPostedMessageInfo();
                if (!diadoc.PostMessageToDiadoc(toPost, ref info))
                    throw new NORROTOException(diadoc.logInfo[0].ReadableError);
                outcoming.id_Diadoc = info.id_Diadoc;
                for (int i = 0; i < info.id_Diadoc_Attachments.Length && i < outcoming.Attachments.Count; i++)
                    outcoming.Attachments[i].id_Diadoc = info.id_Diadoc_Attachments[i];
                return connection.StoreDiadocData(message.id_Message, info.id_Diadoc, message.State,
                    info.id_Diadoc_Attachments, info.id_Diadoc_Signatures, info.signatureDates);
            }
            catch (Exception ex)
            {
                log.Error("PostOutcomingToDiadoc " + message.id_Message, ex);
                exceptionClient = ex.Message;
                return false;
            }
        }

        /// <summary>The Diadoc connection signed in with the certificate.</summary>
        static Diadoc.Api.DiadocConnection DiadocSignIn(X509Certificate2 certificate)
        {
            var diadoc = new Diadoc.Api.DiadocConnection(new Diadoc.Api.DiadocApi(Diadoc.Api.DiadocConnectionAuthInfo.ApiClientId, Diadoc.Api.DiadocConnectionAuthInfo.DiadocUrl, null), null);
            diadoc.CurrentCertificate = certificate;
            if (!diadoc.Authenticate())
                throw new NORROTOException(diadoc.logInfo[0].ReadableError);
            return diadoc;
        }

        /// <summary>
        /// The contragent's Diadoc box and FNS participant id, found in Diadoc by its INN (signed in with the
        /// user's Diadoc certificate), saved on the contragent; the reason of a failure goes to message.
        /// </summary>
        public static IEconomicMember TryToGetDiadocClientInfo(IHomeBase home, IUser user, byte[] certificate, IEconomicMember member, ref string message)
        {
            try
            {
                Diadoc.Api.Proto.Organization org = DiadocSignIn(new X509Certificate2(certificate)).GetOrganizationByInn(member.INN);
                if (org == null || org.Boxes.Count == 0)
                {
                    message = string.Format("Абонент \"{0}\" (ИНН {1}) не найден в Диадок", member.GlobalName, member.INN);
                    return member;
                }
                return Converter.SaveEconomicMember_DiadocData(home, member, org.Boxes[0].BoxId, org.FnsParticipantId, ref message);
            }
            catch (Exception ex)
            {
                log.Error("TryToGetDiadocClientInfo " + member.id_Client, ex);
                message = ex.Message;
                return member;
            }
        }

        /// <summary>
        /// Signs the text and the attachments of the incoming letter (kept under the user's folder) with the
        /// certificate and posts the signatures.
        /// </summary>
        public static bool PostSignaturesForMessage(ILetter letter, string userFolderName, string filesFolderPath, X509Certificate2 certificate)
        {
            exceptionClient = string.Empty;
            try
            {
                var msg = (MessageDetails)connection.GetMessageDetails(letter.id_Message);
                MessageDetails.DecryptMessageFields(msg, certificate);
                string path = Path.Combine(filesFolderPath, userFolderName, "in", letter.id_Message);
                IMessageSignatureList signatures = null;
                return connection.PostSignaturesForMessage(msg, path, null, certificate.RawData, ref signatures);
            }
            catch (Exception ex)
            {
                log.Error("PostSignaturesForMessage", ex);
                exceptionClient = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The certificates that signed the letter's text and attachments (the signed package inside its
        /// encryption); none for a letter sent open or one the current certificate can't open.
        /// </summary>
        public static IList<X509Certificate2> GetListSigner(ILetter letter)
        {
            if (letter == null || letter.EncryptedPackage == null || Global.certificate == null)
                return new List<X509Certificate2>();
            try
            {
                var cms = new EnvelopedCms();
                cms.Decode(letter.EncryptedPackage);
                cms.Decrypt(new X509Certificate2Collection(Global.certificate));
                return Cryptography.Instance.ExtractSignatureCMS(cms.ContentInfo.Content);
            }
            catch (Exception ex)
            {
                log.Error("GetListSigner " + letter.id_Message, ex);
                return new List<X509Certificate2>();
            }
        }
    }
}
