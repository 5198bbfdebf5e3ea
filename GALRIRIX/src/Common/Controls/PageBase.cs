/*
 * Models a tree of pages, each optionally owning a control, a tree node and a child list built by
 * AddPage. DataSave, ValidateControls and InitializeValidation walk the tree depth first, parent
 * before children. Save and Validate run for a page only when IsLoaded is set, yet the walk still
 * descends into its children, so an unloaded parent does not hide loaded children. Validation
 * reaches a page's control only if that control implements IValidateable.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace GALRIRIX.Common.Controls
{
	/// <summary>
	/// Summary description for PageBase.
	/// </summary>
	public class PageBase 
	{
		protected Control _pageControl;
		protected bool _isLoaded = false; 
		/// <summary>
		/// Null until the first AddPage; each walk below treats null as having no children.
		/// </summary>
		protected IList _pages;
		protected TreeNode _node;
		protected string _description = "";


		public PageBase()
		{
		}

		public string Description
		{
			get{ return _description;}
			set{ _description = value;}
		}
		public TreeNode Node
		{
			get{return _node;}
			set{_node = value;}
		}
		public IList Pages
		{
			get{return _pages;}
		}
		public Control PageControl
		{
			get{return _pageControl;}
		}
		public bool IsLoaded
		{
			get{ return _isLoaded; }
			set{ _isLoaded = value; }
		}
		protected IValidateable PageControlValidateable
		{
			get{ return PageControl as IValidateable; }
		}

		public virtual void OnSelect()
		{
		}
		public virtual void DataLoad()
		{
		}
		protected virtual void Save()
		{
		}
		protected virtual void Validate( ValidationContext m_Validator )
		{
			if( PageControlValidateable != null )
				PageControlValidateable.ValidateControls( m_Validator );
		}
		public void DataSave()
		{
			if (_isLoaded)
				Save();
			
			if (_pages == null)
				return;

			foreach (PageBase page in _pages)
				page.DataSave();
		}

		protected void AddPage(PageBase page)
		{
			if (_pages == null)
				_pages = new  ArrayList();

            _pages.Add( page );
		}
		/// <summary>
		/// Searches direct children only and returns the first whose Description matches exactly,
		/// or null.
		/// </summary>
		public PageBase PageByDescription(string description)
		{
			if (_pages == null)
				return null;
			foreach (PageBase page in _pages)
				if (page.Description == description)
					return page;
			return null;
		}
		public virtual void InitializeValidation( System.EventHandler handler )
		{
			if( PageControlValidateable != null )
				PageControlValidateable.InitializeValidation( handler  );

			if (_pages == null)
				return;

			foreach (PageBase page in _pages)
				page.InitializeValidation( handler );
		}
		public void ValidateControls( ValidationContext m_Validator )
		{
			if (_isLoaded)
				Validate(m_Validator);

			if (_pages == null)
				return;

			foreach (PageBase page in _pages)
				page.ValidateControls( m_Validator );
		}
	}
}
