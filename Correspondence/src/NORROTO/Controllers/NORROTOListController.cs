/*
 * Backs the list pages of the correspondence UI (letters, incoming, archive, reports, contacts) by
 * turning menu command strings into actions on the active page state. DoCommand first offers a
 * command to the prefix handlers (navigation, filter, contragent, grouping, sorting) in a fixed
 * order, then to a switch of exact names, and finally to the base controller. Menu builders such
 * as GetGroupingActions, GetContragentActions and GetFilterActions put a list position into each
 * command (for example "Grouping.3"). IsCommandChecked and the Do* handlers parse that position
 * back as a list index, so each list must keep its order between building the menu and running the
 * command. Page data comes from MyState, the active state of PageNavigator, while static fields
 * such as CurrentKind, SortDefaultActive and FilterRefreshing are shared by every instance. Letter
 * and folder operations usually show a dialog, change entities inside a transaction from _home,
 * then refresh views, folders and the section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Text;
using log4net;
using Correspondence;
using Correspondence.Controllers;
using NORROTO.FO;
using NORROTO.NHiber;
using Correspondence.Navigators;
using NORROTO.Synchronization;
using NORROTO.UIBase;
using NORROTO.UIBase.Icons;
using IconList = NORROTO.UIBase.Icons.IconList;
using Util = NORROTO.NHiber.Util;
using Correspondence.Views;
using GALRIRIX.BLL;
using IHome = NORROTO.IHome;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using GALRIRIX.Filters.Dialogs;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;
using Action = NORROTO.UIBase.Action;

namespace NORROTO.Controllers
{
    public class NORROTOListController : NORROTOBaseController
    {
        #region Class: ControllerKind
        /// <summary>
        /// Kinds of list page; the ToString of the current value is the key under which user
        /// filters are stored and looked up (CurrentControllerTypeName, GetFilterActionsForKind).
        /// </summary>
        internal enum ControllerKind
        {
            Contragent,
            Letter,
            Incoming,
            AllLetter,
            ArchiveLetter,
            Report
        }
        #endregion

        #region Property - CurrentControllerTypeName
        /// <summary>
        /// Returns the enum member name of CurrentKind, e.g. ControllerKind.Letter gives "Letter",
        /// which GetAllFiltersNamed, GetFilters and DoEditFilters pass as the user-filter key.
        /// </summary>
        internal static string CurrentControllerTypeName
        {
            // ReSharper disable RedundantToStringCall
            get { return CurrentControllerType.ToString(); }
            // ReSharper restore RedundantToStringCall
        }
        #endregion

        #region Property - CurrentControllerType
        internal static ControllerKind CurrentControllerType { get { return CurrentKind; } }
        #endregion

        #region Field - CurrentKind
        /// <summary>
        /// Static, so it is shared by all controller instances: whichever code sets it last decides
        /// which set of user filters every controller reads.
        /// </summary>
        internal static ControllerKind CurrentKind;
        #endregion

        #region Property - ControllerFilterItemSpecs
        internal static FilterItemsSpecs ControllerFilterItemSpecs
        {
            get { return m_FilterItemSpecs; }
        }
        #endregion

        #region Field - m_FilterItemSpecs
        /// <summary>
        /// Static filter item specification handed to NORROTOUserFilterState when DoEditFilters
        /// opens the filter editor; shared by all instances like CurrentKind.
        /// </summary>
        protected static FilterItemsSpecs m_FilterItemSpecs;
        #endregion

        #region Class: CommandNames
        /// <summary>
        /// Exact command strings; DoCommand matches them in its switch and
        /// IsCommandEnabled/IsCommandChecked compare against them with ==.
        /// </summary>
        internal sealed class CommandNames
        {
            #region Constants

            internal const string RefreshCommand = "Refresh";
            internal const string SubMenuCommand = "SubMenu";
            internal const string UpdateTitleGroupCommand = "UpdateTitleGroup";
            internal const string SortDefaultCommand = "SortDefault";
            internal const string CurrentSenderFilterCommand = "CurrentSenderFilter";
            internal const string ToolGridCommand = "ToolGrid";
            internal const string ShowListGroupsCommand = "ShowListGroups";
            internal const string ShowContragentCommand = "ShowContragent";
            internal const string GroupingRowCommand = "GroupingRow";
            internal const string ReadLetterCommand = "ReadLetter";
            internal const string OpenAttachmentCommand = "OpenAttachment";

            #endregion
        }
        #endregion

        #region Class: CommandPrefixes
        /// <summary>
        /// Prefixes that are followed by a list index or a column name; handlers strip the prefix
        /// with Replace and parse the rest, e.g. "Filter.2" gives filter index 2 and
        /// "Sorting.Subject" gives column "Subject".
        /// </summary>
        internal sealed class CommandPrefixes
        {
            internal const string FilterPrefix = "Filter.";
            internal const string GroupingPrefix = "Grouping.";
            internal const string ContragentPrefix = "Contragent.";
            internal const string DocumentPrefix = "Document.";
            internal const string UserFilterPrefix = "UserFilter.";
            internal const string SortingPrefix = "Sorting.";
        }
        #endregion

        #region Field - _logger
        private static ILog _logger = LogManager.GetLogger(typeof(NORROTOListController));
        #endregion

        #region Field - _readLetterTimer
        /// <summary>
        /// Created on the first ReadLetter call and reused afterwards; it delays marking the
        /// focused letter as read.
        /// </summary>
        private Timer _readLetterTimer;
        #endregion

        #region Property - MyState
        /// <summary>
        /// Null whenever the active state is not a NORROTOListState; most members dereference it
        /// without a check, so they expect a list page to be active.
        /// </summary>
        private NORROTOListState MyState
        {
            get { return PageNavigator.ActiveState as NORROTOListState; }
        }
        #endregion

        #region Property - FilterFields
        /// <summary>
        /// Always an empty array, so this controller contributes no filter field actions.
        /// </summary>
        private static IAction[] _filterFields = new IAction[0];
        public override IAction[] FilterFields { get { return _filterFields; } }
        #endregion

        #region Property - TextCmdAttachmentsSave
        /// <summary>
        /// Builds the caption of the save-attachments command from the ';'-separated
        /// AttachmentsFormats setting. With a single format such as ".xml", Substring(1) drops its
        /// first character and upper-cases the rest, giving "Сохранить XML-вложения". With two or
        /// more formats (".xml;.pdf") the middle part is empty and the caption is "Сохранить
        /// вложения", the same as for an empty setting.
        /// </summary>
        internal static string TextCmdAttachmentsSave
        {
            get
            {
                if (string.IsNullOrEmpty(Home.Instance.LastSettings.AttachmentsFormats))
                return ("Сохранить вложения");
                string[] attachementFormats = Home.Instance.LastSettings.AttachmentsFormats.Split(';');
                return string.Format("Сохранить {0}вложения",
                                     attachementFormats.Length != 1
                                         ? "" : string.Format("{0}-", attachementFormats[0].Substring(1).ToUpper()));
            }
        }
        #endregion

        #region Property - GroupActions
        public override ICollection<IAction> GroupActions
        {
            get { return GetGroupingActions(); }
        }
        #endregion


        #region Property - ContragentActions
        public override ICollection<IAction> ContragentActions
        {
            get { return GetContragentActions(); }
        }
        #endregion

        #region Property - GroupingList
        /// <summary>
        /// Returns null here; derived controllers supply a list of GroupingInfo. A null list makes
        /// DoGrouping decline grouping commands, IsCommandChecked report them unchecked, and
        /// GetGroupingActions show only the edit item.
        /// </summary>
        protected virtual IList GroupingList
        {
            get { return null; ; }
        }
        #endregion

        #region Property - ContragentList
        /// <summary>
        /// Each read runs a new contragent query through GetContragents, so the list is rebuilt
        /// every time and its order must match the one used when the contragent menu was built.
        /// </summary>
        protected virtual IList ContragentList
        {
            get { return GetContragents(); }
        }
        #endregion

        #region Property - SortingFields
        /// <summary>
        /// Sorting menu items; the enabled state of SortingDescription and SortingCancel is decided
        /// in IsCommandEnabled, and SortingCancel is executed by SortCancel.
        /// </summary>
        private static Action[] _sortingFields = new Action[]
        {
            new Action("Сортировка", "ShowListSorting", "empty.png", DefaultCommand.ControlShift8),
            new Action("Сложная сортировка", "SortingDescription", "empty.png", DefaultCommand.ControlShift7),
            new Action("Отменить сортировку", "SortingCancel", "delete.png"), 
        };

        public override Action[] SortingFields { get { return _sortingFields; } }
        #endregion

        #region Сортировка по ДатаПоследнегоИзменения
        /// <summary>
        /// SortDefaultActive mirrors GridInfo.isSortDefault as set by the last DoSortDefault or
        /// DoSort call. FilterRefreshing is true only while FilterFind or the OK branch of
        /// DoEditFilters is refreshing, so it can mark refreshes caused by filter changes.
        /// </summary>
        internal static bool SortDefaultActive = false;
        internal static bool FilterRefreshing = false;


        /// <summary>
        /// Можно ли производить сортировку?
        /// </summary>
        /// <returns></returns>
        internal bool IsCurrentPageSortable()
        {
            // The state title doubles as the page name under which sort settings are stored.
            string currentPage = MyState.Title;
            return CanSortPage(currentPage);
        }

        /// <summary>
        /// A page without its own entry in the sort settings counts as sortable; only an entry
        /// whose CanBeSorted is false locks sorting.
        /// </summary>
        internal bool CanSortPage(string currentPage)
        {
            ISortOrder sortOrder = Home.Instance.GetSettingsSortOrder();
            IPageSortOrder pageSortOrder = sortOrder.GetPageToName(currentPage);
            return pageSortOrder == null || pageSortOrder.CanBeSorted;
        }

        private bool DoSortDefault()
        {
            // Turns default-sort mode on in both the static flag and the grid before SortDefault
            // rewrites the column sort indices, then raises a sort with an empty column name so
            // the view re-sorts using those indices.
            SortDefaultActive = MyState.GridInfo.isSortDefault = true;
            SortDefault();
            MyState.RaiseSort(string.Empty);
            return true;
        }
        #endregion

        #region Sorting helpers
        /// <summary>
        /// Handles "Sorting.&lt;column&gt;" commands and returns true for every such command, even
        /// when blocked, so DoUnprocessedCommand stops there. Sorting is refused only when the page
        /// settings lock sorting and the grid is currently in default-sort mode; otherwise default
        /// mode is switched off and the view sorts by the named column.
        /// </summary>
        private bool DoSort(string command)
        {
            if (command.StartsWith(CommandPrefixes.SortingPrefix))
            {
                // Replace removes every occurrence of the prefix, e.g. "Sorting.DateLastEdit"
                // gives "DateLastEdit".
                string columnName = command.Replace(CommandPrefixes.SortingPrefix, string.Empty);
                if (IsCurrentPageSortable() == false && (MyState.GridInfo.isSortDefault))
                {
                    Alert.Warning(MainForm, "Сортировка зафиксирована настройками программы");
                    return true;
                }
                SortDefaultActive = MyState.GridInfo.isSortDefault = false;
                MyState.RaiseSort(columnName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets every grid column to unsorted (SortIndex -1, empty direction) and then copies the
        /// configured sort order for the current page title onto the matching columns. When no
        /// pages are configured, or the title has no entry, all columns stay unsorted.
        /// </summary>
        private void SortDefault()
        {
            var sortOrder = Home.Instance.GetSettingsSortOrder();  

            foreach (ColumnInfo item in MyState.GridInfo.Columns)
            {
                item.SortIndex = -1;
                item.SortDirection = "";
            }

            if (sortOrder.Pages.Count > 0)
            {
                IPageSortOrder pageSortOrder = sortOrder.GetPageToName(MyState.Title);
                if (pageSortOrder != null)
                {
                    IList columns = pageSortOrder.SortOrderColumnInfos;
                    foreach (SortOrderColumnInfo item in columns)
                    {
                        UpdateColumnSort(item);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the configured direction and position of one setting onto the grid column with
        /// the same field name.
        /// </summary>
        private void UpdateColumnSort(SortOrderColumnInfo sortOrderColumn)
        {
            // Выполняем сортировку по установленным параметрам.
            ColumnInfo info = MyState.GridInfo.GetColumnByName(sortOrderColumn.FieldName);
            info.SortDirection = sortOrderColumn.SortDirection;
            info.SortIndex = sortOrderColumn.SortIndex;
        }
        #endregion

        #region ExecutePageNavigator
        /// <summary>
        /// Cached result of CreateNavigator, filled lazily by the Navigator property.
        /// </summary>
        private BaseNavigator _navigator = null;

        /// <summary>
        /// переход на страницу
        /// </summary>
        /// <param name="page">страница</param>
        /// <param name="item">выбраный объект</param>
        /// <param name="filter">фильтр</param>
        protected void Navigate(string page, object item, NamedCustomDBFilter filter)
        {
            // Lets callers pass a filter in the item slot: when no filter is given and item is a
            // NamedCustomDBFilter, it moves into the filter argument and the item becomes null.
            if (filter == null && item is NamedCustomDBFilter)
            {
                filter = (NamedCustomDBFilter) item;
                item = null;
            }

            // The new arguments replace the current history entry before navigation starts, so
            // history always points at the last page navigated to.
            var history = NavigatorHistrory.Instance;
            history.Current = new NavigatorArguments(page, item, filter, PageNavigator);
            history.Current.Navigate();
        }

        /// <summary>
        /// Переход на страницу
        /// </summary>
        /// <param name="page">страница</param>
        /// <param name="item">выбраный объект</param>
        protected void Navigate(string page, object item)
        {
            Navigate(page, item, null);
        }


        #region private InternalNavigator

        /// <summary>
        /// Создание <see cref="BaseNavigator"/>
        /// </summary>
        /// <returns></returns>
        protected virtual BaseNavigator CreateNavigator()
        {
            // Returns null here; derived controllers create the navigator that handles their
            // "Navigate." commands.
            return null;
        }

        /// <summary>
        /// Creates the navigator on the first read after a state has become active and caches it;
        /// while no state is active, or while CreateNavigator returns null, the getter keeps
        /// returning null and tries again on the next read.
        /// </summary>
        internal BaseNavigator Navigator
        {
            get
            {
                if (PageNavigator.ActiveState != null && _navigator == null)
                    _navigator = CreateNavigator();

                return _navigator;
            }
        }
        #endregion
        #endregion

        #region Filters

        /// <summary>
        /// Navigation commands are recognised only by the "Navigate." prefix; DoGetList forwards
        /// just those to Navigator.
        /// </summary>
        private static bool IsNavigatorCommand(string command)
        {
            return command.StartsWith("Navigate.");
        }

        internal static UserFilter UserFilterInstance { get { return UserFilter.Instance; } }


        /// <summary>
        /// Текущий отправитель
        /// </summary>
        protected virtual void CurrentSenderFilter()
        {
        }
        #endregion

        #region GroupingActions
        /// <summary>
        /// Builds the grouping submenu from GroupingList. With n groupings the array has n + 2
        /// slots: "Grouping.0" to "Grouping.&lt;n-1&gt;", a separator, then the "Изменить
        /// группировку…" item; e.g. three groupings give five items with the separator at index 3.
        /// An empty or null list gives a single edit item. Names longer than 30 characters are cut
        /// to 30 and followed by "...".
        /// </summary>
        protected ICollection<IAction> GetGroupingActions()
        {
            ICollection actions = GroupingList;

            if (actions == null)
            {
                actions = new ArrayList();
            }

            Action[] collaction;

            if (actions.Count == 0)
            {
                collaction = new Action[1];
            }
            else
            {
                collaction = new Action[actions.Count + 2];
            }
            int i = 0;
            foreach (GroupingInfo item in actions)
            {
                // The number appended to the prefix is the position in GroupingList; DoGrouping
                // and IsCommandChecked use it to index the list again.
                collaction[i] = new Action(item.Name.Length <= 30 ? item.Name : item.Name.Substring(0, 30) + "...",
                                           CommandPrefixes.GroupingPrefix + i);
                ++i;
            }
            if (collaction.Length == 1)
            {
                collaction[0] = new Action("Изменить группировку…", CommandNames.GroupingRowCommand, "Grouping.png");
            }
            else
            {
                collaction[actions.Count] = new EmptyAction();
                collaction[actions.Count + 1] = new Action("Изменить группировку…", CommandNames.GroupingRowCommand, "Grouping.png");
            }
            return collaction;
        }
        #endregion

        #region ContragentActions
        /// <summary>
        /// Queries contragents with a fresh, unconfigured QuerySpecificator; Home.Instance is cast
        /// to IFilteredContragentHome for the call.
        /// </summary>
        private IList GetContragents()
        {
            QuerySpecificator querySpecificator = new QuerySpecificator();
            IList rez = ((IFilteredContragentHome)Home.Instance).GetContragents(querySpecificator);

            return rez;
        }
        /// <summary>
        /// Same layout as the grouping menu: "Contragent.&lt;index&gt;" items named after
        /// GlobalName (cut at 30 characters), a separator, then "Не выбран" with command
        /// "Contragent.NotSelect". An empty result gives just the "Не выбран" item.
        /// </summary>
        protected ICollection<IAction> GetContragentActions()
        {
            ICollection actions = GetContragents();

            if (actions == null)
            {
                actions = new ArrayList();
            }

            Action[] collaction;

            if (actions.Count == 0)
            {
                collaction = new Action[1];
            }
            else
            {
                collaction = new Action[actions.Count + 2];
            }
            int i = 0;
            foreach (IEconomicMember item in actions)
            {
                // Items are read as IEconomicMember here, while DoContragent casts the same list
                // entries to IUser, so entries must implement both.
                collaction[i] = new Action(item.GlobalName.Length <= 30 ? item.GlobalName : item.GlobalName.Substring(0, 30) + "...",
                                           CommandPrefixes.ContragentPrefix + i);
                ++i;
            }
            if (collaction.Length == 1)
            {
                collaction[0] = new Action("Не выбран", CommandPrefixes.ContragentPrefix + "NotSelect");
            }
            else
            {
                collaction[actions.Count] = new EmptyAction();
                collaction[actions.Count + 1] = new Action("Не выбран", CommandPrefixes.ContragentPrefix + "NotSelect");
            }
            return collaction;
        }
        #endregion

        #region Sorting

        /// <summary>
        /// On sortable pages the view is re-sorted by last edit date; on pages with locked sorting
        /// it only refreshes, so the configured order stays in place.
        /// </summary>
        internal void RefreshOrSortByDate()
        {
            if (IsCurrentPageSortable())
                MyState.RaiseSortByDateLastEdit();
            else
                RefreshViews();
        }

        #endregion


        #region DoCommand
        private bool DoGetList(string command)
        {
            // SetUserFilterType runs for every command that reaches DoCommand, because this is the
            // first handler tried and the call comes before the prefix test.
            SetUserFilterType();
            return IsNavigatorCommand(command) && Navigator.DoCommand(command);
        }

        /// <summary>
        /// Handles "Filter.&lt;n&gt;", where n indexes the combined list of predefined then user
        /// filters; that is the numbering GetFilterActions gives its items. The filter list is
        /// loaded before the prefix test, so every command reaching this handler loads it. The
        /// dialog works on a new NamedCustomDBFilter built from the list entry, not on the entry
        /// itself.
        /// </summary>
        private bool DoFilter(string command)
        {
            ArrayList filters = GetAllFiltersNamed();

            if (filters.Count != 0 && command.StartsWith(CommandPrefixes.FilterPrefix))
            {
                var currentFilter = new NamedCustomDBFilter((NamedCustomDBFilter)filters[int.Parse(command.Replace(CommandPrefixes.FilterPrefix, ""))]);

                DialogResult result = EditFilter(currentFilter);
                // Any result other than Cancel applies the filter, including the No that
                // EditFilter returns for filters without custom items, so those apply at once
                // without a dialog. The pager goes back to page 1 so the filtered list starts from
                // its beginning.
                if (result != DialogResult.Cancel)
                {
                    MyState.PagerSpecifier.CurrentPage = 1;
                    MyState.Filter = currentFilter;
                }

                // Returns true even when the dialog was cancelled, so no later handler sees the
                // command.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Список всех заранее созданных и созданных пользователем фильтров.
        /// </summary>
        /// <returns>Сначала заранее созданные фильтры, затем созданные пользователем.</returns>
        protected ArrayList GetAllFiltersNamed()
        {
            // Order matters: predefined filters come first and user filters for the current
            // controller kind follow, matching the indices used in "Filter.<n>" commands.
            ICollection filters = BFilter.PredefinedFilters;
            ICollection userFilters = UFilter.GetNamedCustomDBFilters(CurrentControllerTypeName);

            var list = new ArrayList();
            foreach (NamedCustomDBFilter item in filters) list.Add(item);

            if (userFilters != null)
            {
                foreach (NamedCustomDBFilter item in userFilters) list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// A filter with no custom items needs no template editing, so No is returned without
        /// showing a dialog.
        /// </summary>
        private DialogResult EditFilter(NamedCustomDBFilter currentFilter)
        {
            if (currentFilter.CustomItemCount == 0)
                return DialogResult.No;

            var editArgs = new FilterTemplateDialogArguments(currentFilter, _home);
            var editDialog = new FilterTemplateDialog(editArgs);

            return editDialog.ShowDialog(MainForm);
        }

        /// <summary>
        /// Empty hook called at the start of every DoGetList; derived controllers can use it to set
        /// up filter context before a command is handled.
        /// </summary>
        protected virtual void SetUserFilterType()
        {
        }

        /// <summary>
        /// Decides the check marks of the menu items. A filter item is checked when its name equals
        /// the active filter's name, so two filters with the same name show checked together. A
        /// grouping item is checked when the grid's grouping matches its columns. A contragent item
        /// is checked when its GlobalName equals the current sender's, and "NotSelect" is checked
        /// when there is no sender.
        /// </summary>
        public override bool IsCommandChecked(string command)
        {
            IList list = null;
            if (command.StartsWith(CommandPrefixes.FilterPrefix))
            {
                list = GetAllFiltersNamed();

                if (list.Count > 0)
                {
                    NamedCustomDBFilter activeFilter = (NamedCustomDBFilter)list[int.Parse(command.Replace(CommandPrefixes.FilterPrefix, ""))];
                    return MyState.Filter.Name == activeFilter.Name;
                }
            }

            if (command.StartsWith(CommandPrefixes.GroupingPrefix))
            {
                IList groups = GroupingList;
                if (groups == null)
                    return false;

                int index = int.Parse(command.Replace(CommandPrefixes.GroupingPrefix, ""));
                GroupingInfo info = (GroupingInfo)groups[index];

                return MyState.GridInfo.CheckGroupedColumn(info.Columns);
            }

            if (command.StartsWith(CommandPrefixes.ContragentPrefix))
            {
                IList contragents = ContragentList;
                if (contragents == null)
                    return false;

                if (command.StartsWith(CommandPrefixes.ContragentPrefix + "NotSelect"))
                {
                    if (CurrentSender.Sender == null)
                        return true;
                    return false;
                }

                if (!command.StartsWith(CommandPrefixes.ContragentPrefix))
                    return false;

                int index = int.Parse(command.Replace(CommandPrefixes.ContragentPrefix, ""));
                IEconomicMember contragent = (IEconomicMember)contragents[index];

                if (CurrentSender.Sender != null && CurrentSender.Sender.GlobalName == contragent.GlobalName)
                    return true;

                return false;
            }

            // The default-sort item is checked only when default mode is on and at least one
            // column is actually sorted.
            if (command == CommandNames.SortDefaultCommand)
            {
                list = MyState.GridInfo.SortedColumns;
                if (list.Count > 0 && MyState.GridInfo.isSortDefault)
                    return true;
            }

            // Outside default mode, a "Sorting.<field>" item is checked when exactly one column is
            // sorted and the command ends with "." plus that field name; with several sorted
            // columns, only the bare "Sorting." item is checked.
            if (command.StartsWith(CommandPrefixes.SortingPrefix))
            {
                list = MyState.GridInfo.SortedColumns;
                if (list.Count > 0 && MyState.GridInfo.isSortDefault == false)
                {
                    IList columns = MyState.GridInfo.SortedColumns;
                    return columns.Count > 0 &&
                           ((columns.Count == 1 &&
                             command.EndsWith("." + ((ColumnInfo)columns[0]).FieldName))
                            || (columns.Count > 1 && command == "Sorting."));
                }
            }
            return false;
        }

        /// <summary>
        /// Decides which sorting, grouping and filter commands are enabled; anything not listed
        /// here is left to the base controller.
        /// </summary>
        public override bool IsCommandEnabled(string command)
        {
            int count;
            switch (command)
            {
                // The bare "Sorting." entry is informational and is never enabled.
                case CommandPrefixes.SortingPrefix:
                    return false;
                case "SortingDescription":
                    // By operator precedence this reads: more than one sorted column, or default
                    // mode with exactly one sorted column whose field is not "IsGroup". For
                    // example one sorted column "Subject" in default mode enables it, while a
                    // single "IsGroup" column does not.
                    if (MyState.GridInfo.SortedColumns.Count > 1 ||
                        (MyState.GridInfo.isSortDefault && MyState.GridInfo.SortedColumns.Count > 0
                        && MyState.GridInfo.SortedColumns.Count == 1)
                        && ((ColumnInfo)MyState.GridInfo.SortedColumns[0]).FieldName != "IsGroup")
                        return true;
                    return false;
                case "SortingCancel":
                    // Cancelling is possible when a column is sorted besides the grouping columns,
                    // or when default-sort mode is on.
                    if (MyState.GridInfo.SortedNoGroupedColumns.Count > 0 || MyState.GridInfo.isSortDefault)
                        return true;
                    return false;
                case CommandNames.ShowListGroupsCommand:
                    // The groups list cannot be shown while the pager splits the list into pages.
                    return !MyState.PagerSpecifier.IsPaging;
                case "FilterCancel":
                    count = 0;
                    // Enabled when the active filter has field filters or when extra filter items
                    // are set.
                    return MyState.Filter != null &&
                           (MyState.Filter.FieldFilters.Count - count) > 0 || MyState.extraItems.Length > 0;
            }
            return base.IsCommandEnabled(command);
        }
        #endregion

        #region Public DoCommand

        /// <summary>
        /// Short-circuit chain: the first handler that returns true consumes the command and the
        /// rest are skipped, so the order decides which handler wins a command.
        /// </summary>
        private bool DoUnprocessedCommand(string command)
        {
            return DoGetList(command)
                || DoFilter(command)
                || DoContragent(command)
                || DoGrouping(command)
                || DoSort(command);
        }

        /// <summary>
        /// Entry point for all list commands: prefix handlers first, then the
        /// "OpenAttachment&lt;n&gt;" form, then the exact names below, and finally the base
        /// controller for anything unknown.
        /// </summary>
        public override void DoCommand(string command)
        {
            if (DoUnprocessedCommand(command))
            {
                return;
            }

            // The attachment index follows the name with no separator, e.g. "OpenAttachment2"
            // opens Attachments[2]; the bare name does nothing.
            if (command.StartsWith(CommandNames.OpenAttachmentCommand))
            {
                string s = command.Replace(CommandNames.OpenAttachmentCommand, "");
                if (!string.IsNullOrEmpty(s))
                    OpenAttachment(int.Parse(s));
                return;
            }

            switch (command)
            {
                case CommandNames.ReadLetterCommand:
                    this.ReadLetter();
                    break;
                case "AddOutcoming":
                    this.AddOutcomingLetter();
                    break;
                case "AddOutcomingSReport":
                    AddServiceReport();
                    break;
                case "EditUserFilters":
                    DoEditFilters();
                    break;
                // Refresh calls the base RefreshViews directly.
                case CommandNames.RefreshCommand:
                    base.RefreshViews();
                    break;
                case CommandNames.UpdateTitleGroupCommand:
                    DoUpdateTitleGroup();
                    break;
                case "FilterCancel":
                    FilterCancel();
                    break;
                case "SortingCancel":
                    SortCancel();
                    break;
                case "Find":
                    FilterFind();
                    break;
                case CommandNames.SortDefaultCommand:
                    DoSortDefault();
                    break;
                case CommandNames.CurrentSenderFilterCommand:
                    CurrentSenderFilter();
                    break;
                // Both commands open the same grid tool dialog; ShowToolGrid passes 0 for ToolGrid
                // and 1 for GroupingRow.
                case CommandNames.GroupingRowCommand:
                case CommandNames.ToolGridCommand:
                    ShowToolGrid(command);
                    break;
                default:
                    base.DoCommand(command);
                    break;
            }
        }


        /// <summary>
        /// Sets the group title to the caption of the first grouping menu item reported as checked;
        /// when none is checked the title is left as it was. GroupActions rebuilds the menu on each
        /// read.
        /// </summary>
        private void DoUpdateTitleGroup()
        {
            foreach (Action action in GroupActions)
            {
                if (IsCommandChecked(action.Command))
                {
                    MyState.NameGroup = action.Title;
                    return;
                }
            }
        }


        /// <summary>
        /// Opens the grid tool dialog on the current GridInfo; grouping is allowed only when the
        /// list is not paged. A null result means the dialog was cancelled and nothing changes.
        /// Otherwise the new grid replaces the old one and the group title becomes the grouped
        /// column titles joined by ", ", e.g. "Дата, Отправитель".
        /// </summary>
        private void ShowToolGrid(string command)
        {
            NHiber.GridInfo current = frmToolGrid.DoToolGrid(MainForm,
                new DialogToolGridArguments(MyState.GridInfo, command == CommandNames.ToolGridCommand ? 0 : 1,
                                            !MyState.PagerSpecifier.IsPaging));
            if (current != null)
            {
                MyState.GridInfo = current;
                var grCol = new StringBuilder();

                bool first = true;
                foreach (ColumnInfo column in current.GroupedColumns)
                {
                    if (first)
                    {
                        grCol.Append(column.Title);
                        first = false;
                    }
                    else
                    {
                        grCol.AppendFormat(", {0}", column.Title);
                    }
                }

                MyState.NameGroup = grCol.ToString();
                RefreshViews();
            }
        }

        /// <summary>
        /// "Contragent.NotSelect" is tested first because its tail is not a number and would
        /// otherwise reach int.Parse. It clears the current sender; a numbered item sets the sender
        /// to that list entry. Both paths refresh the views. A null contragent list returns false
        /// so later handlers can still see the command.
        /// </summary>
        private bool DoContragent(string command)
        {

            if (command.StartsWith(CommandPrefixes.ContragentPrefix + "NotSelect"))
            {
                CurrentSender.Sender = null;
                RefreshViews();
                return true;
            }

            if(!command.StartsWith(CommandPrefixes.ContragentPrefix))
                return false;

            IList contragents = ContragentList;

            if (contragents == null)
                return false;

            int index = int.Parse(command.Replace(CommandPrefixes.ContragentPrefix, ""));
            IUser currentContragent = (IUser)contragents[index];
            CurrentSender.Sender = currentContragent;

            RefreshViews();

            return true;
        }

        /// <summary>
        /// GroupingList is read before the prefix test, so with no groupings every command passes
        /// through. A numbered item regroups the grid by that entry's columns and refreshes.
        /// </summary>
        private bool DoGrouping(string command)
        {
            IList groups = GroupingList;
            if (groups == null) return false;

            if (!command.StartsWith(CommandPrefixes.GroupingPrefix)) return false;

            int index = int.Parse(command.Replace(CommandPrefixes.GroupingPrefix, ""));
            GroupingInfo info = (GroupingInfo)groups[index];
            GridHelper.SetGroupsGridInfo(MyState.GridInfo, info.Columns);
            RefreshViews();

            return true;
        }

        /// <summary>
        /// Saves the filter field state before refreshing and restores it after, so the refresh
        /// does not lose what was typed; FilterRefreshing is true for exactly that span.
        /// </summary>
        private void FilterFind()
        {
            FilterRefreshing = true;
            MyState.RaiseSaveFilterFieldState();
            RefreshViews();
            MyState.RaiseRefreshFilterFieldState();
            FilterRefreshing = false;
        }

        /// <summary>
        /// Resets the page to the all-items filter with no extra items, refreshes and saves the
        /// field state, and clears the current history entry so navigation does not restore the old
        /// filter.
        /// </summary>
        private void FilterCancel()
        {
            MyState.Filter = BFilter.All;
            MyState.extraItems = new FilterTaskGroup.ListItem[0];
            MyState.RaiseRefreshFilterFieldState();
            MyState.RaiseSaveFilterFieldState();

            NavigatorHistrory.Instance.Current = null;

            RefreshViews();
        }

        /// <summary>
        /// Uses the same lock test as DoSort; when allowed it sorts by DateLastEdit, and the
        /// default-sort flags are left as they are.
        /// </summary>
        private void SortCancel()
        {
            if (IsCurrentPageSortable() == false && (MyState.GridInfo.isSortDefault))
            {
                Alert.Warning(MainForm, "Сортировка зафиксирована настройками программы");
                return;
            }

            MyState.RaiseSort("DateLastEdit");

        }

        /// <summary>
        /// Opens the filter editor on the predefined filters, passing their count so user filters
        /// are numbered after them. On OK the chosen filter goes through EditFilter and becomes the
        /// active filter whatever that dialog returns. The user filter file and filter config are
        /// saved and the views refreshed whether or not the dialog was confirmed.
        /// </summary>
        protected void DoEditFilters()
        {
            ICollection filters = BFilter.PredefinedFilters;

            EditFiltersDialogArguments editArgs =
                new EditFiltersDialogArguments(
                filters, filters.Count,
                new NORROTOUserFilterState(CurrentControllerTypeName, ControllerFilterItemSpecs), _home);

            EditFiltersDialog editDialog = new EditFiltersDialog(editArgs);

            if (editDialog.ShowDialog() == DialogResult.OK)
            {
                FilterRefreshing = true;
                NamedCustomDBFilter current = editDialog.CurrentFilter;
                EditFilter(current);
                MyState.Filter = current;
            }

            UserFilterInstance.SaveUserFilterFile();
            UserFilterConfig.SaveFilters(MainForm);

            RefreshViews();
            FilterRefreshing = false;
        }

        /// <summary>
        /// Combines the given filters with the user filters of the current controller kind: given
        /// ones are kept as they are, user ones are wrapped in new NamedCustomDBFilter objects.
        /// Returns null rather than an empty array when both sources are null or empty. Example: 3
        /// given plus 2 user filters give an array of 5.
        /// </summary>
        protected static NamedCustomDBFilter[] GetFilters(ICollection filters)
        {
            int count = 0;

            if (filters != null) count = filters.Count;

            ICollection uf = UserFilterInstance.GetNamedCustomDBFilters(CurrentControllerTypeName);
            if (uf != null) count += uf.Count;

            if (count == 0) return null;

            NamedCustomDBFilter[] colectionFilter = new NamedCustomDBFilter[count];

            int i = 0;

            if (filters != null)
            {
                foreach (NamedCustomDBFilter item in filters)
                {
                    colectionFilter[i++] = item;
                }
            }
            if (uf != null)
            foreach (NamedCustomDBFilter item in uf)
            {
                colectionFilter[i++] = new NamedCustomDBFilter(item);
            }

            return colectionFilter;
        }

        /// <summary>
        /// Builds the filter menu. With 3 predefined and 2 user filters: "Filter.0" to "Filter.2",
        /// separator, "Filter.3" and "Filter.4", separator, editor item, which is 3 + (2 + 1) + 2 =
        /// 8 slots. Without user filters: 3 items, separator and editor, 3 + 0 + 2 = 5. The filters
        /// argument must not be null because its Count is read first.
        /// </summary>
        protected static Action[] GetFilterActions(ICollection filters)
        {
            ICollection users = GetFilterActionsForKind(CurrentControllerType, filters.Count);
            int count = 0;

            if (users != null)
                count = users.Count + 1;
            Action[] actions = new Action[filters.Count + count + 2];

            int i = 0;
            foreach (NamedCustomDBFilter item in filters)
            {
                actions[i] = new Action(item.Name, CommandPrefixes.FilterPrefix + i, "");
                ++i;
            }

            actions[i++] = new EmptyAction();
            if (users != null)
            {
                foreach (Action item in users)
                {
                    actions[i++] = item;
                }
                actions[i++] = new EmptyAction();
            }

            actions[i++] = new Action(@"Редактор фильтров…", "EditUserFilters", "", DefaultCommand.ControlF);
            return actions;
        }

        /// <summary>
        /// Numbers user filters from lastIndex so they follow the predefined ones in the same
        /// "Filter.&lt;n&gt;" sequence that GetAllFiltersNamed indexes. Returns null when the kind
        /// has no user filters.
        /// </summary>
        internal static ICollection GetFilterActionsForKind(ControllerKind controller, int lastIndex)
        {
            ArrayList userFilters = UserFilterInstance.GetNamedCustomDBFilters(controller.ToString());
            if (userFilters == null || userFilters.Count == 0)
                return null;
            var actions = new Action[userFilters.Count];

            int i = 0;
            foreach (NamedCustomDBFilter item in userFilters)
            {
                actions[i] = new Action(item.Name, CommandPrefixes.FilterPrefix + (lastIndex + i), "");
                ++i;
            }
            return actions;
        }
        #endregion


        #region Команды активной формы
        #region letters
        /// <summary>
        /// Needs at least one certificate from GetCertificateForDiadoc for the session user; the
        /// first one is handed to the invoice form. After OK the created letter is passed to
        /// NavigateToCreatedLetters for the outgoing section.
        /// </summary>
        internal void SendDiadocInvoice()
        {
            IUser user = _home.GetUserInSession(CurrentSender.Sender);
            IList certificates = _home.GetCertificateForDiadoc(user);
            if (certificates == null || certificates.Count == 0)
            {
                Alert.Warning(MainForm, "Не установлен сертификат для взаимодействия с Диадок!");
                return;
            }

            IList clients = ContragentFO.GetAllClient();
            FormInvoice frmInvoice = new FormInvoice();
            frmInvoice.DataLoad(user, clients, certificates[0] as ICertificate);
            if (frmInvoice.ShowDialog(MainForm) == DialogResult.OK)
            {
                IList letters = new ArrayList();

                MainFormCursor = Cursors.WaitCursor;

                letters.Add(frmInvoice.letter);

                MainFormCursor = Cursors.Default;

                NavigateToCreatedLetters("Исходящие", Tasks.LETTER_PAGE, letters, LetterFO.Instance.AllFilterSortedByDateLastEdit);
            }
        }

        /// <summary>
        /// Opens an empty outgoing-letter form for the session copy of the current sender; on OK
        /// the new letter is shown in the outgoing section through NavigateToCreatedLetters.
        /// </summary>
        internal void AddOutcomingLetter()
        {
            IUser user = _home.GetUserInSession( CurrentSender.Sender);
            FormOutcoming frmOut = new FormOutcoming(user);
            if (frmOut.ShowDialog(MainForm) == DialogResult.OK)
            {
                IList letters = new ArrayList();

                MainFormCursor = Cursors.WaitCursor;

                letters.Add(frmOut.letter);

                MainFormCursor = Cursors.Default;

                NavigateToCreatedLetters("Исходящие", Tasks.LETTER_PAGE, letters, LetterFO.Instance.AllFilterSortedByDateLastEdit);
            }
        }

        /// <summary>
        /// On OK with a created letter, navigates to the reports section and then opens the letter
        /// in the editor, which synchronizes and reloads it first. A null letter after OK does
        /// nothing.
        /// </summary>
        internal void AddServiceReport()
        {

            FormServiceReport sr = new FormServiceReport();
            if (sr.ShowDialog(MainForm) == DialogResult.OK)
            {
                if (sr.letter != null)
                {
                    ILetter letter = sr.letter;
                    IList letters = new ArrayList();

                    MainFormCursor = Cursors.WaitCursor;

                    letters.Add(sr.letter);

                    MainFormCursor = Cursors.Default;

                    NavigateToCreatedLetters("Отчеты", Tasks.REPORT_PAGE, letters, ReportFO.Instance.AllFilterSortedByDateLastEdit);
                    ShowLetterEditor(letter);
                }
            }
        }


        /// <summary>
        /// Opens an outgoing form addressed to the incoming letter's sender, carrying its message
        /// and reaction ids. The reply prefix is not doubled: "Ответ на: Акт" stays as is, while
        /// "Акт" becomes "Ответ на: Акт".
        /// </summary>
        internal void ReplyToLetter(IIncoming incoming)
        {
            IUser fromUser = _home.GetUserInSession(incoming.From);

            IUser sender = _home.GetUserInSession(CurrentSender.Sender);

            string subject = ((ILetter)incoming).Subject.StartsWith("Ответ на:") ? incoming.Subject : String.Format("Ответ на: {0}", incoming.Subject);

            FormOutcoming frmOut = new FormOutcoming(sender, fromUser, subject, incoming.id_Message, null, incoming.id_Reaction);
            if (frmOut.ShowDialog(MainForm) == DialogResult.OK)
            {
                IList letters = new ArrayList();

                MainFormCursor = Cursors.WaitCursor;

                letters.Add(frmOut.letter);

                MainFormCursor = Cursors.Default;

                NavigateToCreatedLetters("Исходящие", Tasks.LETTER_PAGE, letters, LetterFO.Instance.AllFilterSortedByDateLastEdit);
            }
        }

        /// <summary>
        /// Creates a protocol letter for an incoming report: the form also gets the workflow id and
        /// IsProtocol is set before it is shown. On OK the original incoming letter is updated
        /// through UpdateReplyTo, then the views, folder titles and section are refreshed.
        /// </summary>
        internal void CreateSubLetter(IIncoming incoming)
        {
            _logger.Error("DoCreateSubLetter {");

            IUser fromUser = Home.Instance.GetUserInSession(incoming.From);

            IUser sender = _home.GetUserInSession(CurrentSender.Sender);

            string subject = String.Format("Протокол к отчету:\"{0}\"", incoming.Subject);

            FormOutcoming frmOut = new FormOutcoming(sender, fromUser, subject, incoming.id_Message, incoming.id_Workflow, incoming.id_Reaction);
            frmOut.IsProtocol = true;
            if (frmOut.ShowDialog(MainForm) == DialogResult.OK)
            {
                UpdateReplyTo(_home, frmOut.letter.id_ReplyTo, sender, MainForm);
                RefreshViews();
                UpdateFoldersTitles();
                UpdateSection();
            }

            _logger.Error("DoCreateSubLetter }");
        }

        /// <summary>
        /// Static helper that marks the incoming letter with the given message id as having a post
        /// protocol. It does nothing when the id is empty, when no such incoming letter exists for
        /// the user, or when the letter is not marked ToSign. The letter is also marked read.
        /// Errors are logged and not passed to the caller.
        /// </summary>
        public static void UpdateReplyTo(IHomeBase home, string id_Message, IUser user, IWin32Window owner)
        {
            _logger.Error("UpdateReplyTo {");
            if (string.IsNullOrEmpty(id_Message))
            {
                return;
            }

            ILetter letter = home.FindDuplicateLetter(id_Message, true, Letter.letterType_Incoming, user);

            if (letter == null || letter.ToSign == false)
            {
                return;
            }

            ITransaction transaction = home.StartTransaction();
            try
            {
                letter.StartEdit(transaction);
                letter.IsPostProtocol = true;
                letter.IsNewOrUpdated = false;

                transaction.Commit();
            }
            catch (Exception ex)
            {
                _logger.Error("При обновлении исходного письма произошла ошибка", ex);
            }
            _logger.Error("UpdateReplyTo }");
        }

        /// <summary>
        /// sectionName is looked up in the sort settings and pageName is the navigation target; the
        /// created letters go in as the navigation item together with the default filter. An empty
        /// list does nothing. On a page with locked sorting it warns, clears the selection and
        /// refreshes instead of navigating.
        /// </summary>
        internal void NavigateToCreatedLetters(string sectionName, string pageName, IList letters, NamedCustomDBFilter defFilter)
        {
            if (letters.Count > 0)
            {
                if (CanSortPage(sectionName))
                    Navigate(pageName, letters, defFilter);
                else
                {
                    Alert.Warning(MainForm, letters.Count == 1 ? "При фиксированной сортировке переход к созданному письму не возможен" : "При фиксированной сортировке переход к созданным письмам не возможен");
                    MyState.CurrentSelection.Clear();
                    RefreshViews();
                }
            }
        }

        /// <summary>
        /// A group item opens that folder in the view. A letter is reloaded in the session: a
        /// non-empty letter opens in the outgoing editor, an empty one in the read-only document
        /// viewer.
        /// </summary>
        internal void OpenSelectedItem()
        {
            if (((ILetterGroupable)MyState.CurrentItem).IsGroup)
            {
                MyState.CurrentGroup = MyState.CurrentItem as IGroupBase;
                MyState.RaiseViewCommand("GotoFolder");
            }
            else
            {
                ILetter parent = _home.GetLetterInSession(MyState.CurrentItem as ILetter);
                if (parent.isEmptyLetter == false)
                {
                    EditOutcomingLetter(parent);
                }
                else
                {
                    OpenLetterDocument(parent);
                }
            }
        }


        /// <summary>
        /// Shows the first document of the letter read-only. Afterwards an unread letter without a
        /// ServiceBox is marked read in its own transaction; a failure is only logged. The views
        /// refresh only when such marking was attempted.
        /// </summary>
        internal void OpenLetterDocument(ILetter letter)
        {
            FormDocument uc = new FormDocument();

            uc.DataLoad(letter.Documents[0]);
            uc.ReadOnly = true;
            uc.ShowDialog(MainForm);

            if (letter.IsNewOrUpdated && ((IReport)letter).ServiceBox == null)
            {
                ITransaction transaction = _home.StartTransaction();
                try
                {
                    letter.StartEdit(transaction);
                    letter.IsNewOrUpdated = false;
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    _logger.ErrorFormat("Ошибка при отметке сообщения {0} как прочитанного", letter.id_Message);
                    _logger.Error(e);
                }

                RefreshViews();
            }
        }

        /// <summary>
        /// Edits the session copy of the letter; on OK the saved letter becomes the current item
        /// and the selection is cleared. The passed letter is then marked read under the same
        /// condition as in OpenLetterDocument, but here a failure rolls back and is rethrown.
        /// </summary>
        internal void EditOutcomingLetter(ILetter letter)
        {
            IHome home = Home.Instance;
            FormOutcoming formOutcoming = new FormOutcoming();
            formOutcoming.DataLoad(home.GetLetterInSession(letter));

            if (formOutcoming.ShowDialog(MainForm) == DialogResult.OK)
            {
                this.MyState.CurrentItem = formOutcoming.letter;

                this.MyState.CurrentSelection.Clear();
            }


            if (letter.IsNewOrUpdated && ((IReport)letter).ServiceBox == null)
            {
                ITransaction transaction = _home.StartTransaction();
                try
                {
                    letter.StartEdit(transaction);
                    letter.IsNewOrUpdated = false;
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Loads the session copy of the letter and synchronizes and reloads the form before
        /// showing it; the views refresh whatever the dialog result.
        /// </summary>
        internal void ShowLetterEditor(ILetter letter)
        {
            FormOutcoming formOutcodming = new FormOutcoming();
            formOutcodming.DataLoad(Home.Instance.GetLetterInSession(letter));
            formOutcodming.SynchronizeAndReload(false, true);
            if (formOutcodming.ShowDialog(MainForm) == DialogResult.OK)
            {
                this.MyState.CurrentItem = formOutcodming.letter;

                this.MyState.CurrentSelection.Clear();
            }
            RefreshViews();
        }

        /// <summary>
        /// Refused in offline mode. Any running synchronization is stopped first so this
        /// single-letter run is the only one. After the run, the synchronization log from the
        /// application data folder is shown in a dialog.
        /// </summary>
        internal void SynchronizeSelectedLetter()
        {
            if (Global.OfflineMode == true)
            {
                Alert.Info(MainForm, "Обновление в режиме «offline» невозможно");
                return;
            }
            var processing = SynchronizationHelper.Instance;
            _logger.Error("Обновляем сообщение");
            if( processing.ProcessRunning )
            {
                _logger.Error("Останавливаем процесс синхронизации");
                processing.DoStopProcess(true);
            }
            processing.DoSynchronizationLetter(this.MyState.CurrentItem as ILetter,DateTime.Parse("01.01.1976"),true);
            var frmlog = new FormProcessSynchronization();
            frmlog.DataLoad( Path.Combine( SettingsHelper.AppDataPathCurrent, "Synchronization.log") );
            
            frmlog.ShowDialog();
		}

        /// <summary>
        /// Empty virtual hook for derived controllers.
        /// </summary>
        public virtual void DoUpdateHistory()
        {

        }

        /// <summary>
        /// По текущему открытой папке, определяем какую группу взять для того чтобы создать подгруппу
        /// </summary>
        /// <returns>группа в которой надо создать подгруппу</returns>
        private IGroupBase GetCurrentGroupBase()
        {
            var rez = MyState.CurrentGroup;

            // With no folder open and a sender set, the root group of the current page type is used
            // as the parent for a new subfolder; other page types give null.
            if (rez == null && CurrentSender.Sender != null)
            {
                // The sender is cast to IUserProxy to get the user id the root group lookup needs.
                var userId = ((IUserProxy)CurrentSender.Sender).UserId;
                if (MyState is IncomingState)
                    rez = _home.FindDuplicateLetterGroup("c", userId);
                else if (MyState is LetterState)
                    rez = _home.FindDuplicateLetterGroup("b", userId);
                else if (MyState is ArchiveLetterState)
                    rez = _home.FindDuplicateLetterGroup("h", userId);
                else if (MyState is ReportState)
                    rez = _home.FindDuplicateLetterGroup("q", userId);
            }
            return rez;
        }

        /// <summary>
        /// Shows the folder form with the parent from GetCurrentGroupBase. On OK a client or letter
        /// group is created in a transaction, owned by the current sender, and filled from the
        /// form. A failure rolls back, is logged and shown. Folders and views are refreshed after
        /// OK even when saving failed.
        /// </summary>
        public void DoAddGroup(bool isClientGroup)
        {
            var frm = new FormFolder(GetCurrentGroupBase(), isClientGroup);
            if (frm.ShowDialog(MainForm) == DialogResult.OK)
            {
                IGroupBase data = null;
                var transaction = _home.StartTransaction();
                try
                {
                    data = isClientGroup ? (IGroupBase)_home.AddClientGroup(transaction) : _home.AddLetterGroup(transaction);
                    data.User = CurrentSender.Sender;
                    frm.DataSave(data);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    var msg = string.Format("Не удалось сохранить группу {0}", isClientGroup ? "абонентов" : "сообщений");

                    _logger.Error(msg, ex);
                    Alert.Error(MainForm, msg, ex);
                }

                UpdateFolders();
                RefreshViews();
            }
        }

        public void DoEditGroup()
        {
            // Edits the folder that is currently open; MyState.CurrentGroup is passed as is.
            DoEditGroup(MyState.CurrentGroup);
        }

        /// <summary>
        /// StartEdit is called before the form writes into the group, so the changes belong to the
        /// transaction. A failure rolls back and is reported with the group name. After OK the
        /// folder tree is rebuilt and the view returns to the folder.
        /// </summary>
        public void DoEditGroup(IGroupBase group)
        {
            var frm = new FormFolder();
            frm.DataLoad(group);
            if (frm.ShowDialog(MainForm) == DialogResult.OK)
            {
                var transaction = _home.StartTransaction();
                try
                {
                    group.StartEdit(transaction);
                    frm.DataSave(group);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    var msg = string.Format("Не удалось сохранить группу {0} \"{1}\"", group is IClientGroup ? "абонентов" : "сообщений", group.GroupName);

                    _logger.Error(msg, ex);
                    Alert.Error(MainForm, msg, ex);
                }

                UpdateFolders();
                GotoFolder();
            }
        }

        /// <summary>
        /// Lists the direct subfolders in the confirmation, e.g. children "A" and "B" give "Папка
        /// содержит дочерние элементы:" followed by "A" and "B" on their own lines, then the delete
        /// question. A folder without subfolders gets only the question. Deletion runs in one
        /// transaction; a failure rolls back and is shown.
        /// </summary>
        public void DoDeleteGroup(IGroupBase group)
        {
            IList subGroups = group is IClientGroup
                                  ? _home.GetClientGroupsByParentGroup(group)
                                  : _home.GetLetterGroupsByParentGroup(group);
            string childs = "Папка содержит дочерние элементы:\r\n";
            foreach (IGroupBase child in subGroups)
            {
                childs = string.Format("{0}\"{1}\"\r\n", childs, child.GroupName);
            }
            var msg = string.Format("{0}Вы действительно хотите удалить папку \"{1}\"?", subGroups.Count == 0? "": childs, group.GroupName);
            if (Alert.YesNo(MainForm, msg) == false)
            {
                return;
            }

            var transaction = _home.StartTransaction();
            try
            {
                Util.GroupClientOrLetter.DeleteGroups(group, transaction, _home);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();

                Alert.Error(MainForm, "Не удалось удалить папку.", ex);
            }

            // The refresh runs after a failed delete as well; with the group view visible the
            // current folder is cleared and the view is sent back to folder navigation.
            if (SettingsHelper.IsVisibleGroupView)
            {
                MyState.CurrentGroup = null;
                UpdateFolders();
                MyState.RaiseViewCommand("GotoFolder");
            }
            else
            {
                UpdateFolders();
                RefreshViews();
            }
        }

        
        /// <summary>
        /// Copies the selection into a folder picked in GetGroup; a cancelled pick returns. On a
        /// contacts page members are copied into a client group, on other pages letters into a
        /// letter group. Items already in the folder are skipped, with one warning each.
        /// </summary>
        public void DoCopyToGroup()
        {
            IList selected = MyState.CurrentSelection;
            if (selected.Count == 0)
            {
                Alert.Warning(MainForm, "Не выбраны объекты");
            }

            //Открыть окно выбора группы
            IGroupBase group = GetGroup();
            if (group == null)
            {
                return;
            }

            if (MyState is ContactState)
            {
                //Скопировать всех выделенных участников в выбранную группу
                foreach (IEconomicMember item in selected)
                {
                    var selectedGroup = group as IClientGroup;
                    if (Client.Client.FolderContainsClient(item, selectedGroup.Clients))
                    {
                        Alert.Warning(MainForm, string.Format("Папка уже содержит абонента \"{0}\"", item.GlobalName));
                    }
                    else
                        Util.GroupClientOrLetter.CopyClientToGroup(_home, item, selectedGroup);
                }
            }
            else
            {
                foreach (ILetter item in selected)
                {
                    ILetterGroup letterGroup = group as ILetterGroup ;
                    if (Client.Client.FolderContainsLetter(item, letterGroup.Letters))
                    {
                        Alert.Warning(MainForm, string.Format("Папка уже содержит письмо \"{0}\"", item.Subject));
                    }
                    else
                        Util.GroupClientOrLetter.CopyLetterToGroup(_home, item, letterGroup);
                }
            }
        }

        /// <summary>
        /// Shows the folder tree built by GetListGroups, with the parent group it returns
        /// preselected, and returns the chosen folder reloaded in the session, or null when
        /// cancelled.
        /// </summary>
        private IGroupBase GetGroup()
        {
            IGroupBase current = null;
            var frm = new FormGroupTree();
            FormHelper.FixFormIcon(frm);

            Image img = IconList.GetImage("folder.png");
            frm.DataLoad(img, GetListGroups(ref current), current);

            if (frm.ShowDialog(MainForm) == DialogResult.OK)
            {
                return Home.Instance.GetFolderInSession(frm.CurrentGroup);
            }
            return null;
        }

        /// <summary>
        /// Removes the given parent groups from the list so they cannot be picked as targets; null
        /// entries are ignored and ArrayList.Remove drops the first matching occurrence.
        /// </summary>
        private void RemoveParents(IList list, IList<IGroupBase> parents)
        {
            foreach (IGroupBase parent in parents)
            {
                if (parent != null && list.Contains(parent))
                    list.Remove(parent);
            }
        }

        /// <summary>
        /// Collects the folders the current page may use. Contacts and all-letters pages list every
        /// client or letter group of the user with no parent. Incoming and outgoing pages list
        /// groups of their possible types, set the parent from FindDuplicateLetterGroup with "c" or
        /// "b", and remove both of those groups from the list. Archive and report pages set the
        /// parent with "h" or "q" without removing it. On any other page the list is empty and
        /// parentGroup is left as passed in.
        /// </summary>
        public IList GetListGroups(ref IGroupBase parentGroup)
        {
            var home = Home.Instance;
            var rez = new ArrayList();
            var cu = home.GetUserInSession(CurrentSender.Sender);
            var userId = ((IUserProxy)cu).UserId;
            var containingGroups = new List<IGroupBase>();

            if (MyState is ContactState)
            {
                rez.AddRange(home.GetClientGroupsByIdUser(userId));
                parentGroup = null;
            }
            else if (MyState is IncomingState)
            {
                parentGroup = ((IDuplicateHome)home).FindDuplicateLetterGroup("c", userId);
                rez.AddRange(LetterGroupFO.GetGroupByType(LetterGroup.PossibleIncomingMessageGroups().ToArray()));
                containingGroups.Add(parentGroup);
                containingGroups.Add(((IDuplicateHome)home).FindDuplicateLetterGroup("b", userId));
            }
            else if (MyState is LetterState)
            {
                parentGroup = ((IDuplicateHome)home).FindDuplicateLetterGroup("b", userId);
                rez.AddRange(LetterGroupFO.GetGroupByType(LetterGroup.PossibleOutcomingMessageGroups().ToArray()));
                containingGroups.Add(parentGroup);
                containingGroups.Add(((IDuplicateHome)home).FindDuplicateLetterGroup("c", userId));
            }
            else if (MyState is AllLetterState)
            {
                rez.AddRange(home.GetLetterGroupsByIdUser(userId));
                parentGroup = null;
            }
            else if (MyState is ArchiveLetterState)
            {
                rez.AddRange(LetterGroupFO.GetOnlyServiceGroup());
                parentGroup = ((IDuplicateHome)home).FindDuplicateLetterGroup("h", userId);
                rez.AddRange(LetterGroupFO.GetGroupByType(new[] { "h" }));
            }
            else if (MyState is ReportState)
            {
                rez.AddRange(home.GetLetterGroupsByIdUser(userId, LetterGroup.PossibleReportGroups().ToArray(), false));
                parentGroup = ((IDuplicateHome)home).FindDuplicateLetterGroup("q", userId);
            }

            RemoveParents(rez, containingGroups);
            return rez;
        }


        /// <summary>
        /// Needs an open folder and a confirmation. Each selected member or letter is then removed
        /// from that folder, depending on whether the page is a contacts page. Folders and views
        /// are refreshed at the end.
        /// </summary>
        public void DoDeleteFromGroup()
        {
            IList selected = MyState.CurrentSelection;
            if (selected.Count == 0)
            {
                Alert.Warning(MainForm, "Не выбраны объекты");
            }

            IGroupBase parentGroup = MyState.CurrentGroup;
            if (parentGroup == null)
            {
                return;
            }

            if (Alert.YesNo(MainForm, "Вы действительно хотите удалить выделенные объекты из папки?") == false)
            {
                return;
            }

            if (MyState is ContactState)
            {
                foreach (IEconomicMember item in selected)
                {
                    Util.GroupClientOrLetter.DeleteClientFromGroup(_home, item, parentGroup as IClientGroup);
                }
            }
            else
            {
                foreach (ILetter item in selected)
                {
                    Util.GroupClientOrLetter.DeleteLetterFromGroup(_home, item, parentGroup as ILetterGroup);
                }
            }

            UpdateFolders();
            RefreshViews();
        }

        /// <summary>
        /// Asks once, then archives or unarchives each selected letter in its own transaction
        /// through ArchiveMessage, skipping null entries, so one failure does not undo the others.
        /// Folders, views and the section are refreshed at the end.
        /// </summary>
        public void DoArchiveMessage(bool isArchived)
        {
            IList selected = MyState.CurrentSelection;

            if (selected.Count == 0)
            {
                Alert.Warning(MainForm, "Не выбраны объекты");
            }

            string confirmMsg = isArchived
                                    ? "Вы действительно хотите переместить сообщение в архив?"
                                    : "Вы действительно хотите удалить сообщение из архива?";
            if (Alert.YesNo(MainForm, confirmMsg) == false)
            {
                return;
            }
            foreach (ILetter ch in selected)
            {
                if (ch == null)
                    continue;
                ArchiveMessage(ch, isArchived);
            }

            UpdateFolders();
            RefreshViews();
            UpdateSection();
        }

        /// <summary>
        /// The change is always saved locally with a new DateLastEditNote. When online, or when
        /// online authentication succeeds (which may switch Global.OfflineMode through the ref),
        /// the server is told and DateLastSynchNote is stamped. Otherwise only a warning is shown
        /// and the change waits for the next synchronization. A failure rolls back and is reported.
        /// </summary>
        private void ArchiveMessage(ILetter letter, bool isArchived)
        {
            ITransaction t = _home.StartTransaction();
            try
            {

                letter.StartEdit(t);

                letter.isArchived = isArchived;
                ((ILastEditedNote)letter).DateLastEditNote = DateTime.Now;

                if (Global.OfflineMode == false
                    || Client.Client.AuthenticateOnline(Global.certificate, MainForm,
                                                        ref Global.OfflineMode))
                {
                    Client.Client.connection.ArchiveMessage(letter.id_Message, isArchived);
                    ((ILastEditedNote)letter).DateLastSynchNote = DateTime.Now;
                }
                else
                {
                    Alert.Warning(MainForm, "Выставлен режим \"offline\".\r\nИзменения будут отправлены на сервер при первой синхронизации.");
                }

                t.Commit();
            }
            catch (Exception ex)
            {
                t.Rollback();
                var msg = isArchived ? "Не удалось переместить сообщение в архив" : "Не удалось удалить сообщение из архива";
                _logger.Error(msg, ex);
                Alert.Error(MainForm, msg, ex);
            }
        }

        #region Отметка фокуса как прочитанного
        /// <summary>
        /// Called on focus changes: each call stops the timer, so the 2-second countdown starts
        /// over and a letter only briefly focused is not marked. Only a single selected letter that
        /// CanMarkSelectedAsRead accepts starts the timer. On tick, contacts and outgoing-letter
        /// pages are skipped; otherwise the selection at tick time is marked read and the timer
        /// stops.
        /// </summary>
        private void ReadLetter()
        {
            if (_readLetterTimer != null)
                _readLetterTimer.Stop();

            if (MyState.CurrentSelection == null || MyState.CurrentSelection.Count != 1 || !CanMarkSelectedAsRead())
                return;
            
            if (_readLetterTimer == null)
            {
                _readLetterTimer = new Timer();
                _readLetterTimer.Tick += (o, ee) =>
                {
                    if (MyState is ContactState || MyState is LetterState)
                        return;

                    DoRead(MyState.CurrentSelection);
                    _readLetterTimer.Stop();
                };
                // With the System.Windows.Forms.Timer used here, Tick runs on the UI thread, so
                // the handler can touch MyState and the views directly.
                _readLetterTimer.Interval = 2000;
            }
            _readLetterTimer.Start();
        }
        #endregion

        /// <summary>
        /// Marks every unread letter in the list as read within one transaction; letters already
        /// read are not edited. A failure resets the cursor, rolls back and rethrows. On success
        /// the views, folder titles and section are refreshed and an "UpdateSection" state change
        /// is raised.
        /// </summary>
        public void DoRead(IList incomings)
        {
            ITransaction transaction = _home.StartTransaction();
            try
            {
                MainFormCursor = Cursors.WaitCursor;

                foreach (ILetter item in incomings)
                {
                    if (item.IsNewOrUpdated)
                    {
                        item.StartEdit(transaction);
                        item.IsNewOrUpdated = false;
                    }
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                MainFormCursor = Cursors.Default;
                transaction.Rollback();

                throw ex;
            }

            MainFormCursor = Cursors.Default;

            RefreshViews();

            UpdateFoldersTitles();
            UpdateSection();
            MyState.RaiseStateChanged("UpdateSection");
        }
        
        /// <summary>
        /// Mirror of DoRead: marks letters unread in one transaction and refreshes the same views,
        /// but raises no "UpdateSection" state change.
        /// </summary>
        public void DoUnRead(IList incomings)
        {
            ITransaction transaction = _home.StartTransaction();
            try
            {
                MainFormCursor = Cursors.WaitCursor;

                foreach (ILetter item in incomings)
                {
                    if (!item.IsNewOrUpdated)
                    {
                        item.StartEdit(transaction);
                        item.IsNewOrUpdated = true;
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                MainFormCursor = Cursors.Default;
                transaction.Rollback();

                throw ex;
            }

            MainFormCursor = Cursors.Default;

            RefreshViews();

            UpdateFoldersTitles();
            UpdateSection();
        }


        /// <summary>
        /// Сохранение входящих сообщений в папку
        /// </summary>
        internal void SaveLettersToFolder()
        {
            // Hands the current selection to LoadDataLetter, which saves the letters into a
            // folder.
            LoadDataLetter.SaveInfoLettersToFolder(_home, MyState.CurrentSelection, MainForm);
        }


        /// <summary>
        /// Returns false as soon as any selected item is a group, an outgoing letter, an already
        /// read letter or a report with a ServiceBox; an empty selection gives true.
        /// </summary>
        internal bool CanMarkSelectedAsRead()
        {
            foreach (ILetterGroupable item in MyState.CurrentSelection)
            {
                if (item.IsGroup)
                {
                    return false;
                }
                if (((ILetter)item).letterType == Letter.letterType_Outcoming)
                {
                    return false;
                }

                if (!((ILetter)item).IsNewOrUpdated)
                {
                    return false;
                }

                if (((IReport)(ILetter)item).ServiceBox != null)
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Opens attachment number index of the current letter and warns when its file is missing.
        /// A ".p7s.p7m" file is decrypted and verified into the temp folder under its name without
        /// that suffix, e.g. "act.xml.p7s.p7m" becomes "act.xml" there, and that copy is opened.
        /// Formalized attachment types are shown in the XML viewer, anything else goes to the
        /// shell's default handler.
        /// </summary>
        internal void OpenAttachment(int index)
        {
            //Launch open attachment
            ILetter letter = MyState.CurrentItem as ILetter;

            IAttachment attache = letter.Attachments[index];
            string path = attache.FileName;

            if (!File.Exists(path))
            {
                Alert.Warning(MainForm, string.Format("Файл {0} не найден", path));
                return;
            }

            if (path.EndsWith(".p7s.p7m"))
            {
                string eddir = Path.GetTempPath();
                string edpath = new FileInfo(path).Name;

                path = Path.Combine(eddir, edpath.Substring(0, edpath.Length - ".p7s.p7m".Length));

                if (Cryptography.Instance.DecryptAndVerify(attache.FileName, path) == false)
                {
                    Alert.Warning(MainForm, "Файл не был расшифрован");
                    return;
                }
            }

            if (Attachment.AttachmentTypeFormalize.Contains(attache.AttachmentType))
            {
                var uc = new FormAttachmentXml();
                uc.DataLoad(path);
                uc.ShowDialog(MainForm);
            }
            else
            {
                WinAPIWrapper.ShellExecute(path);
            }
        }
        #endregion
        #endregion

    }
}
