/*
 * Runs the list page for all letters. It supplies the toolbar, context-menu and filter actions,
 * decides which commands are enabled for the current selection, and sends each command string to
 * its handler. Every check reads the page navigator's active state as AllLetterState, so that
 * state must be active whenever a command is queried or run. DoDefaultCommand turns default
 * commands such as Open into the same command strings DoCommand handles, and anything not handled
 * here goes to the base list controller. Deleting removes each selected letter's recipients,
 * documents and the letter itself inside one transaction, then refreshes the views.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NORROTO.NHiber;
using Correspondence.Navigators;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using NORROTO.UIBase;
using GALRIRIX.Common.UI;
using System;
using log4net;
using Correspondence.Views;
using GALRIRIX.Filters;
using GALRIRIX.Filters.Interface;
using NORROTO.FO;
using Correspondence;
using Correspondence.Controllers;
using Action = NORROTO.UIBase.Action;

namespace NORROTO.Controllers
{
	public class AllLetterController : NORROTOListController
	{
		/// <summary>
		/// Command keys shared by the action lists, IsCommandEnabled and DoCommand. An action only
		/// reaches a handler if its command string equals one of these texts.
		/// </summary>
		class AllLetterCommands
		{
			internal const string CommandAdd = "Add";
			internal const string CommandInvoice = "Invoice";
			internal const string CommandEdit = "Edit";
			internal const string CommandDelete = "Delete";
			internal const string CommandUpdate = "Update";
			internal const string CommandRead = "Read";
			internal const string CommandUnRead = "UnRead";
			internal const string CommandAddGroup = "AddGroup";
			internal const string CommandEditGroup = "EditGroup";
			internal const string CommandDeleteGroup = "DeleteGroup";
			internal const string CommandCopyToGroup = "CopyToGroup";
			internal const string CommandDeleteFromGroup = "DeleteFromGroup";
			internal const string CommandCreateResponse = "CreateResponse";
			internal const string CommandMoveToArchive = "MoveToArchive";
			internal const string CommandDeleteFromArchive = "DeleteFromArchive";
			internal const string CommandCreateSubLetter = "CreateSubLetter";
			internal const string CommandAttachmentsSave = "AttachmentsSave";
		}
		/// <summary>
		/// Entries from this controller are logged under the LetterController type's logger name.
		/// </summary>
		static log4net.ILog log = log4net.LogManager.GetLogger(typeof(LetterController));

		#region IListController Members
		public override System.Collections.ICollection PrimaryActions
		{
			get
			{
				// A new array is built on every read. Entries written with literal strings such as
				// "AddGroup" or "CreateResponse" match the constants of the same text, so
				// DoCommand still handles them.
				return new Action[]
						   {
							   new Action(TextCmdAttachmentsSave, "AttachmentsSave", "save.png", DefaultCommand.AttachmentSave), 
							   new Action("Создать счет-фактуру", AllLetterCommands.CommandInvoice, "invoice_new.png", DefaultCommand.Refresh),
							   new Action("Создать ответ на письмо", "CreateResponse", "replyto.png", DefaultCommand.Refresh), 
							   new Action("Создать протокол проверки", AllLetterCommands.CommandCreateSubLetter, "protocol_new.png", DefaultCommand.CreateSubLetter),
							   new Action("Открыть", AllLetterCommands.CommandEdit, "edit.png", DefaultCommand.Open,
							                     new System.Drawing.Font("Tahoma", 8.25f,
							                                             System.Drawing.FontStyle.Bold)),
							   new Action("Удалить", AllLetterCommands.CommandDelete, "delete.png", DefaultCommand.Delete),
							   new EmptyAction(),
							   new Action("Создать папку", "AddGroup", "folder_add.png"),
							   new Action("Открыть свойства папки", "EditGroup", "folder_edit.png"),
							   new Action("Удалить папку", "DeleteGroup", "folder_delete.png"),
							   new EmptyAction(),
							   new Action("Переместить сообщение в архив", AllLetterCommands.CommandMoveToArchive, "moveto.png"),
							   new Action("Удалить из архива", AllLetterCommands.CommandDeleteFromArchive, "delete.png"),
							   new Action("Копировать в папку…", AllLetterCommands.CommandCopyToGroup, "copy_to_folder.png"),
							   new Action("Удалить из папки", "DeleteFromGroup", "delete.png")
						   };
			}
		}

		public override ICollection<IAction> ContextActions
		{
			get
			{
				// Unlike the primary list, this menu has Update, Read and UnRead. It has no
				// Invoice or folder create/edit/delete entries. CommandAdd appears in neither
				// list.
				return new Action[]
						   {
							   new Action("Создать ответ на письмо", "CreateResponse", "replyto.png", DefaultCommand.Refresh), 
							   new Action("Создать протокол проверки", AllLetterCommands.CommandCreateSubLetter, "protocol_new.png", DefaultCommand.CreateSubLetter),
							   new Action("Открыть", AllLetterCommands.CommandEdit, "edit.png", DefaultCommand.Open,
							                     new System.Drawing.Font("Tahoma", 8.25f,
							                                             System.Drawing.FontStyle.Bold)),
							   new Action("Обновить", AllLetterCommands.CommandUpdate, "update.png", DefaultCommand.Refresh),
							   new Action("Удалить", AllLetterCommands.CommandDelete, "delete.png", DefaultCommand.Delete),
							   new EmptyAction(),
							   new Action("Отметить как прочитанное", AllLetterCommands.CommandRead, ""),
							   new Action("Отметить как непрочитанное", AllLetterCommands.CommandUnRead, ""),
							   new EmptyAction(),
							   new Action(TextCmdAttachmentsSave, "AttachmentsSave", "save.png", DefaultCommand.AttachmentSave),
							   new EmptyAction(),
							   new Action("Переместить сообщение в архив", AllLetterCommands.CommandMoveToArchive, "moveto.png"),
							   new Action("Удалить из архива", AllLetterCommands.CommandDeleteFromArchive, "delete.png"),
							   new Action("Копировать в папку…", AllLetterCommands.CommandCopyToGroup, "copy_to_folder.png"),
							   new Action("Удалить из папки", AllLetterCommands.CommandDeleteFromGroup, "delete.png")
						   };
			}
		}

		public override IAction[] FilterActions
		{
			get
			{
				// Filter actions and Filters both come from the same AllLetterFO singleton's
				// predefined filters, so the two stay in step.
				return GetFilterActions(AllLetterFO.Instance.PredefinedFilters);
			}
		}

		/// <summary>
		/// Labels for the filter fields. They are shared by all instances and have no command
		/// string, so the base class handles them through DefaultCommand.FilterFieldTitle.
		/// </summary>
		static IAction[] m_FilterFields = new IAction[]
                                     {
										new Action("Отправитель:", "", "filter.png", DefaultCommand.FilterFieldTitle),
                                        new Action("ИНН отправителя:", "", "filter.png", DefaultCommand.FilterFieldTitle),
				                        new Action("КПП отправителя:", "", "filter.png", DefaultCommand.FilterFieldTitle),
				                        new Action("Получатель:", "", "filter.png", DefaultCommand.FilterFieldTitle)
                                     };
		#endregion

		#region IFOController Members
		public override NamedCustomDBFilter[] Filters
		{
			get
			{
				return GetFilters(AllLetterFO.Instance.PredefinedFilters);
			}
		}

		protected override BaseFO BFilter
		{
			get
			{
				return AllLetterFO.Instance;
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

		AllLetterState MyState
		{
			// The 'as' cast gives null if another state type is active, and every member that
			// dereferences MyState would then throw.
			get { return PageNavigator.ActiveState as AllLetterState; }
		}

		IList Selected
		{
			// Selected and Current are shorthand for the active state's selection list and focused
			// row.
			get { return MyState.CurrentSelection; }
		}

		ILetterGroupable Current
		{
			get { return MyState.CurrentLetter; }
		}

		IGroupBase Group
		{
			get
			{
				// With the group view visible, folder commands act on the folder open in the
				// state. Otherwise only a focused row that is itself a group counts, and a focused
				// letter or no focus gives null. The same selection can therefore enable EditGroup
				// under one setting and not the other.
				if (SettingsHelper.IsVisibleGroupView)
				{
					return MyState.CurrentGroup;
				}
				else
				{
					if (MyState.CurrentLetter == null || !MyState.CurrentLetter.IsGroup)
						return null;
					return MyState.CurrentLetter as ILetterGroup;
				}
			}
		}

		protected override void SetUserFilterType()
		{
			// Binds this controller to the AllLetter kind and to the filter item specs that
			// AllLetterFO exposes.
			CurrentKind = ControllerKind.AllLetter;
			m_FilterItemSpecs = AllLetterFO.F;
		}

		protected override BaseNavigator CreateNavigator()
		{
			return new AllLetterNavigator(PageNavigator);
		}

		public override bool IsCommandEnabled(string command)
		{
			// Every flag is computed on each call, whatever the command. hasSelection means
			// exactly one selected row, which is a focused letter and not a group.
			bool hasSelection = MyState.CurrentSelection.Count == 1 && MyState.CurrentLetter != null && !MyState.CurrentLetter.IsGroup;
			// At least one row is selected and none of them is a group.
			bool oneOrMoreSelected = MyState.CurrentSelection.Count > 0 && IsIncludeGroups();
			// Only the focused letter is checked. With two letters selected where the focused one
			// is archived, isArchived is true and MoveToArchive is disabled even though the other
			// letter is not archived.
			bool isArchived = oneOrMoreSelected && ((ILetter)Current).isArchived;
			// The IReport cast runs only after hasSelection has ruled out a null or group row.
			bool hasServiceBox = hasSelection && ((IReport)Current).ServiceBox != null;
			bool hasGroupSelection = Group != null;
			bool localGroupSelection = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
			bool hasLocalGroupSelection = hasGroupSelection && Group.isLocalGroup;
			// True when a folder is open and it has no Filter; DeleteFromGroup needs this.
			bool hasGroupIngrFilter = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;
			// Folders whose id_System is "h" or "v" disable MoveToArchive and are the only ones
			// that enable DeleteFromArchive.
			bool of_not_related_ca = MyState.CurrentGroup != null && (MyState.CurrentGroup.id_System == "h" || MyState.CurrentGroup.id_System == "v");
			// The user can be null; Add, Invoice and AddGroup are then disabled.
			IUser user = ((IGetInSessionHome)_home).GetUserInSession(CurrentSender.Sender);

			switch (command)
			{
				// An empty command string, as used by the filter field titles, is enabled whenever
				// a non-group selection exists.
				case "":
					return oneOrMoreSelected;
				case AllLetterCommands.CommandAdd:
					return user == null ? false : ((IClientList)user).Client.cmdEnabled;
				case AllLetterCommands.CommandInvoice:
				    return user == null ? false : ((IClientList)user).Client.cmdEnabled;
                case AllLetterCommands.CommandUpdate:
					return hasSelection ? !Global.OfflineMode : false;
				case AllLetterCommands.CommandEdit:
					return hasSelection;
				case AllLetterCommands.CommandDelete:
					return oneOrMoreSelected;
				case AllLetterCommands.CommandRead:
					return oneOrMoreSelected;
				case AllLetterCommands.CommandUnRead:
					return oneOrMoreSelected;
				case AllLetterCommands.CommandAddGroup:
                    return user == null ? false : localGroupSelection;
				case AllLetterCommands.CommandEditGroup:
					return hasGroupSelection;
				case AllLetterCommands.CommandDeleteGroup:
					// Only a local folder with no id_System can be deleted.
					return hasLocalGroupSelection ? Group.id_System == null : false;
				case AllLetterCommands.CommandMoveToArchive:
					// Reads as (oneOrMoreSelected && !isArchived) ? !of_not_related_ca : false.
					return oneOrMoreSelected && !isArchived ? !of_not_related_ca : false;
				case AllLetterCommands.CommandCopyToGroup:
					return oneOrMoreSelected;
				case AllLetterCommands.CommandDeleteFromGroup:
					return oneOrMoreSelected ? hasGroupIngrFilter : false;
				case AllLetterCommands.CommandCreateResponse:
					// CreateResponse needs a single incoming letter without a service box.
					// CreateSubLetter needs one with a service box that is not a post protocol, so
					// for any one letter at most one of the two is enabled.
					return hasSelection && !hasServiceBox ? MyState.CurrentLetter is IIncoming : false;
				case AllLetterCommands.CommandCreateSubLetter:
					return (hasSelection && hasServiceBox && Current is IIncoming) ? !((IReport)Current).IsPostProtocol : false;
				case AllLetterCommands.CommandDeleteFromArchive:
					return oneOrMoreSelected ? of_not_related_ca : false;
				case AllLetterCommands.CommandAttachmentsSave:
					return oneOrMoreSelected;
				default:
					return base.IsCommandEnabled(command);
			}
		}

		public override void DoCommand(string command)
		{
			// Handlers run without checking IsCommandEnabled again. The 'as IIncoming' casts give
			// null when the focused row is not an incoming letter.
			switch (command)
			{
				case AllLetterCommands.CommandAdd:
					DoAdd();
					break;
				case AllLetterCommands.CommandInvoice:
					SendDiadocInvoice();
					break;
				case AllLetterCommands.CommandCreateResponse:
					ReplyToLetter(Current as IIncoming);
					break;
				case AllLetterCommands.CommandCreateSubLetter:
					CreateSubLetter(Current as IIncoming);
					break;
				case AllLetterCommands.CommandEdit:
					OpenSelectedItem();
					break;
				case AllLetterCommands.CommandUpdate:
					SynchronizeSelectedLetter();
					break;
				case AllLetterCommands.CommandDelete:
					DoDelete(MyState.CurrentSelection);
					break;
				case AllLetterCommands.CommandRead:
					DoRead(Selected);
					break;
				case AllLetterCommands.CommandUnRead:
					DoUnRead(Selected);
					break;
				case AllLetterCommands.CommandAddGroup:
					DoAddGroup(false);
					break;
				case AllLetterCommands.CommandEditGroup:
					DoEditGroup(Group);
					break;
				case AllLetterCommands.CommandDeleteGroup:
					DoDeleteGroup(Group);
					break;
				case AllLetterCommands.CommandCopyToGroup:
					DoCopyToGroup();
					break;
				case AllLetterCommands.CommandDeleteFromGroup:
					DoDeleteFromGroup();
					break;
				case AllLetterCommands.CommandMoveToArchive:
					DoArchiveMessage(true);
					break;
				case AllLetterCommands.CommandDeleteFromArchive:
					DoArchiveMessage(false);
					break;
				case AllLetterCommands.CommandAttachmentsSave:
					SaveLettersToFolder();
					break;
				default:
					base.DoCommand(command);
					break;
			}
		}

		public override void DoDefaultCommand(DefaultCommand command)
		{
			if (command == DefaultCommand.Open)
			{
				DoCommand(AllLetterCommands.CommandEdit);
			}
            else
            {
				if (command == DefaultCommand.AttachmentSave)
				{
					DoCommand(AllLetterCommands.CommandAttachmentsSave);
				}
				else
					if (command == DefaultCommand.CreateSubLetter)
					{
						// A default command can fire without an enabled check, so the
						// CreateSubLetter conditions are repeated here. The && chain keeps the
						// IReport casts from running on a null or group row, and when any
						// condition fails nothing happens.
						bool hasServiceBox = MyState.CurrentSelection.Count == 1 && MyState.CurrentLetter != null && !MyState.CurrentLetter.IsGroup
											 && ((IReport)Current).ServiceBox != null && Current is IIncoming && !((IReport)Current).IsPostProtocol;
						if (hasServiceBox)
							DoCommand(AllLetterCommands.CommandCreateSubLetter);
					}
					else
						base.DoDefaultCommand(command);
            }
		}

        /// <summary>
        /// Returns true only when no selected row is a group. An empty selection also gives true,
        /// so callers pair it with a count check.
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
		void DoAdd()
		{
			// Opens the outgoing-letter form for the session user. On OK the new letter becomes
			// current, the selection is cleared and the list is refreshed; on cancel the state is
			// left untouched.
			FormOutcoming frm = new FormOutcoming(((IGetInSessionHome)_home).GetUserInSession(CurrentSender.Sender));
			if (frm.ShowDialog(MainForm) == DialogResult.OK)
			{
				MyState.CurrentLetter = frm.letter;
				MyState.CurrentSelection.Clear();
				RefreshOrSortByDate();
			}
		}

        void DoDelete(IList lettersToDelete)
        {
            string message;
            message = string.Format("Вы действительно хотите удалить выделенные объекты?");

            if (!Alert.YesNo((MainForm), message))
                return;

            // All selected letters share one transaction, so a failure on any letter rolls back
            // the deletes already made for the others.
            ITransaction trans = _home.StartTransaction();
            try
            {
                MainFormCursor = Cursors.WaitCursor;

                foreach (ILetter letter in lettersToDelete)
                {
                    letter.StartEdit(trans);

                    // Recipient rows are looked up by the letter's LetterId and deleted, then its
                    // documents, then the letter itself, all within the same transaction.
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
                // Builds a comma-separated id list for the log; ids 12, 15 and 20 give "12, 15,
                // 20".
                foreach (ILetter letter in lettersToDelete)
                    id_Messages += string.IsNullOrEmpty(id_Messages) ? letter.id_Message : ", " + letter.id_Message;

                log.Error(string.Format("Ошибка при удалении сообщений: {0}", id_Messages));

                // A DeleteException carries a readable description, which is shown and logged. Any
                // other error gets a generic message.
                if (e is DeleteException)
                {
                    Alert.Error((MainForm), string.Format("Ошибка при удалении сообщений: {0}", ((DeleteException)e).description.ReadableMessage), e);
                    log.Error(((DeleteException)e).description.ReadableMessage);
                }
                else
                    Alert.Error((MainForm), "Ошибка при удалении сообщений", e);

                log.Error(e);
            }
            // Runs after both success and failure, so the cursor is reset and the views are
            // reloaded in either case.
            MainFormCursor = Cursors.Default;

            RefreshViews();
        }

		public override void DoUpdateHistory()
		{
			// Rebuilds the breadcrumb history from the open folder up to its root.
			IGroupBase group = MyState.CurrentGroup;

			ArrayList hist = new ArrayList();

			MyState.MyHistory.Histrory.Clear();
			while (group != null)
			{
				hist.Add(group);
				// A parent id, when set, is looked up through the home; otherwise the object's own
				// ParentGroup is used.
				group = group.id_ParentGroup != null && group.id_ParentGroup != string.Empty ? ((IFilterHome)_home).GetLetterGroup(group.id_ParentGroup) : ((ILetterGroup)group).ParentGroup;
			}

			// hist holds the child first, so it is pushed in reverse and the open folder ends on
			// top. Root > A > B gives hist [B, A, Root] and pushes Root, A, B, each with depth
			// LetterDepth + 1.
			for (int i = hist.Count - 1; i >= 0; i--)
			{
				group = hist[i] as IGroupBase;
				MyState.MyHistory.Histrory.Push(new NavigatorArguments(PageNavigator.ActivePage, group, MyState.Filter, PageNavigator, MyState.MyHistory.LetterDepth + 1));
			}
		}
		#endregion
	}
}
