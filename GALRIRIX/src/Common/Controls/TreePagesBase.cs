/*
 * Shows PageBase pages as a tree on the left and a content panel on the right, with one page
 * control visible at a time. Top-level pages are keyed in `_pages` by Description, which is also
 * their node text, and child pages are reached through their parent page. A page loads its data on
 * first selection. Every change a page reports re-runs validation over all top-level pages, and
 * Valid reports the outcome.
 */
namespace GALRIRIX.Common.Controls
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;


  public class TreePagesBase : UserControl
  {
    protected System.Windows.Forms.Panel pnlTree;
    private System.Windows.Forms.TreeView treePages;
    protected System.Windows.Forms.Splitter splitter;
    private System.Windows.Forms.Panel pnlMain;
    private System.Windows.Forms.Panel pnlContent = null;

    protected ValidationContext    m_Validator = null;
    private System.ComponentModel.Container components;

    protected Hashtable _pages = new Hashtable();
    private PageBase _startPage;


    public TreePagesBase()
    {
      InitializeComponent();
    }


    /// <summary>
    /// Order matters here: the validator must exist before pages hook their change handlers, and
    /// the tree and its event must be ready before DataLoad selects the start page.
    /// </summary>
    public TreePagesBase(IList pages, int startPageIndex)
    {
      m_Validator = new ValidationContext(); 
      InitializeComponent();
      InitializeEvent();
			InitializeValidation(pages);
      DataLoad(pages, startPageIndex);
    }


    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    
    private void InitializeComponent()
    {
      this.pnlTree = new System.Windows.Forms.Panel();
      this.treePages = new System.Windows.Forms.TreeView();
      this.pnlMain = new System.Windows.Forms.Panel();
      this.pnlContent = new System.Windows.Forms.Panel();
      this.splitter = new System.Windows.Forms.Splitter();
      this.pnlTree.SuspendLayout();
      this.pnlMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlTree
      // 
      this.pnlTree.Controls.Add(this.treePages);
      this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
      this.pnlTree.Location = new System.Drawing.Point(0, 0);
      this.pnlTree.Name = "pnlTree";
      this.pnlTree.Size = new System.Drawing.Size(106, 222);
      this.pnlTree.TabIndex = 0;
      // 
      // treePages
      // 
      this.treePages.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.treePages.ImageIndex = -1;
      this.treePages.ItemHeight = 20;
      this.treePages.Location = new System.Drawing.Point(4, 4);
      this.treePages.Name = "treePages";
      this.treePages.Scrollable = false;
      this.treePages.SelectedImageIndex = -1;
      this.treePages.ShowRootLines = false;
      this.treePages.Size = new System.Drawing.Size(100, 214);
      this.treePages.TabIndex = 4;
      // 
      // pnlMain
      // 
      this.pnlMain.Controls.Add(this.pnlContent);
      this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMain.Location = new System.Drawing.Point(106, 0);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(186, 222);
      this.pnlMain.TabIndex = 1;
      // 
      // pnlContent
      // 
      this.pnlContent.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlContent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pnlContent.Location = new System.Drawing.Point(2, 4);
      this.pnlContent.Name = "pnlContent";
      this.pnlContent.Size = new System.Drawing.Size(180, 214);
      this.pnlContent.TabIndex = 6;
      // 
      // splitter
      // 
      this.splitter.Location = new System.Drawing.Point(106, 0);
      this.splitter.Name = "splitter";
      this.splitter.Size = new System.Drawing.Size(3, 222);
      this.splitter.TabIndex = 2;
      this.splitter.TabStop = false;
      // 
      // TreePagesBase
      // 
      this.Controls.Add(this.splitter);
      this.Controls.Add(this.pnlMain);
      this.Controls.Add(this.pnlTree);
      this.Name = "TreePagesBase";
      this.Size = new System.Drawing.Size(292, 222);
      this.pnlTree.ResumeLayout(false);
      this.pnlMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
    #region Properties

    public int WidthTree
    {
      set { pnlTree.Width = value; }
    }

    /// <summary>
    /// Returns true for a control built with the parameterless constructor, which creates no
    /// validator.
    /// </summary>
    public bool Valid
    {
      get
      {
        return m_Validator == null || m_Validator.Validated;
      }
    }


    public Hashtable Pages
    {
      get { return _pages; }
    }

    public System.Windows.Forms.Splitter Splitter
    {
      get { return splitter; }
     }
    #endregion


    private void InitializeEvent()
    {
      treePages.AfterSelect += new TreeViewEventHandler(treePages_AfterSelect);
    }


		public virtual void Save()
		{
      // PageBase.DataSave saves the page once loaded and visits its child pages itself.
      foreach (PageBase page in _pages.Values)
      {
        page.DataSave();
      }
		}


		/// <summary>
		/// An index at or past the page count leaves no start page, so nothing is shown until a
		/// node is picked.
		/// </summary>
		protected virtual void DataLoad(IList pages, int startPageIndex)
    {
			_startPage = startPageIndex < pages.Count ? (PageBase)pages[startPageIndex] : null;
      FillTree(pages);
      SelectPage(_startPage);
			m_Validator.Initialize();
      ValidateControls();
    }


    /// <summary>
    /// Only top-level pages go into `_pages`, and a duplicate Description makes Hashtable.Add
    /// throw. Every page control, children included, is added to the content panel hidden.
    /// </summary>
    private void FillTree(IList pages)
    {
      foreach (PageBase page in pages)
      {
        _pages.Add(page.Description, page);
        page.Node = treePages.Nodes.Add(page.Description);
        AddControl(page.PageControl);

        if (page.Pages != null)
          foreach (PageBase propertyPage in page.Pages)
          {
          propertyPage.Node = page.Node.Nodes.Add(propertyPage.Description);
          AddControl(propertyPage.PageControl);
        }
      }

      treePages.ExpandAll();
    }


    private void AddControl(Control ctl)
    {
      ctl.Location = new Point(0, 0);
      ctl.Dock = DockStyle.Fill;
      ctl.Parent = pnlContent;
      pnlContent.Controls.Add(ctl);
      ctl.Visible = false;
    }

    /// <summary>
    /// Setting the node raises AfterSelect when the selection changes, and that handler shows the
    /// page.
    /// </summary>
    public void SelectNode(PageBase page)
    {
      treePages.SelectedNode = page.Node;
    }
    
    private void SelectPage(PageBase page)
    {
			if (page == null) return;

      // IsLoaded is set before DataLoad, so each page loads its data once.
      if (!page.IsLoaded)
      {
        page.IsLoaded = true;
        page.DataLoad();
      }

      if (_pages != null)
        DeselectPages(_pages.Values);

      page.PageControl.Visible = true;

      ValidateControls();
    }


    /// <summary>
    /// Hides the first visible page control it finds, checking a page's children before the page
    /// itself, then stops. A return of true means one control was hidden.
    /// </summary>
    private bool DeselectPages(ICollection pages)
    {
      foreach (PageBase page in pages)
      {
        if (page.Pages != null && DeselectPages(page.Pages))
        {
          return true;
        }
        else if (page.PageControl.Visible)
        {
          page.PageControl.Visible = false;
          return true;
        }
      }
      return false;
    }

    
    private void ValidateControls()
    {
      m_Validator.StartValidation();
      foreach (PageBase page in _pages.Values)
      {
        page.ValidateControls(m_Validator);        
      }
    }
    
    
    private void InitializeValidation(IList pages)
    {
      EventHandler handler = new EventHandler(Something_Changed);
      foreach (PageBase pg in pages)
      {
        pg.InitializeValidation(handler);
      }
    }

    private void Something_Changed(object sender, EventArgs e)
    {
      ValidateControls();
    }
    

    /// <summary>
    /// Top-level nodes are found by their text in `_pages`. A root node missing from `_pages` moves
    /// the selection to the first node, and a child node is resolved through its parent page's
    /// PageByDescription.
    /// </summary>
    private void treePages_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (_pages[e.Node.Text] != null)
      {
        SelectPage((PageBase) _pages[e.Node.Text]);
      }
      else if(e.Node.Parent == null)
      {
        treePages.SelectedNode = treePages.Nodes[0];
      }
      else
      {
        SelectPage(((PageBase) _pages[e.Node.Parent.Text]).PageByDescription( e.Node.Text));
      }
    }
  }
}
