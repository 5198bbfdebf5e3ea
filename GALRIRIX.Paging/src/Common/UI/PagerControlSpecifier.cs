using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Provides pager behaviour for Infragistics and VS.NET pager
	/// </summary>
	public class PagerControlSpecifier
	{
		/// <summary>
		/// The parent control is the only pager surface: every drawing call casts it to
		/// IPagerControl, so a control that does not implement that interface fails on the first
		/// RefreshPages rather than here.
		/// </summary>
		public PagerControlSpecifier( Control parentControl )
		{
			_parentControl = parentControl;
		}

		///<summary> Содержит ссылку на родительский контрол </summary>		
		public Control _parentControl;

		#region Events

		/// <summary>
		/// Occurs when [OnPageChange] event fired
		/// </summary>
		public event EventHandler OnPageChange;

		#endregion

		/// <summary>
		/// Provides advanced information about pager
		/// </summary>
		private IPagerControl PagerControl
		{
			// The cast is repeated on every access and throws InvalidCastException when the parent
			// does not implement IPagerControl.
			get { return ( IPagerControl ) this._parentControl; }
		}
		#region Fields

		/// <summary>
		/// Главный show stopper. Это общее количество записей с БД. Не трогать!
		/// </summary>
		/// <remarks>При внесении любых изменений вызывать обновления страниц!</remarks>
		private int _itemsCount = 0;

		/// <summary>
		///   <para>Содержит значение показывающее, что страница в результате проведенных процессов изменилась</para>
		/// </summary>
		private bool _currentPageChanged = false;

		/// <summary>
		///   <para> Содержит позицию первой записи текущей страницы </para>
		/// </summary>
		private int _position = 0;

		/// <summary>
		///   <para> Содержит количество записей на странице. Значение по умолчанию = 20 </para>
		/// </summary>
		private int _pageItemsCount = 20;

		/// <summary>
		///   <para> Содержит номер текущей страницы </para>
		/// </summary>
		private int _currentPage = 1;

		/// <summary>
		///   <para> Содержит количество видимых страниц. Значение по умолчанию = 11 </para>
		/// </summary>
		private int _visiblePagesCount = 11;

		/// <summary>
		///   <para> Содержит список кнопок, которыми пользуется постраничник для навигации </para>
		/// </summary>
		private IList _pages = new ArrayList();

		/// <summary>
		///   <para> Содержит значение, которое определяет должен ли постраничник вообще работать, или он не нужен </para>
		/// </summary>
		private bool _isPaging = true;

		/// <summary>
		///   <para> Содержит значение, которое определяет количество записей на страницу </para>
		/// </summary>
		private int _portionSize = 50;

		/// <summary>
		///   <para> Содержит значение, которое определяет будет ли порция записей совпадать с шириной окна или фиксированное </para>
		/// </summary>
		private bool _fitPortionSizeToWindow = true;

		#endregion

		#region Properties

		/// <summary>
		///   <para> Предоставляет доступ к свойству уникального номера текущей записи, т.е. страницы </para>
		/// </summary>
		public int Position
		{
			get
			{
				return this._position;
			}
			set
			{
				this._position = value;
			}
		}

		/// <summary>
		///   <para> Предоставляет доступ к свойству размера порции </para>
		/// </summary>
		public int PortionSize
		{
			get
			{
				return this._portionSize;
			}
			set
			{
				this._portionSize = value;
			}
		}

		/// <summary>
		///   <para> Предоставляет доступ к свойству, которое определяет, что размер порции записей будет соответствовать ширине окна </para>
		/// </summary>
		public bool FitPortionSizeToWindow
		{
			get
			{
				return this._fitPortionSizeToWindow;
			}
			set
			{
				this._fitPortionSizeToWindow = value;
			}
		}

		/// <summary>
		///   <para> Предоставляет доступ к свойству количеству записей с базы данных </para>
		/// </summary>
		public int ItemsCount
		{
			get
			{
				return _itemsCount;
			}
			// Changing the count does not rebuild the links here; callers must call RefreshPages
			// afterwards, or the strip keeps showing the old page numbers.
			set
			{
				if ( value >= 0 )
				{
					if ( _itemsCount != value )
					{
						_itemsCount = value;
						return;
					}
				}
				else
					throw new ArgumentOutOfRangeException( "ItemsCount", "param should be >= 0" );
			}
		}

		/// <summary>
		///   <para> Предоставляет доступ к количеству записей на одной странице </para>
		/// </summary>
		public int PageItemsCount
		{
			get
			{
				return this._pageItemsCount;
			}
			set
			{
				if ( value > 0 )
				{
					if ( this._pageItemsCount != value )
					{
						this._position = 0;
						this._pageItemsCount = value;
						this.RefreshPages();
					}
				}
				else
					throw new ArgumentOutOfRangeException( "PageItemsCount", "param should be > 0" );
			}
		}

		/// <summary>
		///   <para> Предоставляет общее количество страниц </para>
		/// </summary>
		public int PagesCount
		{
			// Ceiling division with a floor of one page, so an empty list still shows page 1. For
			// example, 45 records at 20 per page gives 3 pages, and 0 records gives 1.
			get { return _pageItemsCount != 0 ? Convert.ToInt32( Math.Max( 1, Math.Ceiling( ( ( double ) _itemsCount ) / ( ( double ) _pageItemsCount ) ) ) ) : 1; }
		}

		/// <summary>
		///   <para> Предоставляет количество видимых страниц </para>
		/// </summary>
		public int VisiblePagesCount
		{
			get
			{
				return this._visiblePagesCount;
			}
			set
			{
				if ( value > 0 )
				{
					// The layout takes at least seven links: both arrows, the first and the last
					// page, both ellipses and one page between them.
					value = Math.Max( value, 7 );
					// Even values are rounded up to the next odd number so the current page can
					// sit in the middle. For example, 10 becomes 11, and setting 10 when 11 is
					// stored does not refresh.
					if ( this._visiblePagesCount != ( ( value & 1 ) == 0 ? value + 1 : value ) )
					{
						this._visiblePagesCount = ( value & 1 ) == 0 ? value + 1 : value;
						this.RefreshPages();
					}
				}
				else
					throw new ArgumentOutOfRangeException( "VisiblePagesCount", "param should be > 0" );
			}
		}

		/// <summary>
		///   <para> Предоставляет номер первой записи текущей страницы </para>
		/// </summary>
		public int CurrentItem
		{
			get
			{
				// The first record on the page is numbered from 1. For example, page 3 at 20 per
				// page gives 41. It is 0 when there are no records.
				return this._currentPage > 0 && this._itemsCount > 0 ? ( this._currentPage - 1 ) * this._pageItemsCount + 1 : 0;
			}
		}

		/// <summary>
		///   <para> Предоставляет доступ к текущей странице записей </para>
		/// </summary>
		public int CurrentPage
		{
			get
			{
				return this._currentPage;
			}
			set
			{
				if ( value > 0 )
				{
					if ( this._currentPage != value )
					{
						_currentPage = value;
						// Position is kept in step with the page as a zero-based record offset.
						// RefreshPages turns it back into a page number using _pageItemsCount.
						_position = CurrentItem - 1;
						_currentPageChanged = true;
						this.RefreshPages();
					}
				}
				else
					throw new ArgumentOutOfRangeException( "PageItemsCount", "param should be > 0" );
			}
		}

		public bool IsPaging
		{
			get { return _isPaging; }
			set { _isPaging = value; }
		}
		#endregion

		#region Public Methods

		public void Refresh()
		{
			_parentControl.Refresh();
		}

		/// <summary>
		///   <para>Обновляет постраничник в соответсвии с количеством записей на странице,
		///	  общим количеством записей и номером текущей страницы.</para>
		/// </summary>
		public void RefreshPages()
		{
			// The link array always has the same layout: [0] previous, [1] page 1, [2] page 2 or a
			// back ellipsis, [3..n-4] the middle pages, [n-3] the second-to-last page or a forward
			// ellipsis, [n-2] the last page, [n-1] next.
			int pagesCount = this.PagesCount;

			object itemIndex = null;

			this._currentPage = this._position / this._pageItemsCount + 1;
			//обновление страниц, когда номер текущей страницы превышает общее количество страниц
			if ( this._currentPage > pagesCount )
			{
				this._currentPage = pagesCount;
				this._position = CurrentItem - 1;
				this._currentPageChanged = true;
			}

			PagerControl.BeginInit();
			PagerControl.ClearPages();

			_pages.Clear();

			// With few pages the strip is cut to pagesCount + 2 links (the numbers plus both
			// arrows). For example, 3 pages gives 5 links and 40 pages gives 11.
			int visiblePagesCount = Math.Min( this._visiblePagesCount, pagesCount + 2 );
			//Формирование страниц (линков) во всех случаях
			for ( int i = 0; i < visiblePagesCount; i++ )
			{
				this._pages.Add( PagerControl.CreatePage() );
			}
			int startPageIndex = 3;
			//формирование первой страницы всегда одинаковое
			PagerControl.SetPreviousPage( this._pages[0], _currentPage, pagesCount, new GoTo( GoToPreviousPage ) );
			//Формирование второй страницы всегда одинаковой в зависимости от текущей страницы
			PagerControl.SetPage( this._pages[1], "1", new GoToPage( GoToPage ) );
			if ( this._currentPage == 1 )
				itemIndex = _pages[1];

			//формирование третьей страницы не виидимой, если текущая страница первая
			if ( this._currentPage > ( this._visiblePagesCount >> 1 ) && this._visiblePagesCount < this.PagesCount + 2 )
			{
				PagerControl.SetPage( this._pages[2], " … ", new GoTo( GoToPreviousPageSet ) );
				// The middle window starts at current page − visible/4, but is held back so it
				// does not run into the tail. With 11 visible links, 40 pages and page 20:
				// min(40−5−1, 20−2) = 18.
				startPageIndex = Math.Min( this.PagesCount - ( this._visiblePagesCount >> 1 ) - 1, this._currentPage - ( this._visiblePagesCount >> 2 ) );
			}
			else if ( pagesCount > 1 )
			{
				PagerControl.SetPage( this._pages[2], "2", new GoToPage( GoToPage ) );
				if ( this._currentPage == 2 )
					itemIndex = _pages[2];
			}

			//формирование внутренних страниц tmp всегда одинаковым
			int tmp = startPageIndex;
			for ( int i = 3; i < this._pages.Count - 3; i++ )
			{
				PagerControl.SetPage( this._pages[i], string.Format( "{0}", tmp ), new GoToPage( GoToPage ) );
				if ( this._currentPage == tmp )
					itemIndex = _pages[i];

				tmp++;
			}

			//формирование предпоследней страницы в зависимости от последней является ли страница предпоследней
			if ( this._currentPage <= pagesCount - ( this._visiblePagesCount >> 1 ) && this._visiblePagesCount < pagesCount + 2 )
			{
				PagerControl.SetPage( this._pages[visiblePagesCount - 3], " … ", new GoTo( GoToNextPageSet ) );
			}
			else if ( pagesCount > 1 )
			{
				PagerControl.SetPage( this._pages[visiblePagesCount - 3], string.Format( "{0}", pagesCount - 1 ), new GoToPage( GoToPage ) );
				if ( this._currentPage == pagesCount - 1 )
					itemIndex = _pages[visiblePagesCount - 3];

			}

			//формирование последней страницы всегда одинаковой в зависимости от текущей страницы и их общего числа
			PagerControl.SetPage( this._pages[this._pages.Count - 2], string.Format( "{0}", pagesCount ), new GoToPage( GoToPage ) );
			if ( this._currentPage == pagesCount )
				itemIndex = _pages[this._pages.Count - 2];

			//формирование последней страницы всегда одинаковое
			PagerControl.SetNextPage( this._pages[this._pages.Count - 1], _currentPage, pagesCount, new GoTo( GoToNextPage ) );

			//подсчет общей ширины постраничника в экранных координатах
			int totalWidth = 0;
			for ( int i = 0; i < this._pages.Count; i++ )
			{
				totalWidth += PagerControl.GetPageWidth( this._pages[i] );
			}

			// The start offset of 17 and the computed positions have no effect on this host,
			// because SetPageLocation only docks each link to the right. totalWidth is not read
			// afterwards.
			int currentPosition = 17;

			for ( int i = 0; i < this._pages.Count; i++ )
			{
				currentPosition += PagerControl.GetPageWidth( this._pages[i] );
				PagerControl.SetPageLocation( this._pages[i], currentPosition );
			}
			// Each link is added after a 2-pixel spacer, and both are docked right, so the order
			// they are added in decides the order they appear.
			foreach ( object page in _pages )
			{
				PagerControl.AddPage( page );
			}

			// itemIndex stays null when no link shows the current page; the PagerCtl host then
			// casts null and dereferences it.
			PagerControl.SetCurrentPage( itemIndex );

			// Links are created and labelled even when they are hidden, so the info label and the
			// event below still update.
			if ( pagesCount == 1 || !IsPaging )//Если на экран залезли все записи или работа страницы явно запрещена - ее можно скрыть
			{
				foreach ( object page in _pages )
				{
					PagerControl.HidePage( page );
				}
			}

			// int.MaxValue is treated as "all on one page", so that CurrentItem + PageItemsCount −
			// 1 cannot overflow.
			int last = PageItemsCount == int.MaxValue ? ItemsCount : Math.Min( CurrentItem + PageItemsCount - 1, ItemsCount );
			PagerControl.SetInfo( string.Format( "Записи {0}—{1} из {2}", CurrentItem, last, ItemsCount ) );

			PagerControl.EndInit();
			
			//Обновление страницы
			if ( _currentPageChanged && OnPageChange != null )
			{
				_currentPageChanged = false;
				OnPageChange( this, EventArgs.Empty );
			}
			_currentPageChanged = false;

			this._parentControl.Refresh();
		}
		
		/// <summary>
		///   <para> Перемещает на предыдущую страницу </para>
		/// </summary>
		public void GoToPreviousPage()
		{
			if ( this.CurrentPage > 1 )
				this.CurrentPage -= 1;
		}

		public void GoToPage( int pageNumber )
		{
			this.CurrentPage = pageNumber;
		}
		
		/// <summary>
		///   <para> Перемещает на следующую страницу </para>
		/// </summary>
		public void GoToNextPage()
		{
			if ( this.CurrentPage < this.PagesCount )
				this.CurrentPage += 1;
		}


		/// <summary>
		///   <para> Перемещает на предыдущую последовательность </para>
		/// </summary>
		public void GoToPreviousPageSet()
		{
			this.CurrentPage = Math.Max( 1, this.CurrentPage - ( this._visiblePagesCount >> 1 ) );
		}
		

		/// <summary>
		///   <para> Перемещает на следующую последовательность </para>
		/// </summary>
		public void GoToNextPageSet()
		{
			// Moves by half the visible window and clamps to the valid range. For example, with 11
			// visible links, page 20 moves to 25.
			this.CurrentPage = Math.Min( this.PagesCount, this.CurrentPage + ( this._visiblePagesCount >> 1 ) );
		}

		/// <summary>
		/// Gets the index of the page.
		/// </summary>
		/// <param name="page">The page.</param>
		/// <returns></returns>
		public int GetPageIndex( object page )
		{
			return _pages.IndexOf( page );
		}

		/// <summary>
		/// Edits the options.
		/// </summary>
		public void EditOptions()
		{
			// The dialog's result is read immediately, so DoPagerOptions must return a form that
			// has already been shown. PagerCtl returns null here.
			IPagerOptionsForm form = PagerControl.DoPagerOptions( this._portionSize, this._position, this._fitPortionSizeToWindow );
			if ( form.DialogResult == DialogResult.OK )
			{
				if ( form.PortionSize != this._portionSize || form.Position != this._position || form.FitPortionSizeToWindow != this._fitPortionSizeToWindow )
				{
					this._fitPortionSizeToWindow = form.FitPortionSizeToWindow;
					this._position = form.Position;
					if ( !this._fitPortionSizeToWindow )
					{
						this._portionSize = form.PortionSize;
						this._pageItemsCount = form.PortionSize;
					}
					// Subscribers are notified after the refresh and with null arguments, unlike
					// the event raised inside RefreshPages.
					RefreshPages();
					if ( OnPageChange != null )
						OnPageChange( null, null );
				}
			}
		}
		#endregion
	}

	public class PagerCtl : UserControl, IPagerControl
	{
		private GALRIRIX.Common.UI.PagerControlSpecifier _pagerSpecifier;
		/// <summary>Панель вывода информации о постраничнике (на какой записи мы в хранимке)</summary>
		private Panel pnlInfo;
		private Panel pnlPages;
		/// <summary>Вывод информации о постраничнике (какие записи мы видим на экране)</summary>
		private System.Windows.Forms.Label lblInfo;

		///<summary> Компонентная переменная </summary>
		private System.ComponentModel.Container components;

		public GALRIRIX.Common.UI.PagerControlSpecifier PagerSpecifier
		{
			get { return this._pagerSpecifier; }
		}

		public PagerCtl()
		{
			InitializeComponent();
			_pagerSpecifier = new GALRIRIX.Common.UI.PagerControlSpecifier( this );
		}


		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{

				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		///   <para> Дает знать VS.NET, где размещать контрол </para>
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlInfo = new Panel();
			lblInfo = new Label();
			pnlPages = new Panel();
			pnlInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlInfo
			// 
			this.pnlInfo.Controls.Add( lblInfo );
			this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlInfo.Location = new System.Drawing.Point( 0, 0 );
			this.pnlInfo.Name = "pnlInfo";
			this.pnlInfo.Size = new System.Drawing.Size( 168, 20 );
			this.pnlInfo.TabIndex = 0;
			//
			// lblInfo 
			//
			this.lblInfo.AutoSize = true;
			this.lblInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblInfo.Location = new System.Drawing.Point( 0, 0 );
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size( 175, 17 );
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Записи с 99999 - 99999 из 99999";
			// 
			// pnlPages
			// 
			this.pnlPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPages.Location = new System.Drawing.Point( 168, 0 );
			this.pnlPages.Name = "pnlPages";
			this.pnlPages.Size = new System.Drawing.Size( 40, 20 );
			this.pnlPages.TabIndex = 1;

			this.Controls.Add( this.pnlPages );
			this.Controls.Add( this.pnlInfo );
			this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			this.Name = "PagerCtl";
			this.Size = new System.Drawing.Size( 208, 20 );
			pnlInfo.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// The child controls are copied first because removing them while enumerating the Controls
		/// collection would change it during iteration.
		/// </summary>
		public void ClearPages()
		{
			IList controlsToDelete = new ArrayList();
			foreach ( Control ctl in pnlPages.Controls )
			{
				controlsToDelete.Add( ctl );
			}
			foreach ( Control ctl in controlsToDelete )
			{
				System.Drawing.Font font = ctl.Font != pnlPages.Font ? ctl.Font : null;
				pnlPages.Controls.Remove( ctl );
				ctl.Dispose();
				if ( font != null )
					font.Dispose();
			}
		}


		public object CreatePage()
		{
			LinkLabel lbl = new LinkLabel();

			lbl.FlatStyle = FlatStyle.System;
			lbl.Enabled = true;
			lbl.AutoSize = true;
			return lbl;
		}

		public object SetPage( object item, string text, object gotoHandler )
		{
			LinkLabel lbl = ( LinkLabel ) item;
			lbl.Text = text;
			// The handler is added again on every refresh, and links are new on each RefreshPages
			// call. SetCurrentPage removes it from the current page's link so that link is inert.
			lbl.Click += new EventHandler( page_Click );
			lbl.Tag = gotoHandler;
			return lbl;
		}

		public void SetNextPage( object item, int currentPage, int pagesCount, GoTo gotoHandler )
		{
			LinkLabel lbl = ( LinkLabel ) SetPage( item, "Ctrl →", gotoHandler );
			lbl.Font = new System.Drawing.Font( "Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			// At the last page the next arrow is disabled. This includes the single-page case.
			lbl.Enabled = !( currentPage == pagesCount );
		}

		public void SetPreviousPage( object item, int currentPage, int pagesCount, GoTo gotoHandler )
		{
			LinkLabel lbl = ( LinkLabel ) SetPage( item, "← Ctrl", gotoHandler );
			lbl.Font = new System.Drawing.Font( "Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			lbl.Enabled = currentPage != 1 && pagesCount != 1;
		}

		public int GetPageWidth( object page )
		{
			Control lbl = ( Control ) page;
			return lbl.Width;
		}

		public void SetPageLocation( object page, int currentPosition )
		{
			Control lbl = ( Control ) page;
			lbl.Dock = DockStyle.Right;
		}

		public void AddPage( object page )
		{
			Label dummy = new Label();
			dummy.Width = 2;
			dummy.Dock = DockStyle.Right;
			this.pnlPages.Controls.Add( dummy );
			this.pnlPages.Controls.Add( ( Control ) page );
		}


		public void SetCurrentPage( object page )
		{
			LinkLabel lbl = ( LinkLabel ) page;
			lbl.Font = new System.Drawing.Font( "Tahoma", lbl.Font.Size, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			lbl.ActiveLinkColor = lbl.LinkColor = System.Drawing.Color.FromArgb( 0x38, 0x38, 0x38 );
			lbl.Cursor = Cursors.Arrow;
			lbl.LinkBehavior = LinkBehavior.NeverUnderline;
			// Removing the Click handler makes the current page's link a plain bold label that
			// does nothing when clicked.
			lbl.Click -= new EventHandler( page_Click );
		}

		public void SetInfo( string text )
		{
			this.lblInfo.Text = text;
		}


		public void HidePage( object page )
		{
			((Control)page).Visible = false;
		}

		public IPagerOptionsForm DoPagerOptions( int portitionSize, int position, bool fitPortionSizeToWindow )
		{
			return null;
		}
		
		#region IPagerControl Members

		public void BeginInit()
		{
			this.pnlPages.SuspendLayout();
			this.SuspendLayout();
		}

		public void EndInit()
		{
			pnlPages.ResumeLayout();
			this.ResumeLayout();
		}

		#endregion

		#region Events

		/// <summary>
		/// Handles the Click event of the page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void page_Click( object sender, EventArgs e )
		{
			Control pageControl = ( Control ) sender;
			if ( pageControl.Tag is GoTo )
				( (GoTo) pageControl.Tag ).Invoke();
			else
				( (GoToPage)pageControl.Tag ).Invoke( int.Parse( pageControl.Text ) );
			this.ParentForm.Focus();
		}
		#endregion
	}
}
