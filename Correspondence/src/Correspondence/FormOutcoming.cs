/*
 * Composes and sends a new outgoing letter or protocol, or shows an existing one for signing, note
 * editing and export. Every constructor runs Init, which hooks the base form's buttons, links and
 * archive delegate to methods here; other constructors then prefill sender, recipients and reply
 * fields. OK picks a mode: save a note, sign an existing protocol, or check, create and send a new
 * letter; reject sends under another state. Sending runs in one transaction, then synchronizes
 * through the shared SynchronizationHelper, whose afterSynch callback reloads the letter on the UI
 * thread until FormClosing removes it.
 */
using NORROTO;
using IUser = NORROTO.IUser;
using IHome = NORROTO.IHome;
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Collections.Generic;
using log4net;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using GALRIRIX.Outcoming.UI;
using NORROTO.NHiber;
using NORROTO.Mock;
using NORROTO.Kernel;
using Client;
using IAttachment = NORROTO.IAttachment;
using ISignature = NORROTO.ISignature;
using Letter_Recipient = NORROTO.Mock.Letter_Recipient;

namespace Correspondence
{
    /// <summary>
    /// Форма редактирования/создания(просмотра) исходящего.
    /// </summary>
    public class FormOutcoming : GALRIRIX.Outcoming.UI.Properties
    {
        #region Переменные
        /// <summary>
        /// Progress markers such as "CreateNewOutcoming {" and "}" go through this logger at Error
        /// level, alongside real errors.
        /// </summary>
        private ILog log = LogManager.GetLogger(typeof(FormOutcoming));
        /// <summary>
        /// Reply fields given to the reply constructor and copied onto the new letter in
        /// CreateNewOutcoming; they stay null when another constructor was used.
        /// </summary>
        string id_ReplyTo;
        string id_Workflow;
        string id_Reaction;
        /// <summary>
        /// Letter state for the next send. OK sets it to "l" or null and reject sets it to "m",
        /// each just before SendOutcoming; CheckContentOutcoming and CreateNewOutcoming then read
        /// it.
        /// </summary>
        string state;
        /// <summary>
        /// Kept in a field so the same delegate instance can be re-invoked on the UI thread by
        /// delegateMethod and removed from the helper on closing.
        /// </summary>
        SynchronizationHelper.AfterSynchronization afterSynch;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор, в котором устанавливаются общие свойства.
        /// </summary>
        public FormOutcoming()
        {            
            Init();
        }

        /// <summary>
        /// Конструктор, устанавливаются валидные поля по пользователю отправителю
        /// </summary>
        /// <param name="em_from">Пользователь отправитель</param>
        public FormOutcoming(IUser em_from)
        {            
            Init();
            // CreateNewOutcoming reads lookupFromSubject.Items[0] as the letter's From.
            this.lookupFromSubject.Items.Add(em_from);
            ReplaceReportControl();
        }

        public FormOutcoming(IUser em_from, IUser em_to, string subject, string id_ReplyTo, string id_Workflow, string id_Reaction)
        {
            Init();
            this.lookupFromSubject.Items.Add(em_from);
            // The recipient is fetched again through the session before being added.
            AddRecipient(((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetUserInSession(em_to));
            SetSubject(subject);
            this.id_ReplyTo = id_ReplyTo;
            this.id_Workflow = id_Workflow;
            this.id_Reaction = id_Reaction;
            // ReplaceControl and ValidateControls run again after the prefill, though Init already
            // ran them, so they work on the added sender and recipient.
            ReplaceControl();
            ReplaceReportControl();
            ValidateControls();
        }

        public FormOutcoming(IUser em_from, IList<IUser> to)
        {
            Init();
            this.lookupFromSubject.Items.Add(em_from);
            // Recipients are added one by one; AddRecipient skips any that is already listed.
            foreach(var em in to)
                AddRecipient(em);
            ReplaceControl();
            ReplaceReportControl();
            ValidateControls();
        }

        /// <summary>
        /// Wires the base form's delegates and link handlers to this class and sets home. It then
        /// initializes lookups, validation, delivery methods and icons before validating.
        /// </summary>
        private void Init()
        {
            FormHelper.FixFormIcon(this);
            FormClosing += FormOutcoming_FormClosing;
            SetDocumentDoubleClick(OpenDocument);
            SetDelegateLoadData(Archive);
            SetButtonOKClick(buttonOk_Click);
            SetButtonUpdateClick(buttonUpdate_Click);
            SetButtonRejectClick(buttonReject_Click);
            handlerLinkAddRecipientClicked = linkAddRecipientClicked;
            handlerLinkAddFromClicked = linkAddFromClicked;
            handlerHyperLinkItem_Click = hyperlinkItem_Click;
            handlerLinkUser_Click = linkUser_Click;
            handlerLinkClient_Click = linkClient_Click;

            this.home = NORROTO.NHiber.Home.Instance;

            InitLookups();
            InitValidation();
            InitListMethodDelivery();
            InitIconList();
            ValidateControls();
            ReplaceControl();
        }

        private void InitIconList()
        {
            // Images get indexes 0 to 8 by insertion order, so reordering these lines changes
            // which icon each index shows.
            ImageList images = new ImageList();
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("letter.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("document_info.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("text.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("folder_document.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("document_attachment.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("documents.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("document.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("sign.png"));
            images.Images.Add(NORROTO.UIBase.Icons.IconList.GetImage("mailbox.png"));
            IconList = images;
        }
        #endregion

        #region События
        /// <summary>
        /// Decrypts before DataLoads so the base form receives plain content and notes. IsProtocol
        /// is then set when this user does not own the workflow, updating is disabled offline, and
        /// unsigned documents open for signing.
        /// </summary>
        public void DataLoad(ILetter lett)
        {
            GetContentAttachments(lett);
            DataLoads(lett);            
            IsProtocol = !lett.IsWorkflowOwner;            
            ButtonUpdateEnabled = !Global.OfflineMode;

            SignLetter();
        }

        /// <summary>
        /// Расшифровывает содержимое письма и примечания к вложениям.
        /// </summary>
        private void GetContentAttachments(ILetter lett)
        {
            // An unencrypted letter takes its content straight from hEncryptedPackage.
            if (!lett.IsEncrypt)
            {
                lett.Content = lett.hEncryptedPackage;
            }

            MessageDetails details = Client.Client.PrepMessageBeforeEncrypted(lett);
            // Decryption runs only when an encrypted package exists and uses Global.certificate; a
            // null body becomes an empty string.
            if (lett.EncryptedPackage != null)
            {
                details.EncryptedPackage = lett.EncryptedPackage;
                MessageDetails.DecryptMessageFields(details, Global.certificate);
                lett.Content = details.Body ?? string.Empty;
            }

            // Notes are copied by position, so details.Attachments must be a List of
            // NORROTO.Kernel.Attachment in the same order and at least as long as
            // lett.Attachments. This loop also runs for unencrypted letters.
            for (int i = 0; i < lett.Attachments.Count; i++)
            {
                lett.Attachments[i].Note = (details.Attachments as List<NORROTO.Kernel.Attachment>)[i].Note;
            }
        }

        /// <summary>
        /// Открывает на подпись неподписанные документы письма.
        /// </summary>
        private void SignLetter()
        {
            // New or updated letters are skipped. Otherwise each document that needs signing and
            // is unsigned opens in a modal dialog, one after another.
            if (!letter.IsNewOrUpdated)
            {
                foreach (IDocument doc in letter.Documents)
                {
                    if (doc.ToSign && !doc.Signed)
                    {
                        OpenDoc(doc);
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет примечание к письму без обновления письма с сервера.
        /// </summary>
        private void buttonUpdateNote_Click()
        {
            // The note edit is committed in both modes. Offline it waits for synchronization;
            // online it is stored on the server after authentication and DateLastSynchNote is
            // stamped. If authentication fails, the note is committed locally only.
            ITransaction tran = NORROTO.NHiber.Home.Instance.StartTransaction();
            try
            {
                letter.StartEdit(tran);
                DataSaveNote(letter);
                if (Global.OfflineMode)
                {
                    Alert.Warning(this, string.Format("Примечание будет сохранено и отправлено на сервер при первой синхронизации"));
                }
                else
                {
                    if (!Global.OfflineMode)
                    {
                        if (Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode))
                        {
                            Client.Client.connection.StoreNoteForMessage(letter.id_Message, letter.Note);
                            letter.DateLastSynchNote = DateTime.Now;
                        }
                    }                    
                }
                tran.Commit();
            }
            catch (Exception exc)
            {
                // Any failure rolls back the edit; DialogResult is still set to OK below, so the
                // form closes either way.
                tran.Rollback();
                log.Error(string.Format("Не удалось сохранить примечание для сообщения {0}", letter.id_Message), exc);
                Alert.Error(this, "Не удалось сохранить примечание", exc);
            }

            DialogResult = DialogResult.OK;
        }        
        
        /// <summary>
        /// Создает и отправляет новое письмо.
        /// </summary>
        /// <returns>Новое письмо</returns>
        private IOutcoming CreateNewOutcoming(IHome home)
        {
            // Creates, fills and sends the letter inside one transaction. On success the
            // transaction commits and the letter is synchronized. On a failed send it rolls back,
            // letter is cleared and DialogResult None keeps the form open. Both failure paths
            // return null, which SendOutcoming uses to decide whether to close.
            log.Error("CreateNewOutcoming {");
            ITransaction _tran = home.StartTransaction();
            try
            {
                letter = (home as IAddObjectHome).AddOutcoming(_tran);
                // DataSave copies the form's fields into the new letter before sender, reply
                // fields, state and edit date are set on top.
                DataSave(letter as IOutcoming, NORROTO.NHiber.Home.Instance);
                letter.From = lookupFromSubject.Items[0] as IUser;
                (letter as IOutcoming).SaveNameRecipients();                
                letter.id_ReplyTo = this.id_ReplyTo;
                letter.id_Workflow = this.id_Workflow;
                letter.id_Reaction = this.id_Reaction;
                letter.State = this.state;
                letter.DateLastEdit = DateTime.Now;

                // Attachments are enlisted so their changes commit or roll back together with the
                // letter.
                foreach (IAttachment attachment in letter.Attachments)
                {
                    attachment.StartEdit(_tran);
                }

                if (SaveLetter(letter as IOutcoming))
                {
                    _tran.Commit();                    
                    // Synchronization starts only after the commit.
                    SynchronizeAndReload(false, true);
                }
                else
                {
                    _tran.Rollback();
                    Alert.Warning(this, letter.ErrorSynchronization);
                    letter = null;

                    Cursor = Cursors.Default;
                    DialogResult = DialogResult.None;
                }

                return letter as IOutcoming;
            }
            catch (Exception exc)
            {
                // Exceptions reset the cursor, roll back and show an error, then execution falls
                // through to return null.
                Cursor = Cursors.Default;
                _tran.Rollback();                
                // On a fresh form an exception from AddOutcoming itself leaves letter null, so its
                // fields are logged only when it is set.
                log.Error(string.Format("Ошибка при создании нового сообщения \"{0}\" ({1}) для \"{2}\"", 
                    letter != null ? letter.Subject : null, letter != null ? letter.id_Message : null, letter != null ? letter.NamesTo : null), exc);
                Alert.Error(this, "Ошибка при создании нового сообщения", exc);
            }
            finally
            {
                log.Error("CreateNewOutcoming }");
            }

            return null;
        }

        /// <summary>
        /// Отправляет подписи из ящика пользователя в папку подписанных.
        /// </summary>
        private void SignMessage()
        {
            // Posts the letter's signatures from the current sender's folder with
            // Global.certificate. Signature data is refreshed only on success, but the form closes
            // with OK in both cases.
            log.Error("SignMessage {");
            bool isOk = Client.Client.PostSignaturesForMessage(letter, CurrentSender.Sender.UserFolderName, SettingsHelper.Instance.FilesPath, Global.certificate);
            if (isOk)
            {
                UpdateSignature();
            }

            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
            log.Error("SignMessage }");
        }        
        #endregion

        #region Методы       
        private bool SaveLetter(IOutcoming letter)
        {
            // Offline, the letter is stored locally with Global.certificate. Online,
            // AuthenticateOnline may switch Global.OfflineMode by ref; when authentication fails,
            // false is returned without an offline save.
            if (Global.OfflineMode)
            {
                log.Error("включен режим offline");
                return Client.Client.SaveOutcomingInOffline(letter as ILetter, Global.certificate, SettingsHelper.Instance.TmpPath);
            }
            else
            {
                bool isOk = Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode);
                if (isOk)
                {
                    // GetCorrectFilesPath chooses the out or in folder for the letter's files.
                    isOk = Client.Client.PostOutcoming(letter as ILetter, SettingsHelper.Instance.DBPath, GetCorrectFilesPath());
                }
                return isOk;
            }
        }              

        internal void SynchronizeAndReload(bool forced, bool isAfterSend)
        {            
            // Offline there is no server round trip, so the document list is rebuilt from local
            // data at once. Online, the refresh happens later in delegateMethod when
            // synchronization finishes.
            if (Global.OfflineMode)
            {
                UpdateListDocument();
            }
            else
            {
                Synchronization(forced);
            }
        }

        private void Synchronization(bool forced)
        {
            // The update button stays disabled until delegateMethod enables it again.
            ButtonUpdateEnabled = false;
            afterSynch = new SynchronizationHelper.AfterSynchronization(delegateMethod);
            SynchronizationHelper synch = SynchronizationHelper.Instance;
            log.Error("Ожидаем обновления");
            // Any running synchronization is stopped before this letter's synchronization starts.
            if (synch.ProcessRunning)
            {
                log.Error("Останавливаем процесс синхронизации");
                synch.DoStopProcess(true);
            }
            // DateTime.Parse reads the fixed date string using the current culture's format rules.
            synch.DoSynchronizationLetter(letter, DateTime.Parse("01.01.1976"), forced);
            synch.AddHandlerAfterSynchronization(afterSynch);
            // A forced refresh shows a modal progress form that reads Synchronization.log from the
            // current app data folder.
            if (forced)
            {
                log.Error("FormProcessSynchronization {");
                FormProcessSynchronization form = new FormProcessSynchronization();
                form.DataLoad(Path.Combine(SettingsHelper.AppDataPathCurrent, "Synchronization.log"));
                form.ShowDialog();
                log.Error("FormProcessSynchronization }");
            }
        }

        private void delegateMethod()
        {
            // The helper may call back on another thread, so the call is re-posted to the UI
            // thread through the stored delegate and this invocation returns.
            if (InvokeRequired)
            {
                Invoke(afterSynch);
                return;
            }

            // The letter is replaced by its session instance, so the document list and status are
            // read from that instance.
            letter = ((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetLetterInSession(letter);

            IDocument doc = UpdateListDocument();
            // Only the first document is checked: if it needs signing and is unsigned, the tab at
            // index 2 is selected and the document opens.
            if (doc != null && doc.ToSign && !doc.Signed)
            {
                SetTabControlPage(2);
                OpenDoc(doc);
            }

            ButtonUpdateEnabled = !Global.OfflineMode;
        }
        #endregion

        #region Обработка событий
        private void buttonUpdate_Click(object sender, EventArgs e)
        {            
            SynchronizeAndReload(true, true);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            log.Error("buttonOk_Click {");
            Cursor = Cursors.WaitCursor;
            // The mode is chosen by the button caption. This exact text means view/edit mode, so
            // changing the caption breaks note saving.
            if ((sender as Button).Text == "Сохранить примечание") // Открыто с режиме "Просмотр/Изменение"
            {
                buttonUpdateNote_Click();
            }
            else if (letter != null && _isProtocol)              // Подписываем и отправляем
            {
                // An existing letter in protocol mode is signed and sent rather than recreated.
                SignMessage();
            }
            else if (CheckLetter())                 // Создаем и отправляем новое письмо
            {
                // A new protocol gets state "l" and a plain letter gets null;
                // CheckContentOutcoming applies its word check only to "l".
                state = _isProtocol ? "l" : null;
                SendOutcoming();
            }
            Cursor = Cursors.Default;
            log.Error("buttonOk_Click }");
        }

        /// <summary>
        /// Отрицательный протокол
        /// </summary>
        private void buttonReject_Click(object sender, EventArgs e)
        {
            log.Error("buttonReject_Click {");
            // If the user declines, && stops before CheckLetter. State "m" bypasses the word check
            // in CheckContentOutcoming.
            if (Alert.YesNo(this, "Вы действительно хотите отправить отрицательный протокол?") && CheckLetter())
            {
                Cursor = Cursors.WaitCursor;
                state = "m";
                SendOutcoming();
            }
            log.Error("buttonReject_Click }");
        }

        private bool CheckLetter()
        {
            // An empty letter or protocol needs explicit confirmation; a non-empty one passes.
            if (IsEmptyOutcoming)
            {
                return Alert.YesNo(this, string.Format("Вы действительно хотите отправить {0}?", _isProtocol ? "пустой протокол" : "пустое сообщение"));
            }

            return true;
        }

        private void SendOutcoming()
        {
            // CreateNewOutcoming runs only when the content check passes, and the form closes with
            // OK only when a letter came back.
            if (CheckContentOutcoming() && CreateNewOutcoming(NORROTO.NHiber.Home.Instance) != null)
            {                
                DialogResult = DialogResult.OK;
                Close(); 
            }
            Cursor = Cursors.Default;
        }

        private bool CheckContentOutcoming()
        {
            log.Error("CheckContentOutcoming {");      

            bool isOk = false;
            // Only a protocol with state "l" is checked. Contains is ordinal and case-sensitive:
            // "найдена ошибка" matches and blocks sending with a warning, while "Ошибка" with a
            // capital letter, or "нет ошибок", passes. The method returns true when no word was
            // found.
            if (_isProtocol && state == "l")
            {
                isOk = messageContent.Contains("ошибка") || messageContent.Contains("ошибки")
                    || messageContent.Contains("предупреждение")  || messageContent.Contains("предупреждения");
                if (isOk)
                    Alert.Warning(this, "Протокол не должен содержать слова \"ошибка\", \"ошибки\", \"предупреждение\", \"предупреждения\"." );
            }

            log.Error("CheckContentOutcoming }");
            return !isOk;
        }
        
        private IDocument UpdateListDocument()
        {
            // Returns null when there is no letter, e.g. after a failed send cleared it.
            if (letter == null) return null;

            // Documents are fetched for the current sender's session user. The shared
            // listDocuments is then cleared and refilled before the status, list and timeline
            // refresh.
            IUser _em = ((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetUserInSession(CurrentSender.Sender);

            IList _listDoc = ((IFilterHome)NORROTO.NHiber.Home.Instance).GetDocumentsByLetter(_em, letter);
            
            listDocuments.Clear();            

            foreach (IDocument doc in _listDoc)
            {
                listDocuments.Add(doc);
            }

            StatusLetter = letter.ReadableState;
            UpdateDocumentsList(listDocuments);
            UpdateLineTime();

            // delegateMethod checks this first document, or null for an empty list, for signing.
            if (listDocuments.Count != 0) 
                return listDocuments[0];
            
            return null;
        }

        /// <summary>
        /// Обновляет информацию о подписях под письмом.
        /// </summary>
        private void UpdateSignature()
        {
            log.Error("UpdateSignature {");
            // Signature details are fetched from the server before the transaction starts; only
            // Signed and SignaturesXml are written inside it.
            IMessageDetails messageDetails = Client.Client.connection.GetMessageDetails(letter.id_Message);
            string signaturesXml = Client.Converter.ConvertSignatureList(NORROTO.NHiber.Home.Instance, messageDetails.Signatures, null);
            ITransaction tran = NORROTO.NHiber.Home.Instance.StartTransaction();
            try
            {
                letter.StartEdit(tran);
                letter.Signed = messageDetails.Signed;
                letter.SignaturesXml = signaturesXml;
                tran.Commit();
            }
            catch (Exception exc)
            {
                Cursor = Cursors.Default;
                tran.Rollback();
                log.Error(string.Format("Ошибка при сохранении подписей под сообщением {0}", letter.id_Message), exc);
                Alert.Error(this, "Ошибка при сохранении подписей", exc);
            }

            log.Error("UpdateSignature }");
        }         

        private void FormOutcoming_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removing the handler keeps the singleton helper from calling back into this form
            // after it closes.
            if (afterSynch != null)
            {
                SynchronizationHelper synch = SynchronizationHelper.Instance;
                synch.RemoveHandlerAfterSynchronization(afterSynch);
            }
        }
        #endregion

        #region Открытие
        /// <summary>
        /// Открывает выбранный документ на просмотр
        /// </summary>
        protected void OpenDocument()
        {
            //Если выбран документ (вложение)
            if (CurrentDocument != null && CurrentDocument is IDocument)
            {
                // Dispatches on the runtime type of CurrentDocument: documents, attachments,
                // signatures, certificates and linked letters each open their own viewer, and any
                // other value does nothing.
                OpenDoc(CurrentDocument as IDocument);
            }
            else if (CurrentDocument != null && CurrentDocument is IAttachment)
            {
                IAttachment attach = CurrentDocument as IAttachment;

                FormAttachment form = new FormAttachment();
                FormHelper.FixFormIcon(form);

                form.DataLoad(attach);
                form.ReadOnly = true;
                form.ShowDialog();
            }
            else if (CurrentDocument != null && CurrentDocument is ISignature)
            {
                Client.Client.ShowCertificateInfo((CurrentDocument as ISignature).RawData, Handle); 
            }
            else if (CurrentDocument != null && CurrentDocument is X509Certificate2)
            {
                Client.Client.ShowCertificateInfo(CurrentDocument as X509Certificate2, Handle);
            }
            else if (CurrentDocument != null && CurrentDocument is ILetter)
            {
                // A linked letter opens in a fresh FormOutcoming loaded with its session instance;
                // when that form returns OK, this form refreshes signatures and documents.
                var letter = ((IGetInSessionHome)NORROTO.NHiber.Home.Instance).GetLetterInSession(CurrentDocument as ILetter);

                var form = new FormOutcoming();
                form.DataLoad(letter as ILetter);

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;
                    UpdateSignature();
                    UpdateListDocument();
                    Cursor = Cursors.Default;
                }
            }
        }

        private void OpenDoc(IDocument doc)
        {
            FormDocument form = new FormDocument();
            OpenForm(form, doc);
        }

        private void OpenForm<T>(T form, IDocument doc) where T : FormDocument
        {
            // Documents open read-only; an OK result triggers synchronization online or a local
            // list reload offline.
            form.DataLoad(doc);
            form.ReadOnly = true;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                SynchronizeAndReload(false, false);
            }
        }
        #endregion

        private void linkAddFromClicked(object sender, EventArgs e)
        {
            FormCntrLookup form = FormCntrLookup.CreateAllowCreateAndShowSender();
            if (form.ShowDialog() == DialogResult.OK && form.SelectedEm != null)
            {
                ReloadFrom(form.SelectedEm);
                ValidateControls();
            }
        }

        private void linkAddRecipientClicked(object sender, EventArgs e)
        {
            FormCntrLookup form = FormCntrLookup.CreateShowAll();
            if (form.ShowDialog() == DialogResult.OK && form.SelectedEm != null)
            {
                IFolderable em = form.SelectedEm;
                if (em != null)                
                    AddRecipient(em);
                ReplaceControl();
                ValidateControls();
            }
        }

        private void AddRecipient(IFolderable em)
        {
            // Duplicates are skipped, but the recipient list is reloaded either way.
            if (!RecipientListContainsEm(em, listRecipients))
            {
                Letter_Recipient letter_Rec = new Letter_Recipient(null, em);
                listRecipients.Add(letter_Rec);
            }
            ReloadListRecipient();
        }

        private void hyperlinkItem_Click(object sender, EventArgs e)
        {
            object obj = (sender as Hyperlink).DataContext;

            // A recipient entry with a group opens the group viewer even if it also has a
            // Recipient. Otherwise a user, or a recipient entry's user, opens the user viewer.
            if (obj is ILetterRecipient && (obj as ILetterRecipient).Group != null)
            {
                FormUserGroup form = new FormUserGroup();
                form.DataLoad((obj as ILetterRecipient).Group);
                form.ShowOnly = true;
                form.ShowDialog();
            }
            else if (obj is IUser || (obj is ILetterRecipient && (obj as ILetterRecipient).Recipient != null))
            {
                IUser user = obj is IUser ? (IUser)obj : (obj as ILetterRecipient).Recipient;

                FormUser form = new FormUser();
                form.DataLoad(user);
                form.ShowOnly = true;
                form.ShowDialog();
            }
        }

        private void linkUser_Click(object sender, EventArgs e)
        {
            IUser user = (sender as Hyperlink).DataContext as IUser;

            if (user != null)
            {
                FormUser form = new FormUser();
                form.DataLoad(user);
                form.ShowOnly = true;
                form.ShowDialog();
            }
        }

        private void linkClient_Click(object sender, EventArgs e)
        {
            IEconomicMember em = (sender as Hyperlink).DataContext as IEconomicMember;
            if (em != null)
            {
                FormClient form = new FormClient();
                form.DataLoad(em);
                form.ShowOnly = true;
                form.ShowDialog();
            }
        }

        private string GetCorrectFilesPath()
        {
            bool currentSender = letter.From.IsTheSameAs(CurrentSender.Sender);
            string newFilesPath = Path.Combine(SettingsHelper.Instance.FilesPath, CurrentSender.Sender.UserFolderName, currentSender ? @"out" : @"in");
            if (letter != null && !string.IsNullOrEmpty(letter.id_Message))
            {
                return LoadDataLetter.GetFilePath(newFilesPath, letter);
            }

            return newFilesPath;
        }

        #region Выгружаем в архив
        /// <summary>
        /// Flags are tested in a fixed order and only the first true branch runs; with none set,
        /// the selected CurrentDocument decides. For signature, message and attachment exports, a
        /// passed letter is decrypted first and used instead of the form's letter. Returns the
        /// chosen export's path, or an empty string when nothing matched.
        /// </summary>
        private string Archive(bool content, bool attachments, bool documents, bool signature, bool messages, bool sub, object doc)
        {
            string archive = string.Empty;
            if (content)
                archive = ArchiveAllContent();
            else if (signature)
            {
                if (doc != null)
                    GetContentAttachments(doc as ILetter);
                var _letter = doc == null ? letter : doc as ILetter;
                archive = LoadDataLetter.LoadContent(_letter, GetCorrectFilesPath(), this);
            }
            else if (messages)
            {
                if (doc != null)
                    GetContentAttachments(doc as ILetter);
                var _letter = doc == null ? letter : doc as ILetter;
                archive = LoadDataLetter.LoadMeassage(_letter, GetCorrectFilesPath(), this);
            }
            else if (attachments)
            {
                if (doc != null)
                    GetContentAttachments(doc as ILetter);
                var _letter = doc == null ? letter : doc as ILetter;
                archive = LoadDataLetter.LoadAttachments(_letter, GetCorrectFilesPath(), this);
            }
            else if (documents)
                archive = LoadDataLetter.LoadDocuments(letter, GetCorrectFilesPath(), this);
            else if (sub)
            {
                archive = GetCorrectFilesPath();
                // Each sub-letter is decrypted, and its content, message and attachments are
                // exported into the same folder; that folder path is what is returned.
                IList<ILetter> _listSub = GetSubLetters(false);
                foreach (var v in _listSub)
                {
                    GetContentAttachments(v);
                    LoadDataLetter.LoadContent(v, archive, this);
                    LoadDataLetter.LoadMeassage(v, archive, this);
                    LoadDataLetter.LoadAttachments(v, archive, this);
                }
            }
            else if (CurrentDocument != null && CurrentDocument is IAttachment)
                archive = LoadDataLetter.LoadAttachment(CurrentDocument as IAttachment, GetCorrectFilesPath(), this);
            else if (CurrentDocument != null && CurrentDocument is IDocument)
                archive = LoadDataLetter.LoadDocument(CurrentDocument as IDocument, GetCorrectFilesPath(), this);
            else if (CurrentDocument != null && CurrentDocument is ISignature)
                archive = LoadDataLetter.LoadSignature(CurrentDocument as ISignature, GetCorrectFilesPath(), doc == null ? letter : doc, this);

            return archive;
        }

        private string ArchiveAllContent()
        {
            // Each call sets a single flag other than content, so none re-enters this method.
            // Exports run as messages, signature, documents, attachments, then sub-letters, and
            // only the last path, the files folder, is returned.
            string archive = Archive(false, false, false, false, true, false, null);
            archive = Archive(false, false, false, true, false, false, null);
            archive = Archive(false, false, true, false, false, false, null);
            archive = Archive(false, true, false, false, false, false, null);
            archive = Archive(false, false, false, false, false, true, null);
            return archive;
        }

        #endregion
    }
}
