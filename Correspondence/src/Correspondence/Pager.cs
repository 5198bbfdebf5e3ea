/*
 * Keeps the paging state of a list (total record count, page size, current page and cursor
 * position) and rebuilds the row of page buttons on a parent control that has to implement
 * IPagerControl. Every setter that changes the layout ends in RefreshPages. RefreshPages derives
 * the current page from position, creates one control per slot and wires each to a navigation
 * method such as GoToPage or GoToNextPortion. It also writes the record range text. When the page
 * has moved, RefreshPages raises OnPageChange once at its end.
 */
using NORROTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Correspondence
{
    /// <summary>
    /// Класс, контролирующий состояние и содержимое пейджера
    /// </summary>
    class Pager
    {
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(Pager));
        public Control  parentControl;
        /// <summary>
        /// Событие смены состояния пейджера
        /// </summary>
        public event EventHandler OnPageChange;    
        int pageItemsCount = 20;
        int currentPage = 1;
        int visiblePagesCount = 11;
        int totalRecordsCount = 0;
        /// <summary>
        /// Set by the CurrentPage setter and by the clamp in RefreshPages; RefreshPages resets it
        /// after deciding whether to raise OnPageChange.
        /// </summary>
        bool pageChanged = false;
        bool isPaging = true;
        /// <summary>
        /// Zero-based index of the first record of the current page; RefreshPages turns it back
        /// into a page number, so 60 with 20 per page gives page 4.
        /// </summary>
        int position = 0;
        int portionSize = 50;
        bool fitPortionSizeToWindow = true;
        /// <summary>
        /// One entry per slot created by CreatePage, in display order: previous button, page
        /// buttons or ellipses, next button.
        /// </summary>
        IList pagesList = new ArrayList();

        public Pager(Control parentControl)
        {
            this.parentControl = parentControl;
        }

        /// <summary>
        /// Cast on every use, so a parent control that does not implement IPagerControl fails with
        /// InvalidCastException as soon as RefreshPages runs.
        /// </summary>
        IPagerControl PagerControl
        {
            get
            {
                return (IPagerControl)parentControl;
            }
        }
    
        /// <summary>
        /// Позиция курсора в списке
        /// </summary>
        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        public int PortionSize
        {
            get { return portionSize; }
            set { portionSize = value; }
        }

        public bool FitPortionSizeToWindow
        {
            get { return fitPortionSizeToWindow; }
            set { fitPortionSizeToWindow = value; }
        }

        /// <summary>
        /// Установка общего количества записей (всего записей в источнике данных)
        /// </summary>
        public int ItemsCount 
        {
            get 
            {
                return totalRecordsCount; 
            }
            set 
            {
                if (value >= 0)
                {
                    if ( totalRecordsCount != value)
                    {                        
                        totalRecordsCount = value;
                        // With position reset, RefreshPages shows page 1, unless the old page lies
                        // past the new page count, in which case it lands on the last page.
                        position = 0;
                        RefreshPages();
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("ItemsCount", "param should be >= 0"); 
                }
            }
        }
        /// <summary>
        /// Количество записей на одной странице
        /// </summary>
        public int PageItemsCount 
        {
            get 
            { 
                return pageItemsCount; 
            }
            set 
            {
                if (value > 0)
                {
                    if (pageItemsCount != value)
                    {
                        // Same reset as ItemsCount: after a page size change the view returns to
                        // page 1, or to the last page if the old page number now exceeds the
                        // count.
                        position = 0;
                        pageItemsCount = value;
                        RefreshPages();
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("PageItemsCount", "param should be > 0"); 
                }
            }
        }
        /// <summary>
        /// Количество страниц
        /// </summary>
        public int PagesCount
        {
            get 
            {
                if (pageItemsCount != 0)
                {
                    // Rounds up and never returns less than 1: 45 records at 20 per page give 3
                    // pages, and 0 records give 1.
                    return (int)Math.Max(1, Math.Ceiling((Double)(totalRecordsCount) / pageItemsCount));
                }
                return 1;
            }
        }
        /// <summary>
        /// Количество страниц, отображаемых одновременно
        /// </summary>
        public int VisiblePagesCount
        {
            get 
            {
                return visiblePagesCount; 
            } 
            set 
            {
                if (value > 0)
                {
                    // The layout takes at least seven slots: both buttons, the first and the last
                    // page, both "…" and one page between them.
                    value = Math.Max(value, 7);
                    // An even count is raised to the next odd one after the minimum is applied: 8
                    // becomes 9, and 3 becomes 7.
                    if (visiblePagesCount != ((value & 1 ) == 0 ? value + 1 : value))
                    {
                        visiblePagesCount = (value & 1) == 0 ? value + 1 : value;                            
                        RefreshPages();                            
                    }

                }
                else
                {
                    throw new ArgumentOutOfRangeException("VisiblePagesCount", "param should be > 0"); 
                }
            }
        }
        /// <summary>
        /// Номер текущей записи в наборе данных
        /// </summary>
        public int CurrentItem
        {
            get
            {
                if (currentPage > 0 && totalRecordsCount > 0)
                {
                    // One-based number of the first record on the current page: page 3 with 20 per
                    // page gives 41; gives 0 when there are no records.
                    return (currentPage - 1) * pageItemsCount + 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Номер текущей страницы
        /// </summary>
        public int CurrentPage
        {
            get 
            { 
                return currentPage; 
            }
            set 
            {
                if (value > 0)
                {
                    // There is no upper bound here; RefreshPages clamps a page past the end to the
                    // last page. Position is set first because RefreshPages recomputes currentPage
                    // from it: page 4 at 20 per page gives position 60, and 60 / 20 + 1 gives 4
                    // again.
                    if (currentPage != value)
	                {
                        currentPage = value;
                        position = CurrentItem - 1;
                        pageChanged = true;
                        RefreshPages();                        
	                }
                }
                else
                {
                    throw new ArgumentOutOfRangeException("PageItemsCount", "param should be > 0"); 
                }
            }
        }
        /// <summary>
        /// Делает пейджер видимым или невидимым
        /// </summary>
        public bool IsPaging 
        {
            set { isPaging = value; }
            get { return isPaging; }
        }

        public void Redraw()
        {
            parentControl.Refresh();
        }

        /// <summary>
        ///  Пересчет свойств пейджера
        /// </summary>
        public void RefreshPages()
        {
            log.Error("RefreshPages {");
            // During a filter refresh the pager always starts over at page 1.
            if (NORROTO.Controllers.NORROTOListController.FilterRefreshing)
            {
                currentPage = 1;
                position = 0;
            }

            int pagesCount = PagesCount;
            object selectedPageControl = null;
            // A current page beyond the count, as after the record count shrinks, is clamped to
            // the last page; OnPageChange is then raised only if position was not already 0.
            if (currentPage > pagesCount )
            {
                currentPage = pagesCount;
                pageChanged = position != 0;
                position = 0;                
            } else
            {
                // Otherwise the page is recomputed from position and pageItemsCount.
                currentPage = position / pageItemsCount + 1;
            }

            PagerControl.ClearPages();
            pagesList.Clear();
            // Slots are the page buttons plus the previous and next buttons, capped at
            // visiblePagesCount: 3 pages give 5 slots, and 100 pages with 11 visible give 11.
            int pageCount = (int)Math.Min(visiblePagesCount, (pagesCount + 2));
            
            for (int i = 0; i < pageCount; i++)
	        {
                pagesList.Add(PagerControl.CreatePage());		 		
	        }
            
            parentControl.SuspendLayout();
            
            // First page number shown in the middle slots; stays 3 unless the left ellipsis is
            // used.
            int currentControl = 3;
            
            PagerControl.SetPreviousPage(pagesList[0], currentPage, pagesCount, GoToPreviousPage);
            
            PagerControl.SetPage(pagesList[1], "1", GoToPage);
            
            if (currentPage == 1)
            {
                selectedPageControl = pagesList[1];
            }
            
            // The left ellipsis appears only when the pages do not all fit and the current page is
            // past half the visible slots. The middle then starts a quarter of the slots before
            // the current page, but no later than where it would meet the last pages. With 11
            // visible and 100 pages, page 50 gives min(94, 48) = 48, so slots 3 to 7 show 48 to
            // 52; page 98 gives min(94, 96) = 94.
            if (currentPage > visiblePagesCount >> 1 && visiblePagesCount < PagesCount + 2)
            {
                PagerControl.SetPage(pagesList[2], " … ", GoToPreviousPortion);
                currentControl = Math.Min(PagesCount - (visiblePagesCount >> 1) - 1, currentPage - (visiblePagesCount >> 2));
            } else
            {
                if (pagesCount > 1)
                {
                    PagerControl.SetPage(pagesList[2], "2", GoToPage);
                    if (currentPage == 2)
                    {
                        selectedPageControl = pagesList[2];
                    }
                }
            }

            int curPage = currentControl;
            // Middle slots run from index 3 to Count - 4. With few pages the loop body does not
            // run and slot 2 is written again below as the second-to-last page; with 3 pages it
            // shows 2 both times.
            for (int i = 3; i < pagesList.Count-3; i++)
            {
                PagerControl.SetPage(pagesList[i], string.Format("{0}", curPage), GoToPage);
                if (currentPage == curPage)
                {
                    selectedPageControl = pagesList[i];
                }
                curPage++;
            }

            int lastBut3Control = pageCount - 3;

            // The right ellipsis jumps forward by half the visible count; otherwise the slot shows
            // page pagesCount - 1. With 100 pages and 11 visible, pages up to 95 get the ellipsis.
            if (currentPage <= pagesCount - (visiblePagesCount >> 1) && visiblePagesCount < pagesCount + 2)
            {
                PagerControl.SetPage(pagesList[lastBut3Control], " … ", GoToNextPortion);
            }
            else
            {
                if (pagesCount > 1)
                {
                                       
                    PagerControl.SetPage(pagesList[lastBut3Control], string.Format("{0}", pagesCount - 1), GoToPage);
                    if (currentPage == pagesCount - 1)
                    {
                        selectedPageControl = pagesList[lastBut3Control];
                    }
                }
            }


            PagerControl.SetPage(pagesList[pagesList.Count - 2], string.Format("{0}", pagesCount), GoToPage);
            if (currentPage == pagesCount)
            {
                selectedPageControl = pagesList[pagesList.Count - 2];
            }

            PagerControl.SetNextPage(pagesList[pagesList.Count - 1], currentPage, pagesCount, GoToNextPage);

            // Controls are added only after all are configured, inside SuspendLayout, so layout is
            // performed once at ResumeLayout.
            foreach (object page in pagesList)
            {
                PagerControl.AddPage(page);
            }

            
            if (selectedPageControl != null)
            {
                PagerControl.SetCurrentPage(selectedPageControl);
            }

            // With a single page or paging switched off, the slots are still built but hidden, and
            // the record range text is still set below.
            if (pagesCount == 1 || !IsPaging)
            {
                foreach (object page in pagesList)
                {
                    PagerControl.HidePage(page);
                }
            }
            // A page size of int.MaxValue is special-cased because CurrentItem + int.MaxValue - 1
            // would overflow. Otherwise the end is capped at the total: page 3 of 45 records at 20
            // per page gives 41 + 20 - 1 = 60, capped to 45.
            int toItem = pageItemsCount == int.MaxValue ? totalRecordsCount : Math.Min(CurrentItem + pageItemsCount - 1, totalRecordsCount);
            PagerControl.SetInfo(string.Format("Записи {0}—{1} из {2}", CurrentItem, toItem, totalRecordsCount));
            parentControl.ResumeLayout();
            // The flag is cleared whether or not a handler is attached, so a page move with no
            // listener is not reported on a later refresh.
            if (pageChanged)
            {
                if (OnPageChange != null)
                {
                    pageChanged = false;
                    OnPageChange.Invoke(this, EventArgs.Empty);
                }
                pageChanged = false;
            }
            log.Error("Refresh {");
            parentControl.Refresh();
            log.Error("Refresh }");
            log.Error("RefreshPages }");
        }

        public void GoToPreviousPage() 
        {
            if (currentPage > 1)
            {
                CurrentPage--;
            }
        }

        public void GoToPage(int page)
        {
            CurrentPage = page;
        }

        public void GoToNextPage()
        {
            if (currentPage < PagesCount)
            {
                CurrentPage++;
            }
        }

        public void GoToPreviousPortion()
        {
            // Portion jumps move by half the visible count (5 with 11), clamped to 1 here and to
            // PagesCount in GoToNextPortion.
            this.CurrentPage = Math.Max(1, currentPage - (visiblePagesCount >> 1));
        }

        public void GoToNextPortion()
        {
            this.CurrentPage = Math.Min(PagesCount, currentPage + (visiblePagesCount >> 1));            
        }

        public int IndexOfPage(object ob)
        {
            // Returns the slot index of a page control from the latest RefreshPages, or -1 if the
            // object is not among them.
            return pagesList.IndexOf(ob);
        }

        public void ShowPagerOptions()
        {
            // The dialog is seeded with the current portion size, position and fit flag. Nothing
            // changes unless it returns OK and at least one of the three differs.
            IPagerOptionsForm form = PagerControl.DoPagerOptions(portionSize, position, fitPortionSizeToWindow);            
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (
                    form.PortionSize != portionSize ||
                    form.Position != position ||
                    form.FitPortionSizeToWindow != fitPortionSizeToWindow)
                {
                    fitPortionSizeToWindow = form.FitPortionSizeToWindow;
                    position = form.Position;

                    // A fixed portion size also becomes the page size; when fitting to the window,
                    // neither is changed here.
                    if(!fitPortionSizeToWindow)
                    {
                        portionSize = (int)form.PortionSize;
                        pageItemsCount = (int)form.PortionSize;
                    }

                    // The handler, if attached, runs after the pages are rebuilt.
                    RefreshPages();
                    if (OnPageChange != null)
                    {
                        OnPageChange.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
