/*
 * Shows a user's details in a dialog with three tabs: general data with a group list, a grid of
 * certificates, and the last synchronisation time with an update button. Derived classes attach
 * their own handlers through the protected Set… methods, fill the controls with DataLoads, and
 * write edits back with DataSave. The protected lists listGroups and listCert are the shared data.
 * The group list box is rebuilt from listGroups, and the certificate grid is bound to listCert
 * once, when the form loads. Any edit to the e-mail, Diadoc id, admin flag or groups enables the
 * Save button. Certificate wraps an X509Certificate2 so that each grid column reads one of its
 * string properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO;
using GALRIRIX.Economic.Subjects;

namespace GALRIRIX.User.UI
{
	/// <summary>
	/// Base dialog that holds the controls and the enable and disable rules. Loading, saving, group
	/// editing and the update action depend on the handlers and data a caller supplies through the
	/// protected members.
	/// </summary>
	public class Properties : Form
	{
		protected bool canGetListCertificates;
		/// <summary>
		/// Column descriptions built in FormUser_Load. RefreshGrid reads them, so it can run only
		/// after Load has filled this array.
		/// </summary>
		private ColumnInfo[] cols;
		/// <summary>
		/// Mirrors the last value given to ReadOnly. The group-selection and change handlers read
		/// it to keep Edit and Delete disabled while the form is read-only.
		/// </summary>
		private bool readOnly;

	    #region Подконтрольные поля формы
		private IContainer components;
		private TabControl tabControl1;
		private TabPage pageCommon;
		private TabPage pageCertificate;
		private Button btnClose;
		private ListBox lbGroups;
		private Label lblGroups;
		private CheckBox chbAdmin;
		private TextBox txtNameMiddle;
		private TextBox txtNameFirst;
		private TextBox txtNameLast;
		private Label lblNameMiddle;
		private Label lblNameFirst;
		private Label lblNameLast;
		private TextBox txtEmail;
		private Label lblEmail;
		private Xceed.Grid.GridControl gridCertificate;
		private Xceed.Grid.DataRow dataRow;
		private Xceed.Grid.ColumnManagerRow columnManagerRow;
		private LinkLabel lnkShowCert;
		private TabPage pageState;
		private Button btnUpdate;
		private TextBox txtDateLastSynch;
		private Label lblDateLastSynch;
		private Button btnOK;
		private Label lblInfoOfflineMode;
		private LinkLabel lnkEdit;
		private LinkLabel lnkDelete;
		private LinkLabel lnkAdd;
		private Label lblIdDiadoc;
		private TextBox txtIdDiadoc;
        private LinkLabel lnkClient;
        private Label lblClinet;
        #endregion

        /// <summary>
        /// Список групп
        /// </summary>
        protected IList<IGroup> listGroups = new List<IGroup>();
		
		/// <summary>
		/// Список сертификатов
		/// </summary>
		protected IList<Certificate> listCert = new List<Certificate>();

        /// <summary>
        /// When false, DataLoads disables the update button and shows the offline notice. Set it
        /// before DataLoads runs.
        /// </summary>
        protected bool canUpdateClient = true;
		/// <summary>
		/// Wires the change handlers and starts with Save, Edit and Delete disabled. Nothing counts
		/// as edited until a change event fires, and no group is selected yet.
		/// </summary>
		public Properties ()
		{
			InitializeComponent ();
			// E-mail, Diadoc id and the admin flag are the only fields here that mark the form as
			// changed. The name boxes are read-only in the designer.
			txtEmail.TextChanged += new EventHandler (SomethingChanged);
			txtIdDiadoc.TextChanged += new EventHandler (SomethingChanged);
			chbAdmin.CheckedChanged += new EventHandler (SomethingChanged);
			lbGroups.SelectedIndexChanged +=	new EventHandler (lbGroups_SelectedIndexChanged);
			lnkDelete.Click +=	new EventHandler (lnkDelete_Clicked);
			// Edit and Delete stay off until lbGroups_SelectedIndexChanged sees a selection on a
			// form that is not read-only.
			lnkDelete.Enabled = lnkEdit.Enabled = false;
			btnOK.Enabled = false;
		}

		/// <summary>
		/// Runs on the form's Load event, after the constructor and after any data a derived class
		/// set beforehand. The grid therefore shows whatever listCert holds at this moment.
		/// </summary>
		private void FormUser_Load (object sender, EventArgs e)
		{
			// The first two column names match Certificate.SerialNumber and Certificate.NotAfter,
			// with widths of 100 and 120. Type and Cert are also bound, with width 0 and extra
			// flags passed to GridHelper.MakeColumn.
			cols = new ColumnInfo[] {
				GridHelper.MakeColumn ("SerialNumber", "Серийный номер", 100, true),
				GridHelper.MakeColumn ("NotAfter",	"Срок действия", 120, true),
				GridHelper.MakeColumn ("Type", "Тип", 0, true, false, true, false),
				GridHelper.MakeColumn ("Cert", "", 0, true, false, true, false)
			};
			RefreshGrid ();
		}

		/// <summary>
		/// Binds gridCertificate to listCert using the columns in cols, then sizes the columns and
		/// lets rows grow to fit their content.
		/// </summary>
		private	void RefreshGrid ()
		{
			// BeginInit and EndInit bracket the setup so the grid applies all the changes in one
			// batch.
			gridCertificate.BeginInit ();
			GridHelper.SetUpGrid (gridCertificate, new GridInfo ((System.Collections.IList)cols), (System.Collections.IList)listCert);
			// Sets widths for the columns from index 0 through cols.Length, which covers all four
			// columns.
			GridHelper.SetXceedColumnWidth (gridCertificate, 0, cols.Length);
			gridCertificate.DataRowTemplate.AutoHeightMode = Xceed.Grid.AutoHeightMode.WithContent;
			// The handler goes on the template's cells so that double-clicking a certificate cell
			// opens it. This runs once per Load, so the handlers are attached only once.
			foreach (Xceed.Grid.DataCell cel in gridCertificate.DataRowTemplate.Cells) {
				cel.DoubleClick +=	new EventHandler (gridCertificate_DoubleClick);
			}
			gridCertificate.EndInit ();
		}


		/// <summary>
		/// The same handler serves both a double-click on a group and the Edit link. Edit is
		/// enabled only while a group is selected and the form is not read-only.
		/// </summary>
		protected void	SetListBoxGroupsDoubleClick (EventHandler handler)
		{
			lbGroups.DoubleClick += handler;
			lnkEdit.Click += handler;
		}

		/// <summary>
		/// Attaches the caller's update action to btnUpdate. DataLoads enables that button only
		/// when canUpdateClient is true.
		/// </summary>
		protected void SetButtonUpdateClick (EventHandler handler)
		{
			btnUpdate.Click += handler;
		}

		/// <summary>
		/// The handler runs on click before the dialog closes, because btnOK carries
		/// DialogResult.OK.
		/// </summary>
		protected void	SetButtonOKClick (EventHandler handler)
		{
			btnOK.Click += handler;
		}

		/// <summary>
		/// Adding a group is left entirely to the caller. After changing listGroups, the handler
		/// should call UpdateListGroups so the list box matches.
		/// </summary>
		protected void	SetAddGroupClicked (EventHandler handler)
		{
			lnkAdd.Click += handler;
		}

        protected void SetClientClicked(EventHandler handler)
        {
            lnkClient.Click += handler;
        }

		/// <summary>
		/// Copies user fields into the controls, appends the user's groups, and sets the update and
		/// offline state. Setting Email, Diadoc id and the admin flag raises SomethingChanged,
		/// which enables Save, so the method disables Save again as its last step.
		/// </summary>
		protected	void DataLoads (IUser u)
		{
			txtNameFirst.Text = u.FirstName;
			txtNameLast.Text = u.LastName;
			txtNameMiddle.Text = u.MiddleName;
			txtEmail.Text = u.Email;
			txtIdDiadoc.Text = u.id_Diadoc;
			chbAdmin.Checked = u.isAdministrator;
			// Shown as the default string form of DateLastSynch, which follows the current
			// culture.
			txtDateLastSynch.Text = u.DateLastSynch.ToString ();
		    lnkClient.Text = u.Client.GlobalName;

			// Groups are appended to whatever listGroups already holds. Calling this twice on one
			// form lists each group twice.
			foreach (IGroup gr in u.Groups) {
				listGroups.Add (gr);
			}
			UpdateListGroups ();
			// Uses the grid's current row at this moment, before Load binds the grid.
			// gridCertificate_CurrentRowChanged updates it after that.
			lnkShowCert.Enabled = (gridCertificate.CurrentRow != null);

			btnUpdate.Enabled = canUpdateClient;
			// An empty string clears the offline notice the designer puts in place. The notice
			// stays only when updates are not allowed.
			lblInfoOfflineMode.Text = canUpdateClient ? string.Empty : "Обновление абонента в режиме \"offline\" невозможно";
			// Must stay after the field assignments above. Those raise change events that would
			// otherwise leave Save enabled for an unedited user.
			btnOK.Enabled = false;
		}

        /// <summary>
        /// Writes back only the three editable fields: e-mail, admin flag and Diadoc id. Names come
        /// from read-only boxes, and groups live in listGroups for the caller to handle.
        /// </summary>
        protected void DataSave(IUser u)
        {
            u.Email = txtEmail.Text;
            u.isAdministrator = chbAdmin.Checked;
            u.id_Diadoc = txtIdDiadoc.Text;
        }

		/// <summary>
		/// The assigned value is not read. Any assignment, true or false, changes the window
		/// caption.
		/// </summary>
		public bool IsMyInfo
		{
		    set { 
                Text = "Мои реквизиты";
            }
		}

	    /// <summary>
	    /// Write-only. It locks the e-mail box and disables the admin flag and the Add link. The
	    /// stored readOnly value also keeps Edit and Delete disabled from the next selection or
	    /// change event on.
	    /// </summary>
	    public bool ReadOnly
	    {
	        set {
	            // The chained assignment sets the field and the text box from the same value.
	            readOnly = txtEmail.ReadOnly = value;
	            chbAdmin.Enabled = lnkAdd.Enabled = !value;
	        }
	    }

		/// <summary>
		/// Only true does anything: it makes the form read-only, hides Save and relabels Cancel as
		/// Close. Assigning false leaves the form as it is.
		/// </summary>
		public bool	ShowOnly
		{
		    set { 
			if (value) {
                ReadOnly = true;
                btnOK.Visible = false;
                btnClose.Text = "Закрыть";
			}
		}
		}

		/// <summary>
		/// Attached to each data cell in RefreshGrid, so a double-click on any certificate cell
		/// opens it.
		/// </summary>
		private void gridCertificate_DoubleClick (object sender, EventArgs e)
		{
			ShowCertificate ();
		}

		private void lnkShowCert_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowCertificate ();
		}

		/// <summary>
		/// Opens the system certificate viewer for the grid's current row. Does nothing when no row
		/// is current.
		/// </summary>
		private void ShowCertificate ()
		{
			if (gridCertificate.CurrentRow == null) {
				return;
			}

			Xceed.Grid.DataRow dataRow = gridCertificate.CurrentRow as Xceed.Grid.DataRow;
			// The bound object is the Certificate item from listCert behind this row.
			Certificate cert = (Certificate)dataRow.SourceObject;
			
			// The form handle makes the viewer a child of this dialog.
			X509Certificate2UI.DisplayCertificate (cert.Cert, this.Handle);
		}
		
		/// <summary>
		/// Keeps the Show link enabled only while a grid row is current.
		/// </summary>
		private void gridCertificate_CurrentRowChanged (object sender, EventArgs e)
		{
			lnkShowCert.Enabled = (gridCertificate.CurrentRow != null);
		}

		/// <summary>
		/// Edit and Delete need both an editable form and a selected group. SelectedIndex is -1
		/// when nothing is selected.
		/// </summary>
		private void lbGroups_SelectedIndexChanged (object sender, EventArgs e)
		{
			lnkDelete.Enabled = lnkEdit.Enabled = (!readOnly && lbGroups.SelectedIndex >= 0);
		}

		/// <summary>
		/// Shared handler for edits. It marks the form as changed by enabling Save and rechecks
		/// Edit and Delete against the selection and readOnly.
		/// </summary>
		protected void SomethingChanged (object o, EventArgs e)
		{
			lnkDelete.Enabled = lnkEdit.Enabled = (!readOnly && lbGroups.SelectedIndex >= 0);
			btnOK.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the list box from listGroups in order, showing each GroupName. Item indexes
		/// then line up with listGroups indexes.
		/// </summary>
		protected	void UpdateListGroups ()
		{
			lbGroups.Items.Clear ();
			foreach (IGroup gr in listGroups) {
				lbGroups.Items.Add (gr.GroupName);
			}
		}
		
		/// <summary>
		/// Removes the selected group from listGroups, redraws the list and marks the form as
		/// changed. For example, with groups A, B and C and index 1 selected, B is removed, the box
		/// shows A and C, and Save is enabled.
		/// </summary>
		private void lnkDelete_Clicked (object sender, EventArgs e)
		{
			// Guards against an empty list or no selection, where indexing listGroups would fail.
			if (listGroups.Count <= 0 || lbGroups.SelectedIndex < 0) {
				return;
			}
			
			IGroup gr = listGroups [lbGroups.SelectedIndex];
			// Remove deletes the first entry equal to gr. That is the selected entry unless an
			// equal group appears earlier in the list.
			listGroups.Remove (gr);
			UpdateListGroups ();
			// Runs after the rebuild so that Edit and Delete are rechecked against the new
			// selection state.
			SomethingChanged (sender, e);
		}

        #region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Disposes the designer's component container only on an explicit dispose, and only if
			// one was created.
			if (disposing && components != null) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()	{
		    // Designer-built layout. Controls are created, then each is configured, then pages and
		    // buttons are added to the form.
		    this.tabControl1 = new System.Windows.Forms.TabControl();
		    this.pageCommon = new System.Windows.Forms.TabPage();
		    this.lnkClient = new System.Windows.Forms.LinkLabel();
		    this.lblClinet = new System.Windows.Forms.Label();
		    this.lblIdDiadoc = new System.Windows.Forms.Label();
		    this.txtIdDiadoc = new System.Windows.Forms.TextBox();
		    this.lnkEdit = new System.Windows.Forms.LinkLabel();
		    this.lnkDelete = new System.Windows.Forms.LinkLabel();
		    this.lnkAdd = new System.Windows.Forms.LinkLabel();
		    this.txtEmail = new System.Windows.Forms.TextBox();
		    this.lblEmail = new System.Windows.Forms.Label();
		    this.txtNameMiddle = new System.Windows.Forms.TextBox();
		    this.txtNameFirst = new System.Windows.Forms.TextBox();
		    this.txtNameLast = new System.Windows.Forms.TextBox();
		    this.lblNameMiddle = new System.Windows.Forms.Label();
		    this.lblNameFirst = new System.Windows.Forms.Label();
		    this.lblNameLast = new System.Windows.Forms.Label();
		    this.chbAdmin = new System.Windows.Forms.CheckBox();
		    this.lblGroups = new System.Windows.Forms.Label();
		    this.lbGroups = new System.Windows.Forms.ListBox();
		    this.pageCertificate = new System.Windows.Forms.TabPage();
		    this.lnkShowCert = new System.Windows.Forms.LinkLabel();
		    this.gridCertificate = new Xceed.Grid.GridControl();
		    this.dataRow = new Xceed.Grid.DataRow();
		    this.columnManagerRow = new Xceed.Grid.ColumnManagerRow();
		    this.pageState = new System.Windows.Forms.TabPage();
		    this.lblInfoOfflineMode = new System.Windows.Forms.Label();
		    this.btnUpdate = new System.Windows.Forms.Button();
		    this.txtDateLastSynch = new System.Windows.Forms.TextBox();
		    this.lblDateLastSynch = new System.Windows.Forms.Label();
		    this.btnClose = new System.Windows.Forms.Button();
		    this.btnOK = new System.Windows.Forms.Button();
		    // Layout is suspended while properties are set, and resumed at the end so the layout
		    // runs once.
		    this.tabControl1.SuspendLayout();
		    this.pageCommon.SuspendLayout();
		    this.pageCertificate.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.gridCertificate)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.dataRow)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).BeginInit();
		    this.pageState.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // tabControl1
		    // 
		    this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.tabControl1.Controls.Add(this.pageCommon);
		    this.tabControl1.Controls.Add(this.pageCertificate);
		    this.tabControl1.Controls.Add(this.pageState);
		    this.tabControl1.Location = new System.Drawing.Point(12, 12);
		    this.tabControl1.Name = "tabControl1";
		    this.tabControl1.SelectedIndex = 0;
		    this.tabControl1.Size = new System.Drawing.Size(478, 290);
		    this.tabControl1.TabIndex = 1;
		    // 
		    // pageCommon
		    // 
		    this.pageCommon.BackColor = System.Drawing.SystemColors.Control;
		    this.pageCommon.Controls.Add(this.lnkClient);
		    this.pageCommon.Controls.Add(this.lblClinet);
		    this.pageCommon.Controls.Add(this.lblIdDiadoc);
		    this.pageCommon.Controls.Add(this.txtIdDiadoc);
		    this.pageCommon.Controls.Add(this.lnkEdit);
		    this.pageCommon.Controls.Add(this.lnkDelete);
		    this.pageCommon.Controls.Add(this.lnkAdd);
		    this.pageCommon.Controls.Add(this.txtEmail);
		    this.pageCommon.Controls.Add(this.lblEmail);
		    this.pageCommon.Controls.Add(this.txtNameMiddle);
		    this.pageCommon.Controls.Add(this.txtNameFirst);
		    this.pageCommon.Controls.Add(this.txtNameLast);
		    this.pageCommon.Controls.Add(this.lblNameMiddle);
		    this.pageCommon.Controls.Add(this.lblNameFirst);
		    this.pageCommon.Controls.Add(this.lblNameLast);
		    this.pageCommon.Controls.Add(this.chbAdmin);
		    this.pageCommon.Controls.Add(this.lblGroups);
		    this.pageCommon.Controls.Add(this.lbGroups);
		    this.pageCommon.Location = new System.Drawing.Point(4, 22);
		    this.pageCommon.Name = "pageCommon";
		    this.pageCommon.Padding = new System.Windows.Forms.Padding(3);
		    this.pageCommon.Size = new System.Drawing.Size(470, 264);
		    this.pageCommon.TabIndex = 0;
		    this.pageCommon.Text = "Общие";
		    // 
		    // lnkClient
		    // 
		    this.lnkClient.AutoSize = true;
		    this.lnkClient.Location = new System.Drawing.Point(134, 86);
		    this.lnkClient.Name = "lnkClient";
		    this.lnkClient.Size = new System.Drawing.Size(0, 13);
		    this.lnkClient.TabIndex = 81;
		    // 
		    // lblClinet
		    // 
		    this.lblClinet.AutoSize = true;
		    this.lblClinet.Location = new System.Drawing.Point(6, 86);
		    this.lblClinet.Name = "lblClinet";
		    this.lblClinet.Size = new System.Drawing.Size(73, 13);
		    this.lblClinet.TabIndex = 80;
		    this.lblClinet.Text = "От абонента:";
		    // 
		    // lblIdDiadoc
		    // 
		    this.lblIdDiadoc.Location = new System.Drawing.Point(6, 110);
		    this.lblIdDiadoc.Name = "lblIdDiadoc";
		    this.lblIdDiadoc.Size = new System.Drawing.Size(125, 28);
		    this.lblIdDiadoc.TabIndex = 79;
		    this.lblIdDiadoc.Text = "Идентификационный номер ящика Диадок:";
		    // 
		    // txtIdDiadoc
		    // 
		    this.txtIdDiadoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.txtIdDiadoc.Location = new System.Drawing.Point(137, 110);
		    this.txtIdDiadoc.Name = "txtIdDiadoc";
		    this.txtIdDiadoc.Size = new System.Drawing.Size(327, 20);
		    this.txtIdDiadoc.TabIndex = 78;
		    // 
		    // lnkEdit
		    // 
		    this.lnkEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.lnkEdit.AutoSize = true;
		    this.lnkEdit.Location = new System.Drawing.Point(380, 186);
		    this.lnkEdit.Name = "lnkEdit";
		    this.lnkEdit.Size = new System.Drawing.Size(84, 13);
		    this.lnkEdit.TabIndex = 76;
		    this.lnkEdit.TabStop = true;
		    this.lnkEdit.Text = "Редактировать";
		    // 
		    // lnkDelete
		    // 
		    this.lnkDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.lnkDelete.AutoSize = true;
		    this.lnkDelete.Location = new System.Drawing.Point(380, 208);
		    this.lnkDelete.Name = "lnkDelete";
		    this.lnkDelete.Size = new System.Drawing.Size(50, 13);
		    this.lnkDelete.TabIndex = 77;
		    this.lnkDelete.TabStop = true;
		    this.lnkDelete.Text = "Удалить";
		    // The designer also routes the Delete link's LinkClicked event to lnkDelete_Clicked.
		    this.lnkDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDelete_Clicked);
		    // 
		    // lnkAdd
		    // 
		    this.lnkAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.lnkAdd.AutoSize = true;
		    this.lnkAdd.Location = new System.Drawing.Point(380, 164);
		    this.lnkAdd.Name = "lnkAdd";
		    this.lnkAdd.Size = new System.Drawing.Size(57, 13);
		    this.lnkAdd.TabIndex = 75;
		    this.lnkAdd.TabStop = true;
		    this.lnkAdd.Text = "Добавить";
		    // 
		    // txtEmail
		    // 
		    this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.txtEmail.Location = new System.Drawing.Point(137, 238);
		    this.txtEmail.Name = "txtEmail";
		    this.txtEmail.Size = new System.Drawing.Size(327, 20);
		    this.txtEmail.TabIndex = 74;
		    // 
		    // lblEmail
		    // 
		    this.lblEmail.AutoSize = true;
		    this.lblEmail.Location = new System.Drawing.Point(6, 241);
		    this.lblEmail.Name = "lblEmail";
		    this.lblEmail.Size = new System.Drawing.Size(38, 13);
		    this.lblEmail.TabIndex = 73;
		    this.lblEmail.Text = "E-mail:";
		    // 
		    // txtNameMiddle
		    // 
		    this.txtNameMiddle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.txtNameMiddle.Location = new System.Drawing.Point(137, 58);
		    this.txtNameMiddle.Name = "txtNameMiddle";
		    // The three name boxes are read-only here. DataSave never writes names back.
		    this.txtNameMiddle.ReadOnly = true;
		    this.txtNameMiddle.Size = new System.Drawing.Size(327, 20);
		    this.txtNameMiddle.TabIndex = 72;
		    // 
		    // txtNameFirst
		    // 
		    this.txtNameFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.txtNameFirst.Location = new System.Drawing.Point(137, 34);
		    this.txtNameFirst.Name = "txtNameFirst";
		    this.txtNameFirst.ReadOnly = true;
		    this.txtNameFirst.Size = new System.Drawing.Size(327, 20);
		    this.txtNameFirst.TabIndex = 71;
		    // 
		    // txtNameLast
		    // 
		    this.txtNameLast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.txtNameLast.Location = new System.Drawing.Point(137, 11);
		    this.txtNameLast.Name = "txtNameLast";
		    this.txtNameLast.ReadOnly = true;
		    this.txtNameLast.Size = new System.Drawing.Size(327, 20);
		    this.txtNameLast.TabIndex = 70;
		    // 
		    // lblNameMiddle
		    // 
		    this.lblNameMiddle.AutoSize = true;
		    this.lblNameMiddle.Location = new System.Drawing.Point(6, 61);
		    this.lblNameMiddle.Name = "lblNameMiddle";
		    this.lblNameMiddle.Size = new System.Drawing.Size(57, 13);
		    this.lblNameMiddle.TabIndex = 69;
		    this.lblNameMiddle.Text = "Отчество:";
		    // 
		    // lblNameFirst
		    // 
		    this.lblNameFirst.AutoSize = true;
		    this.lblNameFirst.Location = new System.Drawing.Point(6, 37);
		    this.lblNameFirst.Name = "lblNameFirst";
		    this.lblNameFirst.Size = new System.Drawing.Size(32, 13);
		    this.lblNameFirst.TabIndex = 68;
		    this.lblNameFirst.Text = "Имя:";
		    // 
		    // lblNameLast
		    // 
		    this.lblNameLast.AutoSize = true;
		    this.lblNameLast.Location = new System.Drawing.Point(6, 14);
		    this.lblNameLast.Name = "lblNameLast";
		    this.lblNameLast.Size = new System.Drawing.Size(59, 13);
		    this.lblNameLast.TabIndex = 67;
		    this.lblNameLast.Text = "Фамилия:";
		    // 
		    // chbAdmin
		    // 
		    this.chbAdmin.AutoSize = true;
		    this.chbAdmin.Location = new System.Drawing.Point(137, 138);
		    this.chbAdmin.Name = "chbAdmin";
		    this.chbAdmin.Size = new System.Drawing.Size(168, 17);
		    this.chbAdmin.TabIndex = 2;
		    this.chbAdmin.Text = "является администратором";
		    this.chbAdmin.UseVisualStyleBackColor = true;
		    // 
		    // lblGroups
		    // 
		    this.lblGroups.AutoSize = true;
		    this.lblGroups.Location = new System.Drawing.Point(6, 164);
		    this.lblGroups.Name = "lblGroups";
		    this.lblGroups.Size = new System.Drawing.Size(47, 13);
		    this.lblGroups.TabIndex = 1;
		    this.lblGroups.Text = "Группы:";
		    // 
		    // lbGroups
		    // 
		    this.lbGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.lbGroups.FormattingEnabled = true;
		    this.lbGroups.Location = new System.Drawing.Point(137, 162);
		    this.lbGroups.Name = "lbGroups";
		    this.lbGroups.ScrollAlwaysVisible = true;
		    this.lbGroups.Size = new System.Drawing.Size(237, 69);
		    this.lbGroups.TabIndex = 0;
		    // 
		    // pageCertificate
		    // 
		    this.pageCertificate.BackColor = System.Drawing.SystemColors.Control;
		    this.pageCertificate.Controls.Add(this.lnkShowCert);
		    this.pageCertificate.Controls.Add(this.gridCertificate);
		    this.pageCertificate.Location = new System.Drawing.Point(4, 22);
		    this.pageCertificate.Name = "pageCertificate";
		    this.pageCertificate.Padding = new System.Windows.Forms.Padding(3);
		    this.pageCertificate.Size = new System.Drawing.Size(470, 264);
		    this.pageCertificate.TabIndex = 1;
		    this.pageCertificate.Text = "Сертификаты";
		    // 
		    // lnkShowCert
		    // 
		    this.lnkShowCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this.lnkShowCert.AutoSize = true;
		    this.lnkShowCert.Location = new System.Drawing.Point(6, 228);
		    this.lnkShowCert.Name = "lnkShowCert";
		    this.lnkShowCert.Size = new System.Drawing.Size(75, 13);
		    this.lnkShowCert.TabIndex = 71;
		    this.lnkShowCert.TabStop = true;
		    this.lnkShowCert.Text = "Просмотреть";
		    this.lnkShowCert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowCert_LinkClicked);
		    // 
		    // gridCertificate
		    // 
		    this.gridCertificate.AllowCellNavigation = false;
		    this.gridCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		    this.gridCertificate.BorderStyle = System.Windows.Forms.BorderStyle.None;
		    // Rows are created from dataRow, whose cells RefreshGrid gives double-click handlers.
		    this.gridCertificate.DataRowTemplate = this.dataRow;
		    this.gridCertificate.FixedHeaderRows.Add(this.columnManagerRow);
		    this.gridCertificate.GridLineColor = System.Drawing.Color.Transparent;
		    this.gridCertificate.Location = new System.Drawing.Point(3, 3);
		    this.gridCertificate.Name = "gridCertificate";
		    // Certificates can only be viewed in the grid, not edited.
		    this.gridCertificate.ReadOnly = true;
		    this.gridCertificate.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		    this.gridCertificate.Size = new System.Drawing.Size(440, 222);
		    this.gridCertificate.TabIndex = 70;
		    this.gridCertificate.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
		    // Keeps lnkShowCert enabled only while a row is current.
		    this.gridCertificate.CurrentRowChanged += new System.EventHandler(this.gridCertificate_CurrentRowChanged);
		    // 
		    // pageState
		    // 
		    this.pageState.BackColor = System.Drawing.SystemColors.Control;
		    this.pageState.Controls.Add(this.lblInfoOfflineMode);
		    this.pageState.Controls.Add(this.btnUpdate);
		    this.pageState.Controls.Add(this.txtDateLastSynch);
		    this.pageState.Controls.Add(this.lblDateLastSynch);
		    this.pageState.Location = new System.Drawing.Point(4, 22);
		    this.pageState.Name = "pageState";
		    this.pageState.Padding = new System.Windows.Forms.Padding(3);
		    this.pageState.Size = new System.Drawing.Size(470, 264);
		    this.pageState.TabIndex = 2;
		    this.pageState.Text = "Состояние";
		    // 
		    // lblInfoOfflineMode
		    // 
		    this.lblInfoOfflineMode.AutoSize = true;
		    this.lblInfoOfflineMode.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		    this.lblInfoOfflineMode.Location = new System.Drawing.Point(4, 40);
		    this.lblInfoOfflineMode.Name = "lblInfoOfflineMode";
		    this.lblInfoOfflineMode.Size = new System.Drawing.Size(279, 13);
		    this.lblInfoOfflineMode.TabIndex = 6;
		    // Shown by default, and cleared by DataLoads when canUpdateClient is true.
		    this.lblInfoOfflineMode.Text = "Обновление абонента в режиме \"offline\" невозможно";
		    // 
		    // btnUpdate
		    // 
		    this.btnUpdate.Location = new System.Drawing.Point(283, 10);
		    this.btnUpdate.Name = "btnUpdate";
		    this.btnUpdate.Size = new System.Drawing.Size(105, 23);
		    this.btnUpdate.TabIndex = 5;
		    this.btnUpdate.Text = "Обновить";
		    this.btnUpdate.UseVisualStyleBackColor = true;
		    // 
		    // txtDateLastSynch
		    // 
		    this.txtDateLastSynch.Location = new System.Drawing.Point(147, 12);
		    this.txtDateLastSynch.Name = "txtDateLastSynch";
		    this.txtDateLastSynch.ReadOnly = true;
		    this.txtDateLastSynch.Size = new System.Drawing.Size(130, 20);
		    this.txtDateLastSynch.TabIndex = 4;
		    // 
		    // lblDateLastSynch
		    // 
		    this.lblDateLastSynch.AutoSize = true;
		    this.lblDateLastSynch.Location = new System.Drawing.Point(4, 15);
		    this.lblDateLastSynch.Name = "lblDateLastSynch";
		    this.lblDateLastSynch.Size = new System.Drawing.Size(137, 13);
		    this.lblDateLastSynch.TabIndex = 3;
		    this.lblDateLastSynch.Text = "Данные пользователя на";
		    // 
		    // btnClose
		    // 
		    this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    // Closing with Cancel means the caller gets DialogResult.Cancel and the Save handler
		    // does not run.
		    this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.btnClose.Location = new System.Drawing.Point(415, 308);
		    this.btnClose.Name = "btnClose";
		    this.btnClose.Size = new System.Drawing.Size(75, 23);
		    this.btnClose.TabIndex = 0;
		    this.btnClose.Text = "Отмена";
		    this.btnClose.UseVisualStyleBackColor = true;
		    // 
		    // btnOK
		    // 
		    this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    // After the Save handler runs, the dialog closes with DialogResult.OK.
		    this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		    this.btnOK.Location = new System.Drawing.Point(325, 308);
		    this.btnOK.Name = "btnOK";
		    this.btnOK.Size = new System.Drawing.Size(80, 23);
		    this.btnOK.TabIndex = 2;
		    this.btnOK.Text = "Сохранить";
		    this.btnOK.UseVisualStyleBackColor = true;
		    // 
		    // Properties
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    // Escape presses this button, so it cancels the dialog the same way.
		    this.CancelButton = this.btnClose;
		    this.ClientSize = new System.Drawing.Size(502, 343);
		    this.Controls.Add(this.btnOK);
		    this.Controls.Add(this.btnClose);
		    this.Controls.Add(this.tabControl1);
		    this.MinimumSize = new System.Drawing.Size(442, 345);
		    this.Name = "Properties";
		    this.ShowInTaskbar = false;
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.Text = "Свойства пользователя";
		    // Wires FormUser_Load, which builds the grid columns and binds listCert.
		    this.Load += new System.EventHandler(this.FormUser_Load);
		    this.tabControl1.ResumeLayout(false);
		    this.pageCommon.ResumeLayout(false);
		    this.pageCommon.PerformLayout();
		    this.pageCertificate.ResumeLayout(false);
		    this.pageCertificate.PerformLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.gridCertificate)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.dataRow)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).EndInit();
		    this.pageState.ResumeLayout(false);
		    this.pageState.PerformLayout();
		    this.ResumeLayout(false);
        }
        #endregion
    }

	/// <summary>
	/// Row object for the certificate grid. Its property names are the column names used in
	/// FormUser_Load.
	/// </summary>
	public class Certificate
	{
		private X509Certificate2 _Cert;

		public Certificate (X509Certificate2 cert)
		{
			_Cert = cert;
		}

		/// <summary>
		/// Read from the wrapped certificate each time. Constructing with null fails only when a
		/// property is read.
		/// </summary>
		public string	SerialNumber {get { return _Cert.SerialNumber; }}
		
		/// <summary>
		/// The expiry as a short date in the current culture. For example, an expiry at the end of
		/// a day shows only the date part.
		/// </summary>
		public string	NotAfter	{get { return _Cert.NotAfter.ToShortDateString (); }}
		
		/// <summary>
		/// Always an empty string, so the Type column shows nothing.
		/// </summary>
		public string	Type { get { return string.Empty; } }
		
		/// <summary>
		/// ShowCertificate reads this to open the viewer. Setting it changes what every other
		/// property reports.
		/// </summary>
		public	X509Certificate2	Cert {get { return _Cert; } set { _Cert = value; }}
	}
}
