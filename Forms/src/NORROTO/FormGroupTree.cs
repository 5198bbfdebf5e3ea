/*
 * Shows local folders as a tree with one shared image and lets the user pick one. DataLoad builds
 * the image list and fills the tree. Selecting a node stores its group in CurrentGroup and enables
 * the select button. FillTree and FillNode add only groups marked local.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace NORROTO
{
    public partial class FormGroupTree : Form
    {
		private IGroupBase _CurrentGroup;

        public IGroupBase CurrentGroup
        {
            get { return _CurrentGroup; }
			set { _CurrentGroup = value; }
        }

		public FormGroupTree()
        {
            InitializeComponent();
			FormHelper.FixFormIcon( this );
			// Gives the tree the Explorer visual style through uxtheme; the returned status is
			// ignored.
			SetWindowTheme( tree.Handle, "explorer", null ); 
        }

		[DllImport( "uxtheme", CharSet = CharSet.Unicode )]
		private static extern int SetWindowTheme( IntPtr hWnd, string appName, string partList );


		//==========================================================================================
		public void DataLoad( Image img, IList groups, IGroupBase parentGroup )
		{
			// The list holds only the one image that is passed in.
			tree.ImageList = new ImageList();
			tree.ImageList.Images.Add( img );

			// OK stays disabled until a node holding a group is selected (Mono's ExpandAll in FillTree selects the last root).
			btnOK.Enabled = false;

			FillTree( groups, parentGroup );
		}


		//==========================================================================================
		private void FillTree( IList groups, IGroupBase parentGroup )
		{
			tree.SuspendLayout();
			tree.Nodes.Clear();

			foreach ( IGroupBase group in groups )
			{
				// Roots are client groups without a parent, and letter groups that either have no
				// parent or whose parent IsTheSameAs the given parentGroup.
				bool isIt = group is IClientGroup ? ( ( IClientGroup ) group ).ParentGroup == null :
					( ( ( ILetterGroup ) group ).ParentGroup == null || ( ( ( ILetterGroup ) group ).ParentGroup ).IsTheSameAs( ( IEntityComparable ) parentGroup ) );

				if ( group.isLocalGroup )
				{
					if ( isIt )
					{
						TreeGroupNode pNode = AddRootNode( group );
						// Each root is filled recursively from the same full list of groups.
						FillNode( pNode, groups );
					}
				}
			}

			tree.ExpandAll();
			tree.ResumeLayout( false );
		}


		//==========================================================================================
		private void FillNode( TreeGroupNode node, IList groups )
		{
			node.Nodes.Clear();

			foreach ( IGroupBase group in groups )
			{
				// Children are matched by reference, because == on these interface types compares
				// objects: a child appears only if its ParentGroup is the very instance held by
				// the node.
				bool isIt = group is IClientGroup ? ( group as IClientGroup ).ParentGroup == node.Group :
					( group as ILetterGroup ).ParentGroup == node.Group;

				if ( group.isLocalGroup )
				{
					if ( isIt )
					{
						TreeGroupNode chNode = AddNode( group, node );
						FillNode( chNode, groups );
					}
				}
			}
		}


		//==========================================================================================
		private TreeGroupNode AddRootNode( string groupName )
		{
			TreeGroupNode node = new TreeGroupNode( groupName );
			tree.Nodes.Add( node );
			return node;
		}


		//==========================================================================================
		private TreeGroupNode AddRootNode( IGroupBase group )
		{
			TreeGroupNode node = new TreeGroupNode( group );
			tree.Nodes.Add( node );
			return node;
		}


		//==========================================================================================
		private TreeGroupNode AddNode( IGroupBase group, TreeNode parentNode )
		{
			TreeGroupNode node = new TreeGroupNode( group );
			parentNode.Nodes.Add( node );
			return node;
		}


		//==========================================================================================
		private void tree_AfterSelect( object sender, TreeViewEventArgs e )
		{
			TreeGroupNode node = ( ( TreeView ) sender ).SelectedNode as TreeGroupNode;
			_CurrentGroup = node.Group;
			// OK is enabled only when the selected node carries a group.
			btnOK.Enabled = _CurrentGroup != null;
		}
    }
}
