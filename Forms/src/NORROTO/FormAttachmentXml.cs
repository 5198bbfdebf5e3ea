/*
 * Dialog that loads a file's whole text into a read-only, unwrapped text box and takes the file
 * name as its title.
 */
namespace NORROTO
{
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the text of an xml attachment (the service document types i/c/v/r/f), read only.
    /// </summary>
    public class FormAttachmentXml : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox txtXml;
        private System.Windows.Forms.Button btnClose;

        public FormAttachmentXml()
        {
            FormHelper.FixFormIcon(this);
            InitializeComponent();
        }

        public void DataLoad(string path)
        {
            Text = Path.GetFileName(path);
            // Any read exception reaches the caller; Select(0, 0) then leaves the caret at the
            // start with nothing selected.
            txtXml.Text = File.ReadAllText(path);
            txtXml.Select(0, 0);
        }

        private void InitializeComponent()
        {
            this.txtXml = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtXml
            // 
            this.txtXml.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXml.Location = new System.Drawing.Point(12, 12);
            this.txtXml.Multiline = true;
            this.txtXml.Name = "txtXml";
            this.txtXml.ReadOnly = true;
            this.txtXml.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtXml.Size = new System.Drawing.Size(560, 380);
            this.txtXml.TabIndex = 0;
            this.txtXml.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(482, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormAttachmentXml
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 435);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtXml);
            this.Name = "FormAttachmentXml";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
