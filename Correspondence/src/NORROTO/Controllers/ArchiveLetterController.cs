/*
 * Runs the list page for archived letters in the same way as the all-letters controller, but with
 * ArchiveLetterState, ArchiveLetterFO and a smaller command set. Commands are enabled from the
 * active state's selection and open folder, dispatched to handlers, and otherwise passed to the
 * base list controller. Folder commands act on a focused folder row before the open folder.
 * Rebuilding the breadcrumb history stops when it reaches a parent folder whose id_System is "h".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NORROTO.NHiber;
using Correspondence.Navigators;
using Correspondence.Views;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using NORROTO.UIBase;
using GALRIRIX.Common.UI;
using log4net;
using NORROTO.FO;
using GALRIRIX.Filters;
using GALRIRIX.Filters.Interface;
using Correspondence;
using Action = NORROTO.UIBase.Action;

namespace NORROTO.Controllers
{
	public class ArchiveLetterController : NORROTOListController
	{
		/// <summary>
		/// Command keys that connect the action lists with IsCommandEnabled and DoCommand. Entries
		/// with literal strings such as "AddGroup" match these by text.
		/// </summary>
		class ArchiveLetterCommands
		{
			internal const string CommandEdit = "Edit";
			internal const string CommandDelete = "Delete";
			internal const string CommandUpdate = "Update";
			internal const string CommandAddGroup = "AddGroup";
			internal const string CommandEditGroup = "EditGroup";
			internal const string CommandDeleteGroup = "DeleteGroup";
			internal const string CommandCopyToGroup = "CopyToGroup";
			internal const string CommandDeleteFromGroup = "DeleteFromGroup";
			internal const string CommandCreateResponse = "CreateResponse";
			internal const string CommandDeleteFromArchive = "DeleteFromArchive";
		}
		static log4net.ILog log = log4net.LogManager.GetLogger(typeof(ArchiveLetterController));

		#region IListController Members
		public override ICollection PrimaryActions
		{
			get
			{
				// A new array is built on each read. Folder commands are listed here but not in
				// the context menu.
				return new Action[] {
							   new Action("Создать ответ на письмо", "CreateResponse", "replyto.png", DefaultCommand.Refresh), 
							   new Action("Открыть", ArchiveLetterCommands.CommandEdit, "edit.png", DefaultCommand.Open,
							                     new System.Drawing.Font("Tahoma", 8.25f,
							                                             System.Drawing.FontStyle.Bold)),
							   new Action("Удалить", ArchiveLetterCommands.CommandDelete, "delete.png", DefaultCommand.Delete),
							   new Action("Создать папку", "AddGroup", "folder_add.png"),
							   new Action("Открыть свойства папки", "EditGroup", "folder_edit.png"),
							   new Action("Удалить папку", "DeleteGroup", "folder_delete.png"),
							   new EmptyAction(),
							   new Action("Копировать в папку…", ArchiveLetterCommands.CommandCopyToGroup, "copy_to_folder.png"),
							   new Action("Удалить из папки", "DeleteFromGroup", "delete.png"),
							   new Action("Удалить из архива", ArchiveLetterCommands.CommandDeleteFromArchive, "delete.png")
						   };
			}
		}

		/// <summary>
		/// Built once and shared by every instance. ContextActions returns this same array, so a
		/// change to its elements is seen by all archive controllers.
		/// </summary>
		static Action[] m_ContextActions = new Action[] {
							   new Action("Создать ответ на письмо", "CreateResponse", "replyto.png", DefaultCommand.Refresh), 
							   new Action("Открыть", ArchiveLetterCommands.CommandEdit, "edit.png", DefaultCommand.Open,
							                     new System.Drawing.Font("Tahoma", 8.25f,
							                                             System.Drawing.FontStyle.Bold)),
							   new Action("Обновить", ArchiveLetterCommands.CommandUpdate, "update.png", DefaultCommand.Refresh),
							   new Action("Удалить", ArchiveLetterCommands.CommandDelete, "delete.png", DefaultCommand.Delete),
							   new EmptyAction(),
							   new Action("Копировать в папку…", ArchiveLetterCommands.CommandCopyToGroup, "copy_to_folder.png"),
							   new Action("Удалить из папки", ArchiveLetterCommands.CommandDeleteFromGroup, "delete.png"),
							   new Action("Удалить из архива", ArchiveLetterCommands.CommandDeleteFromArchive, "delete.png")
						   };

		public override ICollection<IAction> ContextActions
		{
			get
			{
				return m_ContextActions;
			}
		}

		public override IAction[] FilterActions
		{
			get
			{
				return GetFilterActions(ArchiveLetterFO.Instance.PredefinedFilters);
			}
		}

		/// <summary>
		/// The archive page offers only sender and recipient filter titles.
		/// </summary>
		static IAction[] m_FilterFields = new IAction[]
                                     {
                                        new Action("Отправитель:", "", "filter.png", DefaultCommand.FilterFieldTitle),
				                        new Action("Получатель:", "", "filter.png", DefaultCommand.FilterFieldTitle)
                                     };
		#endregion

		#region IFOController Members
		public override NamedCustomDBFilter[] Filters
		{
			get
			{
				return GetFilters(ArchiveLetterFO.Instance.PredefinedFilters);
			}
		}

		protected override BaseFO BFilter
		{
			get
			{
				return ArchiveLetterFO.Instance;
			}
		}

		public override IAction[] FilterFields
		{
			get
			{
				return m_FilterFields;
			}
		}
		#endregion

		ArchiveLetterState MyState
		{
			// Gives null when another state type is active, and members that dereference MyState
			// would then throw.
			get { return PageNavigator.ActiveState as ArchiveLetterState; }
		}

		IList Selected
		{
			get { return MyState.CurrentSelection; }
		}

		ILetterGroupable Current
		{
			get { return MyState.CurrentLetter; }
		}

		IUser Sender
		{
			get
			{
				return CurrentSender.Sender;
			}
		}

		/// <summary>
		/// The folder that folder commands act on: a selected folder row wins over the open folder, whatever the
		/// group-view setting.
		/// </summary>
		IGroupBase Group
		{
			get
			{
				// With no focused folder row and no open folder the result is null, which disables
				// EditGroup and DeleteGroup.
				return MyState.CurrentLetter != null && MyState.CurrentLetter.IsGroup ? MyState.CurrentLetter as IGroupBase : MyState.CurrentGroup;
			}
		}

		/// <summary>
		/// Binds this controller to the ArchiveLetter kind and to ArchiveLetterFO's filter item
		/// specs.
		/// </summary>
		protected override void SetUserFilterType()
		{
			CurrentKind = ControllerKind.ArchiveLetter;
			m_FilterItemSpecs = ArchiveLetterFO.F;
		}

		protected override BaseNavigator CreateNavigator()
		{
			return new ArchiveLetterNavigator(PageNavigator);
		}

		public override bool IsCommandEnabled(string command)
		{
			// Group is read once so that all the flags below use the same folder.
			IGroupBase group = Group;
			bool hasSelection = MyState.CurrentSelection.Count == 1 && MyState.CurrentLetter != null && !MyState.CurrentLetter.IsGroup;
			bool oneOrMoreSelected = MyState.CurrentSelection.Count > 0 && IsIncludeGroups();
			bool hasGroupSelection = group != null;
			// AddGroup is allowed at the top level or inside a local folder, provided a sender is
			// set.
			bool localGroupSelection = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
			bool hasLocalGroupSelection = hasGroupSelection && group.isLocalGroup;
			// DeleteFromGroup needs an open folder that has no Filter.
			bool hasGroupIngrFilter = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;

			switch (command)
			{
				// The empty command used by the filter field titles follows the non-group
				// selection.
				case "":
					return oneOrMoreSelected;
				case ArchiveLetterCommands.CommandEdit:
					return hasSelection;
				case ArchiveLetterCommands.CommandUpdate:
					return hasSelection ? !Global.OfflineMode : false;
				case ArchiveLetterCommands.CommandDelete:
					return oneOrMoreSelected;
				case ArchiveLetterCommands.CommandAddGroup:
                    return CurrentSender.Sender == null ? false : localGroupSelection;
				case ArchiveLetterCommands.CommandEditGroup:
					return hasGroupSelection;
				case ArchiveLetterCommands.CommandDeleteGroup:
					// Only a local folder with no id_System can be deleted.
					return hasLocalGroupSelection ? group.id_System == null : false;
				case ArchiveLetterCommands.CommandDeleteFromArchive:
				// DeleteFromArchive and CopyToGroup share one rule: any non-empty selection with
				// no folder rows.
				case ArchiveLetterCommands.CommandCopyToGroup:
					return oneOrMoreSelected;
				case ArchiveLetterCommands.CommandDeleteFromGroup:
					return oneOrMoreSelected ? hasGroupIngrFilter : false;
				case ArchiveLetterCommands.CommandCreateResponse:
					// Unlike the all-letters page, the service box is not checked here; any single
					// incoming letter can be answered.
					return hasSelection ? MyState.CurrentLetter is IIncoming : false;
				default:
					return base.IsCommandEnabled(command);
			}
		}

		public override void DoCommand(string command)
		{
			// Handlers assume the command was enabled. A null result from 'as IIncoming' reaches
			// ReplyToLetter unchanged.
			switch (command)
			{
				case ArchiveLetterCommands.CommandCreateResponse:
					ReplyToLetter(Current as IIncoming);
					break;
				case ArchiveLetterCommands.CommandEdit:
					OpenSelectedItem();
					break;
				case ArchiveLetterCommands.CommandUpdate:
					SynchronizeSelectedLetter();
					break;
				case ArchiveLetterCommands.CommandDelete:
					DoDelete(MyState.CurrentSelection);
					break;
				case ArchiveLetterCommands.CommandAddGroup:
					DoAddGroup(false);
					break;
				case ArchiveLetterCommands.CommandEditGroup:
					DoEditGroup(Group);
					break;
				case ArchiveLetterCommands.CommandDeleteGroup:
					DoDeleteGroup(Group);
					break;
				case ArchiveLetterCommands.CommandCopyToGroup:
					DoCopyToGroup();
					break;
				case ArchiveLetterCommands.CommandDeleteFromGroup:
					DoDeleteFromGroup();
					break;
				case ArchiveLetterCommands.CommandDeleteFromArchive:
					DoArchiveMessage(false);
					break;
				default:
					base.DoCommand(command);
					break;
			}
		}

		public override void DoDefaultCommand(DefaultCommand command)
		{
			// Only Open is mapped here; every other default command goes to the base controller.
			if (command == DefaultCommand.Open)
				DoCommand(ArchiveLetterCommands.CommandEdit);
			else
				base.DoDefaultCommand(command);
		}

        /// <summary>
        /// True when the selection has no folder rows, and also when the selection is empty.
        /// </summary>
        bool IsIncludeGroups()
        {
            foreach (ILetterGroupable l in Selected)
            {
                if (l.IsGroup)
                    return false;
            }
            return true;
        }

		#region commands

		void DoDelete(IList lettersToDelete)
		{
			string message;
			message = string.Format("Вы действительно хотите удалить выделенные объекты?");

			if (!Alert.YesNo((MainForm), message))
				return;

			// One transaction covers the whole batch, so any exception undoes every delete made in
			// it.
			ITransaction trans = _home.StartTransaction();
			try
			{
				MainFormCursor = Cursors.WaitCursor;

				foreach (ILetter letter in lettersToDelete)
				{
					letter.StartEdit(trans);

					// For each letter, its recipient rows (looked up by LetterId) and its
					// documents are deleted before the letter itself.
					IList recepientsList = ((IFilterHome)_home).GetLetterRecipientByLetter(((ILetterProxy)letter).LetterId);
                    
					foreach (ILetterRecipient recepient in recepientsList)
						recepient.Delete(trans);

					IList<IDocument> docs;
					docs = letter.Documents;

					foreach (IDocument d in docs)
						d.Delete(trans);
					
					letter.Delete(trans);
				}
				trans.Commit();
			}
			catch (Exception e)
			{
				MainFormCursor = Cursors.Default;
				trans.Rollback();

				string id_Messages = string.Empty;
				// Joins the message ids for the log, for example "7, 9".
				foreach (ILetter letter in lettersToDelete)
					id_Messages += string.IsNullOrEmpty(id_Messages) ? letter.id_Message : ", " + letter.id_Message;

				log.Error(string.Format("Ошибка при удалении сообщений: {0}", id_Messages));

				// A DeleteException's readable description is shown to the user and logged; other
				// errors get the generic message.
				if (e is DeleteException)
				{
					Alert.Error((MainForm), string.Format("Ошибка при удалении сообщений: {0}", ((DeleteException)e).description.ReadableMessage), e);
					log.Error(((DeleteException)e).description.ReadableMessage);
				}
				else
					Alert.Error((MainForm), "Ошибка при удалении сообщений", e);

				log.Error(e);
			}
			// Reached after both commit and rollback, so the cursor reset and view refresh always
			// happen.
			MainFormCursor = Cursors.Default;

			RefreshViews();
		}
		#endregion

		public override void DoUpdateHistory()
		{
			IGroupBase group = MyState.CurrentGroup;

			ArrayList hist = new ArrayList();

			// The history is cleared first and then rebuilt from the open folder upward.
			MyState.MyHistory.Histrory.Clear();
			while (group != null)
			{
				hist.Add(group);
				group = group.id_ParentGroup != null && group.id_ParentGroup != string.Empty ? ((IFilterHome)_home).GetLetterGroup(group.id_ParentGroup) : ((ILetterGroup)group).ParentGroup;
                // An "h" parent is neither added nor walked past. With h > X > Y open at Y, hist
                // is [Y, X] and the stack receives X then Y.
                if (group != null && group.id_System == "h") break;
			}

			for (int i = hist.Count - 1; i >= 0; i--)
			{
				group = hist[i] as IGroupBase;
				// Pushed root first so the open folder ends on top, each with depth
				// ArchiveLetterDepth + 1.
				MyState.MyHistory.Histrory.Push(new NavigatorArguments(PageNavigator.ActivePage, group, MyState.Filter, PageNavigator, MyState.MyHistory.ArchiveLetterDepth + 1));
			}
		}
	}
}
