/*
 * Keeps navigation history for the folder pages and adapts each page's state to the BaseNavigator
 * contract. NavigatorHistrory holds a stack of NavigatorArguments, each recording a page, the item
 * shown, a filter, the page navigator and a depth. The per-page depth properties and UpdateHistory
 * read and trim that stack, and NavigatorArguments.Navigate replays an entry through its
 * navigator. The three navigator classes capture the active page state when built and take their
 * current group from it.
 */
using NORROTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GALRIRIX.Common.UI;
using GALRIRIX.Filters.Interface;
using GALRIRIX.UIProcess;
using NORROTO.UIBase;
using Correspondence.Views;
namespace Correspondence.Navigators
{
    #region NavigatorHistrory

    /// <summary>
    /// Instance creates one shared history lazily on first read, but the public constructor still
    /// allows separate histories.
    /// </summary>
    public class NavigatorHistrory
    {
        public System.Collections.Stack Histrory = new Stack();

        private static NavigatorHistrory histrory;
        public static NavigatorHistrory Instance
        {
            get
            {
                if (histrory == null)
                {
                    histrory = new NavigatorHistrory();
                }
                return histrory;
            }
        }

        /// <summary>
        /// Entry to replay; MainController.SwitchFolder sets it before calling its Navigate.
        /// </summary>
        public NavigatorArguments Current;

        public NavigatorHistrory()
        {
            Histrory = new Stack();
        }

        /// <summary>
        /// Returns -1 when no entry belongs to the contact page; otherwise returns the largest
        /// depth over all entries, whatever their page. Example: entries (LETTER_PAGE, 3) and
        /// (CONTACT_PAGE, 1) give 3, not 1.
        /// </summary>
        public int ContactDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach(NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.CONTACT_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }

        /// <summary>
        /// Same rule as ContactDepth, keyed on ALLLETTER_PAGE rather than LETTER_PAGE.
        /// </summary>
        public int LetterDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach(NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.ALLLETTER_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }

        /// <summary>
        /// Same rule, keyed on LETTER_PAGE.
        /// </summary>
        public int OutcomingDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach(NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.LETTER_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }

        /// <summary>
        /// Same rule, keyed on INCOMING_PAGE.
        /// </summary>
        public int IncomingDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach (NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.INCOMING_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }

        /// <summary>
        /// Same rule, keyed on REPORT_PAGE.
        /// </summary>
        public int ReportDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach(NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.REPORT_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }

        /// <summary>
        /// Same rule, keyed on ARCHIVELETTER_PAGE.
        /// </summary>
        public int ArchiveLetterDepth
        {
            get
            {
                int count = 0;
                int depth = 0;
                foreach (NavigatorArguments arg in Histrory)
                {
                    if (arg.Page == Tasks.ARCHIVELETTER_PAGE)
                        count++;
                    if (arg.Depth >= depth)
                        depth = arg.Depth;
                }
                return count > 0 ? depth : -1;
            }
        }


        /// <summary>
        /// Does nothing unless some entry matches both activePage and depth. It then pops until an
        /// entry of activePage has been removed, and keeps popping until an entry with the given
        /// depth has been removed or the stack is empty, so both matching entries leave the stack.
        /// Example: top-first [(P,2), (P,1), (Q,0)] with (P,1) pops (P,2) in the first loop and
        /// (P,1) in the second, leaving [(Q,0)].
        /// </summary>
        public void UpdateHistory(string activePage, int depth)
        {
            NavigatorArguments popItem = null;
            int count = 0;
            foreach (NavigatorArguments arg in Histrory)
                if (arg.Page == activePage && arg.Depth == depth)
                    count++;
            if (Histrory.Count <= 0 || count <= 0)
                return;

            do
            {
                if (Histrory.Count <= 0)
                    break;
                NavigatorArguments args = (NavigatorArguments)Histrory.Pop();
                popItem = args;
            } while (popItem.Page != activePage);

            // The loop body is empty; all the work happens in the step expression, which pops the
            // next entry whatever page it belongs to.
            for (NavigatorArguments arg = popItem; (arg).Depth != depth && Histrory.Count > 0; arg = (NavigatorArguments)Histrory.Pop())
            {
            }
        }
    }
    #endregion
    #region NavigatorArguments

    /// <summary>
    /// Класс, хранящий предыдущий аргумент перехода 
    /// </summary>
    public class NavigatorArguments
    {
        /// <summary>
        /// Page, Filter and PageNavigator are fixed by the constructor; Item, IsNavigate and Depth
        /// can change afterwards.
        /// </summary>
        private string _page = string.Empty;
        public string Page
        {
            get { return _page; }
        }

        private object _item;
        public object Item
        {
            get { return _item; }
            set { _item = value; }
        }

        private NamedCustomDBFilter _filter;
        public NamedCustomDBFilter Filter
        {
            get { return _filter; }
        }

        private bool _navigate;
        public bool IsNavigate
        {
            get { return _navigate; }
            set { _navigate = value; }
        }

        private int _depth;
        public int Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        private GALRIRIX.UIProcess.IPageNavigator _navigator;
        public GALRIRIX.UIProcess.IPageNavigator PageNavigator
        {
            get { return _navigator; }
        }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public NavigatorArguments(string page, Object item, NamedCustomDBFilter filter, GALRIRIX.UIProcess.IPageNavigator pageNavigator) : this(page, item, filter, pageNavigator, 0)
        { }

        /// <summary>
        /// The four-argument constructor forwards here with depth 0.
        /// </summary>
        public NavigatorArguments(string page, Object item, NamedCustomDBFilter filter, GALRIRIX.UIProcess.IPageNavigator pageNavigator, int depth)
        {
            _page = page;
            _item = item;
            _filter = filter;
            _depth = depth;
            _navigator = pageNavigator;
        }

        /// <summary>
        /// Clears IsNavigate, then asks the stored navigator for the stored page; only the page
        /// name is passed, so item and filter stay on this object.
        /// </summary>
        public void Navigate()
        {
            _navigate = false;
            _navigator.Navigate(_page);
        }
    }
    #endregion
    #region ContactNavigator

    /// <summary>
    /// Captures the active state once, as a ContactState; if another page is active at
    /// construction, myState is null and CurrentGroup throws NullReferenceException.
    /// </summary>
    public class ContactNavigator : BaseNavigator
    {
        Correspondence.Views.ContactState myState;


        GALRIRIX.UIProcess.IPageNavigator _navigator;

        public ContactNavigator(GALRIRIX.UIProcess.IPageNavigator pageNavigator)
        {
            _navigator = pageNavigator;
            myState = _navigator.ActiveState as Correspondence.Views.ContactState;
        }

        protected override IPageNavigator PageNavigator
        {
            get
            {
                return _navigator;
            }
        }

        protected override IGroupBase CurrentGroup
        {
            get
            {
                return myState.CurrentGroup;
            }
        }

        /// <summary>
        /// Unlike CurrentGroup, MyState re-reads the active state each time, so after a page change
        /// the two can point at different states.
        /// </summary>
        public Correspondence.Views.ContactState MyState
        {
            get
            {
                return PageNavigator.ActiveState as Correspondence.Views.ContactState;
            }
        }
    }
    #endregion
    #region IncomingNavigator

    /// <summary>
    /// Same pattern as ContactNavigator, for IncomingState and without the MyState property.
    /// </summary>
    public class IncomingNavigator : BaseNavigator
    {
        Correspondence.Views.IncomingState myState;


        GALRIRIX.UIProcess.IPageNavigator _navigator;

        public IncomingNavigator(GALRIRIX.UIProcess.IPageNavigator pageNavigator)
        {
            _navigator = pageNavigator;
            myState = _navigator.ActiveState as Correspondence.Views.IncomingState;
        }
        

        protected override IPageNavigator PageNavigator
        {
            get { return _navigator; }
        }

        protected override IGroupBase CurrentGroup
        {
            get { return myState.CurrentGroup; }
        }
    }
    #endregion
    #region LetterNavigator

    /// <summary>
    /// Same pattern for LetterState; LetterController creates it through CreateNavigator.
    /// </summary>
    public class LetterNavigator : BaseNavigator
    {
        Correspondence.Views.LetterState myState;


        GALRIRIX.UIProcess.IPageNavigator _navigator;

        public LetterNavigator(GALRIRIX.UIProcess.IPageNavigator pageNavigator)
        {
            _navigator = pageNavigator;
            myState = _navigator.ActiveState as Correspondence.Views.LetterState;
        }
        

        protected override IPageNavigator PageNavigator
        {
            get { return _navigator; }
        }

        protected override IGroupBase CurrentGroup
        {
            get { return myState.CurrentGroup; }
        }
    }
    #endregion
}
