/*
 * Builds an XML invoice from the form, lets the user confirm recipient and note in a
 * FormPostDocumentXml dialog, then writes the XML to a temp file and sends it as an outgoing
 * letter with one attachment. The OK handler chains three steps: page validation through the
 * getErrors script, then GenerateDocumentOk, then PostDocumentOk. Any failing step stops the
 * chain. The fields _path and _content carry the generated file name and the confirmed note
 * between steps. Afterwards, letter holds the created letter, or null when saving failed.
 */
using NORROTO;
using IUser = NORROTO.IUser;
using IHome = NORROTO.IHome;
using IAttachment = NORROTO.IAttachment;
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using NORROTO.Kernel;
using GALRIRIX;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using Client;
using NORROTO.NHiber;
using GALRIRIX.FormInvoice.UI;

namespace Correspondence
{
    /// <summary>
    /// Форма отправки документа-счета на оплату по контурному п.я.
    /// </summary>
    public class FormInvoice : GALRIRIX.FormInvoice.UI.Properties
    {
        #region Переменные
        /// <summary>
        /// Set by SaveLetter; it is null again after a rolled-back or failed save, which
        /// PostDocumentOk relies on to skip the offline notice.
        /// </summary>
        public ILetter letter;
        /// <summary>
        /// Generated file name without a directory; used both as the temp file name in SaveXmlInTmp
        /// and as the attachment's Name.
        /// </summary>
        private string _path;
        /// <summary>
        /// Note confirmed in the dialog; written to the attachment in FillAttachment and again
        /// after StartEdit in SaveLetter.
        /// </summary>
        private string _content;
        #endregion

        #region Конструкторы
        public FormInvoice()
        {
            FormHelper.FixFormIcon(this);
            // The base form asks GetFnsParticipant whenever it needs a member's id_FnsParticipant.
            SetButtonOKClick(OnOkClick);
            SetGetIdFnsParticipantDelegate(GetFnsParticipant);
        }
        #endregion

        #region Отправка письма
        /// <summary>
        /// Fills the new letter in place: subject, fixed delivery and reaction codes, one
        /// unencrypted attachment pointing at the temp file, and user_to as recipient.
        /// SaveNameRecipients runs after AddRecipient, so the recipient just added is present when
        /// names are saved.
        /// </summary>
        private void FillAttachment(string path)
        {
            letter.Subject = GetSubject();
            letter.id_MethodOfDelivery = "o";
            letter.id_Reaction = "2d";
            IAttachment docAttach = letter.AddAttachment();         // создаем вложение
            docAttach.Name = _path;                                 // имя документа
            docAttach.FileName = path;                              // имя файла документа
            docAttach.Note = _content;                              // примечание к документу
            docAttach.AttachmentType = "i";
            docAttach.IsEncrypt = false;

            letter.AddRecipient(user_to);                           // получатель
            (letter as IOutcoming).SaveNameRecipients();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            try
            {
                object result = webDocument.Document.InvokeScript("getErrors");
                // A DBNull result from the page script is taken as no errors. Because &&
                // short-circuits, posting runs only after generation succeeded, and DialogResult
                // becomes OK only when all three pass; otherwise the form stays open.
                if ( result is DBNull && GenerateDocumentOk() && PostDocumentOk())
                {
                    DialogResult = DialogResult.OK;
                }

                Cursor = Cursors.Default;
            }
            catch (Exception exc)
            {
                // Exceptions from any step, including those rethrown by SaveLetter, end here with
                // the cursor reset and an error box while the form stays open.
                Cursor = Cursors.Default;
                log.Error(exc);
                Alert.Error(this, "Неудалось сформировать документ!", exc);
            }
        }

        private bool GenerateDocumentOk()
        {
            // Cancelling the confirmation dialog stops generation before the cursor changes;
            // accepting it may change user_to and _content.
            if (!CheckInData())
                return false;

            Cursor = Cursors.WaitCursor;

            _path = GenerateFileName();
            if (!string.IsNullOrEmpty(_path))
            {
                // The name passed to GenerateInvoiceXml lacks its last four characters, e.g. a
                // 12-character file name is passed as its first 8 characters.
                return GenerateInvoiceXml(_path.Substring(0, _path.Length - 4));
            }

            return false;
        }

        private bool CheckInData()
        {
            bool isOk = false;
            GetUserBuyer();
            FormPostDocumentXml form = new FormPostDocumentXml();
            // _path still holds the name from an earlier attempt here, or null on the first one,
            // because GenerateFileName runs only after this dialog.
            form.DataLoad(user_to, user_from, diadocCertificate.Body, _path, documentXml);
            isOk = form.ShowDialog() == DialogResult.OK;
            if (isOk)
            {
                form.DataSave(ref user_to, ref _content);
            }

            return isOk;
        }

        private string GetFnsParticipant(IUser user, IEconomicMember member, ref string message)
        {
            // The client lookup runs only online and only when the member has no id yet; offline,
            // the stored id is returned even when it is empty.
            if (!Global.OfflineMode && string.IsNullOrEmpty(member.id_FnsParticipant))
            {
                byte[] certificate = Convert.FromBase64String(diadocCertificate.Body);
                member = Client.Client.TryToGetDiadocClientInfo(NORROTO.NHiber.Home.Instance, user, certificate, member, ref message);
            }

            // The client lookup may replace member; a null result yields null.
            return member != null ? member.id_FnsParticipant : null;
        }

        private bool PostDocumentOk()
        {
            Cursor = Cursors.WaitCursor;
            bool isOk = false;

            string fileName = SaveXmlInTmp();
            if (!string.IsNullOrEmpty(fileName))
            {
                isOk = SaveLetter(fileName);
                // A saved letter that is not yet posted gets a notice about the next
                // synchronization; a failed save leaves letter null and shows nothing here.
                if (letter != null && !(letter as IOutcoming).IsPosted)
                {
                    Alert.Info(this, "Письмо сохранено и будет отправлено при первой синхронизации.");
                }
            }
            
            return isOk;
        }

        private string SaveXmlInTmp()
        {
            try
            {
                // Writes into the documents subfolder of TmpPath, creating it on first use;
                // File.WriteAllText overwrites a file with the same name. Any exception is logged
                // and null returned, which makes PostDocumentOk return false.
                string path = Path.Combine(SettingsHelper.Instance.TmpPath, "documents");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                string fileName = Path.Combine(path, _path);
                File.WriteAllText(fileName, documentXml.Trim());

                return fileName;
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }

            return null;
        }        

        private bool SaveLetter(string fileName)
        {
            bool isOk = false;
            IHome home = NORROTO.NHiber.Home.Instance;
            // Everything from creating the letter to posting it runs in one transaction, so a
            // failed post rolls the new letter back with its attachment.
            ITransaction tran = home.StartTransaction();

            try
            {
                letter = (home as IAddObjectHome).AddOutcoming(tran);

                // Отправитель
                letter.From = user_from;

                //Параметры письма                
                FillAttachment(fileName);
                letter.DateLastEdit = DateTime.Now;

                //обновляем состояние примечаний
                foreach (IAttachment att in letter.Attachments)
                {
                    // Each attachment is enlisted in the transaction before its note is
                    // reassigned.
                    att.StartEdit(tran);
                    att.Note = _content;
                }

                //Отправка письма на сервер
                isOk = SaveLetter(letter, false);
                // On failure the transaction is rolled back, the letter's ErrorSynchronization
                // text is shown and letter is cleared.
                if (isOk)
                    tran.Commit();
                else
                {
                    tran.Rollback();
                    Alert.Warning(this, letter.ErrorSynchronization);
                    letter = null;
                }
            }
            catch (Exception exc)
            {
                // Exceptions also roll back and clear letter, then are rethrown to OnOkClick,
                // which shows the error.
                letter = null;
                Cursor = System.Windows.Forms.Cursors.Default;
                tran.Rollback();
                log.Error(exc);
                throw exc;
            }

            return isOk;
        }

        private bool SaveLetter(ILetter letter, bool isTest)
        {
            // The certificate is built from the same base64 body that the dialog and
            // GetFnsParticipant use.
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(Convert.FromBase64String(diadocCertificate.Body));
            if (Global.OfflineMode)
            {
                return Client.Client.SaveOutcomingInOffline(letter, cert, SettingsHelper.Instance.TmpPath, isTest);
            }
            else
            {                
                // AuthenticateOnline receives Global.OfflineMode by ref and may change it; when
                // authentication fails, false is returned without an offline save.
                bool isAutenticate = Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode);
                if (isAutenticate)
                {
                    bool isPost = Client.Client.PostOutcomingToDiadoc(letter, SettingsHelper.Instance.DBPath, SettingsHelper.Instance.FilesPath, cert);
                    return isPost;
                }

                return false;
            }
        }        
        #endregion        
    }
}
