/*
 * A dialog for viewing and editing one service contract. DataLoad copies the contract into link
 * labels, two date text boxes and an active checkbox, and DataSave writes them back. Every date
 * edit re-runs validation, which enables or disables the OK button; when the dates are valid, the
 * checkbox is re-derived from them relative to the current time. Clicking the checkbox fills an
 * empty date with today's date. Callers construct the form, set the client-opening delegate and
 * call DataLoad before showing it, then call DataSave after OK.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using GALRIRIX.Common;
using GALRIRIX.Common.Controls;

namespace NORROTO
{
    public class FormServiceContract : Form
    {
        public delegate void OpenClient(IEconomicMember client);
        internal OpenClient delegateOpenClient;

        private ValidationContext m_Validator;

        #region controls
        private IContainer components;
        private LinkLabel lnkClient;
        private LinkLabel lnkServiceBox;
        private CheckBox cbIsActive;
        private Label lblDateStart;
        private Label lblDateFinish;
        private TextBox txtDateStart;
        private TextBox txtDateFinish;
        private Button btnCancel;
        private Button btnOk;
        private Label lblClient;
        private Label lblServiceBox;
        private DatePicker dpDateStart;
        private DatePicker dpDateFinish;
        #endregion
        #region ctors

        public FormServiceContract()
        {
            FormHelper.FixFormIcon(this);
            this.InitializeComponent();
            this.InitializeValidation();
            this.txtDateStart.TextChanged += new System.EventHandler(this.txtDate_TextChanged);
            this.txtDateFinish.TextChanged += new System.EventHandler(this.txtDate_TextChanged);
            // OK stays disabled until a validation pass succeeds. The text assignments in DataLoad
            // trigger that pass, so valid loaded dates enable it.
            this.btnOk.Enabled = false;
        }

        private void InitializeValidation()
        {
            m_Validator = new ValidationContext();
            m_Validator.Initialize();
        }

        public void SetOpenClientDelegate(OpenClient d)
        {
            this.delegateOpenClient = d;
        }
        #endregion
        public bool ReadOnly
        {
            set
            {
                txtDateStart.ReadOnly = txtDateFinish.ReadOnly = value;
                cbIsActive.Enabled = !value;
            }
        }

        public void DataLoad(IServiceContract contract)
        {
            lnkClient.Text = contract.ServiceBox.Client.FullName;
            lnkClient.Tag = contract.ServiceBox.Client;
            lnkServiceBox.Text = contract.ServiceBox.Name;
            lnkServiceBox.Tag = contract.ServiceBox;
            // The service-box link is disabled for the two id values checked here, so its details
            // dialog cannot be opened for them.
            lnkServiceBox.Enabled =
                contract.ServiceBox.id_ServiceBox != "l" &&
                contract.ServiceBox.id_ServiceBox != "d";

            // Setting Text raises TextChanged, which validates and may overwrite
            // cbIsActive.Checked. The next step then resets it, so the stored flag wins over the
            // computed one.
            txtDateStart.Text = FixDateForControl(contract.DateStart);
            txtDateFinish.Text = FixDateForControl(contract.DateFinish);

            cbIsActive.Checked = !contract.isBlocked;

            // Click, unlike CheckedChanged, does not fire for the programmatic Checked assignments
            // above, so only user clicks reach IsActive_Click.
            cbIsActive.Click += new EventHandler(IsActive_Click);
        }

        public void DataSave(IServiceContract contract)
        {
            contract.ServiceBox = lnkServiceBox.Tag as IServiceBox;
            contract.DateStart = GetTextDate(txtDateStart);
            contract.DateFinish = GetTextDate(txtDateFinish);
            contract.isBlocked = !cbIsActive.Checked;
        }


        /// <summary>
        /// By the time Click runs, Checked already holds the new state. Checking with an empty
        /// start date fills in today's date; unchecking with an empty finish date fills the finish
        /// date instead. Either fill raises TextChanged, which validates again.
        /// </summary>
        private void IsActive_Click(object sender, EventArgs e)
        {
            if (cbIsActive.Checked && string.IsNullOrEmpty(txtDateStart.Text))
            {
                txtDateStart.Text = FixDateForControl(DateTime.Now);
            }
            else if (!cbIsActive.Checked && string.IsNullOrEmpty(txtDateFinish.Text))
            {
                txtDateFinish.Text = FixDateForControl(DateTime.Now);
            }

            ValidateControl();
        }

        private void txtDate_TextChanged(object sender, EventArgs e)
        {
            ValidateControl();
            if (!m_Validator.Validated)
                return;

            DateTime now = DateTime.Now;
            DateTime? start = GetTextDate(txtDateStart);
            DateTime? finish = GetTextDate(txtDateFinish);
            // Lifted comparisons with null are false. A missing start therefore leaves the
            // contract unchecked, while a missing finish counts as open-ended. For example, a
            // start of yesterday with an empty finish gives checked.
            cbIsActive.Checked = start<now && (finish > now || finish==null);
        }


        #region static

        static string FixDateForControl(DateTime? dt)
        {
            if (dt.HasValue)
                return StringUtil.FormatDate(dt.Value);
            else
                return "";
        }

        /// <summary>
        /// The bare catch turns any parse failure into null, the same result as empty text, so
        /// callers cannot tell bad input from no input.
        /// </summary>
        static DateTime? GetTextDate(TextBox tb)
        {
            try
            {
                return !string.IsNullOrEmpty(tb.Text) ? (DateTime?)StringUtil.ParseDate(tb.Text) : (DateTime?)null;
            }
            catch
            {
                return (DateTime?)null;
            }
        }

        #endregion

        private void lnkClient_Click(object sender, EventArgs e)
        {
            // Hands the client stored in the link's Tag to whatever was passed to
            // SetOpenClientDelegate.
            this.delegateOpenClient(lnkClient.Tag as IEconomicMember);
        }

        private void lnkServiceBox_Click(object sender, EventArgs e)
        {
            // Opens the service box read-only as a modal child of this form.
            FormServiceBox f = new FormServiceBox();
            f.DataLoad(lnkServiceBox.Tag as IServiceBox);
            f.ShowOnly = true;
            f.ShowDialog(this);
        }

        private void ValidateControl()
        {
            var start = GetTextDate(txtDateStart);
            var finish = GetTextDate(txtDateFinish);
            m_Validator.StartValidation();
            m_Validator.ValidateDate(txtDateStart);
            m_Validator.ValidateDate(txtDateFinish);
            // A finish date without a start date is rejected on the start box.
            m_Validator.ValidateIf(txtDateStart, start==null && finish!=null, "Дата подключения не может быть пустой");
            // If start is null, start>finish is false, so this rule only fires when both dates
            // exist and start is later.
            m_Validator.ValidateIf(txtDateFinish, start>finish && finish!=null, "Дата завершения подключения должна быть меньше даты подключения");
            btnOk.Enabled = m_Validator.Validated;
        }

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lnkClient = new System.Windows.Forms.LinkLabel();
            this.lnkServiceBox = new System.Windows.Forms.LinkLabel();
            this.cbIsActive = new System.Windows.Forms.CheckBox();
            this.lblDateStart = new System.Windows.Forms.Label();
            this.lblDateFinish = new System.Windows.Forms.Label();
            this.txtDateStart = new System.Windows.Forms.TextBox();
            this.txtDateFinish = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblClient = new System.Windows.Forms.Label();
            this.lblServiceBox = new System.Windows.Forms.Label();
            this.dpDateStart = new GALRIRIX.Common.Controls.DatePicker();
            this.dpDateFinish = new GALRIRIX.Common.Controls.DatePicker();
            this.SuspendLayout();
            // 
            // lnkClient
            // 
            this.lnkClient.AutoSize = true;
            this.lnkClient.Location = new System.Drawing.Point(62, 9);
            this.lnkClient.Name = "lnkClient";
            this.lnkClient.Size = new System.Drawing.Size(0, 13);
            this.lnkClient.TabIndex = 0;
            this.lnkClient.Click += new System.EventHandler(this.lnkClient_Click);
            // 
            // lnkServiceBox
            // 
            this.lnkServiceBox.AutoSize = true;
            this.lnkServiceBox.Location = new System.Drawing.Point(62, 29);
            this.lnkServiceBox.Name = "lnkServiceBox";
            this.lnkServiceBox.Size = new System.Drawing.Size(0, 13);
            this.lnkServiceBox.TabIndex = 1;
            this.lnkServiceBox.Click += new System.EventHandler(this.lnkServiceBox_Click);
            // 
            // cbIsActive
            // 
            this.cbIsActive.AutoSize = true;
            this.cbIsActive.Location = new System.Drawing.Point(12, 55);
            this.cbIsActive.Name = "cbIsActive";
            this.cbIsActive.Size = new System.Drawing.Size(83, 17);
            this.cbIsActive.TabIndex = 2;
            this.cbIsActive.Text = "Подключен";
            this.cbIsActive.UseVisualStyleBackColor = true;
            // 
            // lblDateStart
            // 
            this.lblDateStart.AutoSize = true;
            this.lblDateStart.Location = new System.Drawing.Point(9, 84);
            this.lblDateStart.Name = "lblDateStart";
            this.lblDateStart.Size = new System.Drawing.Size(106, 13);
            this.lblDateStart.TabIndex = 3;
            this.lblDateStart.Text = "Дата подключения:";
            // 
            // lblDateFinish
            // 
            this.lblDateFinish.AutoSize = true;
            this.lblDateFinish.Location = new System.Drawing.Point(9, 110);
            this.lblDateFinish.Name = "lblDateFinish";
            this.lblDateFinish.Size = new System.Drawing.Size(171, 13);
            this.lblDateFinish.TabIndex = 4;
            this.lblDateFinish.Text = "Дата завершения подключения:";
            // 
            // txtDateStart
            // 
            this.txtDateStart.Location = new System.Drawing.Point(184, 81);
            this.txtDateStart.Name = "txtDateStart";
            this.txtDateStart.Size = new System.Drawing.Size(102, 20);
            this.txtDateStart.TabIndex = 5;
            // 
            // txtDateFinish
            // 
            this.txtDateFinish.Location = new System.Drawing.Point(184, 107);
            this.txtDateFinish.Name = "txtDateFinish";
            this.txtDateFinish.Size = new System.Drawing.Size(102, 20);
            this.txtDateFinish.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(224, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(130, 141);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Сохранить";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lblClient
            // 
            this.lblClient.AutoSize = true;
            this.lblClient.Location = new System.Drawing.Point(9, 9);
            this.lblClient.Name = "lblClient";
            this.lblClient.Size = new System.Drawing.Size(25, 13);
            this.lblClient.TabIndex = 9;
            this.lblClient.Text = "КО:";
            // 
            // lblServiceBox
            // 
            this.lblServiceBox.AutoSize = true;
            this.lblServiceBox.Location = new System.Drawing.Point(9, 29);
            this.lblServiceBox.Name = "lblServiceBox";
            this.lblServiceBox.Size = new System.Drawing.Size(47, 13);
            this.lblServiceBox.TabIndex = 10;
            this.lblServiceBox.Text = "Сервис:";
            // 
            // dpDateStart
            // 
            this.dpDateStart.Location = new System.Drawing.Point(292, 81);
            this.dpDateStart.Name = "dpDateStart";
            this.dpDateStart.Size = new System.Drawing.Size(16, 16);
            this.dpDateStart.TabIndex = 57;
            this.dpDateStart.TabStop = false;
            // 
            // dpDateFinish
            // 
            this.dpDateFinish.Location = new System.Drawing.Point(292, 107);
            this.dpDateFinish.Name = "dpDateFinish";
            this.dpDateFinish.Size = new System.Drawing.Size(16, 16);
            this.dpDateFinish.TabIndex = 58;
            this.dpDateFinish.TabStop = false;
            // 
            // FormServiceContract
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(323, 176);
            this.Controls.Add(this.dpDateFinish);
            this.Controls.Add(this.dpDateStart);
            this.Controls.Add(this.lblServiceBox);
            this.Controls.Add(this.lblClient);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtDateFinish);
            this.Controls.Add(this.txtDateStart);
            this.Controls.Add(this.lblDateFinish);
            this.Controls.Add(this.lblDateStart);
            this.Controls.Add(this.cbIsActive);
            this.Controls.Add(this.lnkServiceBox);
            this.Controls.Add(this.lnkClient);
            this.MaximumSize = new System.Drawing.Size(339, 214);
            this.MinimumSize = new System.Drawing.Size(339, 214);
            this.Name = "FormServiceContract";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Свойства сервиса";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
