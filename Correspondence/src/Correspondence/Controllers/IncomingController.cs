/*
 * Drives the incoming-letters list page in the same shape as the contact page: action lists for
 * the toolbar and context menu, enable rules computed from the active IncomingState, and a
 * DoCommand switch. The switch hands most commands to base-class letter operations such as reply,
 * open, synchronize, read flags, archive and saving attachments, and handles deletion itself.
 * Unlike the contact page, the action arrays, including their Font objects, are built anew on
 * every property read. Delete removes each selected letter together with its recipients and
 * documents inside one transaction, and rolls back and reports on any failure. DoUpdateHistory
 * rebuilds folder history but stops below a parent whose id_System is "c".
 */
using NORROTO;
using NORROTO.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using NORROTO.FO;

using NORROTO.NHiber;
using NORROTO.NHiber.Util;

using Correspondence.Navigators;
using NORROTO.UIBase;
using Correspondence.Views;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using Action = NORROTO.UIBase.Action;

namespace Correspondence.Controllers {
  public class IncomingController : NORROTOListController {

    public override ICollection PrimaryActions {
      get {
        return new Action[] {
          new Action("Создать ответ на письмо", IncomingCommands.CreateResponseCommand, "replyto.png", DefaultCommand.Edit),
          new Action("Открыть", IncomingCommands.EditCommand, "edit.png", DefaultCommand.Open, new System.Drawing.Font("Tahoma", 8.25f,
                  System.Drawing.FontStyle.Bold)),
          new Action(TextCmdAttachmentsSave, IncomingCommands.AttachmentsSaveCommand, "save.png"),
          new Action("Удалить", IncomingCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
          new EmptyAction(),
          new Action("Создать папку", IncomingCommands.AddGroupCommand, "folder_add.png"),
          new Action("Открыть свойства папки", IncomingCommands.EditGroupCommand, "folder_edit.png"),
          new Action("Удалить папку", IncomingCommands.DeleteGroupCommand, "folder_delete.png"),
          new EmptyAction(),
          new Action("Переместить сообщение в архив", IncomingCommands.MoveToArchiveCommand, "moveto.png"),
          new Action("Копировать в папку…", IncomingCommands.CopyToGroupCommand, "copy_to_folder.png"),
          new Action("Удалить из папки", IncomingCommands.DeleteFromGroupCommand, "delete.png"),
        };
      }
    }

    /// <summary>
    /// The context menu adds Update, the read and unread marks, and the AttachmentSave default
    /// command, and it leaves out the folder create, edit and delete actions.
    /// </summary>
    public override ICollection<IAction> ContextActions {
      get {
        return new Action[] {
                    new Action("Создать ответ на письмо", IncomingCommands.CreateResponseCommand, "replyto.png", DefaultCommand.Edit),
          new Action("Открыть", IncomingCommands.EditCommand, "edit.png", DefaultCommand.Open, new System.Drawing.Font("Tahoma", 8.25f,
                  System.Drawing.FontStyle.Bold)),
          new Action("Обновить", IncomingCommands.UpdateCommand, "update.png", DefaultCommand.Edit),
          new Action("Удалить", IncomingCommands.DeleteCommand, "delete.png", DefaultCommand.Delete),
          new EmptyAction(),
          new Action("Отметить как прочитанное", IncomingCommands.ReadCommand, ""),
                    new Action("Отметить как непрочитанное", IncomingCommands.UnReadCommand, ""),
           new EmptyAction(),
          new Action(TextCmdAttachmentsSave, IncomingCommands.AttachmentsSaveCommand, "save.png", DefaultCommand.AttachmentSave),
           new EmptyAction(),
          new Action("Переместить сообщение в архив", IncomingCommands.MoveToArchiveCommand, "moveto.png"),
          new Action("Копировать в папку…", IncomingCommands.CopyToGroupCommand, "copy_to_folder.png"),
          new Action("Удалить из папки", IncomingCommands.DeleteFromGroupCommand, "delete.png"),
        };
      }
    }

    public override IAction[] FilterFields {
      get { return filterFieldsList; }
    }

    private static readonly IAction[] filterFieldsList = new IAction[] {
      new Action("Отправитель:", "", "filter.png", DefaultCommand.FilterFieldTitle),
    };

    private IncomingState MyState {
      get { return PageNavigator.ActiveState as IncomingState; }
    }

    private IList Selected {
      get { return MyState.CurrentSelection; }
    }

    private ILetterGroupable Current {
      get { return MyState.CurrentIncoming; }
    }

    private IUser Sender {
      get { return CurrentSender.Sender; }
    }

    /// <summary>
    /// Follows the same rule as the contact page, except that a selected group is cast to
    /// ILetterGroup.
    /// </summary>
    private IGroupBase Group {
      get {
        if (SettingsHelper.IsVisibleGroupView == false) {
          return MyState.CurrentIncoming == null || !MyState.CurrentIncoming.IsGroup
                     ? null
                     : MyState.CurrentIncoming as ILetterGroup;
        }
        return MyState.CurrentGroup;
      }
    }

    public override IAction[] FilterActions {
      get { return GetFilterActions(((IncomingFO)IncomingFO.Instance).PredefinedFilters); }
    }

    public override GALRIRIX.Filters.Interface.NamedCustomDBFilter[] Filters {
      get { return GetFilters(((IncomingFO)IncomingFO.Instance).PredefinedFilters); }
    }

    protected override BaseFO BFilter {
      get { return IncomingFO.Instance; }
    }

    protected override void SetUserFilterType() {
      CurrentKind = ControllerKind.Incoming;
      m_FilterItemSpecs = IncomingFO.F;
    }

    protected override BaseNavigator CreateNavigator() {
      return new IncomingNavigator(PageNavigator);
    }

    /// <summary>
    /// Update also needs the application to be online. "-" and "" have no case here, so they fall
    /// through to the base class. For example, two letters selected inside a filtered folder enable
    /// Delete, Read and Archive, but not DeleteFromGroup, because simpleFolder is false.
    /// </summary>
    public override bool IsCommandEnabled(string command) {
      bool bIncoming = MyState.CurrentSelection.Count == 1 && MyState.CurrentIncoming != null && !MyState.CurrentIncoming.IsGroup;
      bool bIncomings = MyState.CurrentSelection.Count > 0 && NoAnyGroupInList();
      bool bGroup = Group != null;
      bool isNotPersonal = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
      bool isNotPersonalGroup = bGroup && Group.isLocalGroup;
      bool simpleFolder = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;

      switch (command) {
        case IncomingCommands.CreateResponseCommand:
          return bIncoming;
        case IncomingCommands.UpdateCommand:
          return bIncoming && !Global.OfflineMode;
        case IncomingCommands.EditCommand:
          return bIncoming;
        case IncomingCommands.DeleteCommand:
          return bIncomings;
        case IncomingCommands.ReadCommand:
          return bIncomings;
        case IncomingCommands.UnReadCommand:
          return bIncomings;
        case IncomingCommands.AddGroupCommand:
          return CurrentSender.Sender != null && isNotPersonal;
        case IncomingCommands.EditGroupCommand:
          return bGroup;
        case IncomingCommands.DeleteGroupCommand:
          return isNotPersonalGroup && Group.id_System == null;
        case IncomingCommands.MoveToArchiveCommand:
          return bIncomings;
        case IncomingCommands.CopyToGroupCommand:
          return bIncomings;
        case IncomingCommands.DeleteFromGroupCommand:
          return bIncomings && simpleFolder;
        case IncomingCommands.AttachmentsSaveCommand:
          return bIncomings;
        default:
          return base.IsCommandEnabled(command);
      }
    }

    public override void DoCommand(string command) {
      switch (command) {
        case IncomingCommands.CreateResponseCommand:
          // The current item is cast to IIncoming, so a reply is built from the single selected
          // letter.
          base.ReplyToLetter(Current as IIncoming);
          break;
        case IncomingCommands.EditCommand:
          this.OpenSelectedItem();
          break;
        case IncomingCommands.UpdateCommand:
          this.SynchronizeSelectedLetter();
          break;
        case IncomingCommands.DeleteCommand:
          Delete(Selected);
          break;
        case IncomingCommands.ReadCommand:
          DoRead(Selected);
          break;
        case IncomingCommands.UnReadCommand:
          DoUnRead(Selected);
          break;
        case IncomingCommands.AddGroupCommand:
          DoAddGroup(false);
          break;
        case IncomingCommands.EditGroupCommand:
          DoEditGroup(Group);
          break;
        case IncomingCommands.DeleteGroupCommand:
          DoDeleteGroup(Group);
          break;
        case IncomingCommands.CopyToGroupCommand:
          DoCopyToGroup();
          break;
        case IncomingCommands.DeleteFromGroupCommand:
          DoDeleteFromGroup();
          break;
        case IncomingCommands.MoveToArchiveCommand:
          DoArchiveMessage(true);
          break;
        case IncomingCommands.AttachmentsSaveCommand:
          this.SaveLettersToFolder();
          break;
        default:
          base.DoCommand(command);
          break;
      }
    }

    /// <summary>
    /// Open and AttachmentSave are routed through DoCommand, so they share the action paths.
    /// </summary>
    public override void DoDefaultCommand(DefaultCommand command) {
      if (command == DefaultCommand.Open) {
        DoCommand(IncomingCommands.EditCommand);
        return;
      }
      if (command == DefaultCommand.AttachmentSave) {
        DoCommand(IncomingCommands.AttachmentsSaveCommand);
        return;
      }
      base.DoDefaultCommand(command);
    }

    /// <summary>
    /// Returns true for an empty selection. bIncomings adds the Count &gt; 0 check.
    /// </summary>
    private bool NoAnyGroupInList() {
      foreach (ILetterGroupable current in Selected) {
        if (current.IsGroup) {
          return false;
        }
      }
      return true;
    }

    private static readonly ILog m_Log = LogManager.GetLogger(typeof(IncomingController));

    /// <summary>
    /// Asks for confirmation first. For each letter it starts editing under the shared transaction,
    /// deletes the recipients found by the proxy's LetterId, deletes the letter's documents, and
    /// then deletes the letter itself.
    /// </summary>
    private void Delete(IList lList) {
      string msg = string.Format("Вы действительно хотите удалить выделенные объекты?");
      if (!Alert.YesNo(NORROTOBaseController.MainForm, msg)) {
        return;
      }

      GALRIRIX.BLL.ITransaction t = _home.StartTransaction();
      try {
        NORROTOBaseController.MainFormCursor = Cursors.WaitCursor;
        foreach (ILetter let in lList) {
          let.StartEdit(t);
          IList recipients = ((IFilterHome)_home).GetLetterRecipientByLetter(((ILetterProxy)let).LetterId);
          foreach (ILetterRecipient recipient in recipients) {
            recipient.Delete(t);
          }
          System.Collections.Generic.IList<IDocument> docList = let.Documents;
          foreach (IDocument doc in docList) {
            doc.Delete(t);
          }
          let.Delete(t);
        }
        // The transaction commits once, after every selected letter has been processed.
        t.Commit();
      } catch (Exception e) {
        NORROTOBaseController.MainFormCursor = Cursors.Default;
        t.Rollback();
        string str = String.Empty;
        // The logged list names every selected letter, not only the one that failed. For example,
        // ids a and b give "a, b".
        foreach (ILetter let in lList) {
          str += string.IsNullOrEmpty(str) ? let.id_Message : ", " + let.id_Message;
        }
        m_Log.Error(string.Format("Ошибка при удалении сообщений: {0}", str));
        // A DeleteException supplies a readable description for the alert and the log. Any other
        // exception is reported with a generic message.
        if (e is DeleteException) {
          Alert.Error(NORROTOBaseController.MainForm, string.Format("Ошибка при удалении сообщений: {0}",
                                                                ((DeleteException) e).description.ReadableMessage), e);
          m_Log.Error("" + ((DeleteException) e).description.ReadableMessage);
        } else {
          Alert.Error(NORROTOBaseController.MainForm, "Ошибка при удалении сообщений", e);
        }
        m_Log.Error(e);
      }
      // The cursor is reset and the views are refreshed after both success and failure.
      NORROTOBaseController.MainFormCursor = Cursors.Default;
      RefreshViews();
    }

    /// <summary>
    /// Collects groups from the current folder upward, using GetLetterGroup when id_ParentGroup is
    /// set and ParentGroup otherwise. The loop stops before adding a parent whose id_System is "c".
    /// For example, with S ("c") containing X containing current Y, it collects [Y, X] and pushes
    /// X, then Y. The starting group itself is always added, because only parents are tested.
    /// </summary>
    public override void DoUpdateHistory() {
      IGroupBase g = MyState.CurrentGroup;
      ArrayList d = new ArrayList();
      MyState.MyHistory.Histrory.Clear();
      while (g != null) {
        d.Add(g);
        g = g.id_ParentGroup != null && g.id_ParentGroup != string.Empty
              ? ((IFilterHome)_home).GetLetterGroup(g.id_ParentGroup)
              : ((ILetterGroup)g).ParentGroup;
        if (g != null && g.id_System == "c") {
          // последнюю группу не обрабатываем.  Все равно это System Folder
          break;
        }
      }
      for (int i = d.Count - 1; i >= 0; i--) {
        g = d[i] as IGroupBase;
        int CompareDepth = MyState.MyHistory.IncomingDepth + 1;
        MyState.MyHistory.Histrory.Push(
          new NavigatorArguments(PageNavigator.ActivePage, g, MyState.Filter, PageNavigator, CompareDepth));
      }
    }

    /// <summary>
    /// These strings must match the action lists and both switches. "Edit" and "Delete" share their
    /// values with the contact commands, but each controller resolves them in its own switch.
    /// </summary>
    internal class IncomingCommands {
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
      internal const string CreateResponseCommand = "CreateResponse";
      internal const string MoveToArchiveCommand = "MoveToArchive";
      internal const string AttachmentsSaveCommand = "AttachmentsSave";
    }
  }
}
