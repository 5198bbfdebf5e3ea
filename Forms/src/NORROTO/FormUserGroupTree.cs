/*
 * Dialog that picks one group from a TreeGroups control. The OK button follows the tree's
 * selection, and CurrentGroup reads that selection straight from the tree, so it still holds after
 * the dialog closes.
 */
namespace NORROTO
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Picks a user group from the client's groups shown as a tree (TreeGroups). OK is enabled
    /// only while a group is selected; double-click on a group confirms it.
    /// </summary>
    public class FormUserGroupTree : System.Windows.Forms.Form
    {
        private TreeGroups treeGroups;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public IGroup CurrentGroup { get { return treeGroups.CurrentGroup; } }

        public FormUserGroupTree()
        {
            InitializeComponent();
            // Stays disabled until SomethingChanged reports a selected group.
            btnOK.Enabled = false;
            treeGroups.SomethingChanged = delegate { btnOK.Enabled = treeGroups.CurrentGroup != null; };
            treeGroups.SetTree_DoubleClick(delegate
            {
                // Double-clicking with nothing selected leaves the dialog open.
                if (treeGroups.CurrentGroup != null)
                    DialogResult = DialogResult.OK;
            });
        }

        public void DataLoad(IList<IGroup> groups)
        {
            treeGroups.FillTree(groups);
        }

        private void InitializeComponent()
        {
            this.treeGroups = new NORROTO.TreeGroups();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeGroups
            // 
            this.treeGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeGroups.Location = new System.Drawing.Point(12, 12);
            this.treeGroups.Name = "treeGroups";
            this.treeGroups.Size = new System.Drawing.Size(360, 300);
            this.treeGroups.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(201, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Выбрать";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(292, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormUserGroupTree
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 355);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeGroups);
            this.Name = "FormUserGroupTree";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выбор группы пользователей";
            this.ResumeLayout(false);
        }
    }
}
