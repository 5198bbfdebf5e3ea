/*
 * User control that shows user groups as a tree under a single caption node and tracks the
 * selected group in CurrentGroup. FillTree rebuilds the tree from a flat list. Groups with no
 * parent id go under the caption node, and FillNode attaches each group's children recursively by
 * matching id_ParentGroup to id_Group. Before a rebuild, CurrentGroup names the group to reselect;
 * afterwards it holds the group of the selected node, or null. Selecting a node by hand updates
 * CurrentGroup and raises SomethingChanged.
 */
namespace NORROTO
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Collections;

    public class TreeGroups : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised after every selection change, with the tree as sender.
        /// </summary>
        public EventHandler SomethingChanged;

        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        extern static int SetWindowTheme(IntPtr hWnd, string appName, string partList);

        private System.ComponentModel.IContainer components = null;
        private IGroup _CurrentGroup;
        private System.Windows.Forms.TreeView tree;
        public IGroup CurrentGroup { get { return _CurrentGroup; } set { _CurrentGroup = value; } }

        public TreeGroups()
        {
            InitializeComponent();
            // Applies the Explorer visual style to the tree. Reading Handle creates the native
            // window first.
            SetWindowTheme(tree.Handle, "explorer", null);
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
        }

        public void SetTree_DoubleClick(EventHandler handler)
        {
            tree.DoubleClick += handler;
        }

        public void FillTree(IList<IGroup> listGroups)
        {
            TreeNodeNORROTO selectedNode = null;

            tree.BeginUpdate();
            tree.Nodes.Clear();
            TreeNodeNORROTO rootNode = AddRootNode("Группы пользователей");
            TreeNodeNORROTO node = null;
            foreach (IGroup group in listGroups)
            {
                // Both a null and an empty parent id mark a top-level group.
                if (group.id_ParentGroup == string.Empty || group.id_ParentGroup == null)
                {
                    node = AddNode(group, rootNode);
                    FillNode(node, listGroups, ref selectedNode);

                    if (_CurrentGroup != null && group.IsTheSameAs(_CurrentGroup))
                    {
                        selectedNode = node;
                    }
                }
            }
            tree.ExpandAll();
            tree.EndUpdate();
            tree.SelectedNode = selectedNode;

            // If no group in the list matched, the earlier CurrentGroup is dropped and becomes
            // null.
            _CurrentGroup = (selectedNode == null) ? null : selectedNode.Group;
        }

        /// <summary>
        /// Scans the whole list for each node, so building costs about n² comparisons for n groups.
        /// A group whose parent id matches no group placed in the tree never appears. When several
        /// groups match CurrentGroup, the last one visited is selected.
        /// </summary>
        private void FillNode(TreeNodeNORROTO node, IList<IGroup> listGroups, ref TreeNodeNORROTO selectedNode)
        {
            tree.SuspendLayout();
            node.Nodes.Clear();
            TreeNodeNORROTO itemNode;

            foreach (IGroup group in listGroups)
            {
                if (group.id_ParentGroup == node.Group.id_Group)
                {
                    itemNode = AddNode(group, node);
                    FillNode(itemNode, listGroups, ref selectedNode);

                    if (_CurrentGroup != null && group.IsTheSameAs(_CurrentGroup))
                    {
                        selectedNode = itemNode;
                    }
                }
            }

            tree.ResumeLayout(false);
        }

        private TreeNodeNORROTO AddRootNode(string name)
        {
            TreeNodeNORROTO rootNode = new TreeNodeNORROTO(name);
            tree.Nodes.Add(rootNode);
            return rootNode;
        }

        private TreeNodeNORROTO AddNode(IGroup group, TreeNode parentNode)
        {
            TreeNodeNORROTO node = new TreeNodeNORROTO(group);
            parentNode.Nodes.Add(node);
            return node;
        }

        void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNodeNORROTO selectedNode = tree.SelectedNode as TreeNodeNORROTO;

            // The caption node carries no group, so selecting it sets CurrentGroup to null.
            _CurrentGroup = selectedNode.Group;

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
            this.tree.TabIndex = 2;
            // 
            // TreeGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tree);
            this.Name = "TreeGroups";
            this.Size = new System.Drawing.Size(393, 338);
            this.ResumeLayout(false);

        }

        #endregion

    }

    /// <summary>
    /// Tree node that carries its group. Nodes built from a plain caption, such as the root, have a
    /// null Group.
    /// </summary>
    public class TreeNodeNORROTO : TreeNode
    {
        public IGroup Group;

        public TreeNodeNORROTO(IGroup group)
            : base(group.GroupName)
        {
            Group = group;
        }

        public TreeNodeNORROTO(string name)
            : base(name)
        {
        }
    }
}
