namespace GALRIRIX.ServiceReport.UI
{
    partial class Properties
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblClient = new System.Windows.Forms.Label();
            this.lblServiceReport = new System.Windows.Forms.Label();
            this.cbServiceReport = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pageCommon = new System.Windows.Forms.TabPage();
            this.txtContent = new System.Windows.Forms.TextBox();
            this.lblContent = new System.Windows.Forms.Label();
            this.pageAttachments = new System.Windows.Forms.TabPage();
            this.attachmentsList = new NORROTO.Attachments();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lookupTo = new GALRIRIX.Common.UI.LookUpNest();
            this.txtReportFormName = new System.Windows.Forms.TextBox();
            this.lblReportFormName = new System.Windows.Forms.Label();
            this.lblReportType = new System.Windows.Forms.Label();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.lblYear = new System.Windows.Forms.Label();
            this.cbReportType = new System.Windows.Forms.ComboBox();
            this.cbPeriod = new System.Windows.Forms.ComboBox();
            this.cbYear = new System.Windows.Forms.ComboBox();
            this.lblSPeriod = new System.Windows.Forms.Label();
            this.lblCorrectionNumber = new System.Windows.Forms.Label();
            this.txtCorrectionNumber = new System.Windows.Forms.TextBox();
            this.lblSubReriod = new System.Windows.Forms.Label();
            this.cbSubPeriod = new System.Windows.Forms.ComboBox();
            this.txtSubPeriod = new System.Windows.Forms.TextBox();
            this.dpSubPeriod = new GALRIRIX.Common.Controls.DatePicker();
            this.pnlSubPeriod = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.pageCommon.SuspendLayout();
            this.pageAttachments.SuspendLayout();
            this.pnlSubPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblClient
            // 
            this.lblClient.AutoSize = true;
            this.lblClient.Location = new System.Drawing.Point(10, 15);
            this.lblClient.Name = "lblClient";
            this.lblClient.Size = new System.Drawing.Size(130, 13);
            this.lblClient.TabIndex = 0;
            this.lblClient.Text = "Контролирующий орган:";
            // 
            // lblServiceReport
            // 
            this.lblServiceReport.AutoSize = true;
            this.lblServiceReport.Location = new System.Drawing.Point(10, 42);
            this.lblServiceReport.Name = "lblServiceReport";
            this.lblServiceReport.Size = new System.Drawing.Size(39, 13);
            this.lblServiceReport.TabIndex = 1;
            this.lblServiceReport.Text = "Отчет:";
            // 
            // cbServiceReport
            // 
            this.cbServiceReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbServiceReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbServiceReport.FormattingEnabled = true;
            this.cbServiceReport.Location = new System.Drawing.Point(172, 39);
            this.cbServiceReport.Name = "cbServiceReport";
            this.cbServiceReport.Size = new System.Drawing.Size(393, 21);
            this.cbServiceReport.TabIndex = 3;
            this.cbServiceReport.SelectedIndexChanged += new System.EventHandler(this.cbServiceReport_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.pageCommon);
            this.tabControl.Controls.Add(this.pageAttachments);
            this.tabControl.Location = new System.Drawing.Point(12, 173);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(553, 195);
            this.tabControl.TabIndex = 4;
            // 
            // pageCommon
            // 
            this.pageCommon.BackColor = System.Drawing.SystemColors.Control;
            this.pageCommon.Controls.Add(this.txtContent);
            this.pageCommon.Controls.Add(this.lblContent);
            this.pageCommon.Location = new System.Drawing.Point(4, 22);
            this.pageCommon.Name = "pageCommon";
            this.pageCommon.Padding = new System.Windows.Forms.Padding(3);
            this.pageCommon.Size = new System.Drawing.Size(545, 169);
            this.pageCommon.TabIndex = 0;
            this.pageCommon.Text = "Общие";
            // 
            // txtContent
            // 
            this.txtContent.AcceptsReturn = true;
            this.txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContent.Location = new System.Drawing.Point(6, 26);
            this.txtContent.Multiline = true;
            this.txtContent.Name = "txtContent";
            this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtContent.Size = new System.Drawing.Size(533, 137);
            this.txtContent.TabIndex = 1;
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new System.Drawing.Point(6, 10);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(40, 13);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "Текст:";
            // 
            // pageAttachments
            // 
            this.pageAttachments.BackColor = System.Drawing.SystemColors.Control;
            this.pageAttachments.Controls.Add(this.attachmentsList);
            this.pageAttachments.Location = new System.Drawing.Point(4, 22);
            this.pageAttachments.Name = "pageAttachments";
            this.pageAttachments.Padding = new System.Windows.Forms.Padding(3);
            this.pageAttachments.Size = new System.Drawing.Size(545, 169);
            this.pageAttachments.TabIndex = 1;
            this.pageAttachments.Text = "Вложения";
            // 
            // attachmentsList
            // 
            this.attachmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsList.Location = new System.Drawing.Point(3, 3);
            this.attachmentsList.Name = "attachmentsList";
            this.attachmentsList.Size = new System.Drawing.Size(539, 163);
            this.attachmentsList.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(255, 374);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(214, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Подписать, зашифровать и отправить";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(475, 374);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lookupTo
            // 
            this.lookupTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lookupTo.DefaultSearchMask = "";
            this.lookupTo.Location = new System.Drawing.Point(172, 12);
            this.lookupTo.Name = "lookupTo";
            this.lookupTo.NestedTransaction = null;
            this.lookupTo.ReadOnly = false;
            this.lookupTo.SearchText = "";
            this.lookupTo.SelectedObject = null;
            this.lookupTo.Size = new System.Drawing.Size(399, 21);
            this.lookupTo.TabIndex = 7;
            this.lookupTo.SelectedObjectChanged += new System.EventHandler(this.lookupTo_SelectedObjectChanged);
            // 
            // txtReportFormName
            // 
            this.txtReportFormName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReportFormName.Location = new System.Drawing.Point(172, 66);
            this.txtReportFormName.Name = "txtReportFormName";
            this.txtReportFormName.Size = new System.Drawing.Size(393, 20);
            this.txtReportFormName.TabIndex = 8;
            // 
            // lblReportFormName
            // 
            this.lblReportFormName.AutoSize = true;
            this.lblReportFormName.Location = new System.Drawing.Point(10, 69);
            this.lblReportFormName.Name = "lblReportFormName";
            this.lblReportFormName.Size = new System.Drawing.Size(156, 13);
            this.lblReportFormName.TabIndex = 9;
            this.lblReportFormName.Text = "Название формы документа:";
            // 
            // lblReportType
            // 
            this.lblReportType.AutoSize = true;
            this.lblReportType.Location = new System.Drawing.Point(10, 95);
            this.lblReportType.Name = "lblReportType";
            this.lblReportType.Size = new System.Drawing.Size(65, 13);
            this.lblReportType.TabIndex = 10;
            this.lblReportType.Text = "Вид отчета:";
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new System.Drawing.Point(10, 122);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(107, 13);
            this.lblPeriod.TabIndex = 11;
            this.lblPeriod.Text = "Период отчетности:";
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(10, 149);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(87, 13);
            this.lblYear.TabIndex = 12;
            this.lblYear.Text = "Год отчетности:";
            // 
            // cbReportType
            // 
            this.cbReportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportType.FormattingEnabled = true;
            this.cbReportType.Location = new System.Drawing.Point(172, 92);
            this.cbReportType.Name = "cbReportType";
            this.cbReportType.Size = new System.Drawing.Size(128, 21);
            this.cbReportType.TabIndex = 13;
            this.cbReportType.SelectedIndexChanged += new System.EventHandler(this.cbReportType_SelectedIndexChanged);
            // 
            // cbPeriod
            // 
            this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriod.FormattingEnabled = true;
            this.cbPeriod.Location = new System.Drawing.Point(172, 119);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(128, 21);
            this.cbPeriod.TabIndex = 14;
            this.cbPeriod.SelectedIndexChanged += new System.EventHandler(this.cbPeriod_SelectedIndexChanged);
            // 
            // cbYear
            // 
            this.cbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYear.FormattingEnabled = true;
            this.cbYear.Location = new System.Drawing.Point(172, 146);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(128, 21);
            this.cbYear.TabIndex = 15;
            this.cbYear.SelectedIndexChanged += new System.EventHandler(this.cbYear_SelectedIndexChanged);
            // 
            // lblSPeriod
            // 
            this.lblSPeriod.AutoSize = true;
            this.lblSPeriod.Location = new System.Drawing.Point(317, 149);
            this.lblSPeriod.Name = "lblSPeriod";
            this.lblSPeriod.Size = new System.Drawing.Size(35, 13);
            this.lblSPeriod.TabIndex = 16;
            this.lblSPeriod.Text = "label5";
            // 
            // lblCorrectionNumber
            // 
            this.lblCorrectionNumber.AutoSize = true;
            this.lblCorrectionNumber.Location = new System.Drawing.Point(317, 95);
            this.lblCorrectionNumber.Name = "lblCorrectionNumber";
            this.lblCorrectionNumber.Size = new System.Drawing.Size(124, 13);
            this.lblCorrectionNumber.TabIndex = 17;
            this.lblCorrectionNumber.Text = "Номер корректировки:";
            // 
            // txtCorrectionNumber
            // 
            this.txtCorrectionNumber.Location = new System.Drawing.Point(447, 92);
            this.txtCorrectionNumber.Name = "txtCorrectionNumber";
            this.txtCorrectionNumber.Size = new System.Drawing.Size(118, 20);
            this.txtCorrectionNumber.TabIndex = 18;
            // 
            // lblSubReriod
            // 
            this.lblSubReriod.AutoSize = true;
            this.lblSubReriod.Location = new System.Drawing.Point(317, 122);
            this.lblSubReriod.Name = "lblSubReriod";
            this.lblSubReriod.Size = new System.Drawing.Size(35, 13);
            this.lblSubReriod.TabIndex = 19;
            this.lblSubReriod.Text = "label1";
            // 
            // cbSubPeriod
            // 
            this.cbSubPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubPeriod.FormattingEnabled = true;
            this.cbSubPeriod.Location = new System.Drawing.Point(0, 0);
            this.cbSubPeriod.Name = "cbSubPeriod";
            this.cbSubPeriod.Size = new System.Drawing.Size(118, 21);
            this.cbSubPeriod.TabIndex = 60;
            this.cbSubPeriod.SelectedIndexChanged += new System.EventHandler(this.cbSubPeriod_SelectedIndexChanged);
            // 
            // txtSubPeriod
            // 
            this.txtSubPeriod.Location = new System.Drawing.Point(0, 1);
            this.txtSubPeriod.Name = "txtSubPeriod";
            this.txtSubPeriod.Size = new System.Drawing.Size(96, 20);
            this.txtSubPeriod.TabIndex = 21;
            this.txtSubPeriod.TextChanged += new System.EventHandler(this.txtSubPeriod_TextChanged);
            // 
            // dpSubPeriod
            // 
            this.dpSubPeriod.Location = new System.Drawing.Point(102, 2);
            this.dpSubPeriod.Name = "dpSubPeriod";
            this.dpSubPeriod.Size = new System.Drawing.Size(16, 16);
            this.dpSubPeriod.TabIndex = 58;
            this.dpSubPeriod.TabStop = false;
            // 
            // pnlSubPeriod
            // 
            this.pnlSubPeriod.Controls.Add(this.txtSubPeriod);
            this.pnlSubPeriod.Controls.Add(this.cbSubPeriod);
            this.pnlSubPeriod.Controls.Add(this.dpSubPeriod);
            this.pnlSubPeriod.Location = new System.Drawing.Point(447, 118);
            this.pnlSubPeriod.Name = "pnlSubPeriod";
            this.pnlSubPeriod.Size = new System.Drawing.Size(118, 21);
            this.pnlSubPeriod.TabIndex = 59;
            // 
            // Properties
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(577, 409);
            this.Controls.Add(this.pnlSubPeriod);
            this.Controls.Add(this.lblSubReriod);
            this.Controls.Add(this.txtCorrectionNumber);
            this.Controls.Add(this.lblCorrectionNumber);
            this.Controls.Add(this.lblSPeriod);
            this.Controls.Add(this.cbYear);
            this.Controls.Add(this.cbPeriod);
            this.Controls.Add(this.cbReportType);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.lblReportType);
            this.Controls.Add(this.lblReportFormName);
            this.Controls.Add(this.txtReportFormName);
            this.Controls.Add(this.lookupTo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.cbServiceReport);
            this.Controls.Add(this.lblServiceReport);
            this.Controls.Add(this.lblClient);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.MinimumSize = new System.Drawing.Size(593, 381);
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Создать отчет";
            this.tabControl.ResumeLayout(false);
            this.pageCommon.ResumeLayout(false);
            this.pageCommon.PerformLayout();
            this.pageAttachments.ResumeLayout(false);
            this.pnlSubPeriod.ResumeLayout(false);
            this.pnlSubPeriod.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblClient;
        private System.Windows.Forms.Label lblServiceReport;
        private System.Windows.Forms.ComboBox cbServiceReport;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage pageCommon;
        private System.Windows.Forms.TabPage pageAttachments;
        private System.Windows.Forms.TextBox txtContent;
        private System.Windows.Forms.Label lblContent;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private NORROTO.Attachments attachmentsList;
        private GALRIRIX.Common.UI.LookUpNest lookupTo;
        private System.Windows.Forms.TextBox txtReportFormName;
        private System.Windows.Forms.Label lblReportFormName;
        private System.Windows.Forms.Label lblReportType;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.ComboBox cbReportType;
        private System.Windows.Forms.ComboBox cbPeriod;
        private System.Windows.Forms.ComboBox cbYear;
        private System.Windows.Forms.Label lblSPeriod;
        private System.Windows.Forms.Label lblCorrectionNumber;
        private System.Windows.Forms.TextBox txtCorrectionNumber;
        private System.Windows.Forms.Label lblSubReriod;
        private System.Windows.Forms.ComboBox cbSubPeriod;
        private System.Windows.Forms.TextBox txtSubPeriod;
        private GALRIRIX.Common.Controls.DatePicker dpSubPeriod;
        private System.Windows.Forms.Panel pnlSubPeriod;

    }
}
