/*
 * Dialog that edits a service box's server-side fields (name, description, report form) and its
 * local extraction settings, or creates a new box for a client. Three flags, settable in any
 * order, each rerun SetEnabled, which decides what is editable and whether the save button shows.
 * On OK one database transaction covers the whole save: a new box is first registered on the
 * server and then stored locally, and an existing box is also sent to the server when its server
 * fields are editable and the connection is online. Any failure rolls back and keeps the dialog
 * open.
 */
namespace NORROTO
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    /// <summary>
    /// Properties of a service box: name, description, report form and the local extraction
    /// settings (automatic extraction and its folder). ShowOnly shows it with a close button only,
    /// ReadOnly locks every field, CanEditLocalSettingsService unlocks the local settings of a
    /// read-only box. On OK the fields are written into the loaded box.
    /// </summary>
    public class FormServiceBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed by ref to AuthenticateOnline, which may change it; while it is true, edits of an
        /// existing box are saved only locally.
        /// </summary>
        public bool offlineMode;
        public X509Certificate2 certificate;

        /// <summary>
        /// Null until DataLoad; a null box on OK means a new one is created for client.
        /// </summary>
        private IServiceBox serviceBox;
        private IEconomicMember client;
        private bool readOnly;
        private bool showOnly;
        private bool canEditLocalSettingsService;

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblFormName;
        private System.Windows.Forms.TextBox txtFormName;
        private System.Windows.Forms.CheckBox chkAutoExtract;
        private System.Windows.Forms.TextBox txtPathForExtract;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public FormServiceBox()
        {
            FormHelper.FixFormIcon(this);
            InitializeComponent();
            btnOK.Click += new EventHandler(btnOK_Click);
            btnPath.Click += new EventHandler(btnPath_Click);
            // Rerunning SetEnabled makes the folder button follow the checkbox.
            chkAutoExtract.CheckedChanged += delegate { SetEnabled(); };
        }

        /// <summary>
        /// A new service box of the client, added on the server on OK. The recipient groups of a
        /// box (whose links recipientGroupClick opens) come only once the box exists, so a new
        /// box has none to show.
        /// </summary>
        public FormServiceBox(IEconomicMember client, EventHandler recipientGroupClick) : this()
        {
            this.client = client;
            Text = "Новый сервис";
        }

        public bool ReadOnly { get { return readOnly; } set { readOnly = value; SetEnabled(); } }

        public bool ShowOnly { get { return showOnly; } set { showOnly = value; SetEnabled(); } }

        public bool CanEditLocalSettingsService { get { return canEditLocalSettingsService; } set { canEditLocalSettingsService = value; SetEnabled(); } }

        public void DataLoad(IServiceBox box)
        {
            serviceBox = box;
            txtName.Text = box.Name;
            txtDescription.Text = box.Description;
            txtFormName.Text = box.FormName;
            chkAutoExtract.Checked = box.AutoExtract;
            txtPathForExtract.Text = box.PathForExtract;
            SetEnabled();
        }

        public void DataSave(IServiceBox box)
        {
            box.Name = txtName.Text;
            box.Description = txtDescription.Text;
            box.FormName = txtFormName.Text;
            box.AutoExtract = chkAutoExtract.Checked;
            box.PathForExtract = txtPathForExtract.Text;
        }

        private void SetEnabled()
        {
            bool edit = !readOnly && !showOnly;
            // Example: ReadOnly together with CanEditLocalSettingsService gives edit false and
            // editLocal true, so only the extraction settings change and OK stays visible;
            // ShowOnly turns both off, hides OK and relabels cancel as close.
            bool editLocal = !showOnly && (edit || canEditLocalSettingsService);
            txtName.ReadOnly = txtDescription.ReadOnly = txtFormName.ReadOnly = !edit;
            chkAutoExtract.Enabled = editLocal;
            // The path is never typed; it only comes from the folder dialog behind btnPath.
            txtPathForExtract.ReadOnly = true;
            btnPath.Enabled = editLocal && chkAutoExtract.Checked;
            btnOK.Visible = edit || editLocal;
            btnCancel.Text = btnOK.Visible ? "Отмена" : "Закрыть";
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            DialogHelper.DialogPathArg path = DialogHelper.DoFolderDialog(txtPathForExtract.Text);
            // A null result leaves the path unchanged.
            if (path != null)
                txtPathForExtract.Text = path.Path;
        }

        /// <summary>
        /// Stores the box: a new one is first added on the server, which gives its id; an edited
        /// one is changed on the server too while online. A failure keeps the form open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            IHomeBase home = NORROTO.NHiber.Home.Instance;
            GALRIRIX.BLL.ITransaction t = home.StartTransaction();
            try
            {
                // Same rule as in SetEnabled: only an editable box sends its server fields.
                bool edit = !readOnly && !showOnly;
                if (serviceBox == null)
                {
                    NORROTO.Kernel.ServiceDetails details = new NORROTO.Kernel.ServiceDetails();
                    details.id_Client = client.id_Client;
                    details.Name = txtName.Text;
                    details.Note = txtDescription.Text;
                    details.FormName = txtFormName.Text;
                    // AddService runs only after authentication succeeds; if either one fails, the
                    // transaction rolls back and the dialog stays open.
                    if (!global::Client.Client.AuthenticateOnline(certificate, this, ref offlineMode) || !global::Client.Client.connection.AddService(details))
                    {
                        t.Rollback();
                        GALRIRIX.Common.Alert.Warning(this, "Сервис не был добавлен на сервере");
                        // btnOK carries DialogResult.OK, so setting None in its click handler
                        // cancels the close.
                        DialogResult = DialogResult.None;
                        return;
                    }
                    // The local box is built from details once the server has accepted them,
                    // inside transaction t.
                    serviceBox = global::Client.Converter.ConvertAndSaveServiceBox(home, client, t, details);
                }
                else
                {
                    // Opened for editing in t before DataSave below changes it.
                    serviceBox.StartEdit(t);
                    // Skipped while offline or when only the local settings are editable; then
                    // only the local box changes.
                    if (edit && !offlineMode && global::Client.Client.AuthenticateOnline(certificate, this, ref offlineMode))
                    {
                        NORROTO.Kernel.IServiceDetails details = global::Client.Client.connection.GetServiceDetails(serviceBox.id_ServiceBox);
                        details.Name = txtName.Text;
                        details.Note = txtDescription.Text;
                        details.FormName = txtFormName.Text;
                        global::Client.Client.connection.ChangeService(details);
                    }
                }
                // Writes every field, the local extraction settings included, for both new and
                // edited boxes.
                DataSave(serviceBox);
                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                GALRIRIX.Common.Alert.Error(this, "Сохранение сервиса завершилось неудачно", ex);
                DialogResult = DialogResult.None;
            }
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblFormName = new System.Windows.Forms.Label();
            this.txtFormName = new System.Windows.Forms.TextBox();
            this.chkAutoExtract = new System.Windows.Forms.CheckBox();
            this.txtPathForExtract = new System.Windows.Forms.TextBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Наименование:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(310, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Text = "Описание:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(110, 38);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(310, 60);
            this.txtDescription.TabIndex = 1;
            // 
            // lblFormName
            // 
            this.lblFormName.AutoSize = true;
            this.lblFormName.Location = new System.Drawing.Point(12, 107);
            this.lblFormName.Name = "lblFormName";
            this.lblFormName.Text = "Форма отчета:";
            // 
            // txtFormName
            // 
            this.txtFormName.Location = new System.Drawing.Point(110, 104);
            this.txtFormName.Name = "txtFormName";
            this.txtFormName.Size = new System.Drawing.Size(310, 20);
            this.txtFormName.TabIndex = 2;
            // 
            // chkAutoExtract
            // 
            this.chkAutoExtract.AutoSize = true;
            this.chkAutoExtract.Location = new System.Drawing.Point(15, 133);
            this.chkAutoExtract.Name = "chkAutoExtract";
            this.chkAutoExtract.TabIndex = 3;
            this.chkAutoExtract.Text = "Автоматически выгружать вложения в папку:";
            // 
            // txtPathForExtract
            // 
            this.txtPathForExtract.Location = new System.Drawing.Point(15, 156);
            this.txtPathForExtract.Name = "txtPathForExtract";
            this.txtPathForExtract.Size = new System.Drawing.Size(370, 20);
            this.txtPathForExtract.TabIndex = 4;
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(391, 154);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(29, 23);
            this.btnPath.TabIndex = 5;
            this.btnPath.Text = "...";
            this.btnPath.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(249, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "Сохранить";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormServiceBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 225);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblFormName);
            this.Controls.Add(this.txtFormName);
            this.Controls.Add(this.chkAutoExtract);
            this.Controls.Add(this.txtPathForExtract);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServiceBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сервис";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
