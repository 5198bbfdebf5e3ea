/*
 * Base controller for the correspondence screens. It gives empty defaults for action, filter,
 * sorting and section collections, which subclasses override, and it dispatches string commands.
 * DoDefaultCommand picks a primary action and passes its command to DoCommand. DoCommand opens the
 * database chooser itself and forwards the other known names as view commands to the active list
 * state. Every forwarding helper reads PageNavigator's active state at call time, so results
 * depend on which page is shown.
 */
using NORROTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;
using GALRIRIX.UIProcess;
using IController = GALRIRIX.Common.UI.IController;
using GALRIRIX.UIProcess.Config;
using NORROTO.Common;
using NORROTO.FO;
using NORROTO.UIBase;
using Correspondence.Views;
using LookupTables;

namespace Correspondence.Controllers
{
	[ControllerAttribute()]
	public class NORROTOBaseController : ControllerBase, IController, ICommandTarget
	{
		#region cons & var
		private static readonly ILog log = LogManager.GetLogger(typeof(NORROTOBaseController));
		protected IHome _home;

		public NORROTOBaseController()
		{
			// Each controller shares the singleton home instance, which subclasses reach through
			// _home.
			_home = NORROTO.NHiber.Home.Instance;
		}

		/// <summary>
		/// Null means no primary actions; DoDefaultCommand skips a null collection rather than
		/// failing.
		/// </summary>
		public virtual System.Collections.ICollection PrimaryActions
		{
			get { return null; }
		}

		public virtual IAction[] FilterActions
		{
			get { return null; }
		}

		public virtual IAction[] FilterFields
		{
			get { return null; }
		}

		public virtual NamedCustomDBFilter[] Filters
		{
			get { return null; }
		}

		protected virtual BaseFO BFilter
		{
			get { return null; }
		}

		protected virtual UserFilter UFilter
		{
			// Unlike the other defaults, this returns the shared user filter singleton instead of
			// null.
			get { return UserFilter.Instance; }
		}

		public virtual NORROTO.UIBase.Action[] SortingFields
		{
			get { return null; }
		}

		public virtual System.Collections.ICollection Sections
		{
			get { return null; }
		}

		public virtual System.Collections.ICollection CheckedActions
		{
			get { return null; }
		}

		public virtual ICollection<IAction> GroupActions
		{
			get { return null; }
		}

		public virtual ICollection<IAction> ContragentActions
		{
			get { return null; }
		}

		public virtual ICollection<IAction> ContextActions
		{
			get { return null; }
		}

		IListState IController.State
		{
			// Null when the active page's state does not implement IListState.
			get { return PageNavigator.ActiveState as IListState; }
		}

		internal sealed class CommandNames
		{
			/// <summary>
			/// DoCommand matches this value in its switch, so it must stay a compile-time constant.
			/// </summary>
			internal const string CaseDbCommand = "CaseDB";
		}
        #endregion

        internal static Control MainForm
		{
            get
            {
                // Where the process gives no main window handle (under Mono it is always 0), the main
                // window is the main task's form; a handle that is not a managed control gives null.
                IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
                return handle == IntPtr.Zero ? GALRIRIX.UIProcess.Tasks.TaskNavigator.AppContext.MainForm : Control.FromHandle(handle);
            }
		}

        internal static Cursor MainFormCursor
		{
            set {
				// Setting the cursor is skipped when no main window can be resolved.
				if (MainForm != null)
					MainForm.Cursor = value;
            }
		}

		public virtual bool IsCommandChecked(string command)
		{
			return false;
		}

		public virtual bool IsCommandEnabled(string command)
		{
			// Every command counts as enabled unless a subclass overrides this, so
			// DoDefaultCommand's check passes by default.
			return true;
		}

		public virtual void DoDefaultCommand(DefaultCommand command)
		{
			// The foreach casts the collection to an Action array, so an override of
			// PrimaryActions must return an Action array or the cast throws InvalidCastException.
			foreach (NORROTO.UIBase.Action[] actions in new ICollection[] { PrimaryActions })
			{
				if (actions == null)
					continue;
				// Only the first matching action runs. For example, if two actions share a
				// DefaultCmd and the first is disabled, the second one runs.
				foreach (NORROTO.UIBase.Action a in actions)
					if (a.DefaultCmd == command && IsCommandEnabled(a.Command))
					{
						DoCommand(a.Command);
						return;
					}
			}
		}

		public virtual void DoCommand(string command)
		{
            switch (command)
            {
				case CommandNames.CaseDbCommand:
					ChooseAndOpenDBTool.ChooseAndOpen(MainForm);
					break;

				// These names are passed on unchanged as view commands, so they must match the
				// names the list state's views handle.
				case "Synchronization":
					RequestSynchronization();
					break;

				case "AddOutcoming":
					RequestAddOutcoming();
					break;

				case "AddOutcomingSReport":
					RequestAddOutcomingReport();
					break;

				default:
					// Any unrecognised command only shows an alert saying it is not yet
					// implemented. Subclasses that add commands should handle them before falling
					// back to this method.
					Alert.Info(MainForm, string.Format("Команда {0} еще не реализована.", command));
					break;
			}
		}

		#region cmd
		internal virtual void RefreshViews()
		{
			// Every view command is dropped when the active page is not a NORROTOListState, so
			// commands issued from other pages have no effect.
			NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
			if (s != null)
				s.RaiseViewCommand("Refresh");
		}

        internal virtual void UpdateSection()
		{
			NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
			if (s != null)
				s.RaiseStateChanged("UpdateSection");
		}

        internal virtual void UpdateFolders()
        {
            NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
            if (s != null)
                s.RaiseViewCommand("UpdateFolders");
        }

        internal virtual void UpdateFoldersTitles()
        {
            NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
            if (s != null)
                s.RaiseViewCommand("UpdateFoldersTitles");
        }

        internal virtual void GotoFolder()
        {
            NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
            if (s != null)
                s.RaiseViewCommand("GotoFolder");
        }

        internal void CancelSelection()
        {
            NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
            if (s != null)
                s.RaiseViewCommand("CancelSelection");
        }

        internal void ShowContextMenu(Point p)
        {
            // The menu is built from ContextActions, which is null by default, and this controller
            // is passed in as the command target.
            ContextMenuBuilder ddm = new ContextMenuBuilder(ContextActions, this);
            ddm.ShowAt(p);
        }

        internal void RequestSynchronization()
        {
			NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
			if (s != null)
				s.RaiseViewCommand("Synchronization");
		}

		internal void RequestAddOutcoming()
		{
			NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
			if (s != null)
				s.RaiseViewCommand("AddOutcoming");
		}

		internal void RequestAddOutcomingReport()
		{
			NORROTOListState s = PageNavigator.ActiveState as NORROTOListState;
			if (s != null)
				s.RaiseViewCommand("AddOutcomingSReport");
		}
		#endregion

	}
}
