/*
 * Drives the letter list page. It supplies toolbar, context-menu and filter actions, decides which
 * commands are enabled, and dispatches command strings to handlers. Each handler reaches the
 * page's LetterState through PageNavigator.ActiveState on every access, so selection, current
 * letter and current group reflect the page at call time. Filters come from the LetterFO
 * singleton. Deletion puts all selected letters through one transaction. DoUpdateHistory rebuilds
 * the state's history stack from the current group's parent chain.
 */
using NORROTO;
using NORROTO.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;


using System.Windows.Forms;
using log4net;
using GALRIRIX.Common.UI;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.Filters;
using GALRIRIX.Filters.Interface;
using Action = NORROTO.UIBase.Action;
using EmptyAction = NORROTO.UIBase.EmptyAction;
using NORROTO.FO;
using DefaultCommand = NORROTO.UIBase.DefaultCommand;
using Correspondence.Navigators;

namespace Correspondence.Controllers
{
    /// <summary>
    /// Менеджер вариантов использования для отправленных
    /// </summary>
    public class LetterController : NORROTOListController
    {
        /// <summary>
        /// Shared by all instances; in this class only the delete error path writes to it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(LetterController));

        /// <summary>
        /// Context-menu entries, built once and shared by every instance through ContextActions.
        /// The Open entry carries DefaultCommand.Open, which DoDefaultCommand routes back to
        /// EditCommand. The EmptyAction separates the per-item commands from the archive and
        /// folder-membership commands.
        /// </summary>
        private static Action[] ContextCommands = new Action[]
                                                                  {
                                                                      new Action("Открыть", LetterCommands.EditCommand, "edit.png", DefaultCommand.Open,
                                                                                 new Font("Tahoma", 8.25f, FontStyle.Bold)),
                                                                      new Action("Обновить", LetterCommands.UpdateCommand, "update.png", DefaultCommand.Update),
                                                                      new Action("Удалить", LetterCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
                                                                      new EmptyAction(),
                                                                      new Action("Переместить сообщение в архив", LetterCommands.MoveToArchiveCommand,"moveto.png", DefaultCommand.None),
                                                                      new Action("Копировать в папку…", LetterCommands.CopyToGroupCommand, "copy_to_folder.png", DefaultCommand.None),
                                                                      new Action("Удалить из папки", LetterCommands.DeleteFromGroupCommand, "delete.png", DefaultCommand.None)
                                                                      };

        /// <summary>
        /// Single filter-field title whose command string is empty; IsCommandEnabled maps an empty
        /// command to isActionEnable.
        /// </summary>
        private static GALRIRIX.Common.UI.IAction[] ContextActions1 = new GALRIRIX.Common.UI.IAction[]
                                                                  {
                                                                      new Action("Получатель:", string.Empty, "filter.png", DefaultCommand.FilterFieldTitle)
                                                                  };



        /// <summary>
        /// Unlike ContextActions, this builds a new array and new Font objects on each read, so
        /// callers get distinct instances every time. Add and Invoice are tied to
        /// DefaultCommand.Update. The list adds folder create, edit and delete commands that the
        /// context menu lacks, and omits the context menu's Update.
        /// </summary>
        public override ICollection PrimaryActions
        {
            get
            {
                return new Action[]
                           {
                               new Action("Создать", LetterCommands.AddCommand, "letter_new.png", DefaultCommand.Update),
                               new Action("Создать счет-фактуру", LetterCommands.InvoiceCommand, "invoice_new.png",
                                          DefaultCommand.Update),
                               new Action("Открыть", LetterCommands.EditCommand, "edit.png", DefaultCommand.Open,
                                          new Font("Tahoma", 8.25f, FontStyle.Bold)),
                               new Action("Удалить", LetterCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
                               new Action("Создать папку", LetterCommands.AddGroupCommand, "folder_add.png", DefaultCommand.None),
                               new Action("Открыть свойства папки", LetterCommands.EditGroupCommand, "folder_edit.png",
                                          DefaultCommand.None),
                               new Action("Удалить папку", LetterCommands.DeleteGroupCommand, "folder_delete.png", DefaultCommand.None),
                               new EmptyAction(),
                               new Action("Переместить сообщение в архив", LetterCommands.MoveToArchiveCommand,"moveto.png", DefaultCommand.None),
                               new Action("Копировать в папку…", LetterCommands.CopyToGroupCommand, "copy_to_folder.png",
                                          DefaultCommand.None),
                               new Action("Удалить из папки", LetterCommands.DeleteFromGroupCommand, "delete.png",
                                          DefaultCommand.None),
                           };
            }
        }

        public override ICollection<IAction> ContextActions
        {
            get { return ContextCommands; }
        }

        /// <summary>
        /// BFilter, FilterActions and Filters all point at the LetterFO singleton, so changing the
        /// filter source means changing all three.
        /// </summary>
        public override IAction[] FilterActions
        {
            get
            {
                return GetFilterActions(LetterFO.Instance.PredefinedFilters);
            }
        }

        public override NamedCustomDBFilter[] Filters
        {
            get
            {
                return GetFilters(LetterFO.Instance.PredefinedFilters);
            }
        }

        protected override NORROTO.FO.BaseFO BFilter
        {
            get
            {
                return NORROTO.FO.LetterFO.Instance;
            }
        }

        public override IAction[] FilterFields
        {
            get
            {
                return ContextActions1;
            }
        }

        #region Action

        /// <summary>
        /// Cast with as, so it is null whenever the active state is not a LetterState, and every
        /// member below that dereferences it then throws NullReferenceException. Nothing is cached,
        /// so a page switch is seen on the next read.
        /// </summary>
        private Correspondence.Views.LetterState MyState
        {
            get
            {
                return PageNavigator.ActiveState as Correspondence.Views.LetterState;
            }
        }

        private System.Collections.IList Selected
        {
            get
            {
                return MyState.CurrentSelection;
            }
        }


        private ILetterGroupable Current
        {
            get
            {
                return MyState.CurrentLetter;
            }
        }

        private IUser Sender
        {
            get
            {
                return CurrentSender.Sender;
            }
        }

        /// <summary>
        /// Has two sources. With the group tree visible, the tree's current group is used.
        /// Otherwise the current list item counts only when it is a group, and the as cast yields
        /// null if that item is not an ILetterGroup. Example: with the group view hidden and a
        /// plain letter selected, this gives null, which disables both EditGroup and DeleteGroup.
        /// </summary>
        private IGroupBase Group
        {
            get
            {
                if (SettingsHelper.IsVisibleGroupView)
                    return MyState.CurrentGroup;
                if (((IGroupBase)MyState.CurrentLetter) != null && MyState.CurrentLetter.IsGroup)
                    return MyState.CurrentLetter as ILetterGroup;
                else
                    return null;
            }
        }

        /// <summary>
        /// Sets the inherited controller kind and filter field specs, taking the specs from
        /// LetterFO.F.
        /// </summary>
        protected override void SetUserFilterType()
        {
            CurrentKind = NORROTOListController.ControllerKind.Letter;
            m_FilterItemSpecs = LetterFO.F;
        }

        /// <summary>
        /// LetterNavigator captures the active state at construction, so the letter page must be
        /// active then for its CurrentGroup to work.
        /// </summary>
        protected override BaseNavigator CreateNavigator()
        {
            return new LetterNavigator(PageNavigator);
        }

        /// <summary>
        /// Computes every flag up front, so each call reads MyState and Group several times. It
        /// therefore needs the letter page to be active even for commands that are handed to the
        /// base.
        /// </summary>
        public override bool IsCommandEnabled(string command)
        {
            // True only when exactly one row is selected and it is a letter, not a folder; for
            // example, two selected letters give false, which turns Edit and Update off.
            bool isMessageSelected = MyState.CurrentSelection.Count == 1 && MyState.CurrentLetter != null &&
                                     !MyState.CurrentLetter.IsGroup;
            // Needs at least one row and no folder among them; an empty selection fails the Count
            // check even though IsCommandChecked returns true for it.
            bool isActionEnable = MyState.CurrentSelection.Count > 0 && IsCommandChecked();
            bool isGroupSelected = Group != null;
            // Folder creation is allowed at the root (no current group) or inside a local group.
            bool isGroupEditable = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
            bool isLocalGroup = isGroupSelected && Group.isLocalGroup;
            // True for a current group that has no Filter; DeleteFromGroup needs this in addition
            // to a folder-free selection.
            bool isFilledGroup = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;

            // May be null when the sender has no session user; Add, Invoice and AddGroup then
            // break out and return false.
            IUser user = _home.GetUserInSession(CurrentSender.Sender);

            switch (command)
            {
                // The empty command comes from the filter-field title action in ContextActions1.
                case "":
                    return isActionEnable;
                case LetterCommands.UpdateCommand:
                    // Refresh needs a single letter and an online client: offline it returns
                    // false, and without a single letter it breaks to false.
                    if (isMessageSelected)
                        return !Global.OfflineMode;
                    break;
                case LetterCommands.EditCommand:
                    return isMessageSelected;
                case LetterCommands.AddCommand:
                case LetterCommands.InvoiceCommand:
                    if (user != null)
                        return user.Client.cmdEnabled;
                    break;
                case LetterCommands.DeleteCommand:
                    return isActionEnable;
                case LetterCommands.AddGroupCommand:
                    if (user != null)
                        return isGroupEditable;
                    break;
                case LetterCommands.EditGroupCommand:
                    return isGroupSelected;
                case LetterCommands.DeleteGroupCommand:
                    // Only a local group with no id_System can be deleted; isLocalGroup already
                    // implies Group is not null, so the second Group read happens after that
                    // check.
                    if (isLocalGroup)
                        return Group.id_System == null;
                    break;
                case LetterCommands.MoveToArchiveCommand:
                case LetterCommands.CopyToGroupCommand:
                    return isActionEnable;
                case LetterCommands.DeleteFromGroupCommand:
                    if (isActionEnable)
                        return isFilledGroup;
                    break;
                default:
                    // Commands not declared in LetterCommands are answered by the base controller.
                    return base.IsCommandEnabled(command);
            }
            // Reached by every case that breaks instead of returning.
            return false;
        }

        /// <summary>
        /// Maps each LetterCommands value to its handler. Group is evaluated at dispatch time, so
        /// EditGroup and DeleteGroup act on whatever folder is current now.
        /// </summary>
        public override void DoCommand(string command)
        {
            switch (command)
            {
                case LetterCommands.AddCommand:
                    DoAddMessage();
                    break;
                case LetterCommands.InvoiceCommand:
                    SendDiadocInvoice();
                    break;
                case LetterCommands.EditCommand:
                    OpenSelectedItem();
                    break;
                case LetterCommands.UpdateCommand:
                    SynchronizeSelectedLetter();
                    break;
                case LetterCommands.DeleteCommand:
                    DoDeleteMessage(MyState.CurrentSelection);
                    break;
                case LetterCommands.AddGroupCommand:
                    DoAddGroup(false);
                    break;
                case LetterCommands.EditGroupCommand:
                    DoEditGroup(Group);
                    break;
                case LetterCommands.DeleteGroupCommand:
                    DoDeleteGroup(Group);
                    break;
                
                case LetterCommands.CopyToGroupCommand:
                    DoCopyToGroup();
                    break;
                case LetterCommands.DeleteFromGroupCommand:
                    DoDeleteFromGroup();
                    break;
                case LetterCommands.MoveToArchiveCommand:
                    DoArchiveMessage(true);
                    break;
                default:
                    base.DoCommand(command);
                    break;
            }
        }

        /// <summary>
        /// Routing Open through DoCommand makes the default action run the same code as the Edit
        /// command.
        /// </summary>
        public override void DoDefaultCommand(DefaultCommand command)
        {
            switch (command)
            {
                case DefaultCommand.Open:
                    DoCommand(LetterCommands.EditCommand);
                    break;
                default:
                    base.DoDefaultCommand(command);
                    break;
            }

        }

        /// <summary>
        /// Returns false as soon as any selected item is a folder. Every item in Selected must be
        /// an ILetterGroupable, or the foreach cast throws InvalidCastException.
        /// </summary>
        private bool IsCommandChecked()
        {
            foreach (ILetterGroupable letter in Selected)
                if (letter.IsGroup == true)
                {
                    return false;
                }
            return true;
        }
        #region Messages
        /// <summary>
        /// Shows the compose dialog modally over the main form. On OK the new letter becomes
        /// current (null if form.letter is not an IOutcoming), the selection is emptied, and the
        /// list is refreshed or re-sorted by date. Cancel leaves the state untouched.
        /// </summary>
        private void DoAddMessage()
        {
            IUser currentUser = _home.GetUserInSession(CurrentSender.Sender);
            FormOutcoming form = new FormOutcoming(currentUser);
            if (form.ShowDialog(MainForm) == DialogResult.OK)
            {
                MyState.CurrentLetter = form.letter as IOutcoming;
                MyState.CurrentSelection.Clear();
                this.RefreshOrSortByDate();
            }
        }

        private void DoDeleteMessage(System.Collections.IList col)
        {
            string msg = string.Format("Вы действительно хотите удалить выделенные объекты?");
            if (!GALRIRIX.Common.Alert.YesNo(MainForm, msg))
            {
                return;
            }

            // All letters share this one transaction, so either every selected letter is removed
            // or none is.
            GALRIRIX.BLL.ITransaction transaction = _home.StartTransaction();

            try
            {
                MainFormCursor = System.Windows.Forms.Cursors.WaitCursor;
                // For each letter the dependants go first: recipient links looked up by the
                // proxy's LetterId, then its documents, and the letter itself last. The cast to
                // ILetterProxy throws if a letter is not such a proxy; that lands in the catch and
                // rolls everything back.
                foreach (ILetter letter in col)
                {
                    letter.StartEdit(transaction);

                    System.Collections.IList idrLetters = _home.GetLetterRecipientByLetter(((NORROTO.NHiber.ILetterProxy)letter).LetterId);
                    foreach (ILetterRecipient idrLetter in idrLetters)
                        idrLetter.Delete(transaction);

                    System.Collections.Generic.IList<IDocument> documents = letter.Documents;
                    foreach (IDocument document in documents)
                        document.Delete(transaction);

                    letter.Delete(transaction);
                }
                // Committed once, after the whole loop.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The cursor is reset and the transaction rolled back before any message box is
                // shown.
                MainFormCursor = System.Windows.Forms.Cursors.Default;
                transaction.Rollback();
                // The error list names every letter in the selection, not only the one that
                // failed; for ids 12, 15 and 20 it reads "12, 15, 20".
                string errlist = string.Empty;
                foreach (ILetter letter in col)
                    errlist += string.IsNullOrEmpty(errlist) ? letter.id_Message : ", " + letter.id_Message;
                log.Error(string.Format("Ошибка при удалении сообщений: {0}", errlist));
                // A DeleteException carries a readable description, which is both shown and
                // logged; other exceptions get a generic message. Both paths then log the
                // exception itself.
                if (ex is NORROTO.NHiber.DeleteException)
                {
                    GALRIRIX.Common.Alert.Error(MainForm, string.Format("Ошибка при удалении сообщений: {0}", ((NORROTO.NHiber.DeleteException)ex).description.ReadableMessage), ex);
                    log.Error(((NORROTO.NHiber.DeleteException)ex).description.ReadableMessage);
                }
                else
                    GALRIRIX.Common.Alert.Error(MainForm, "Ошибка при удалении сообщений", ex);
                log.Error(ex);
            }
            // Runs after success and after a handled failure, so the list is reloaded either way;
            // only a declined confirmation skips it.
            MainFormCursor = System.Windows.Forms.Cursors.Default;
            RefreshViews();
        }
        #endregion
        #region History
        /// <summary>
        /// Rebuilds the history stack. It clears the history, collects the current group and its
        /// ancestors, then pushes them top-most ancestor first, so the current group ends on top.
        /// </summary>
        public override void DoUpdateHistory()
        {
            IGroupBase myGroup = MyState.CurrentGroup;
            ArrayList groups = new ArrayList();
            MyState.MyHistory.Histrory.Clear();
            while (myGroup != null)
            {
                groups.Add(myGroup);
                // The parent is looked up by id_ParentGroup when that is set. Otherwise the cast
                // to ILetterGroup supplies ParentGroup, and that cast throws for a group of
                // another type.
                myGroup = (myGroup).id_ParentGroup != null && (myGroup).id_ParentGroup != string.Empty ? _home.GetLetterGroup((myGroup).id_ParentGroup) : ((ILetterGroup)myGroup).ParentGroup;
                // The climb stops below a group whose id_System is "b", and that group is not
                // added. Example: current C, parent B and a grandparent with id_System "b" collect
                // [C, B].
                if (myGroup != null && myGroup.id_System == "b")
                    break;
            }
            // Walking the list from its end puts the top-most collected ancestor at the bottom of
            // the stack and the current group on top.
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                myGroup = groups[i] as IGroupBase;
                // Depth is one more than OutcomingDepth read after the previous push, so each
                // entry is numbered from the history as it stands at that moment.
                int depth = MyState.MyHistory.OutcomingDepth + 1;
                MyState.MyHistory.Histrory.Push(new NavigatorArguments(PageNavigator.ActivePage, myGroup, MyState.Filter, PageNavigator, depth));
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Command identifiers used both as Action command strings and as switch case labels; the
        /// values must stay distinct, since duplicate case labels do not compile.
        /// </summary>
        internal class LetterCommands
        {
            internal const string AddCommand = "Add";
            internal const string InvoiceCommand = "Invoice";
            internal const string EditCommand = "Edit";
            internal const string DeleteCommand = "Delete";
            internal const string UpdateCommand = "Update";
            internal const string AddGroupCommand = "AddGroup";
            internal const string EditGroupCommand = "EditGroup";
            internal const string DeleteGroupCommand = "DeleteGroup";
            internal const string CopyToGroupCommand = "CopyToGroup";
            internal const string DeleteFromGroupCommand = "DeleteFromGroup";
            internal const string MoveToArchiveCommand = "MoveToArchive";
        }
    }
}
