/*
 * Drives a list page of report messages and their folders: it supplies toolbar and context-menu
 * actions, decides which commands are enabled, and dispatches each command string to a handler.
 * Unknown commands fall back to the base list controller. Selection, current report and current
 * folder are read afresh from the page navigator's active ReportState on every access, so each
 * decision reflects what the page shows at that moment. Deletion removes all selected letters with
 * their recipients and documents in one transaction. Rebuilding history walks up the folder chain
 * and pushes one entry per folder onto the navigation stack.
 */
using NORROTO;
using NORROTO.Controllers;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using GALRIRIX.Common;
using GALRIRIX.BLL;
using GALRIRIX.Common.UI;
using GALRIRIX.Filters.Interface;

using log4net;

using NORROTO.UIBase;
using Correspondence.Views;
using NORROTO.FO;
using NORROTO.NHiber;
using Correspondence.Controllers;
using Correspondence.Navigators;

using Action = NORROTO.UIBase.Action;

namespace Correspondence.Controllers
{
    public class ReportController : NORROTOListController
    {
        #region Commands

        /// <summary>
        /// Toolbar actions, rebuilt on every get; enablement of each entry comes from
        /// IsCommandEnabled via its command string. Unlike the context menu, this list has the
        /// folder commands but not Update or the read marks.
        /// </summary>
        public override ICollection PrimaryActions
        {
            get
            {
                return new Action[]
                {
                    new Action(TextCmdAttachmentsSave, ReportCommands.AttachmentsSaveCommand, "save.png", DefaultCommand.AttachmentSave),
                    new Action("Создать протокол проверки", ReportCommands.CreateSubLetterCommand, "protocol_new.png", DefaultCommand.CreateSubLetter),
                    new Action("Открыть", ReportCommands.EditCommand, "edit.png", DefaultCommand.Open, new Font("Tahoma", 8.25f, FontStyle.Bold)),
                    new Action("Удалить", ReportCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
                    new EmptyAction(),
                    new Action("Создать папку", ReportCommands.AddGroupCommand, "folder_add.png", DefaultCommand.None),
                    new Action("Открыть свойства папки", ReportCommands.EditGroupCommand, "folder_edit.png", DefaultCommand.None),
                    new Action("Удалить папку", ReportCommands.DeleteGroupCommand, "folder_delete.png", DefaultCommand.None),
                    new EmptyAction(),
                    new Action("Переместить сообщение в архив", ReportCommands.MoveToArchiveCommand, "moveto.png", DefaultCommand.None),
                    new Action("Удалить из архива", ReportCommands.DeleteFromArchiveCommand, "delete.png", DefaultCommand.None),
                    new Action("Копировать в папку…", ReportCommands.CopyToGroupCommand, "copy_to_folder.png", DefaultCommand.None),
                    new Action("Удалить из папки", ReportCommands.DeleteFromGroupCommand, "delete.png", DefaultCommand.None),
                };
            }
        }

        /// <summary>
        /// Context-menu actions, rebuilt on every get; this list adds Update and the read and
        /// unread marks and omits the folder commands.
        /// </summary>
        public override ICollection<IAction> ContextActions
        {
            get
            {
                return new Action[]
                {
                    new Action("Создать протокол проверки", ReportCommands.CreateSubLetterCommand, "protocol_new.png", DefaultCommand.CreateSubLetter),
                    new Action("Открыть", ReportCommands.EditCommand, "edit.png", DefaultCommand.Open, new Font("Tahoma", 8.25f, FontStyle.Bold)),
                    new Action("Обновить", ReportCommands.UpdateCommand, "update.png", DefaultCommand.Update),
                    new Action("Удалить", ReportCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
                    new EmptyAction(),
                    new Action("Отметить как прочитанное", ReportCommands.ReadCommand, "", DefaultCommand.None),
                    new Action("Отметить как непрочитанное", ReportCommands.UnReadCommand, "", DefaultCommand.None),
                    new EmptyAction(),
                    new Action(TextCmdAttachmentsSave, ReportCommands.AttachmentsSaveCommand, "save.png", DefaultCommand.AttachmentSave),
                    new EmptyAction(),
                    new Action("Переместить сообщение в архив", ReportCommands.MoveToArchiveCommand, "moveto.png", DefaultCommand.None),
                    new Action("Удалить из архива", ReportCommands.DeleteFromArchiveCommand, "delete.png", DefaultCommand.None),
                    new Action("Копировать в папку…", ReportCommands.CopyToGroupCommand, "copy_to_folder.png", DefaultCommand.None),
                    new Action("Удалить из папки", ReportCommands.DeleteFromGroupCommand, "delete.png", DefaultCommand.None),
                };
            }
        }

        /// <summary>
        /// Static, so one array is shared by every instance. These entries carry an empty command
        /// string, which matches the "" case in IsCommandEnabled.
        /// </summary>
        private static IAction[] _filterFields = new IAction[]
        {
            new Action("Отправитель:", "", "filter.png", DefaultCommand.FilterFieldTitle),
            new Action("ИНН:", "", "filter.png", DefaultCommand.FilterFieldTitle),
            new Action("КПП:", "", "filter.png", DefaultCommand.FilterFieldTitle),
        };
        public override IAction[] FilterFields { get { return _filterFields; } }
        /// <summary>
        /// Both this and Filters are built from ReportFO.Instance.PredefinedFilters on every get.
        /// </summary>
        public override IAction[] FilterActions { get { return GetFilterActions(ReportFO.Instance.PredefinedFilters); } }
        public override NamedCustomDBFilter[] Filters { get { return GetFilters(ReportFO.Instance.PredefinedFilters); } }
        protected override BaseFO BFilter { get { return ReportFO.Instance; } }

        /// <summary>
        /// Cast with "as": if the active state is not a ReportState this yields null, and Selected,
        /// Current, Group and IsCommandEnabled then throw.
        /// </summary>
        private ReportState MyState
        {
            get { return PageNavigator.ActiveState as ReportState; }
        }

        private IList Selected
        {
            get { return MyState.CurrentSelection; }
        }

        private ILetterGroupable Current
        {
            get { return MyState.CurrentReport; }
        }

        /// <summary>
        /// With group view hidden, the folder acted on is the selected row itself, if it is a
        /// group; with group view shown, it is the state's CurrentGroup whatever the selection.
        /// </summary>
        private IGroupBase Group
        {
            get
            {
                if (!SettingsHelper.IsVisibleGroupView)
                {
                    if (MyState.CurrentReport == null || !MyState.CurrentReport.IsGroup)
                        return null;
                    return MyState.CurrentReport as ILetterGroup;
                }
                return MyState.CurrentGroup;
            }
        }

        #endregion

        #region Impl
        /// <summary>
        /// Marks this controller as the report kind and uses ReportFO.F as its filter item specs.
        /// </summary>
        protected override void SetUserFilterType()
        {
            CurrentKind = ControllerKind.Report;
            m_FilterItemSpecs = ReportFO.F;
        }

        protected override BaseNavigator CreateNavigator()
        {
            return new ReportNavigator(PageNavigator);
        }

        /// <summary>
        /// All flags are computed up front. edit means exactly one non-group item is current and
        /// selected; rez means at least one item is selected and none is a group.
        /// </summary>
        public override bool IsCommandEnabled(string command)
        {
            bool edit = MyState.CurrentSelection.Count == 1 && MyState.CurrentReport != null && !MyState.CurrentReport.IsGroup;
            bool rez = MyState.CurrentSelection.Count > 0 && OnlyLetters();
            // Thanks to short-circuiting, Current is cast to ILetter only when rez holds. Archived
            // status is read from the current report alone, not from each selected item.
            bool rez_arch = rez && ((ILetter)Current).isArchived;
            bool rez_group = (Group != null);
            // True when no folder is open or the open folder is local.
            bool rez_testgroup = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
            bool rez_delgroup = ((Group != null) && Group.isLocalGroup);
            bool filterGroup = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;
            // True when the open folder's id_System is one of the two codes tested here.
            // MoveToArchive needs this false and DeleteFromArchive needs it true, so in a given
            // folder at most one of them is enabled.
            bool archiveGroup = MyState.CurrentGroup != null && (MyState.CurrentGroup.id_System == "h" || MyState.CurrentGroup.id_System == "v");

            switch (command)
            {
                // The empty command string used by the filter field titles is enabled under the
                // same rule as Read and Delete.
                case "":
                    return rez;

                case ReportCommands.ReadCommand:
                    return rez;

                case ReportCommands.UnReadCommand:
                    return rez;

                // Update needs a single non-group item and is also refused in offline mode.
                case ReportCommands.UpdateCommand:
                    if (edit)
                    {
                        return !Global.OfflineMode;
                    }
                    else
                    {
                        return false;
                    }

                case ReportCommands.EditCommand:
                    return edit;

                case ReportCommands.DeleteCommand:
                    return rez;

                // Both need a non-null CurrentSender.Sender and an open folder that is absent or
                // local.
                case ReportCommands.AddCommand:
                case ReportCommands.AddGroupCommand:
                    if (CurrentSender.Sender == null) return false;
                    return rez_testgroup;

                case ReportCommands.EditGroupCommand:
                    if (!rez_group) return false;
                    return true;
                // Only a local folder whose id_System is null can be deleted.
                case ReportCommands.DeleteGroupCommand:
                    if (!rez_delgroup) return false;
                    return Group.id_System == null;
                case ReportCommands.MoveToArchiveCommand:
                    if (!rez || rez_arch) return false;
                    return !archiveGroup;
                case ReportCommands.CopyToGroupCommand:
                    return rez;
                case ReportCommands.DeleteFromGroupCommand:
                    if (!rez) return false;
                    return filterGroup;
                // Needs a single non-group current item that is IIncoming and whose IsPostProtocol
                // is false.
                case ReportCommands.CreateSubLetterCommand:
                    if (!edit) return false;
                    return Current as IIncoming != null && !((IReport)Current).IsPostProtocol;
                case ReportCommands.DeleteFromArchiveCommand:
                    if (!rez) return false;
                    return archiveGroup;
                case ReportCommands.AttachmentsSaveCommand:
                    return rez;
            }

            // Commands not listed here are decided by the base controller.
            return base.IsCommandEnabled(command);
        }

        /// <summary>
        /// Runs the handler without rechecking IsCommandEnabled.
        /// </summary>
        public override void DoCommand(string command)
        {
            switch (command)
            {
                case ReportCommands.AddCommand:
                    DoAdd();
                    break;

                case ReportCommands.EditCommand:
                    OpenSelectedItem();
                    break;

                case ReportCommands.UpdateCommand:
                    SynchronizeSelectedLetter();
                    break;

                case ReportCommands.DeleteCommand:
                    DeleteMessages((IList)MyState.CurrentSelection);
                    break;

                case ReportCommands.ReadCommand:
                    DoRead(Selected);
                    break;

                case ReportCommands.UnReadCommand:
                    DoUnRead(Selected);
                    break;

                case ReportCommands.AddGroupCommand:
                    DoAddGroup(false);
                    break;

                case ReportCommands.EditGroupCommand:
                    DoEditGroup(Group);
                    break;

                case ReportCommands.DeleteGroupCommand:
                    DoDeleteGroup(Group);
                    break;

                case ReportCommands.CopyToGroupCommand:
                    DoCopyToGroup();
                    break;

                case ReportCommands.DeleteFromGroupCommand:
                    DoDeleteFromGroup();
                    break;

                case ReportCommands.CreateSubLetterCommand:
                    // The "as" cast yields null when Current is not IIncoming; the enablement rule
                    // above only enables this command for incoming items.
                    CreateSubLetter(Current as IIncoming);
                    break;

                case ReportCommands.MoveToArchiveCommand:
                    DoArchiveMessage(true);
                    break;

                case ReportCommands.DeleteFromArchiveCommand:
                    DoArchiveMessage(false);
                    break;

                case ReportCommands.AttachmentsSaveCommand:
                    SaveLettersToFolder();
                    break;

                default:
                    base.DoCommand(command);
                    break;
            }
        }

        /// <summary>
        /// Open and AttachmentSave are dispatched without a check. CreateSubLetter is dispatched
        /// only when the same single, non-group, incoming, non-post-protocol rule as in
        /// IsCommandEnabled holds; otherwise the request is dropped silently.
        /// </summary>
        public override void DoDefaultCommand(DefaultCommand command)
        {
            if (command == DefaultCommand.Open)
                DoCommand(ReportCommands.EditCommand);

            else if (command == DefaultCommand.AttachmentSave)
                DoCommand(ReportCommands.AttachmentsSaveCommand);

            else if (command == DefaultCommand.CreateSubLetter)
            {
                bool edit = MyState.CurrentSelection.Count == 1 && MyState.CurrentReport != null && !MyState.CurrentReport.IsGroup
                                                                && Current as IIncoming != null && !((IReport)Current).IsPostProtocol;
                if (edit)
                    DoCommand(ReportCommands.CreateSubLetterCommand);
            }
            else
                base.DoDefaultCommand(command);
        }

        /// <summary>
        /// Returns true for an empty selection because the loop never runs, so callers pair it with
        /// a Count &gt; 0 test.
        /// </summary>
        private bool OnlyLetters()
        {
            foreach (ILetterGroupable item in Selected)
                if (item.IsGroup)
                    return false;
            return true;
        }

        /// <summary>
        /// Есть ли выделенные документы,которые отмечены как новые,
        /// чтобы отметить документ как просмотренный
        /// </summary>
        private bool IsUpdated()
        {
            // Returns false when nothing is selected. The foreach casts each item to ILetter, so a
            // selected group that is not an ILetter throws InvalidCastException.
            foreach (ILetter item in Selected)
                if (item.IsNewOrUpdated)
                    return true;
            return false;
        }

        /// <summary>
        /// Asks for confirmation, then deletes every selected letter inside one transaction that is
        /// committed once at the end. Any exception rolls back the whole batch, so either all
        /// letters go or none do. The wait cursor is reset on both paths, and the views are
        /// refreshed whether or not the delete succeeded.
        /// </summary>
        private void DeleteMessages(IList selectedLetters)
        {
            string message = string.Format("Вы действительно хотите удалить выделенные объекты?");

            if (!Alert.YesNo(MainForm, message))
                return;

            // Started outside the try block, so a failure here leaves the cursor untouched and
            // skips the rollback.
            ITransaction tr = _home.StartTransaction();

            try
            {
                NORROTOBaseController.MainFormCursor = Cursors.WaitCursor;

                foreach (ILetter let in selectedLetters)
                {
                    // Each letter is put into edit mode in the shared transaction before anything
                    // is deleted.
                    let.StartEdit(tr);
                    // Recipients are looked up by the letter's id through the ILetterProxy cast.
                    // Recipients and documents are deleted before the letter they belong to.
                    IList LetrecipientsList = _home.GetLetterRecipientByLetter(((ILetterProxy)let).LetterId);
                    foreach (ILetterRecipient lrecipient in LetrecipientsList)
                        lrecipient.Delete(tr);
                    IList<IDocument> docs = let.Documents;
                    foreach (IDocument doc in docs)
                        doc.Delete(tr);
                    let.Delete(tr);
                }

                tr.Commit();
            }
            catch (Exception ex)
            {
                NORROTOBaseController.MainFormCursor = Cursors.Default;

                tr.Rollback();
                // Builds a comma-separated id list for the log, with no comma before the first id;
                // for example, ids 7, 8 and 9 give "7, 8, 9".
                string delLetters = string.Empty;
                foreach (ILetter let in selectedLetters)
                    delLetters += string.IsNullOrEmpty(delLetters) ? let.id_Message : ", " + let.id_Message;
                Logger.Error(string.Format("Ошибка при удалении сообщений: {0}", delLetters));
                // A DeleteException carries a readable description that is shown to the user and
                // logged; any other exception gets a generic message.
                if (ex is DeleteException)
                {
                    Alert.Error(MainForm, string.Format("Ошибка при удалении сообщений: {0}", ((DeleteException)ex).description.ReadableMessage), ex);
                    Logger.Error(((DeleteException)ex).description.ReadableMessage);
                }
                else
                    Alert.Error(MainForm, "Ошибка при удалении сообщений", ex);
                Logger.Error(ex);
            }
            // Also resets the cursor on the success path; the catch block resets it earlier,
            // before the rollback.
            NORROTOBaseController.MainFormCursor = Cursors.Default;

            RefreshViews();
        }
        #endregion

        #region Helper rutines

        /// <summary>
        /// Rebuilds the navigation history from the open folder. It first clears the history and
        /// walks up to the top, then pushes entries from the top-most folder down, so the open
        /// folder ends on top. For example, with open folder C under B under A, where A's id_System
        /// is "q", the stack becomes [C, B]: B is pushed first, then C. A itself is excluded.
        /// </summary>
        public override void DoUpdateHistory()
        {
            IGroupBase group = MyState.CurrentGroup;
            ArrayList stack = new ArrayList();
            //clear history...
            MyState.MyHistory.Histrory.Clear();

            while (group != null)
            {
                stack.Add(group);
                // Uses the id_ParentGroup lookup when that id is non-empty; otherwise it falls
                // back to the ParentGroup of an ILetterGroup cast, which throws if the folder is
                // not one.
                group = (group.id_ParentGroup != null && group.id_ParentGroup != string.Empty) ? _home.GetLetterGroup(group.id_ParentGroup) : ((ILetterGroup)group).ParentGroup;
                if (group != null && group.id_System == "q")
                    break;
            }

            for (int i = stack.Count - 1; i >= 0; --i)
            {
                group = stack[i] as IGroupBase;
                // The depth is read from ReportDepth again at every push.
                int depth = MyState.MyHistory.ReportDepth + 1;
                MyState.MyHistory.Histrory.Push(new NavigatorArguments(PageNavigator.ActivePage, group, MyState.Filter, PageNavigator, depth));
            }
        }
        #endregion
        /// <summary>
        /// добавление сервисного сообщения - запроса на заключение
        /// </summary>
        public void DoAdd()
        {
            FormServiceReport form = new FormServiceReport();
            // The editor opens only when the dialog returns OK and has produced a letter.
            if (form.ShowDialog(MainForm) == DialogResult.OK && form.letter != null)
            {
                IOutcoming outcoming = form.letter as IOutcoming;
                ShowLetterEditor(outcoming);
            }
        }

        #region logger
        /// <summary>
        /// Static logger shared by all instances of this controller.
        /// </summary>
        private static ILog Logger = LogManager.GetLogger(typeof(ReportController));
        #endregion

        /// <summary>
        /// Command strings shared by the action lists, IsCommandEnabled and DoCommand. They are
        /// const because switch case labels need compile-time constants. Neither action list above
        /// uses AddCommand.
        /// </summary>
        internal class ReportCommands
        {
            internal const string AddCommand = "Add";
            internal const string EditCommand = "Edit";
            internal const string DeleteCommand = "Delete";
            internal const string UpdateCommand = "Update";
            internal const string ReadCommand = "Read";
            internal const string UnReadCommand = "UnRead";
            internal const string AddGroupCommand = "AddGroup";
            internal const string EditGroupCommand = "EditGroup";
            internal const string DeleteGroupCommand = "DeleteGroup";
            internal const string CopyToGroupCommand = "CopyToGroup";
            internal const string DeleteFromGroupCommand = "DeleteFromGroup";
            internal const string CreateSubLetterCommand = "CreateSubLetter";
            internal const string MoveToArchiveCommand = "MoveToArchive";
            internal const string DeleteFromArchiveCommand = "DeleteFromArchive";
            internal const string AttachmentsSaveCommand = "AttachmentsSave";
        }
    }
}
