/*
 * Shows a client's service contracts as children of one root node and keeps the selected contract
 * in a field that outlives refills. FillTree rebuilds the nodes, tags each with its contract and
 * reselects the node matching the previous selection. AfterSelect then updates that field and the
 * edit button, and ChangedActivationOfService repaints one node through the same SetNodeState used
 * when filling.
 */
namespace NORROTO
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// User control listing a client's service contracts under one fixed root node, in the form of
    /// TreeServices. Blocked (inactive) contracts are drawn grey. The selected contract is kept in
    /// CurrentService; "Изменить" and double-click run the handlers given by SetEditServices.
    /// </summary>
    public class ActiveService : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the selected contract; FillTree reads it to reselect, then replaces it with the
        /// matching object from the new list, or with null.
        /// </summary>
        private IServiceContract _CurrentService;
        private System.Windows.Forms.TreeView tree;
        private System.Windows.Forms.Button btnEdit;
        public IServiceContract CurrentService { get { return _CurrentService; } set { _CurrentService = value; } }

        public ActiveService()
        {
            InitializeComponent();
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
        }

        /// <summary>
        /// Handlers for double-click on a contract and for the "Изменить" button.
        /// </summary>
        public void SetEditServices(EventHandler doubleClick, EventHandler editClick)
        {
            // Handlers are added with +=, so calling this twice attaches both sets.
            tree.DoubleClick += doubleClick;
            btnEdit.Click += editClick;
        }

        /// <summary>
        /// Every item must be an IServiceContract. Blocked contracts are listed only with withBlocked.
        /// </summary>
        public void FillTree(IList listServices, bool withBlocked)
        {
            TreeNode selectedNode = null;

            tree.BeginUpdate();
            tree.Nodes.Clear();
            TreeNode rootNode = new TreeNode("Подключенные сервисы");
            tree.Nodes.Add(rootNode);
            // The foreach casts each item, so an item of another type throws InvalidCastException.
            foreach (IServiceContract service in listServices)
            {
                if (service.isBlocked && !withBlocked)
                    continue;

                TreeNode node = new TreeNode();
                node.Tag = service;
                SetNodeState(node);
                rootNode.Nodes.Add(node);

                // Matching uses IsTheSameAs rather than reference equality, so a contract from a
                // newly loaded list can take over the previous selection; a blocked one filtered
                // out above cannot.
                if (_CurrentService != null && service.IsTheSameAs(_CurrentService))
                    selectedNode = node;
            }
            tree.ExpandAll();
            tree.EndUpdate();
            tree.SelectedNode = selectedNode;
            _CurrentService = (selectedNode == null) ? null : (selectedNode.Tag as IServiceContract);
        }

        /// <summary>
        /// Redraws the selected contract after its active flag was changed.
        /// </summary>
        public void ChangedActivationOfService()
        {
            if (tree.SelectedNode != null && tree.SelectedNode.Tag is IServiceContract)
                SetNodeState(tree.SelectedNode);
        }

        private static void SetNodeState(TreeNode node)
        {
            IServiceContract service = (IServiceContract)node.Tag;
            // A contract without a ServiceBox gets an empty name; a blocked one named Почта shows
            // in grey as "Почта (не активен)".
            string name = service.ServiceBox == null ? "" : service.ServiceBox.Name;
            node.Text = service.isBlocked ? name + " (не активен)" : name;
            node.ForeColor = service.isBlocked ? SystemColors.GrayText : SystemColors.WindowText;
        }

        void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root node has no Tag, so selecting it clears the selection and disables the edit
            // button.
            _CurrentService = tree.SelectedNode.Tag as IServiceContract;
            btnEdit.Enabled = _CurrentService != null;
        }

        private void InitializeComponent()
        {
            this.tree = new System.Windows.Forms.TreeView();
            this.btnEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tree.HideSelection = false;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.ShowLines = false;
            this.tree.Size = new System.Drawing.Size(378, 229);
            this.tree.TabIndex = 0;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(0, 235);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(90, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Изменить";
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // ActiveService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.tree);
            this.Name = "ActiveService";
            this.Size = new System.Drawing.Size(378, 258);
            this.ResumeLayout(false);
        }
    }
}
