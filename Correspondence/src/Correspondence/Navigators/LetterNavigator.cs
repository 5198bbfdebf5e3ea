/*
 * Handles switching between correspondence pages. For a "Navigate."-prefixed command,
 * BaseNavigator builds the target page's folder filter from the current folder and stores it in
 * that page state's static filter field. It then records a NavigatorArguments entry as the current
 * history item in the shared NavigatorHistrory singleton and navigates to it. Base members return
 * null by default. The three subclasses supply the page navigator and the current folder from the
 * active state they capture when constructed.
 */
using NORROTO;
using System;
using System.Windows.Forms;

using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.BLL;
using GALRIRIX.UIProcess;
using GALRIRIX.Commons;

using NORROTO.UIBase;
using NORROTO.FO;
using Correspondence.Views;
using NORROTO.NHiber;

using Action = NORROTO.UIBase.Action;

namespace Correspondence.Navigators
{
	public class BaseNavigator
	{
		#region CommonFields
		public const string NavigatorPrefix = "Navigate.";
		/// <summary>
		/// Values are joined with the prefix at compile time; for example, ReportsCommand is
		/// "Navigate.ToReports".
		/// </summary>
		internal sealed class NavigationCommands
		{
            internal const string LettersCommand = NavigatorPrefix + "ToLetters";
            internal const string ContactsCommand = NavigatorPrefix + "ToContacts";
            internal const string IncomingCommand = NavigatorPrefix + "ToIncoming";
            internal const string AllLettersCommand = NavigatorPrefix + "ToAllLetters";
            internal const string ArchiveLettersCommand = NavigatorPrefix + "ToArchiveLetters";
            internal const string ReportsCommand = NavigatorPrefix + "ToReports";
        }
        #endregion

		#region PlatformProperties
		/// <summary>
		/// Null in the base class, while IsCommandEnabled and Navigate dereference it, so a
		/// subclass that is used must override it.
		/// </summary>
		virtual protected IPageNavigator PageNavigator
		{
			get{ return null; }
		}

		virtual public Action[] Actions
		{
			get{ return null; }
		}
        #endregion

        #region PlatformSpecific
        /// <summary>
        /// These letter properties are passed as the item of the navigation entry; each returns
        /// null by default.
        /// </summary>
        virtual protected ILetter Outcomings
        {
            get { return null; }
        }
        virtual protected ILetter Incomings
        {
            get{ return null; }
        }
        virtual protected ILetter Letters
        {
            get{ return null; }
        }
        virtual protected ILetter ArchiveLetters
        {
            get { return null; }
        }
        virtual protected ILetter Reports
        {
            get { return null; }
        }
        #endregion

		#region IsCommandEnabled
		/// <summary>
		/// Only LettersCommand can be enabled, and only when Outcomings is non-null; every other
		/// command, including the other navigation commands, returns false. An empty selection
		/// passes the count check.
		/// </summary>
		public bool IsCommandEnabled(string command)
		{
            // Navigation is refused whenever more than one row is selected, before the command is
            // even checked. The cast assumes the active state is a NORROTOListState; any other
            // state type makes the "as" yield null and this line throws.
            if (((PageNavigator.ActiveState as NORROTOListState).CurrentSelection.Count > 1))
            {
                return false;
            }

			switch (command)
			{
                case NavigationCommands.LettersCommand:
                    return (Outcomings != null);
			}

            return false;
		}
#endregion
#region DoCommand
        /// <summary>
        /// Passed to each FO's GetFilterByFolder; null by default.
        /// </summary>
        protected virtual IGroupBase CurrentGroup
        {
            get { return null; }
        }

		/// <summary>
		/// Returns true when the command was handled and false for an unknown command. Each case
		/// writes the target page's filter before calling Navigate.
		/// </summary>
		public bool DoCommand(string command)
		{
			switch (command)
			{
                case NavigationCommands.ContactsCommand:
                    // The contacts case passes the filter but no item.
                    ContactState.ClientGroupFilter = ContragentFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.CONTACT_PAGE, ContactState.ClientGroupFilter);
					break; 
             
                case NavigationCommands.LettersCommand:
                    LetterState.LetterGroupFilter = LetterFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.LETTER_PAGE, LetterState.LetterGroupFilter, Outcomings);
					break;

				case NavigationCommands.IncomingCommand:
                    IncomingState.IncomingGroupFilter = IncomingFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.INCOMING_PAGE, IncomingState.IncomingGroupFilter, Incomings);
					break;

                case NavigationCommands.AllLettersCommand:
                    AllLetterState.LetterGroupFilter = AllLetterFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.ALLLETTER_PAGE, AllLetterState.LetterGroupFilter, Letters);
					break;
 
                case NavigationCommands.ArchiveLettersCommand:
                    ArchiveLetterState.LetterGroupFilter = ArchiveLetterFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.ARCHIVELETTER_PAGE, ArchiveLetterState.LetterGroupFilter, ArchiveLetters);
                    break;     
                
                case NavigationCommands.ReportsCommand:
                    ReportState.ReportGroupFilter = ReportFO.Instance.GetFilterByFolder(CurrentGroup);
                    Navigate(Tasks.REPORT_PAGE, ReportState.ReportGroupFilter, Reports);
                    break;

				default:
					return false;
			}

			return true;
		}

		private void Navigate(string step, NamedCustomDBFilter filter)
		{
            Navigate(step, filter, null);
		}

		/// <summary>
		/// Replaces the singleton's current entry and then navigates it, so the most recent call is
		/// always the one held as current.
		/// </summary>
		private void Navigate(string step, NamedCustomDBFilter filter, object item)
		{
            NavigatorHistrory.Instance.Current = new NavigatorArguments(step, item, filter, PageNavigator);
			NavigatorHistrory.Instance.Current.Navigate();
		}

		/// <summary>
		/// Protected overload that also records a history depth, for use by subclasses.
		/// </summary>
		protected void Navigate(string step, NamedCustomDBFilter filter, object item, int depth)
        {
            NavigatorHistrory.Instance.Current = new NavigatorArguments(step, item, filter, PageNavigator, depth);
			NavigatorHistrory.Instance.Current.Navigate();
		}
#endregion
	}

    /// <summary>
    /// Captures the active state once at construction; CurrentGroup keeps reading that captured
    /// state even if the active state changes later.
    /// </summary>
    public class AllLetterNavigator : BaseNavigator
    {
        private AllLetterState _state;
        private IPageNavigator pnNavigator;

        public AllLetterNavigator(IPageNavigator pageNavigator)
        {
            pnNavigator = pageNavigator;
            // Cast with "as": if the active state is not an AllLetterState, _state is null and
            // CurrentGroup throws.
            _state = pnNavigator.ActiveState as AllLetterState;
        }

        protected override IPageNavigator PageNavigator
        {
            get
            {
                return pnNavigator;
            }
        }

        protected override IGroupBase CurrentGroup
        {
            get
            {
                return _state.CurrentGroup;
            }
        }
    }

    /// <summary>
    /// Same pattern as AllLetterNavigator, bound to an ArchiveLetterState.
    /// </summary>
    public class ArchiveLetterNavigator : BaseNavigator
    {
        private ArchiveLetterState _state;
        private IPageNavigator pnNavigator;

        public ArchiveLetterNavigator(IPageNavigator pageNavigator)
        {
            pnNavigator = pageNavigator;
            _state = pnNavigator.ActiveState as ArchiveLetterState;
        }

        protected override IPageNavigator PageNavigator
        {
            get
            {
                return pnNavigator;
            }
        }

        protected override IGroupBase CurrentGroup
        {
            get
            {
                return _state.CurrentGroup;
            }
        }
    }
    

    /// <summary>
    /// Same pattern, bound to the ReportState; ReportController creates one in CreateNavigator.
    /// </summary>
    public class ReportNavigator : BaseNavigator
    {
        private ReportState _state;
        private IPageNavigator pnNavigator;

        public ReportNavigator(IPageNavigator pageNavigator)
        {
            pnNavigator = pageNavigator;
            _state = pnNavigator.ActiveState as ReportState;
        }

        protected override IPageNavigator PageNavigator
        {
            get
            {
                return pnNavigator;
            }
        }

        protected override IGroupBase CurrentGroup
        {
            get
            {
                return _state.CurrentGroup;
            }
        }
    }
}
