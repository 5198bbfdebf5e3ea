/*
 * Drives the contact list page by exposing toolbar, context-menu and filter-field actions,
 * deciding for each command whether it is enabled from the active ContactState's selection and
 * folder, and sending the chosen command to a handler. Each handler reads its state through
 * PageNavigator.ActiveState, so a ContactState must be the active state before any command or
 * enable check runs. Adding a contact goes through PickNewClient, which chains a lookup dialog, a
 * duplicate check, the client form and placement in a folder. Writing a letter first refreshes the
 * contact's users from the server when online, then shows the outgoing-letter form and moves to
 * the letters page. DoUpdateHistory rebuilds the navigation history from the current folder up to
 * its root.
 */
using NORROTO;
using NORROTO.Controllers;
using IUser = NORROTO.IUser;
using IGroupBase = NORROTO.IGroupBase;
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
using NORROTO.Kernel;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using Action = NORROTO.UIBase.Action;

namespace Correspondence.Controllers {
  public class ContactController : NORROTOListController {
    private static readonly ILog m_Log = LogManager.GetLogger(typeof(ContactController));

    public override ICollection PrimaryActions {
      get { return PrimaryActionList; }
    }

    /// <summary>
    /// Folder create, edit and delete actions appear only in this toolbar list. Each command string
    /// must equal a ContactCommands constant that is handled in both IsCommandEnabled and
    /// DoCommand.
    /// </summary>
    private static readonly Action[] PrimaryActionList = new Action[] {
      new Action("Добавить", ContactCommands.AddCommand, "contact_add.png", DefaultCommand.Edit),
      new Action("Открыть", ContactCommands.EditCommand, "contact_edit.png", DefaultCommand.Open, new System.Drawing.Font("Tahoma", 8.25f,
          System.Drawing.FontStyle.Bold)), new Action("Удалить", ContactCommands.DeleteCommand, "contact_delete.png", DefaultCommand.Delete),
      new Action("Создать папку", ContactCommands.AddGroupCommand, "folder_add.png"), new Action("Открыть свойства папки", ContactCommands.EditGroupCommand, "folder_edit.png"),
      new Action("Удалить папку", ContactCommands.DeleteGroupCommand, "folder_delete.png"),
      new EmptyAction(), new Action("Копировать в папку…", ContactCommands.CopyToGroupCommand, "copy_to_folder.png"),
      new Action("Удалить из папки", ContactCommands.DeleteFromGroupCommand, "delete.png"), new EmptyAction(), new Action("Написать письмо для…", ContactCommands.AddOutcomingForCommand, "letter_new.png", DefaultCommand.Edit),
    };

    public override ICollection<IAction> ContextActions {
      get { return ContextActionList; }
    }

    private static readonly Action[] ContextActionList = new Action[] {
      new Action("Добавить", ContactCommands.AddCommand, "contact_add.png", DefaultCommand.Edit),
      new Action("Открыть", ContactCommands.EditCommand, "contact_edit.png", DefaultCommand.Open, new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold)),
      new Action("Удалить", ContactCommands.DeleteCommand, "contact_delete.png", DefaultCommand.Delete),
      new EmptyAction(), new Action("Копировать в папку…", ContactCommands.CopyToGroupCommand, "copy_to_folder.png"),
      new Action("Удалить из папки", ContactCommands.DeleteFromGroupCommand, "delete.png"), new EmptyAction(), new Action("Написать письмо для…", ContactCommands.AddOutcomingForCommand, "letter_new.png", DefaultCommand.Edit),
    };

    /// <summary>
    /// Both FilterActions and Filters are rebuilt on every read from the PredefinedFilters of
    /// ContragentFO.Instance, the same object that BFilter returns.
    /// </summary>
    public override IAction[] FilterActions {
      get { return GetFilterActions(((BaseFO) ContragentFO.Instance).PredefinedFilters); }
    }

    public override GALRIRIX.Filters.Interface.NamedCustomDBFilter[] Filters {
      get { return GetFilters(((BaseFO) ContragentFO.Instance).PredefinedFilters); }
    }

    protected override BaseFO BFilter {
      get { return ContragentFO.Instance; }
    }

    public override IAction[] FilterFields {
      get { return FilterFieldsList; }
    }

    /// <summary>
    /// These entries carry an empty command string, and IsCommandEnabled answers an empty string
    /// with the same rule it uses for Delete.
    /// </summary>
    private static readonly IAction[] FilterFieldsList = new IAction[] {
      new Action("Наименование:", "", "filter.png", DefaultCommand.FilterFieldTitle),
      new Action("ИНН:", "", "filter.png", DefaultCommand.FilterFieldTitle),
    };

    private ContactState MyState {
      get { return PageNavigator.ActiveState as ContactState; }
    }

    private IList Selected {
      get { return MyState.CurrentSelection; }
    }

    private IClientGroupable Current {
      get { return MyState.CurrentContact; }
    }

    private IUser Sender {
      get { return CurrentSender.Sender; }
    }

    /// <summary>
    /// When the group view is hidden, the folder is the selected item itself if that item is a
    /// group, and null otherwise. When the group view is shown, the folder is the state's
    /// CurrentGroup whatever is selected.
    /// </summary>
    private IGroupBase Group {
      get {
        if (SettingsHelper.IsVisibleGroupView == false) {
          return MyState.CurrentContact == null || !MyState.CurrentContact.IsGroup
                     ? null
                     : MyState.CurrentContact as IGroupBase;
        }
        return MyState.CurrentGroup;
      }
    }

    protected override void SetUserFilterType() {
      CurrentKind = ControllerKind.Contragent;
      m_FilterItemSpecs = ContragentFO.F;
    }

    protected override BaseNavigator CreateNavigator() {
      return new ContactNavigator(PageNavigator);
    }

    public override bool IsCommandChecked(string command) {
      return base.IsCommandChecked(command);
    }

    /// <summary>
    /// For example, with one non-group contact selected inside a local folder whose Filter is null:
    /// bContact, bContacts and simpleFolder are all true, so Edit, Delete, CopyToGroup and
    /// DeleteFromGroup are enabled. isNotPersonal is also true at the root, where CurrentGroup is
    /// null.
    /// </summary>
    public override bool IsCommandEnabled(string command) {
      bool bContact = MyState.CurrentSelection.Count == 1 && MyState.CurrentContact != null && !MyState.CurrentContact.IsGroup;
      bool bContacts = MyState.CurrentSelection.Count > 0 && NoAnyGroupInList();
      bool bGroup = Group != null;
      bool isNotPersonal = MyState.CurrentGroup == null || MyState.CurrentGroup.isLocalGroup;
      bool isNotPersonalGroup = bGroup && Group.isLocalGroup;
      bool simpleFolder = MyState.CurrentGroup != null && MyState.CurrentGroup.Filter == null;
      switch (command) {
        // Command strings "-" and "" follow the multi-selection rule rather than falling through
        // to the base class.
        case "-":
        case "":
          return bContacts;
        case ContactCommands.AddCommand:
          return !Global.OfflineMode;
        case ContactCommands.EditCommand:
          return bContact;
        case ContactCommands.DeleteCommand:
          return bContacts;
        case ContactCommands.AddGroupCommand:
          return CurrentSender.Sender != null && isNotPersonal;
        case ContactCommands.EditGroupCommand:
          return bGroup;
        case ContactCommands.DeleteGroupCommand:
          // A folder can be deleted only if it is local and has no id_System.
          return isNotPersonalGroup && Group.id_System == null;
        case ContactCommands.CopyToGroupCommand:
          return bContacts;
        case ContactCommands.DeleteFromGroupCommand:
          return bContacts && simpleFolder;
        case ContactCommands.AddOutcomingForCommand:
          // The cast assumes that every non-group contact implements IBlocked. Blocked contacts
          // cannot be written to.
          return bContact && !((IBlocked) MyState.CurrentContact).isBlocked;
        default:
          return base.IsCommandEnabled(command);
      }
    }

    public override void DoCommand(string command) {
      switch (command) {
        case ContactCommands.AddCommand:
          Add();
          break;
        case ContactCommands.EditCommand:
          Edit();
          break;
        case ContactCommands.DeleteCommand:
          Delete();
          break;
        case ContactCommands.AddGroupCommand:
          DoAddGroup(true);
          break;
        case ContactCommands.EditGroupCommand:
          DoEditGroup(Group);
          break;
        case ContactCommands.DeleteGroupCommand:
          DoDeleteGroup(Group);
          break;
        case ContactCommands.CopyToGroupCommand:
          DoCopyToGroup();
          break;
        case ContactCommands.DeleteFromGroupCommand:
          DoDeleteFromGroup();
          break;
        case ContactCommands.AddOutcomingForCommand:
          AddOutcomingFor();
          break;
        default:
          base.DoCommand(command);
          break;
      }
    }

    /// <summary>
    /// Open is sent through DoCommand, so it takes the same Edit path as the toolbar action. Edit
    /// on a group navigates into that group instead of opening a form.
    /// </summary>
    public override void DoDefaultCommand(DefaultCommand command) {
      if (command == DefaultCommand.Open) {
        DoCommand(ContactCommands.EditCommand);
        return;
      }
      base.DoDefaultCommand(command);
    }

    /// <summary>
    /// Returns true for an empty selection. Callers that need at least one item check Count
    /// separately.
    /// </summary>
    private bool NoAnyGroupInList() {
      foreach (IClientGroupable current in Selected) {
        if (current.IsGroup) {
          return false;
        }
      }
      return true;
    }

    private void Edit() {
      if (Current.IsGroup) {
        // A group is opened by making it the current folder and raising the "GotoFolder" view
        // command, not by showing a form.
        MyState.CurrentGroup = Current as IGroupBase;
        MyState.RaiseViewCommand("GotoFolder");
        return;
      }
      EditContact(Current as IEconomicMember);
    }

    /// <summary>
    /// Создает абонента от выбранного учетного субъекта,
    /// сохраняет его и, возможно, помещает в папку
    /// </summary>
    /// <param name="owner">Вышестоящая форма</param>
    /// <param name="home">Фабрика, откуда берется абонент</param>
    /// <param name="group">К какой папке привязывается</param>
    /// <returns>Возвращает созданного абонента, или null</returns>
    internal static IEconomicMember PickNewClient(IWin32Window owner, IHome home, IClientGroup group) {
      // Returns null at any of three points: the lookup dialog is cancelled, the home already has
      // a duplicate of the chosen member, or the client form is cancelled. Only after all three
      // checks pass is the client placed in a folder and added to the address book.
      FormCntrLookup formCntrLookup = FormCntrLookup.CreateAllowCreateAndShowClient();
      if (formCntrLookup.ShowDialog() != DialogResult.OK) {
        return null;
      }

      IEconomicMember econMember = formCntrLookup.SelectedEm as IEconomicMember;

      //проверяем на дубликаты.
      if (((IDuplicateHome) home).FindDuplicate(econMember, econMember.id_Client) != null) {
        Alert.Warning(NORROTOBaseController.MainForm, "Абонент уже содержится в базе");
        return null;
      }
      // А вот тут бы нам приступить к редактированию вновь создаваемого контрагента
      FormClient formClient = new FormClient();
      // Marking the form as a new client makes it save a new record even though the loaded member
      // came from an existing entry.
      formClient.DataLoad(econMember);
      // В контрагентах закладывается GUID - флаг того,
      // что Клиент - существующий а надо бы новый
      formClient.IsNewClient = true;
      if (formClient.ShowDialog(NORROTOBaseController.MainForm) != DialogResult.OK) {
        return null;
      }

      // для выбранного клиентского объекта создаем одноименного Абонента
      // и добавляем в текущую папку
      // Добавляем в папку нового человечка
      group = ((IGetInSessionHome) home).GetFolderInSession(group) as IClientGroup;
      // If the folder already holds the client, only a warning is shown. In that case, and also
      // when there is no folder, the client is still added to the address book and returned.
      if (group != null && Client.Client.FolderContainsClient(econMember, group.Clients)) {
        // Абонент в папке уже есть
        Alert.Warning(NORROTOBaseController.MainForm, string.Format("Папка уже содержит абонента \"{0}\"", econMember.GlobalName));
      }
      else if (group != null)
        GroupClientOrLetter.CopyClientToGroup(home, formClient.client, group);

      // Это еще и самой папки составляющий элемент!
      Client.Client.connection.AddClientToAddressBook(formClient.client.id_Client);
      return formClient.client;
    }

    /// <summary>
    /// On success, the new client becomes the current contact and the selection is cleared before
    /// the list is refreshed. When PickNewClient returns null, nothing changes.
    /// </summary>
    private void Add() {
      IEconomicMember loaded = PickNewClient(
        NORROTOBaseController.MainForm,
        _home,
        MyState.CurrentGroup as IClientGroup);

      if (loaded != null) {
        MyState.CurrentContact = loaded;
        MyState.CurrentSelection.Clear();
        RefreshOrSortByDate();
      }
    }

    /// <summary>
    /// The read-only rules depend on whose card it is. For the sender's own card, IsMyInfo follows
    /// isAdministrator and the card is read-only only offline. For any other client, the card is
    /// editable only by an operator who is online.
    /// </summary>
    private void EditContact(IEconomicMember member) {
      IUser sender = ((IGetInSessionHome) _home).GetUserInSession(CurrentSender.Sender);
      FormClient formClient = new FormClient();
      // Загружаем формочку просмотра клиента
      formClient.DataLoad(((IGetInSessionHome) Home.Instance).GetContactInSession(member));
      // Но это может быть просмотр собственной карточки
      // А может - любого другого Клиента, известного системе
      if (formClient.client == sender.Client) {
        formClient.IsMyInfo = sender.isAdministrator;
        formClient.ReadOnly = Global.OfflineMode;
      }
      else {
        formClient.ReadOnly = !sender.isOperator || Global.OfflineMode;
      }
      formClient.ShowDialog(NORROTOBaseController.MainForm);
    }

    private void Delete() {
      if (Current.IsGroup) {
        DoDeleteGroup(Current as IGroupBase);
      }
      else {
        DeleteContacts(Selected);
      }
    }

    private void DeleteContacts(IList cList) {
      Alert.Info(NORROTOBaseController.MainForm, "Команда еще не реализована");
    }

    /// <summary>
    /// Walks from the current folder to the root, collecting groups from the leaf upward. A parent
    /// is looked up by id_ParentGroup when that value is set, and through the ParentGroup property
    /// otherwise. The groups are then pushed root first, so the current folder is pushed last. For
    /// example, root A containing B containing current C collects [C, B, A] and pushes A, B, C,
    /// each entry with depth ContactDepth + 1.
    /// </summary>
    public override void DoUpdateHistory() {
      IGroupBase g = MyState.CurrentGroup;
      ArrayList d = new ArrayList();
      MyState.MyHistory.Histrory.Clear();
      while (g != null) {
        d.Add(g);
        g = g.id_ParentGroup != null && g.id_ParentGroup != string.Empty
              ? ((IFilterHome)_home).GetClientGroup(g.id_ParentGroup)
              : ((IClientGroup)g).ParentGroup;
      }
      for (int i = d.Count - 1; i >= 0; i--) {
        g = d[i] as IGroupBase;
        int CompareDepth = MyState.MyHistory.ContactDepth + 1;
        MyState.MyHistory.Histrory.Push(
          new NavigatorArguments(PageNavigator.ActivePage, g, MyState.Filter, PageNavigator, CompareDepth));
      }
    }

    private void AddOutcomingFor() {
      // Посылки только для контактов допускаются
      // И отправка доступна только при наличии пользователей
      NORROTO.Kernel.IClientDetails det;
      // When online, the contact's users are fetched from the server and saved onto the in-session
      // contact. When offline, only the users already stored are offered.
      if (!Global.OfflineMode) {
        det = Client.Client.connection.GetClientDetails(((IEconomicMember) MyState.CurrentContact).id_Client);
        Client.Converter.ConvertAndSaveUsers(_home, det.Users, ((IGetInSessionHome)_home).GetContactInSession(MyState.CurrentContact as IEconomicMember),
          NORROTOBaseController.MainForm);
      }

      IList<IUser> users = ((NORROTO.IUserList) ((IGetInSessionHome)_home).GetContactInSession(MyState.CurrentContact as IEconomicMember)).Users;
      // Нужно выбарть - кому отсылать само-то
      if (users == null || users.Count == 0) {
        Alert.Warning(NORROTOBaseController.MainForm, "У абонента нет сохраненных пользователей");
        return;
      }
      IUser sender = ((IGetInSessionHome)_home).GetUserInSession(CurrentSender.Sender);
      FormOutcoming formChoice = new FormOutcoming(sender, users);

      // The letters page opens only if the form returns OK and has produced a letter. The page
      // shows the new letter on the "Исходящие" page, sorted by last edit date.
      if (formChoice.ShowDialog(NORROTOBaseController.MainForm) == DialogResult.OK && formChoice.letter != null) {
        // Сформированное письмо надо сделать предметом работы
        IList ss = new ArrayList();
        NORROTOBaseController.MainFormCursor = Cursors.WaitCursor;
        ss.Add(formChoice.letter);
        NORROTOBaseController.MainFormCursor = Cursors.Default;
        // Загрузка страницы писем
        NavigateToCreatedLetters("Исходящие", Tasks.LETTER_PAGE, ss, LetterFO.Instance.AllFilterSortedByDateLastEdit);
      }
    }

    /// <summary>
    /// These strings link the action lists to the command switches, so renaming one means changing
    /// it in both places.
    /// </summary>
    internal class ContactCommands {
      internal const string AddCommand = "Add";
      internal const string EditCommand = "Edit";
      internal const string DeleteCommand = "Delete";
      internal const string AddGroupCommand = "AddGroup";
      internal const string EditGroupCommand = "EditGroup";
      internal const string DeleteGroupCommand = "DeleteGroup";
      internal const string CopyToGroupCommand = "CopyToGroup";
      internal const string DeleteFromGroupCommand = "DeleteFromGroup";
      internal const string AddOutcomingForCommand = "AddOutcomingFor";
    }
  }
}
