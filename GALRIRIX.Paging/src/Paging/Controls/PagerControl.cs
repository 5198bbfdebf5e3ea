/*
 * Draws a row of page links and a record-range label, and turns clicks on those links into page
 * changes, raising OnPageChange when the current page moves. The numeric property setters check
 * their input and, on a real change, call RefreshPages. RefreshPages recomputes the page count,
 * clamps the current page, resizes and reuses the LinkLabel array, relabels and rewires every
 * link, lays the links out and updates the info text. Link clicks go through cached delegates into
 * the GoTo methods, which set CurrentPage and so loop back into RefreshPages. Pager_Resize only
 * repositions what RefreshPages built.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Paging.Controls
{
	public class PagerControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Компонентная переменная
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Backing delegate for OnPageChange; RefreshPages invokes it directly after a page change.
		/// </summary>
		private System.EventHandler _onPageChange = null;
		
		private int _pageItemsCount = 20;
		private int _itemsCount = 0;
		private int _currentPage = 1;
		private int _visiblePagesCount = 11;
		/// <summary>
		/// Set whenever the current page moves, by the setter or by clamping, and consumed once by
		/// the end of RefreshPages.
		/// </summary>
		private bool _currentPageChanged = false;

        /// <summary>
        /// Created once in the constructor and kept, so that the same instances can later be
        /// unsubscribed with -= before each rebuild.
        /// </summary>
        private System.EventHandler lnkPreviousPageHandler = null;
        private System.EventHandler lnkNextPageHandler = null;
        private System.EventHandler lnkPreviousPageSetHandler = null;
        private System.EventHandler lnkNextPageSetHandler = null;
        private System.EventHandler lnkPageHandler = null;
		/// <summary>
		/// Layout by index: 0 previous, 1 first page, 2 first ellipsis or page 2, middle numbered
		/// pages, Length-3 second ellipsis or the next-to-last page, Length-2 last page, Length-1
		/// next.
		/// </summary>
		private LinkLabel[] Pages = null;
		private Label lblInfo = null;
		
		public PagerControl()
		{
			this.InitializeComponent();

            this.lnkPreviousPageHandler = new EventHandler(lnkPreviousPage_LinkClicked);
            this.lnkNextPageHandler = new EventHandler(lnkNextPage_LinkClicked);
            this.lnkPreviousPageSetHandler = new EventHandler(lnkPreviousPageSet_LinkClicked);
            this.lnkNextPageSetHandler = new EventHandler(lnkNextPageSet_LinkClicked);
            this.lnkPageHandler = new EventHandler(lnkPage_LinkClicked);
			
			// Builds the links once so that Pages is not null when Pager_Resize later runs.
			this.RefreshPages();
		}
		
		public event EventHandler OnPageChange
		{
			add
			{
				this._onPageChange += value;
			}
			remove
			{
				this._onPageChange -= value;
			}
		}
		
		#region Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.lblInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			
			this.lblInfo.Anchor = AnchorStyles.None;
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(475, 0);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(0, 16);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.TextAlign = ContentAlignment.MiddleRight;
			

            this.BackColor = Color.LightGray;
			this.Controls.Add(this.lblInfo);
			this.Name = "PagerControl";
			this.Size = new System.Drawing.Size(480, 16);
			this.Resize += new EventHandler(this.Pager_Resize);
			
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// <para>Количество записей с базы данных</para>
		/// </summary>
		public int ItemsCount
		{
			get
			{
				return this._itemsCount;
			}
			set
			{
				if (value >= 0)
				{
					if (this._itemsCount != value)
					{
						// A smaller count can leave the current page past the end; RefreshPages
						// then clamps it and raises OnPageChange, e.g. from page 25 of 25 to page
						// 5 when the count drops to 100 at 20 per page.
						this._itemsCount = value;
						this.RefreshPages();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("ItemsCount", "param should be >= 0");
				}
			}
		}
		
		/// <summary>
		/// <para>Количество записей на одной странице</para>
		/// </summary>
		public int PageItemsCount
		{
			get
			{
				return this._pageItemsCount;
			}
			set
			{
				if (value > 0)
				{
					if (this._pageItemsCount != value)
					{
						this._pageItemsCount = value;
						this.RefreshPages();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("PageItemsCount", "param should be > 0");
				}
			}
		}
		
		/// <summary>
		/// <para>Общее количество страниц</para>
		/// </summary>
		public int PagesCount
		{
			get
			{
				if (this._pageItemsCount != 0)
				{
					// Rounds up and never returns less than one, e.g. 45 items at 20 per page give
					// ceil(2.25) = 3, and 0 items give 1.
					return Convert.ToInt32(Math.Max(1d, Math.Ceiling(((double)this._itemsCount) / ((double)this._pageItemsCount))));
				}
				else
				{
					return 1;
				}
			}
		}
		
		/// <summary>
		/// <para>Количество видимых страниц</para>
		/// </summary>
		public int VisiblePagesCount
		{
			get
			{
				return this._visiblePagesCount;
			}
			set
			{
				if (value > 0)
				{
					// The layout takes at least seven links: both arrows, the first and the last
					// page, both ellipses and one page between them.
					value = Math.Max(value, 7);
					// Even values are raised to the next odd one, e.g. 8 becomes 9 and 4 becomes 7
					// after the minimum; the field only ever holds an odd value of at least 7.
					if (this._visiblePagesCount != (((value & 1) == 0) ? (value + 1) : value))
					{
						this._visiblePagesCount = ((value & 1) == 0) ? (value + 1) : value;
						this.RefreshPages();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("VisiblePagesCount", "param should be > 0");
				}
			}
		}
		
		/// <summary>
		/// <para>Номер первой записи текущей страницы</para>
		/// </summary>
		public int CurrentItem
		{
			get
			{
				// One-based number of the first record on the page, or 0 when there are no
				// records, e.g. page 10 at 20 per page gives 181.
				return ((this._currentPage > 0) && (this._itemsCount > 0)) ? (((this._currentPage - 1) * this._pageItemsCount) + 1) : 0;
			}
		}
		
		/// <summary>
		/// <para>Текущая страница записей</para>
		/// </summary>
		public int CurrentPage
		{
			get
			{
				return this._currentPage;
			}
			set
			{
				if (value > 0)
				{
					if (this._currentPage != value)
					{
						// No upper bound is checked here; RefreshPages pulls a value above
						// PagesCount back to the last page.
						this._currentPage = value;
						this._currentPageChanged = true;
						this.RefreshPages();
					}
				}
				else
				{
					throw new ArgumentOutOfRangeException("PageItemsCount", "param should be > 0");
				}
			}
		}
		
		/// <summary>
		/// <para>Перемещает на предыдущую страницу</para>
		/// </summary>
		public void GoToPreviousPage()
		{
			if (this.CurrentPage > 1)
			{
				this.CurrentPage -= 1;
			}
		}
		
		/// <summary>
		/// <para>Перемещает на следующую страницу</para>
		/// </summary>
		public void GoToNextPage()
		{
			if (this.CurrentPage < this.PagesCount)
			{
				this.CurrentPage += 1;
			}
		}
		
		/// <summary>
		/// <para>Перемещает на предыдущую последовательность</para>
		/// </summary>
		public void GoToPreviousPageSet()
		{
			// Moves back by half the visible link count, e.g. with 11 links page 10 goes to 5, and
			// page 3 stops at 1.
			this.CurrentPage = Math.Max(1, this.CurrentPage - (this._visiblePagesCount >> 1));
		}
		
		/// <summary>
		/// <para>Перемещает на следующую последовательность</para>
		/// </summary>
		public void GoToNextPageSet()
		{
			this.CurrentPage = Math.Min(this.PagesCount, this.CurrentPage + (this._visiblePagesCount >> 1));
		}

		private void lnkPreviousPage_LinkClicked(Object sender, EventArgs e)
		{
			this.GoToPreviousPage();
		}
		
		private void lnkNextPage_LinkClicked(Object sender, EventArgs e)
		{
			this.GoToNextPage();
		}
		
		private void lnkPreviousPageSet_LinkClicked(Object sender, EventArgs e)
		{
			this.GoToPreviousPageSet();
		}
		
		private void lnkNextPageSet_LinkClicked(Object sender, EventArgs e)
		{
			this.GoToNextPageSet();
		}
		
		private void lnkPage_LinkClicked(Object sender, EventArgs e)
		{
			if (sender is LinkLabel)
			{
				// Link text is padded with spaces, hence the Trim; ellipsis links never get this
				// handler, so only numeric text reaches the conversion.
				this.CurrentPage = Convert.ToInt32(((LinkLabel)sender).Text.Trim());
			}
		}
		
		/// <summary>
		/// <para>Обновляет постраничник в соответсвии с количеством записей на странице,
		/// общим количеством записей и номером текущей страницы.</para>
		/// </summary>
		protected void RefreshPages()
		{
			int pagesCount = this.PagesCount;
			int index;
			
			// Keeps the current page inside the range, which also counts as a change for the event
			// below.
			if (this._currentPage > pagesCount)
			{
				this._currentPage = pagesCount;
				this._currentPageChanged = true;
			}
			
			if (this.Pages == null)
			{
				this.Pages = new LinkLabel[Math.Min(this._visiblePagesCount, pagesCount + 2)];
			}
			else
			{
				// Labels that still fit are kept; only the surplus ones past the new length are
				// removed from Controls and disposed.
				int newLength = Math.Min(this._visiblePagesCount, pagesCount + 2);
				Array newPages = Array.CreateInstance(this.Pages.GetType().GetElementType(), newLength);
				int copyCount = (this.Pages.Length < newLength) ? this.Pages.Length : newLength;
				
				for (index = copyCount; index < this.Pages.Length; index++)
				{
					if (this.Pages[index] != null)
					{
						this.Controls.Remove(this.Pages[index]);
						this.Pages[index].Dispose();
					}
				}
				
				Array.Copy(this.Pages, 0, newPages, 0, copyCount);
				this.Pages = (LinkLabel[])newPages;
			}

			// Every reused label is reset to the default font and style, and loses all five
			// handlers, so no click wiring from an earlier build is left on it.
			for (index = 0; index < this.Pages.Length; index++)
			{
				if ( this.Pages[index] == null )
					this.Pages[index] = new LinkLabel();
				this.Pages[index].Anchor = AnchorStyles.None;
				this.Pages[index].AutoSize  =true;
				this.Pages[index].Enabled = true;
				this.Pages[index].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				this.Pages[index].LinkBehavior = LinkBehavior.HoverUnderline;
				this.Pages[index].Name = "lnkPage_" + index.ToString();
				this.Pages[index].TabIndex = index + 1;
				this.Pages[index].TabStop = true;
				this.Pages[index].TextAlign = ContentAlignment.MiddleCenter;
				
				this.Pages[index].Click -= this.lnkPreviousPageHandler;
				this.Pages[index].Click -= this.lnkNextPageHandler;
				this.Pages[index].Click -= this.lnkPreviousPageSetHandler;
				this.Pages[index].Click -= this.lnkNextPageSetHandler;
				this.Pages[index].Click -= this.lnkPageHandler;

				this.Pages[index].DoubleClick -= this.lnkPreviousPageHandler;
				this.Pages[index].DoubleClick -= this.lnkNextPageHandler;
				this.Pages[index].DoubleClick -= this.lnkPreviousPageSetHandler;
				this.Pages[index].DoubleClick -= this.lnkNextPageSetHandler;
				this.Pages[index].DoubleClick -= this.lnkPageHandler;
			}

            this.SuspendLayout();

			// Page number shown in the first middle slot when no leading ellipsis is needed.
			int startPage = 3;
			
			this.Pages[0].Font = new System.Drawing.Font("Arial", 14f, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Pages[0].Text = " " + Convert.ToChar(8592) + " ";
			this.Pages[0].LinkBehavior = LinkBehavior.NeverUnderline;
			// Previous is disabled on the first page and when there is only one page.
			this.Pages[0].Enabled = ((this._currentPage != 1) && (pagesCount != 1));
            this.Pages[0].Click += this.lnkPreviousPageHandler;
			this.Pages[0].DoubleClick += this.lnkPreviousPageHandler;

			this.Pages[1].Text = " 1 ";
			if (this._currentPage == 1)
			{
				this.Pages[1].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			}
			this.Pages[1].Click += this.lnkPageHandler;
			this.Pages[1].DoubleClick += this.lnkPageHandler;
			
			// A leading ellipsis appears only when the current page is past half the visible count
			// and the pages do not all fit.
			if ((this._currentPage > (this._visiblePagesCount >> 1)) && (this._visiblePagesCount < (this.PagesCount + 2)))
			{
				this.Pages[2].Text = " ... ";
				this.Pages[2].Click += this.lnkPreviousPageSetHandler;
				this.Pages[2].DoubleClick += this.lnkPreviousPageSetHandler;
				// Centers the middle run around the current page without running into the tail:
				// with 25 pages, 11 links and page 10, min(25-5-1, 10-2) = 8, so the row reads 1,
				// ellipsis, 8 to 12, ellipsis, 25.
				startPage = Math.Min(this.PagesCount - (this._visiblePagesCount >> 1) - 1, this._currentPage - (this._visiblePagesCount >> 2));
			}
			else if (pagesCount > 1)
			{
				this.Pages[2].Text = " 2 ";
				if (this._currentPage == 2)
				{
					this.Pages[2].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				}
				this.Pages[2].Click += this.lnkPageHandler;
				this.Pages[2].DoubleClick += this.lnkPageHandler;
			}
			
			int pageNumber = startPage;
			// Middle slots are the indexes between the three fixed links at each end; with fewer
			// than seven links the loop does not run.
			for (int i = 3; i < (this.Pages.Length - 3); i++)
			{
				this.Pages[i].Text = " " + pageNumber.ToString() + " ";
				if (this._currentPage == pageNumber)
				{
					this.Pages[i].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				}
				this.Pages[i].Click += this.lnkPageHandler;
				this.Pages[i].DoubleClick += this.lnkPageHandler;
				pageNumber++;
			}
			
			// Mirrors the leading check: a trailing ellipsis appears while the current page is at
			// least half the visible count away from the end and the pages do not all fit.
			if ((this._currentPage <= (pagesCount - (this._visiblePagesCount >> 1))) && (this._visiblePagesCount < (pagesCount + 2)))
			{
				this.Pages[this.Pages.Length - 3].Text = " ... ";
				this.Pages[this.Pages.Length - 3].Click += this.lnkNextPageSetHandler;
				this.Pages[this.Pages.Length - 3].DoubleClick += this.lnkNextPageSetHandler;
			}
			else if (pagesCount > 1)
			{
				this.Pages[this.Pages.Length - 3].Text = " " + (pagesCount - 1).ToString() + " ";
				if (this._currentPage == (pagesCount - 1))
				{
					this.Pages[this.Pages.Length - 3].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
				}
				this.Pages[this.Pages.Length - 3].Click += this.lnkPageHandler;
				this.Pages[this.Pages.Length - 3].DoubleClick += this.lnkPageHandler;
			}
			
			// With a single page the array has three links, so this slot is index 1 and shows 1
			// again, while index 2 becomes the next link.
			this.Pages[this.Pages.Length - 2].Text = " " + pagesCount.ToString() + " ";
			if (this._currentPage == pagesCount)
			{
				this.Pages[this.Pages.Length - 2].Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			}
			this.Pages[this.Pages.Length - 2].Click += this.lnkPageHandler;
			this.Pages[this.Pages.Length - 2].DoubleClick += this.lnkPageHandler;

			this.Pages[(this.Pages.Length - 1)].Font = new System.Drawing.Font("Arial", 14f, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.Pages[(this.Pages.Length - 1)].Text = " " + Convert.ToChar(8594) + " ";
			this.Pages[(this.Pages.Length - 1)].LinkBehavior = LinkBehavior.NeverUnderline;
			// Next is disabled on the last page, which includes the single-page case.
			this.Pages[(this.Pages.Length - 1)].Enabled = (this._currentPage != pagesCount);
			this.Pages[(this.Pages.Length - 1)].Click += this.lnkNextPageHandler;
			this.Pages[(this.Pages.Length - 1)].DoubleClick += this.lnkNextPageHandler;

			// Links are laid left to right from x = 17, each after the previous one's width and
			// vertically centered by halving the spare height.
			int position = 17;
			for (int k = 0; k < this.Pages.Length; k++)
			{
				this.Pages[k].Location = new Point(position, (this.Height - this.Pages[k].Height) >> 1);
				position += this.Pages[k].Size.Width;
			}
			
			for (int l = 0; l < this.Pages.Length; l++)
			{
				if (!this.Controls.Contains(this.Pages[l]))
				{
					this.Controls.Add(this.Pages[l]);
				}
			}

			// Puts the info label behind the links in z-order, so the links stay on top where they
			// overlap.
			lblInfo.SendToBack();
			// Shows the first and last record on the page and the total, e.g. 181 to 200 of 500;
			// the last value is capped by the item count, and with no items both numbers are 0.
			this.lblInfo.Text = "Записи " + this.CurrentItem.ToString() + " " + Convert.ToChar(8211) + " " + Math.Min(this.CurrentItem + this._pageItemsCount - 1, this._itemsCount).ToString() + " из " + this._itemsCount.ToString() + "   ";
			this.lblInfo.Location = new Point(this.Width - this.lblInfo.Width, (this.Height - this.lblInfo.Height) >> 1);

            this.ResumeLayout();
			// The flag is cleared before the event runs, so a handler that changes the page starts
			// a fresh refresh with its own flag and this change is not raised twice.
			if ((this._currentPageChanged) && (this._onPageChange != null))
			{
				this._currentPageChanged = false;
				this._onPageChange(this, EventArgs.Empty);
			}
			this._currentPageChanged = false;
			
			this.Refresh();
		}
		
		/// <summary>
		/// Repeats the placement done in RefreshPages: the info label goes to the right edge and
		/// the links start again from x = 17.
		/// </summary>
		private void Pager_Resize(object sender, EventArgs e)
		{
			this.lblInfo.Location = new Point(this.Width - this.lblInfo.Width, (this.Height - this.lblInfo.Height) >> 1);
			
			int position = 17;
			for (int i = 0; i < this.Pages.Length; i++)
			{
				this.Pages[i].Location = new Point(position, (this.Height - this.Pages[i].Height) >> 1);
				position += this.Pages[i].Size.Width;
			}
		}
    }
}
