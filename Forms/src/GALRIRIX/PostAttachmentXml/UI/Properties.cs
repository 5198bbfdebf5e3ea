/*
 * Shows what is about to be sent and gives back the recipient and the note the user settled on.
 * DataLoad fills the read-only boxes and preselects the recipient in lookupToSubject, so the
 * derived form must have that control ready before the call. DataSave reads the lookup and the
 * note box once the dialog closes.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using GALRIRIX.Common.UI;
using NORROTO;

namespace GALRIRIX.PostAttachmentXml.UI
{
    /// <summary>
    /// Base form that confirms the sending of a generated xml document (the invoice): sender,
    /// recipient (lookupToSubject, which the derived form sets up), the certificate that will sign
    /// it, the file name and text, and a note for the letter. DataSave gives back the recipient
    /// chosen (the one loaded when none is chosen) and the note.
    /// </summary>
    public class Properties : Form
    {
        protected LookUpNest lookupToSubject;
        private Label lblFrom;
        private TextBox txtFrom;
        private Label lblTo;
        private Label lblCertificate;
        private TextBox txtCertificate;
        private Label lblFile;
        private TextBox txtFile;
        private TextBox txtXml;
        private Label lblNote;
        private TextBox txtNote;
        private Button btnOK;
        private Button btnCancel;

        public Properties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// certificateBody is the signing certificate in base64.
        /// </summary>
        public void DataLoad(IUser to, IUser from, string certificateBody, string fileName, string xml)
        {
            // A null sender leaves the box empty. Otherwise it shows the user name and the
            // client's global name.
            txtFrom.Text = from == null ? "" : string.Format("{0}, {1}", from.UserName, from.Client.GlobalName);
            lookupToSubject.SelectedObject = to;
            // Decodes the base64 text into a certificate and shows its simple name. A null or
            // empty string leaves the box blank, while text that is not valid base64, or not a
            // certificate, throws here.
            txtCertificate.Text = string.IsNullOrEmpty(certificateBody) ? "" :
                new X509Certificate2(Convert.FromBase64String(certificateBody)).GetNameInfo(X509NameType.SimpleName, false);
            txtFile.Text = fileName;
            txtXml.Text = xml;
        }

        public void DataSave(ref IUser to, ref string content)
        {
            IUser selected = lookupToSubject.SelectedObject as IUser;
            if (selected != null)
                to = selected;
            // The note always overwrites content, even when it is empty.
            content = txtNote.Text;
        }

        private void InitializeComponent()
        {
            this.lblFrom = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.lookupToSubject = new GALRIRIX.Common.UI.LookUpNest();
            this.lblCertificate = new System.Windows.Forms.Label();
            this.txtCertificate = new System.Windows.Forms.TextBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.txtXml = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 15);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Text = "Отправитель:";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(110, 12);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.ReadOnly = true;
            this.txtFrom.Size = new System.Drawing.Size(400, 20);
            this.txtFrom.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(12, 41);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "Получатель:";
            // 
            // lookupToSubject
            // 
            this.lookupToSubject.Location = new System.Drawing.Point(110, 38);
            this.lookupToSubject.Name = "lookupToSubject";
            this.lookupToSubject.Size = new System.Drawing.Size(400, 20);
            this.lookupToSubject.TabIndex = 1;
            // 
            // lblCertificate
            // 
            this.lblCertificate.AutoSize = true;
            this.lblCertificate.Location = new System.Drawing.Point(12, 67);
            this.lblCertificate.Name = "lblCertificate";
            this.lblCertificate.Text = "Сертификат:";
            // 
            // txtCertificate
            // 
            this.txtCertificate.Location = new System.Drawing.Point(110, 64);
            this.txtCertificate.Name = "txtCertificate";
            this.txtCertificate.ReadOnly = true;
            this.txtCertificate.Size = new System.Drawing.Size(400, 20);
            this.txtCertificate.TabIndex = 2;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 93);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "Файл:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(110, 90);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(400, 20);
            this.txtFile.TabIndex = 3;
            // 
            // txtXml
            // 
            this.txtXml.Location = new System.Drawing.Point(15, 116);
            this.txtXml.Multiline = true;
            this.txtXml.Name = "txtXml";
            this.txtXml.ReadOnly = true;
            this.txtXml.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtXml.Size = new System.Drawing.Size(495, 200);
            this.txtXml.TabIndex = 4;
            this.txtXml.WordWrap = false;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(12, 325);
            this.lblNote.Name = "lblNote";
            this.lblNote.Text = "Примечание:";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(110, 322);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(400, 20);
            this.txtNote.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(330, 352);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "Отправить";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(425, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Properties
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(522, 387);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lookupToSubject);
            this.Controls.Add(this.lblCertificate);
            this.Controls.Add(this.txtCertificate);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.txtXml);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Отправка документа";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
