namespace NORROTO
{
    partial class Documents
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
            this.lnkLoadAll = new System.Windows.Forms.LinkLabel();
            this.lnkLoad = new System.Windows.Forms.LinkLabel();
            this.lnkOpen = new System.Windows.Forms.LinkLabel();
            this.tree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // lnkLoadAll
            // 
            this.lnkLoadAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkLoadAll.AutoSize = true;
            this.lnkLoadAll.Location = new System.Drawing.Point(133, 182);
            this.lnkLoadAll.Name = "lnkLoadAll";
            this.lnkLoadAll.Size = new System.Drawing.Size(82, 13);
            this.lnkLoadAll.TabIndex = 10;
            this.lnkLoadAll.TabStop = true;
            this.lnkLoadAll.Text = "Выгрузить все";
            this.lnkLoadAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLoadAll_LinkClicked);
            // 
            // lnkLoad
            // 
            this.lnkLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkLoad.AutoSize = true;
            this.lnkLoad.Location = new System.Drawing.Point(60, 182);
            this.lnkLoad.Name = "lnkLoad";
            this.lnkLoad.Size = new System.Drawing.Size(67, 13);
            this.lnkLoad.TabIndex = 9;
            this.lnkLoad.TabStop = true;
            this.lnkLoad.Text = "Выгрузить…";
            this.lnkLoad.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLoad_LinkClicked);
            // 
            // lnkOpen
            // 
            this.lnkOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkOpen.AutoSize = true;
            this.lnkOpen.Location = new System.Drawing.Point(3, 182);
            this.lnkOpen.Name = "lnkOpen";
            this.lnkOpen.Size = new System.Drawing.Size(51, 13);
            this.lnkOpen.TabIndex = 8;
            this.lnkOpen.TabStop = true;
            this.lnkOpen.Text = "Открыть";
            this.lnkOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOpen_LinkClicked);
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tree.HideSelection = false;
            this.tree.Location = new System.Drawing.Point(1, 1);
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(316, 178);
            this.tree.TabIndex = 7;
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            this.tree.DoubleClick += new System.EventHandler(this.tree_DoubleClick);
            // 
            // Documents
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkLoadAll);
            this.Controls.Add(this.lnkLoad);
            this.Controls.Add(this.lnkOpen);
            this.Controls.Add(this.tree);
            this.Name = "Documents";
            this.Size = new System.Drawing.Size(318, 199);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.LinkLabel lnkLoadAll;
        private System.Windows.Forms.LinkLabel lnkLoad;
        private System.Windows.Forms.LinkLabel lnkOpen;
        private System.Windows.Forms.TreeView tree;
    }
}
