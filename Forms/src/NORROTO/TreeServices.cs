/*
 * User control that lists offered services as a flat tree under one caption node and tracks the
 * selected service in CurrentService. FillTree rebuilds the nodes and stores each service in its
 * node's Tag. It then reselects the node whose service matches the CurrentService set before the
 * call, so CurrentService holds that service or null. Selecting a node by hand updates
 * CurrentService and raises SomethingChanged.
 */
namespace NORROTO
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    
    public class TreeServices : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised after every selection change, with the tree as sender.
        /// </summary>
        public EventHandler SomethingChanged;

        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        extern static int SetWindowTheme(IntPtr hWnd, string appName, string partList);

        private System.ComponentModel.IContainer components = null;
        private IServiceBox _CurrentService;
        private System.Windows.Forms.TreeView tree;
        public IServiceBox CurrentService { get { return _CurrentService; } set { _CurrentService = value; } }

        public TreeServices()
        {
            InitializeComponent();
            // Gives the tree the Explorer visual style.
            SetWindowTheme(tree.Handle, "explorer", null);
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
        }

        public void SetTree_DoubleClick(EventHandler handler)
        {
            tree.DoubleClick += handler;
        }

        /// <summary>
        /// When several services match CurrentService, the last one in the list is selected. With
        /// no match, CurrentService ends up null.
        /// </summary>
        public void FillTree(IList listServices)
        {
            TreeNode selectedNode = null;

            tree.BeginUpdate();
            tree.Nodes.Clear();
            TreeNode rootNode = AddRootNode("Предоставляемые сервисы");
            TreeNode node;
            foreach (IServiceBox service in listServices)
            {
                node = AddNode(service, rootNode);

                if (_CurrentService != null && service.IsTheSameAs(_CurrentService))
                {
                    selectedNode = node;
                }
            }
            tree.ExpandAll();
            tree.EndUpdate();
            tree.SelectedNode = selectedNode;
            _CurrentService = (selectedNode == null) ? null : (selectedNode.Tag as IServiceBox);
        }

        private TreeNode AddRootNode(string name)
        {
            TreeNode rootNode = new TreeNode(name);
            tree.Nodes.Add(rootNode);
            return rootNode;
        }

        private TreeNode AddNode(IServiceBox service, TreeNode parentNode)
        {
            TreeNode node = new TreeNode(service.Name);
            // The Tag is the only link from a node back to its service; FillTree and
            // tree_AfterSelect both read it.
            node.Tag = service;
            parentNode.Nodes.Add(node);
            return node;
        }

        void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode selectedNode = tree.SelectedNode;

            // The caption node has no Tag, so selecting it sets CurrentService to null.
            _CurrentService = selectedNode.Tag as IServiceBox;

            if (SomethingChanged != null)
            {
                SomethingChanged(sender, e);
            }
        }

        #region Windows Form Designer implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tree = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.HideSelection = false;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.ShowLines = false;
            this.tree.Size = new System.Drawing.Size(393, 338);
            this.tree.TabIndex = 3;
            // 
            // TreeServices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tree);
            this.Name = "TreeServices";
            this.Size = new System.Drawing.Size(393, 338);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
