namespace NORROTO
{
    partial class Recipient
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lpTo = new GALRIRIX.Common.UI.LookUpNest();
            this.lnkAdd = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lpTo
            // 
            this.lpTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpTo.DefaultSearchMask = "";
            this.lpTo.Location = new System.Drawing.Point(0, 1);
            this.lpTo.Name = "lpTo";
            this.lpTo.NestedTransaction = null;
            this.lpTo.ReadOnly = false;
            this.lpTo.SearchText = "";
            this.lpTo.SelectedObject = null;
            this.lpTo.Size = new System.Drawing.Size(210, 21);
            this.lpTo.TabIndex = 6;
            // 
            // lnkAdd
            // 
            this.lnkAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkAdd.AutoSize = true;
            this.lnkAdd.Enabled = false;
            this.lnkAdd.Location = new System.Drawing.Point(207, 4);
            this.lnkAdd.Name = "lnkAdd";
            this.lnkAdd.Size = new System.Drawing.Size(57, 13);
            this.lnkAdd.TabIndex = 7;
            this.lnkAdd.TabStop = true;
            this.lnkAdd.Text = "Добавить";
            // 
            // Recipient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkAdd);
            this.Controls.Add(this.lpTo);
            this.Name = "Recipient";
            this.Size = new System.Drawing.Size(269, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private GALRIRIX.Common.UI.LookUpNest lpTo;
        private System.Windows.Forms.LinkLabel lnkAdd;
    }
}
