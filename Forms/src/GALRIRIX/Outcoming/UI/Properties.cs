/*
 * Shows a letter's properties in one dialog: sender, recipients, subject, delivery control, body,
 * attachments, a document-flow tree, a timeline and a personal note. The same form is used to
 * create a letter, to view one, and to create or view a protocol. DataLoads copies the letter's
 * collections into local lists and fills the controls, then DataLoadCommon locks editing and
 * rearranges the layout. That layout work moves panels up or down depending on what data is
 * present. DataSave writes the edited fields back to an IOutcoming. InitValidation must run before
 * anything calls ValidateControls, and InitLookups takes the handler fields as they are at the
 * moment it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using NORROTO;
using NORROTO.FO;
using NORROTO.Kernel;
using IAttachment = NORROTO.IAttachment;
using ISignatureList = NORROTO.ISignatureList;
using SignatureList = NORROTO.Mock.SignatureList;
using IClientList = NORROTO.IClientList;
using IGroup = NORROTO.IGroup;
using IUser = NORROTO.IUser;
using NORROTO.Mock;
using GALRIRIX.Common;
using System.Security.Cryptography.X509Certificates;

namespace GALRIRIX.Outcoming.UI
{
	public class Properties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Caption given to the OK button in read-only mode, where OK only saves the note.
		/// </summary>
		protected const string saveNote = "Сохранить примечание";		
		/// <summary>
		/// Created by InitValidation. ValidateControls dereferences it, so InitValidation has to
		/// run first.
		/// </summary>
		protected ValidationContext m_Validator = null;

		/// <summary>
		/// Local copies of the letter's attachments, documents and recipients, appended to by
		/// LoadLocalObjects. listRecipients is also rebuilt by UpdateListRecipient and drives the
		/// delivery-method row and DataSave.
		/// </summary>
		protected System.Collections.Generic.IList<IAttachment> listAttachments = new System.Collections.Generic.List<IAttachment>();
		protected System.Collections.Generic.IList<IDocument> listDocuments = new System.Collections.Generic.List<IDocument>();
		protected System.Collections.Generic.List<ILetterRecipient> listRecipients = new System.Collections.Generic.List<ILetterRecipient>();
		/// <summary>
		/// Null while a new letter or protocol is being created. Captions, focus handling and tab
		/// refreshes all branch on this.
		/// </summary>
		public ILetter letter = null;
		
		/// <summary>
		/// Handlers meant to be assigned before InitLookups runs. Delegates are read at call time,
		/// so assigning them afterwards has no effect on the controls.
		/// </summary>
		protected EventHandler handlerLinkAddRecipientClicked;
		protected EventHandler handlerLinkAddFromClicked;
		protected EventHandler handlerHyperLinkItem_Click;
		protected EventHandler handlerLinkUser_Click;
		protected EventHandler handlerLinkClient_Click;

		/// <summary>
		/// Set only by IsProtocol; DataSave stores its inverse as IsWorkflowOwner.
		/// </summary>
		protected bool _isProtocol = false;
		
		private Documents documentsList;
		private System.Windows.Forms.Integration.ElementHost hostRecipient;
		private System.Windows.Forms.Integration.ElementHost hostFrom;
		private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage pageCommon;
        private TabPage pageAttachment;
        private Button btnOK;
        private Button btnCancel;
        private Panel panelContent;
        private TextBox txtContent;
        private Label lblContent;
        private Panel panelStatus;
        private TextBox txtNumber;
        private Label lblNumber;
        private TextBox txtDateOutcoming;
        private Label lblDateOutcoming;
        private Panel panelAddresses;
        private Label lblFrom;
        private Label lblRecipient;
        private TabPage pageDocument;
        private Attachments attachmentsList;
        private Panel panelNote;
        private Label lblNote;
        private TextBox txtNote;
        private Recipients controlFrom;
        private Recipients recipientsList;
        private Panel panelSubject;
        private ComboBox cbMethodDelivery;
        private Label lblMethodDelivery;
        private TextBox txtSubject;
        private Label lblSubject;
        private TabPage pageLineTime;
        private System.Windows.Forms.Integration.ElementHost elementHostLineTime;
        private LineTime lineTime;
        protected bool IsEmptyOutcoming
        {
            // True when there is no body text and the attachment control reports itself empty.
            get { return string.IsNullOrEmpty(txtContent.Text) && attachmentsList.IsEmpty; }
        }

        protected bool ButtonUpdateEnabled { set { btnUpdate.Enabled = value; } }

        public System.Windows.Controls.ListView lookupFromSubject
        {
            get { return controlFrom.lvObject; }
        }

        public System.Windows.Controls.ListView lookupToSubject
        {
            get { return recipientsList.lvObject; }
        }

        public object CurrentDocument
        {
            get { return documentsList.CurrentDocument; }
        }

        public ImageList IconList
        {
            set
            {
                documentsList.SetIconList(value); 
            }
        }

        /// <summary>
        /// Passes the same home object to both the document tree and the timeline.
        /// </summary>
        protected IHome home { set { documentsList.home = lineTime.home = value; } }

        protected string messageContent
        {
            get { return txtContent.Text; }
        }

        private Panel pnlReportData;
        private Label lblReportType;
        private Label lblSReportType;
        private Label lblReportPeriod;
        private Label lblSReportPeriod;

        private Label lblReportFormName;

        protected string StatusLetter
        {
            set
            {
                lblStatus.Text = value;
            }
        }
        private Panel pnlStatus;
        private Label lblStatus;
        private Label lblSt;

        /// <summary>
        /// The document tree starts read-only and the reject button starts hidden. IsProtocol shows
        /// the reject button only for a new protocol.
        /// </summary>
        public Properties()
        {
            InitializeComponent();
            this.documentsList.ReadOnly = true;
            this.btnReject.Visible = false;
        }

        private Button btnReject;
        private Button btnUpdate;

        public void InitValidation()
        {
            // Every edit of the subject re-runs the layout and validation through
            // Something_Changed.
            EventHandler Handler_DoSomethingToCheckMe = new EventHandler(Something_Changed);
            txtSubject.TextChanged += Handler_DoSomethingToCheckMe;
            m_Validator = new ValidationContext();
            m_Validator.Initialize();
        }

        public void InitLookups()
        {
            // The sender box takes a single entry and cannot be edited. Edits in the recipient box
            // call UpdateListRecipient, which keeps listRecipients in sync.
            controlFrom.Init(handlerLinkAddFromClicked, null, handlerHyperLinkItem_Click);
            controlFrom.ReadOnly = true;
            controlFrom.MultiLine = false;
            recipientsList.Init(handlerLinkAddRecipientClicked, 
                new EventHandler(UpdateListRecipient),
                handlerHyperLinkItem_Click);

            lineTime.Init(handlerLinkUser_Click, handlerLinkClient_Click);
        }

		public void InitListMethodDelivery()
		{
			cbMethodDelivery.Items.Clear();

            // The "a" option is added only when there are at least two recipients belonging to
            // different clients. Because of short-circuit evaluation, OneClientForRecipients never
            // runs on an empty list.
            if (listRecipients.Count > 1 && !OneClientForRecipients)
			{
                cbMethodDelivery.Items.Add(new DeliverType(DeliverTo.Readable("a"), "a"));
			}

            cbMethodDelivery.Items.Add(new DeliverType(DeliverTo.Readable("o"), "o"));
            cbMethodDelivery.Items.Add(new DeliverType(DeliverTo.Readable("c"), "c"));
            cbMethodDelivery.Items.Add(new DeliverType(DeliverTo.Readable("g"), "g"));

            // Rebuilding the list always resets the selection to the first item, so any earlier
            // choice is lost.
            cbMethodDelivery.SelectedIndex = 0;
		}

        private bool OneClientForRecipients
        {
            get
            {
                // Each entry is either a user or a group; the group is used when Recipient is
                // null. This reads element 0, so the list must not be empty.
                IClientList check = listRecipients[0].Recipient == null ? listRecipients[0].Group : listRecipients[0].Recipient;
                string id_client = check.Client.id_Client; 

                foreach(ILetterRecipient recipient in listRecipients)
                {
                    IClientList current = recipient.Recipient == null ? recipient.Group : recipient.Recipient;
                    
                    // Returns false at the first recipient whose client id differs from the first
                    // recipient's.
                    if(current.Client.id_Client != id_client)
                        return false;
                }
                return true;
            }   
        }

        #region ReadOnly - only inSend

        public bool ReadOnly
        {
            set
            {
                // Applies value to every editable control. The combo box is then assigned again on
                // the next line, so it ends up enabled only when value is false.
                cbMethodDelivery.Enabled = txtSubject.ReadOnly = txtContent.ReadOnly =
                    controlFrom.ReadOnly = recipientsList.ReadOnly =
                    attachmentsList.ReadOnly = value;
				cbMethodDelivery.Enabled = !value;
                btnOK.Text = Properties.saveNote;
                btnReject.Visible = false;
                btnCancel.Text = "Закрыть";
                AcceptButton = this.btnCancel;

                // OK stays visible only while the note box is enabled at this moment.
                btnOK.Visible = txtNote.Enabled;                                
                // For a new protocol, IsProtocol moves OK to the left of Reject (with designer
                // positions, OK at 75 and Reject at 300). This swap puts them back.
                if (btnOK.Location.X < btnReject.Location.X)
                { 
                    Point tmpPoint = btnOK.Location;
                    btnOK.Location = btnReject.Location;
                    btnReject.Location = tmpPoint;
                }
            }
        }
        #endregion

        protected void SetDataOutcomingAndAttachments(string reportFormName, IList<IAttachment> listAttachments, IList<X509Certificate2> signers, ISignatureList signatures)
        {
            txtNumber.Text = letter.id_Message;
            // A null date shows as an empty string. Later, ReplaceDateControl reads that empty
            // text to hide the status panel and the note panel.
            txtDateOutcoming.Text = letter.DateOutcoming == null? "" :
                string.Format("{0} {1}", letter.DateOutcoming.Value.ToShortDateString(), letter.DateOutcoming.Value.ToShortTimeString());
            lblStatus.Text = letter.ReadableState;
            lblReportFormName.Text = string.IsNullOrEmpty(reportFormName) ? "" : String.Format("Форма {0}", reportFormName);

            attachmentsList.DataLoad(listAttachments, signers, signatures);
            // Only letters with a ServiceBox may have attachments without a note.
            attachmentsList.isAttachWithoutNote = letter.ServiceBox != null;
        }

        protected void SetSubject(string subject)
        {
            txtSubject.Text = subject;
        }

        public bool IsProtocol
        {
            set
            {
                // A false value changes nothing, so clearing the protocol mode requires a new
                // form.
                if (value)
                {
                    _isProtocol = true;
                    Text = letter == null ? "Создание протокола" : "Просмотр протокола";
                    // Protocols have no timeline tab.
                    tabControl1.Controls.Remove(pageLineTime);
                    // For an existing protocol that must be signed and is not signed yet, OK
                    // becomes the sign button.
                    if (letter != null && letter.ToSign && !letter.Signed)
                    {
                        btnOK.Text = "Подписать";
                        btnOK.Visible = true;
                    }
                    if (letter == null)
                    {
                        btnOK.Text = "Отправить положительный протокол";
                        btnReject.Visible = true;

                        // Swaps OK and Reject. With designer positions, OK moves to X=75 and
                        // Reject to X=300.
                        Point tmpPoint = btnOK.Location;
                        btnOK.Location = btnReject.Location;
                        btnReject.Location = tmpPoint;
                    }
                }
            }
        }

        private void DataLoadCommon()
        {
            // The order matters. ReadOnly sets the buttons first, ReplaceReportControl and
            // ReplaceControl then shift panels, and ValidateControls finally decides whether OK is
            // enabled.
            ReadOnly = true;
            ReplaceReportControl();
            ReplaceControl();
            ValidateControls();

            Text = letter is IOutcoming ? "Просмотр исходящего" : "Просмотр входящего";
            // Refreshing is offered only for letters that already have a message id.
            btnUpdate.Visible = letter != null && !String.IsNullOrEmpty(letter.id_Message);
        }

        public void DataLoads(ILetter o)
        {
            // The letter must be set before anything else here, because the helpers called below
            // read the field letter.
            letter = o;
            IList<X509Certificate2> listCert = global::Client.Client.GetListSigner(letter);
            ISignatureList signList = SignatureList.ParseXmlString(o.SignaturesXml);
            LoadLocalObjects();
            SetDataOutcomingAndAttachments(o.ReportFormName, listAttachments, listCert, signList);
			txtSubject.Text = o.Subject;
            lblStatus.Text = o.ReadableState;
            controlFrom.DataLoad(new ArrayList {o.From});
            if (!string.IsNullOrEmpty(o.Content))
                txtContent.Text = o.Content.Replace("\r\n","\n").Replace("\n","\r\n");
            if (!string.IsNullOrEmpty(o.Note))
                txtNote.Text = o.Note.Replace("\r\n", "\n").Replace("\n", "\r\n");

            // Type 0 is shown as primary. Any other value is shown as corrective with its number,
            // for example type 2 is shown with "(№2)".
            lblReportType.Text = o.ReportType == 0 ? "Первичный" : String.Format("{0} (№{1})", "Корректирующий", o.ReportType);
            lblReportPeriod.Text = (o.ReportIntervalStartDate != null && o.ReportIntervalFinishDate != null)
                ? String.Format("{0} - {1}", o.ReportIntervalStartDate.Value.ToShortDateString(), o.ReportIntervalFinishDate.Value.ToShortDateString())
                : "";

			// Letters with no send date, or with DateTime.MinValue, get a read-only document tree.
			documentsList.ReadOnly = o.DateOutcoming==null || o.DateOutcoming==DateTime.MinValue;

            // Recipients are loaded before DataLoadCommon because ValidateControls asks the
            // recipient control whether it is valid.
            recipientsList.DataLoad(listRecipients);
            DataLoadCommon();
        }

        /// <summary>
        /// Appends to the local lists without clearing them first, so a second load adds the
        /// letter's items again.
        /// </summary>
        private void LoadLocalObjects()
        {
            foreach (IAttachment attach in letter.Attachments)
            {
                listAttachments.Add(attach);
            }

            foreach (IDocument doc in letter.Documents)
            {
                listDocuments.Add(doc);
            }

            foreach (ILetterRecipient reciev in letter.Recipients)
            {
                listRecipients.Add(reciev);
            }
        }

		protected void DataSave(IOutcoming o, IHomeBase _home)
		{
			// An empty or unparsable date becomes null (see GetTextDate).
			o.DateOutcoming= GetTextDate(txtDateOutcoming);
			o.Subject= txtSubject.Text;
			o.Content= txtContent.Text;
			// Throws if nothing is selected in the combo box. InitListMethodDelivery always
			// selects index 0.
			o.id_MethodOfDelivery = ((DeliverType)cbMethodDelivery.SelectedItem).Type;
		    o.IsWorkflowOwner = !_isProtocol;

            foreach (ILetterRecipient reciever in listRecipients)
			{
                // Each recipient is resolved into a session object through the home. _home must
                // implement IGetInSessionHome, or the cast throws InvalidCastException.
                IFolderable subject = reciever.Recipient == null ? (IFolderable)((IGetInSessionHome)_home).GetGroupInSession(reciever.Group) :
                    (IFolderable)((IGetInSessionHome)_home).GetUserInSession(reciever.Recipient);

                // Users and groups that are already on the letter are skipped, so saving twice
                // does not add duplicates.
                if (!RecipientListContainsEm(subject, o.Recipients))
                    o.AddRecipient(subject);
					
			}

            // Snapshots the current attachments before clearing them. Entries the snapshot
            // contains are re-added as they are. Any other entry is recreated through
            // AddAttachment, copying only Name, FileName and Note.
            System.Collections.Generic.List<IAttachment> held = new System.Collections.Generic.List<IAttachment>(o.Attachments);
            o.Attachments.Clear();
            System.Collections.Generic.IList<IAttachment> listAtt = new System.Collections.Generic.List<IAttachment>();

            attachmentsList.DataSave(listAtt);

            foreach (IAttachment attach in listAtt)
            {
                if (held.Contains(attach))
                {
                    o.Attachments.Add(attach);
                }
                else
                {
                    var x = o.AddAttachment();
                    x.Name = attach.Name;
                    x.FileName = attach.FileName;
                    x.Note = attach.Note;
                }
            }
		}

        protected void DataSaveNote(ILetter lett)
        {
            lett.Note = txtNote.Text;
            // Stamps the local time of the edit.
            lett.DateLastEditNote = DateTime.Now;
        }

		protected System.Collections.Generic.IList<ILetter> GetSubLetters(bool? isWorkflowOwner = null)
		{
			// Sub-letters exist only for a letter that has a message id; otherwise this returns
			// null.
			if (!string.IsNullOrEmpty(letter.id_Message))
			{
				return AllLetterFO.GetSubLetters(null, letter.id_Message, isWorkflowOwner);
			}

			return null;
		}

		protected void UpdateDocumentsList(IList<IDocument> documents)
		{
			// The document tree is built only while its tab is selected.
			// tabControl1_SelectedIndexChanged rebuilds it when the user switches to that tab.
			if (tabControl1.SelectedTab == pageDocument)
			{
                IList<X509Certificate2> listCert = global::Client.Client.GetListSigner(letter);
                ISignatureList signList = SignatureList.ParseXmlString(letter.SignaturesXml);
                documentsList.UpdateList(listCert, signList, listAttachments, documents, GetSubLetters());
			}
		}

        protected void UpdateLineTime()
        {
            // Like the document tree, the timeline loads only while its tab is the selected one.
            if (tabControl1.SelectedTab == pageLineTime)
            {
                lineTime.DataLoad(letter, listDocuments);
            }
        }

        /// <summary>
        /// Groups are matched by id_Group and users by id_User. The isUserGroup flag decides which
        /// cast is applied to em.
        /// </summary>
        protected bool RecipientListContainsEm(IFolderable em, IList<ILetterRecipient> recipients)
		{
			foreach (ILetterRecipient r in recipients)
			{
				if (em.isUserGroup)
				{
                    if (r.Group != null && r.Group.id_Group == ((IGroup)em).id_Group)
						return true;
				}
				else
				{
                    if (r.Recipient != null && r.Recipient.id_User == ((IUser)em).id_User)
						return true;
				}
			}
			return false;
		}

        protected void ReloadFrom(IFolderable userFrom)
        {
            // A null sender is ignored and the current display is kept.
            if (userFrom != null)
            {
                controlFrom.DataLoad(new ArrayList { userFrom });
            }
        }

        protected void ReloadListRecipient()
        {
            // An empty list leaves the recipient control unchanged.
            if (listRecipients.Count > 0)
            {
                recipientsList.DataLoad(listRecipients);
            }
        }

        /// <summary>
        /// Rebuilds listRecipients from the WPF list view. Each item is cast to ILetterRecipient,
        /// so any other item type throws. The form is then re-laid out and revalidated.
        /// </summary>
        private void UpdateListRecipient(object sender, EventArgs e)
        {
            listRecipients.Clear();
            foreach (ILetterRecipient rec in recipientsList.lvObject.Items)
            {
                listRecipients.Add(rec);
            }

            Something_Changed(sender, e);
        }

        protected void SetTabControlPage(int page)
        {
            // When the index actually changes, WinForms raises SelectedIndexChanged, which
            // refreshes the newly shown tab.
            tabControl1.SelectedIndex = page;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A form with no letter has nothing to refresh.
            if (letter != null)
            {
                UpdateDocumentsList(listDocuments);
                UpdateLineTime();
            }
        }

        private void FormOutcoming_Activated(object sender, EventArgs e)
        {
            // Focus is set only for new items. A protocol focuses the body text; a letter focuses
            // the subject if it is still empty.
            if (letter == null)
            {
                if (_isProtocol)
                    txtContent.Focus();
                else if (string.IsNullOrEmpty(txtSubject.Text))
                    txtSubject.Focus();
            }
        }

        protected void SetButtonOKClick(EventHandler handler)
        {
            // Each call adds another subscription, so calling it twice runs the handler twice.
            this.btnOK.Click += handler;
        }

        protected void SetButtonUpdateClick(EventHandler handler)
        {
            this.btnUpdate.Click += handler;
        }

        protected void SetButtonRejectClick(EventHandler handler)
        {
            this.btnReject.Click += handler;
        }

        protected void SetDocumentDoubleClick(Documents.TreeDoubleCklick d)
        {
            this.documentsList.SetDelegateDoubleClick(d);
        }

        protected void SetDelegateLoadData(Documents.LoadData d)
        {
            this.documentsList.SetDelegateLoadData(d);
        }

		private static string FixDateForControl(DateTime? dt)
		{
			// A null value gives an empty string.
			return dt.HasValue ? StringUtil.FormatDate(dt.Value) : "";
		}

		private static DateTime? GetTextDate(TextBox tb)
		{
			// Any exception from ParseDate is swallowed and returns null, the same result as empty
			// text.
			try
			{
				return !String.IsNullOrEmpty(tb.Text) ? StringUtil.ParseDate(tb.Text) : (DateTime?)null;
			}
			catch
			{
				return null;
			}
		}

		private void Something_Changed(object sender, System.EventArgs e)
		{
			// The layout is rearranged before validation runs.
			this.ReplaceControl();
			ValidateControls();
		}

		protected void ValidateControls()
		{
			this.m_Validator.StartValidation();
			// An empty subject fails validation. OK is enabled only when this check passes and the
			// recipient control also validates.
			this.m_Validator.ValidateIf(txtSubject, txtSubject.Text == "", "Тема не может быть пустой" );
            btnOK.Enabled = recipientsList.ValidateControls() && m_Validator.Validated;
		}

        protected void ReplaceReportControl()
        {
            // The report block (period and document type) is shown only for letters that have a
            // ServiceBox.
            var showReportData = letter != null && letter.ServiceBox != null;

            pnlReportData.Visible = showReportData;
            // The gap between the date box's right edge and the report-form label. With designer
            // values this is 335 − 198 − 107 = 30.
            var lenght = lblReportFormName.Location.X - txtDateOutcoming.Location.X - txtDateOutcoming.Width;
            // Point(int) packs X into the low 16 bits and Y into the high bits, so the first
            // branch is (label X, 0). With a form name, the status panel moves right past the
            // label plus the same gap. pnlStatus_LocationChanged then widens the form if needed.
            pnlStatus.Location = string.IsNullOrEmpty(lblReportFormName.Text)
                                 ? new Point(lblReportFormName.Location.X)
                                 : new Point(lblReportFormName.Location.X + lblReportFormName.Width + lenght);

            
            
            // Hides whichever report line is empty and shrinks the address panel by delta. With
            // designer values, delta is 30 + 13 − 4 − 13 = 26.
            if (string.IsNullOrEmpty(lblReportType.Text) || string.IsNullOrEmpty(lblReportPeriod.Text))
            {
                lblSReportType.Visible = lblReportType.Visible = !string.IsNullOrEmpty(lblReportType.Text);
                lblSReportPeriod.Visible = lblReportPeriod.Visible = !string.IsNullOrEmpty(lblReportPeriod.Text);

                var delta = lblSReportType.Location.Y + lblSReportType.Height - lblSReportPeriod.Location.Y - lblSReportPeriod.Height;

                pnlReportData.Size = new Size(pnlReportData.Width, lblSReportType.Location.Y);
                panelAddresses.Size = new Size(panelAddresses.Width, panelAddresses.Height - delta);

                // With no period, the type line moves up into the period line's place and the tab
                // control moves up by delta.
                if (string.IsNullOrEmpty(lblReportPeriod.Text))
                {
                    tabControl1.Location = new Point(tabControl1.Location.X, tabControl1.Location.Y - delta);
                    lblSReportType.Location = lblSReportPeriod.Location;
                    lblReportType.Location = lblReportPeriod.Location;
                }
            }

            if (!showReportData)
            {
                // Reclaims the report panel's height only when the space below the subject panel
                // is larger. With designer sizes, 225 − 124 − 49 = 52 is compared against 46.
                if (panelAddresses.Height - panelSubject.Location.Y - panelSubject.Height > pnlReportData.Height)
                {
                    var t = pnlReportData.Height;
                    tabControl1.Location = new Point(tabControl1.Location.X, tabControl1.Location.Y - t);
                    tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height + t);
                    panelAddresses.Size = new Size(panelAddresses.Width, panelAddresses.Height - t);        
                }
            }
        }

        protected void ReplaceControl()
		{
            ReplaceDateControl();

			// The delivery-method row appears only when there are two or more recipients.
			cbMethodDelivery.Visible = lblMethodDelivery.Visible = listRecipients.Count > 1;			
			int h = cbMethodDelivery.Height;
            // Collapses the row by the combo's height h (21 in the designer) only while the
            // subject panel is still tall enough for both rows: 21 + 20 = 41 ≤ 49, so the panel
            // goes from 49 to 28. The second check (41 > 28) expands it again. Together they keep
            // repeated calls from shifting the layout twice.
            if (listRecipients.Count <= 1 && cbMethodDelivery.Height + txtSubject.Height <= panelSubject.Height)
            {
				panelSubject.Size = new Size(panelSubject.Width, panelSubject.Height - h);
                pnlReportData.Location = new Point(pnlReportData.Location.X, pnlReportData.Location.Y - h);
                panelAddresses.Size = new Size(panelAddresses.Width, panelAddresses.Size.Height - h);
                tabControl1.Location = new Point(tabControl1.Location.X, tabControl1.Location.Y - h);
                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height + h);

            }
            else if (listRecipients.Count > 1 && (cbMethodDelivery.Height + txtSubject.Height > panelSubject.Height ))
            {
				panelSubject.Size = new Size(panelSubject.Width, panelSubject.Height + h);
                pnlReportData.Location = new Point(pnlReportData.Location.X, pnlReportData.Location.Y + h);
                panelAddresses.Size = new Size(panelAddresses.Width, panelAddresses.Size.Height + h);
                tabControl1.Location = new Point(tabControl1.Location.X, tabControl1.Location.Y + h);
                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height - h);
            }

			// Repopulates the combo box on every call, which also resets its selection.
			InitListMethodDelivery();
		}

		private void ReplaceDateControl()
        {
            int delta;
            // An empty date means the letter has no send time. The status row is hidden and
            // everything below moves up to its position; with designer values, delta is 41 − 11 =
            // 30.
            if (txtDateOutcoming.Text == String.Empty && panelStatus.Location.Y < panelAddresses.Location.Y)
            {
                delta = panelAddresses.Location.Y - panelStatus.Location.Y;
                panelStatus.Visible = false;
                panelAddresses.Location = new Point(panelAddresses.Location.X,
                                                    panelAddresses.Location.Y - (delta));
                tabControl1.Location = new Point(tabControl1.Location.X,
                                                 tabControl1.Location.Y - (delta));
                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height + (delta));
            }
            // Equal Y values show that the row was collapsed before. It is restored using its
            // height plus the current gap above the tab control.
            if (txtDateOutcoming.Text != String.Empty && panelStatus.Location.Y == panelAddresses.Location.Y)
            {
                delta = (panelStatus.Height)
                        + (tabControl1.Location.Y - panelAddresses.Location.Y - panelAddresses.Height);
                panelStatus.Visible = true;
                panelAddresses.Location = new Point(panelAddresses.Location.X,
                                                    panelAddresses.Location.Y + delta);
                tabControl1.Location = new Point(tabControl1.Location.X,
                                                 tabControl1.Location.Y + delta);
                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height - (delta));
            }

            // txtNote.Enabled serves as the record of whether the note panel is shown. Hiding it
            // changes the form height by the label height plus the box height (13 + 58 = 71 in the
            // designer). Each branch returns so that only one adjustment happens per call.
            if (txtDateOutcoming.Text == String.Empty && txtNote.Enabled)
            {
                this.txtNote.Enabled = false;
                this.panelNote.Visible = false;

                var shiftY = (lblNote.Height + txtNote.Height);

                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height + shiftY);
                this.Size = new Size(this.Width, this.Height - shiftY);
                return;
            }
            if (txtDateOutcoming.Text != String.Empty && !txtNote.Enabled)
            {
                this.txtNote.Enabled = true;
                this.panelNote.Visible = true;

                var shiftY = lblNote.Height + txtNote.Height;

                tabControl1.Size = new Size(tabControl1.Width, tabControl1.Height - shiftY);
                this.Size = new Size(this.Width, this.Height + shiftY);
                return;
            }

		}

        private void pnlStatus_LocationChanged(object sender, EventArgs e)
        {
            // Grows the form by exactly the overflow. A status panel ending at 700 on a form 650
            // wide adds 50.
            int staW = pnlStatus.Location.X + pnlStatus.Width;
            
            if (staW > this.Width)
                this.Width = this.Width + (staW - this.Width);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created non-control components; the controls are
			// disposed by the base class.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.pageCommon = new System.Windows.Forms.TabPage();
            this.panelContent = new System.Windows.Forms.Panel();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.lblContent = new System.Windows.Forms.Label();
            this.pageAttachment = new System.Windows.Forms.TabPage();
            this.attachmentsList = new NORROTO.Attachments();
            this.pageDocument = new System.Windows.Forms.TabPage();
            this.documentsList = new NORROTO.Documents();
            this.pageLineTime = new System.Windows.Forms.TabPage();
            this.elementHostLineTime = new System.Windows.Forms.Integration.ElementHost();
            this.lineTime = new NORROTO.LineTime();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblSt = new System.Windows.Forms.Label();
            this.lblReportFormName = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.lblNumber = new System.Windows.Forms.Label();
            this.txtDateOutcoming = new System.Windows.Forms.TextBox();
            this.lblDateOutcoming = new System.Windows.Forms.Label();
            this.panelAddresses = new System.Windows.Forms.Panel();
            this.hostFrom = new System.Windows.Forms.Integration.ElementHost();
            this.controlFrom = new NORROTO.Recipients();
            this.pnlReportData = new System.Windows.Forms.Panel();
            this.lblReportType = new System.Windows.Forms.Label();
            this.lblSReportType = new System.Windows.Forms.Label();
            this.lblReportPeriod = new System.Windows.Forms.Label();
            this.lblSReportPeriod = new System.Windows.Forms.Label();
            this.hostRecipient = new System.Windows.Forms.Integration.ElementHost();
            this.recipientsList = new NORROTO.Recipients();
            this.panelSubject = new System.Windows.Forms.Panel();
            this.cbMethodDelivery = new System.Windows.Forms.ComboBox();
            this.lblMethodDelivery = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblRecipient = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.panelNote = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.btnReject = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.pageCommon.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.pageAttachment.SuspendLayout();
            this.pageDocument.SuspendLayout();
            this.pageLineTime.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.panelAddresses.SuspendLayout();
            this.pnlReportData.SuspendLayout();
            this.panelSubject.SuspendLayout();
            this.panelNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.pageCommon);
            this.tabControl1.Controls.Add(this.pageAttachment);
            this.tabControl1.Controls.Add(this.pageDocument);
            this.tabControl1.Controls.Add(this.pageLineTime);
            this.tabControl1.Location = new System.Drawing.Point(12, 272);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(614, 204);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // pageCommon
            // 
            this.pageCommon.BackColor = System.Drawing.SystemColors.Control;
            this.pageCommon.Controls.Add(this.panelContent);
            this.pageCommon.Location = new System.Drawing.Point(4, 22);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(3);
            this.pageCommon.Size = new System.Drawing.Size(606, 178);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Общие";
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContent.Controls.Add(this.txtContent);
            this.panelContent.Controls.Add(this.lblContent);
            this.panelContent.Location = new System.Drawing.Point(6, 6);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(598, 207);
            this.panelContent.TabIndex = 1;
            // 
            // txtContent
            // 
            this.txtContent.AcceptsReturn = true;
            this.txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContent.Location = new System.Drawing.Point(3, 21);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtContent.Size = new System.Drawing.Size(588, 145);
            this.txtContent.TabIndex = 0;
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new System.Drawing.Point(1, 5);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(40, 13);
            this.lblContent.TabIndex = 68;
            this.lblContent.Text = "Текст:";
            // 
            // pageAttachment
            // 
            this.pageAttachment.BackColor = System.Drawing.SystemColors.Control;
            this.pageAttachment.Controls.Add(this.attachmentsList);
            this.pageAttachment.Location = new System.Drawing.Point(4, 22);
            this.pageAttachment.Name = "pageAttachment";
            this.pageAttachment.Padding = new System.Windows.Forms.Padding(3);
            this.pageAttachment.Size = new System.Drawing.Size(606, 178);
            this.pageAttachment.TabIndex = 1;
            this.pageAttachment.Text = "Вложения";
            // 
            // attachmentsList
            // 
            this.attachmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsList.Location = new System.Drawing.Point(3, 3);
            this.attachmentsList.Name = "attachmentsList";
            this.attachmentsList.Size = new System.Drawing.Size(600, 172);
            this.attachmentsList.TabIndex = 0;
            // 
            // pageDocument
            // 
            this.pageDocument.BackColor = System.Drawing.SystemColors.Control;
            this.pageDocument.Controls.Add(this.documentsList);
            this.pageDocument.Location = new System.Drawing.Point(4, 22);
            this.pageDocument.Name = "pageDocument";
            this.pageDocument.Padding = new System.Windows.Forms.Padding(3);
            this.pageDocument.Size = new System.Drawing.Size(606, 178);
            this.pageDocument.TabIndex = 2;
            this.pageDocument.Text = "Документооборот";
            // 
            // documentsList
            // 
            this.documentsList.CurrentDocument = null;
            this.documentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsList.Location = new System.Drawing.Point(3, 3);
            this.documentsList.Name = "documentsList";
            this.documentsList.Size = new System.Drawing.Size(600, 172);
            this.documentsList.TabIndex = 0;
            // 
            // pageLineTime
            // 
            this.pageLineTime.BackColor = System.Drawing.SystemColors.Control;
            this.pageLineTime.Controls.Add(this.elementHostLineTime);
            this.pageLineTime.Location = new System.Drawing.Point(4, 22);
            this.pageLineTime.Name = "pageLineTime";
            this.pageLineTime.Padding = new System.Windows.Forms.Padding(3);
            this.pageLineTime.Size = new System.Drawing.Size(606, 178);
            this.pageLineTime.TabIndex = 3;
            this.pageLineTime.Text = "Линия времени";
            // 
            // elementHostLineTime
            // 
            this.elementHostLineTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHostLineTime.Location = new System.Drawing.Point(3, 3);
            this.elementHostLineTime.Name = "elementHostLineTime";
            this.elementHostLineTime.Size = new System.Drawing.Size(600, 172);
            this.elementHostLineTime.TabIndex = 0;
            this.elementHostLineTime.Text = "elementHostLineTime";
            this.elementHostLineTime.Child = this.lineTime;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(300, 562);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(219, 24);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "Подписать, зашифровать и отправить";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(525, 562);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 24);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelStatus
            // 
            this.panelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelStatus.Controls.Add(this.pnlStatus);
            this.panelStatus.Controls.Add(this.lblReportFormName);
            this.panelStatus.Controls.Add(this.txtNumber);
            this.panelStatus.Controls.Add(this.lblNumber);
            this.panelStatus.Controls.Add(this.txtDateOutcoming);
            this.panelStatus.Controls.Add(this.lblDateOutcoming);
            this.panelStatus.Location = new System.Drawing.Point(7, 11);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(611, 27);
            this.panelStatus.TabIndex = 66;
            // 
            // pnlStatus
            // 
            this.pnlStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Controls.Add(this.lblSt);
            this.pnlStatus.Location = new System.Drawing.Point(341, 1);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(270, 22);
            this.pnlStatus.TabIndex = 73;
            this.pnlStatus.LocationChanged += new System.EventHandler(this.pnlStatus_LocationChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblStatus.Location = new System.Drawing.Point(53, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 73;
            // 
            // lblSt
            // 
            this.lblSt.AutoSize = true;
            this.lblSt.Location = new System.Drawing.Point(3, 4);
            this.lblSt.Name = "lblSt";
            this.lblSt.Size = new System.Drawing.Size(44, 13);
            this.lblSt.TabIndex = 72;
            this.lblSt.Text = "Статус:";
            // 
            // lblReportFormName
            // 
            this.lblReportFormName.AutoSize = true;
            this.lblReportFormName.Location = new System.Drawing.Point(335, 4);
            this.lblReportFormName.Name = "lblReportFormName";
            this.lblReportFormName.Size = new System.Drawing.Size(0, 13);
            this.lblReportFormName.TabIndex = 72;
            // 
            // txtNumber
            // 
            this.txtNumber.Location = new System.Drawing.Point(30, 1);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.ReadOnly = true;
            this.txtNumber.Size = new System.Drawing.Size(59, 20);
            this.txtNumber.TabIndex = 69;
            // 
            // lblNumber
            // 
            this.lblNumber.AutoSize = true;
            this.lblNumber.Location = new System.Drawing.Point(3, 4);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(21, 13);
            this.lblNumber.TabIndex = 68;
            this.lblNumber.Text = "№ ";
            // 
            // txtDateOutcoming
            // 
            this.txtDateOutcoming.Location = new System.Drawing.Point(198, 1);
            this.txtDateOutcoming.Name = "txtDateOutcoming";
            this.txtDateOutcoming.ReadOnly = true;
            this.txtDateOutcoming.Size = new System.Drawing.Size(107, 20);
            this.txtDateOutcoming.TabIndex = 66;
            // 
            // lblDateOutcoming
            // 
            this.lblDateOutcoming.AutoSize = true;
            this.lblDateOutcoming.Location = new System.Drawing.Point(121, 4);
            this.lblDateOutcoming.Name = "lblDateOutcoming";
            this.lblDateOutcoming.Size = new System.Drawing.Size(71, 13);
            this.lblDateOutcoming.TabIndex = 67;
            this.lblDateOutcoming.Text = "Отправлено:";
            // 
            // panelAddresses
            // 
            this.panelAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAddresses.Controls.Add(this.hostFrom);
            this.panelAddresses.Controls.Add(this.pnlReportData);
            this.panelAddresses.Controls.Add(this.hostRecipient);
            this.panelAddresses.Controls.Add(this.panelSubject);
            this.panelAddresses.Controls.Add(this.lblRecipient);
            this.panelAddresses.Controls.Add(this.lblFrom);
            this.panelAddresses.Location = new System.Drawing.Point(7, 41);
            this.panelAddresses.Name = "panelAddresses";
            this.panelAddresses.Size = new System.Drawing.Size(618, 225);
            this.panelAddresses.TabIndex = 67;
            // 
            // hostFrom
            // 
            this.hostFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hostFrom.Location = new System.Drawing.Point(123, 2);
            this.hostFrom.Name = "hostFrom";
            this.hostFrom.Size = new System.Drawing.Size(493, 54);
            this.hostFrom.TabIndex = 78;
            this.hostFrom.Text = "elementHost1";
            this.hostFrom.Child = this.controlFrom;
            // 
            // pnlReportData
            // 
            this.pnlReportData.Controls.Add(this.lblReportType);
            this.pnlReportData.Controls.Add(this.lblSReportType);
            this.pnlReportData.Controls.Add(this.lblReportPeriod);
            this.pnlReportData.Controls.Add(this.lblSReportPeriod);
            this.pnlReportData.Location = new System.Drawing.Point(-1, 178);
            this.pnlReportData.Name = "pnlReportData";
            this.pnlReportData.Size = new System.Drawing.Size(569, 46);
            this.pnlReportData.TabIndex = 3;
            // 
            // lblReportType
            // 
            this.lblReportType.AutoSize = true;
            this.lblReportType.Location = new System.Drawing.Point(123, 30);
            this.lblReportType.Name = "lblReportType";
            this.lblReportType.Size = new System.Drawing.Size(35, 13);
            this.lblReportType.TabIndex = 3;
            this.lblReportType.Text = "label3";
            // 
            // lblSReportType
            // 
            this.lblSReportType.AutoSize = true;
            this.lblSReportType.Location = new System.Drawing.Point(3, 30);
            this.lblSReportType.Name = "lblSReportType";
            this.lblSReportType.Size = new System.Drawing.Size(86, 13);
            this.lblSReportType.TabIndex = 2;
            this.lblSReportType.Text = "Вид документа:";
            // 
            // lblReportPeriod
            // 
            this.lblReportPeriod.AutoSize = true;
            this.lblReportPeriod.Location = new System.Drawing.Point(123, 4);
            this.lblReportPeriod.Name = "lblReportPeriod";
            this.lblReportPeriod.Size = new System.Drawing.Size(35, 13);
            this.lblReportPeriod.TabIndex = 1;
            this.lblReportPeriod.Text = "label1";
            // 
            // lblSReportPeriod
            // 
            this.lblSReportPeriod.AutoSize = true;
            this.lblSReportPeriod.Location = new System.Drawing.Point(3, 4);
            this.lblSReportPeriod.Name = "lblSReportPeriod";
            this.lblSReportPeriod.Size = new System.Drawing.Size(107, 13);
            this.lblSReportPeriod.TabIndex = 0;
            this.lblSReportPeriod.Text = "Период отчетности:";
            // 
            // hostRecipient
            // 
            this.hostRecipient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hostRecipient.Location = new System.Drawing.Point(123, 54);
            this.hostRecipient.Name = "hostRecipient";
            this.hostRecipient.Size = new System.Drawing.Size(493, 69);
            this.hostRecipient.TabIndex = 76;
            this.hostRecipient.Text = "elementHost1";
            this.hostRecipient.Child = this.recipientsList;
            // 
            // panelSubject
            // 
            this.panelSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSubject.Controls.Add(this.cbMethodDelivery);
            this.panelSubject.Controls.Add(this.lblMethodDelivery);
            this.panelSubject.Controls.Add(this.txtSubject);
            this.panelSubject.Controls.Add(this.lblSubject);
            this.panelSubject.Location = new System.Drawing.Point(-2, 124);
            this.panelSubject.Name = "panelSubject";
            this.panelSubject.Size = new System.Drawing.Size(621, 49);
            this.panelSubject.TabIndex = 75;
            // 
            // cbMethodDelivery
            // 
            this.cbMethodDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMethodDelivery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMethodDelivery.FormattingEnabled = true;
            this.cbMethodDelivery.Location = new System.Drawing.Point(126, 27);
            this.cbMethodDelivery.Name = "cbMethodDelivery";
            this.cbMethodDelivery.Size = new System.Drawing.Size(487, 21);
            this.cbMethodDelivery.TabIndex = 77;
            // 
            // lblMethodDelivery
            // 
            this.lblMethodDelivery.AutoSize = true;
            this.lblMethodDelivery.Location = new System.Drawing.Point(3, 31);
            this.lblMethodDelivery.Name = "lblMethodDelivery";
            this.lblMethodDelivery.Size = new System.Drawing.Size(113, 13);
            this.lblMethodDelivery.TabIndex = 76;
            this.lblMethodDelivery.Text = "Контроль получения:";
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.Location = new System.Drawing.Point(125, 1);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(489, 20);
            this.txtSubject.TabIndex = 74;
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(4, 4);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(37, 13);
            this.lblSubject.TabIndex = 75;
            this.lblSubject.Text = "Тема:";
            // 
            // lblRecipient
            // 
            this.lblRecipient.AutoSize = true;
            this.lblRecipient.Location = new System.Drawing.Point(2, 59);
            this.lblRecipient.Name = "lblRecipient";
            this.lblRecipient.Size = new System.Drawing.Size(69, 13);
            this.lblRecipient.TabIndex = 74;
            this.lblRecipient.Text = "Получатель:";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(2, 7);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(76, 13);
            this.lblFrom.TabIndex = 66;
            this.lblFrom.Text = "Отправитель:";
            // 
            // panelNote
            // 
            this.panelNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNote.Controls.Add(this.lblNote);
            this.panelNote.Controls.Add(this.txtNote);
            this.panelNote.Location = new System.Drawing.Point(7, 481);
            this.panelNote.Name = "panelNote";
            this.panelNote.Size = new System.Drawing.Size(619, 77);
            this.panelNote.TabIndex = 70;
            // 
            // lblNote
            // 
            this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(5, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(95, 13);
            this.lblNote.TabIndex = 71;
            this.lblNote.Text = "Мое примечание:";
            // 
            // txtNote
            // 
            this.txtNote.AcceptsReturn = true;
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Location = new System.Drawing.Point(6, 17);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(603, 58);
            this.txtNote.TabIndex = 70;
            // 
            // btnReject
            // 
            this.btnReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReject.Location = new System.Drawing.Point(75, 562);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new System.Drawing.Size(219, 23);
            this.btnReject.TabIndex = 7;
            this.btnReject.Text = "Отправить отрицательный протокол";
            this.btnReject.UseVisualStyleBackColor = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpdate.Location = new System.Drawing.Point(12, 562);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(164, 23);
            this.btnUpdate.TabIndex = 80;
            this.btnUpdate.Text = "Обновить сообщение";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            // 
            // Properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(632, 596);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.panelNote);
            this.Controls.Add(this.panelAddresses);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl1);
            this.MinimumSize = new System.Drawing.Size(600, 530);
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Создание исходящего";
            this.Activated += new System.EventHandler(this.FormOutcoming_Activated);
            this.tabControl1.ResumeLayout(false);
            this.pageCommon.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            this.pageAttachment.ResumeLayout(false);
            this.pageDocument.ResumeLayout(false);
            this.pageLineTime.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.panelAddresses.ResumeLayout(false);
            this.panelAddresses.PerformLayout();
            this.pnlReportData.ResumeLayout(false);
            this.pnlReportData.PerformLayout();
            this.panelSubject.ResumeLayout(false);
            this.panelSubject.PerformLayout();
            this.panelNote.ResumeLayout(false);
            this.panelNote.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
