/*
 * Dialog that shows an attachment's name, note, file name, type and size, and lets the name and
 * note be edited unless it is read-only. DataLoad fills the fields, the save button only closes
 * the dialog with DialogResult.OK, and the caller copies the edits back with DataSave.
 */
namespace NORROTO
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Properties of one attachment: name, note (editable unless ReadOnly), file, type and size.
    /// Takes the stored attachment (NORROTO.IAttachment) or one of a received message
    /// (NORROTO.Kernel.IAttachment); DataSave writes the name and note back.
    /// </summary>
    public class FormAttachment : System.Windows.Forms.Form
    {
        private bool readOnly = false;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public FormAttachment()
        {
            FormHelper.FixFormIcon(this);
            InitializeComponent();
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            // Applies to the controls at once, so it works before or after DataLoad; read-only
            // hides the save button and relabels cancel as close.
            set
            {
                readOnly = value;
                txtName.ReadOnly = value;
                txtNote.ReadOnly = value;
                btnOK.Visible = !value;
                btnCancel.Text = value ? "Закрыть" : "Отмена";
            }
        }

        public void DataLoad(IAttachment attachment)
        {
            txtName.Text = attachment.Name;
            txtNote.Text = attachment.Note;
            txtFile.Text = attachment.FileName;
            // For a size of 1024 the second part reads "Размер: 1024 байт".
            lblInfo.Text = string.Format("Тип: {0}   Размер: {1} байт", attachment.AttachmentType, attachment.Size);
        }

        /// <summary>
        /// Only the name and note go back; the file name, type and size are display-only.
        /// </summary>
        public void DataSave(IAttachment attachment)
        {
            attachment.Name = txtName.Text;
            attachment.Note = txtNote.Text;
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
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
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(12, 41);
            this.lblNote.Name = "lblNote";
            this.lblNote.Text = "Примечание:";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(110, 38);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(310, 60);
            this.txtNote.TabIndex = 1;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 107);
            this.lblFile.Name = "lblFile";
            this.lblFile.Text = "Файл:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(110, 104);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(310, 20);
            this.txtFile.TabIndex = 2;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(107, 131);
            this.lblInfo.Name = "lblInfo";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(249, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Сохранить";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormAttachment
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 190);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAttachment";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Свойства вложения";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
