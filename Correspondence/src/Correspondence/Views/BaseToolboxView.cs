/*
 * Builds and runs a task pane that sits beside a list view and holds grouped actions, detail
 * lines, attachments, checkable marks, filtering and sorting. Groups are filled in DataLoad from
 * the controller's action lists. Each item carries an Action in its Tag, and a click sends that
 * action's command to CPWroController. Item visibility is set from the controller's
 * IsCommandEnabled, and state-change events from the active NORROTOListState are routed to the
 * matching refresh. Bulk changes are wrapped in pane BeginInit/EndInit so the pane lays out once
 * per batch. Derived views call the protected helpers to show detail lines, attachments and
 * checked marks.
 */
namespace Correspondence.Views
{
    using NORROTO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    using NORROTO.UIBase;

    using LookupTables;

    using GALRIRIX.Commons;
    using GALRIRIX.Filters.Interface;
    using GALRIRIX.UIProcess;

    using Xceed.SmartUI;
    using Xceed.SmartUI.Controls.CheckedListBox;
    using Xceed.SmartUI.Controls.ExplorerTaskPane;
    using Xceed.SmartUI.Controls.MenuBar;
    using Xceed.SmartUI.Controls.ToolBar;

    using Action = NORROTO.UIBase.Action;

    public class BaseToolboxView : NORROTOBaseView 
    {
        private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupMainActions;
        private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupExtraActions;
        private LabelTool labelTool1;
        private LabelTool labelTool2;
        private SmartExplorerTaskPane pane;

        private IContainer components;
        protected Group groupActions;
        private Group groupAttachments;
        private Group groupDetail;
        private Group groupSetChecked;
        private FilterTaskGroup groupFilter;
        private SortTaskGroup groupSorting;
        /// <summary>
        /// When true, SetDetail and SetAttachments add an extra line built from the current row's
        /// Tag, shown in that row's colour, for a single selected row.
        /// </summary>
        protected bool List = true;

        public BaseToolboxView()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the pane with six groups in a fixed order. Detail and attachments start hidden,
        /// and set-checked, filter and sort start collapsed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupMainActions = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Основные");
            this.groupExtraActions = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Дополнительные");
            this.labelTool1 = new LabelTool("labelTool1");
            this.labelTool2 = new LabelTool("labelTool2");
            this.pane = new SmartExplorerTaskPane(this.components);
            this.groupActions = new Group("Действия");
            this.groupDetail = new Group("Подробно");
            this.groupAttachments = new Group("Вложения");
            this.groupSetChecked = new Group("Отметить как");
            this.groupFilter = new FilterTaskGroup();
            this.groupSorting = new SortTaskGroup();
            ((System.ComponentModel.ISupportInitialize)(this.pane)).BeginInit();
            this.SuspendLayout();
            this.groupMainActions.Text = "Основные";
            this.groupExtraActions.Text = "Дополнительные";
            this.labelTool1.Text = "labelTool1";
            this.labelTool2.Text = "labelTool2";
            this.pane.Cursor = System.Windows.Forms.Cursors.Default;
            this.pane.Dock = System.Windows.Forms.DockStyle.Fill;

            this.pane.GainFocusOnMouseDown = false;
            this.pane.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.groupActions,
            this.groupDetail,
            this.groupAttachments,
            this.groupSetChecked,
            this.groupFilter,
            this.groupSorting});
            this.pane.Location = new System.Drawing.Point(0, 0);
            this.pane.Name = "pane";
            this.pane.Size = new System.Drawing.Size(280, 496);
            this.pane.TabIndex = 0;
            this.pane.Text = "pane";

            this.groupActions.Text = "Действия";
            this.groupDetail.Text = "Подробно";
            this.groupDetail.Visible = false;
            this.groupAttachments.Text = "Вложения";
            this.groupAttachments.Visible = false;
            this.groupSetChecked.Text = "Отметить как";
            
            this.groupSetChecked.Expanded = false;

            this.groupFilter.ItemSpacing = 7;
            this.groupFilter.Text = "Фильтрация";
            this.groupFilter.Expanded = false;
            this.groupFilter.ExpandedChanged += new EventHandler(this.groupFilter_ExpandedChanged);

            this.groupSorting.ItemSpacing = 7;
            this.groupSorting.Text = "Сортировка";
            this.groupSorting.Expanded = false;

            this.Controls.Add(this.pane);
            this.Name = "BaseToolboxView";
            this.Size = new System.Drawing.Size(280, 496);
            this.SystemColorsChanged += new System.EventHandler(this.BaseToolboxView_SystemColorsChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pane)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Null when the active state is not a NORROTOListState; DataLoad and the detail, sort and
        /// filter helpers use it without checking.
        /// </summary>
        private NORROTOListState MyState 
        {
            get { return PageNavigator.ActiveState as NORROTOListState; }
        }

        protected bool IsVisibleToolbox
        {
            set { Visible = value; }
        }

        // тут начинается обвязка
        #region View Life Cycle methods
        public override void StartView()
        {
            base.StartView();
            // The style is applied before the state subscription so the pane is styled from its
            // first display.
            this.SetTheme();
            if (MyState != null)
            {
                MyState.StateChanged += new StateChangedEventHandler(OnStateChanged);
            }
        }

        public override void FinishView()
        {
            if (MyState != null)
            {
                MyState.StateChanged -= new StateChangedEventHandler(OnStateChanged);
            }
            base.FinishView();
        }

        public override void DataLoad()
        {
            // One click handler serves the action, set-checked, filter and sort groups, so all of
            // them dispatch through task_Click.
            SmartItemClickEventHandler handler = new SmartItemClickEventHandler(this.task_Click);
            this.BeginInit();
            this.BindPrimaryActionsGroup(handler);

            BindGroup(this.groupSetChecked, CPWroController.CheckedActions, handler);
            this.InitializeFilterGroup(groupFilter, CPWroController.FilterFields, handler, new EventHandler(this.groupFilter_DropDownOpening));
            // Restores the filter values kept in the state; the SaveFilterField event writes them
            // back, so the values survive rebuilding the view.
            this.groupFilter.ConditionValues = MyState.extraItems;
            InitializeSortGroup(groupSorting, handler, new EventHandler(this.groupSorting_DropDownOpening));
            this.EndInit();
            
            // Visibility is settled after EndInit, so it is computed on the fully bound groups.
            this.EnableActions();
            this.Refresh();
        }

        public override void FinalizeView()
        {
            // The click handler is detached from the pane items before the pane itself is
            // disposed.
            PaneHelper.DisposePane(this.pane, new SmartItemClickEventHandler(this.task_Click));
            this.pane.Dispose();
            base.FinalizeView();
        }

        private void OnStateChanged(object sender, StateChangedEventArgs e)
        {
            switch (e.Key)
            {
                case "CurrentRowsChanged":
                    this.EnableActions();
                    break;

                case "FilterField":
                    this.RefreshFilterField();
                    this.EnableActions();
                    break;

                case "SaveFilterField":
                    // Stores the current filter values in the state, where RefreshFilterField and
                    // DataLoad read them back.
                    this.MyState.extraItems = groupFilter.ConditionValues;
                    break;

                case "CurrentFilter":
                    this.UpdateFilterMenus();
                    break;

                case "UpdateSortingMenuTitle":
                    this.UpdateSortingMenuTitle();
                    break;

                case "RefreshPrimaryAction":
                    this.RefreshGroupActions();
                    break;

                case "RefreshCheckedAction":
                    this.RefreshGroupCheckedActions();
                    break;
            }
        }

        protected void EnableActions()
        {
            // All four groups are re-evaluated inside one BeginInit/EndInit batch.
            this.pane.BeginInit();
            this.EnableGroupActions(this.groupActions);
            this.EnableGroupCheckedActions(this.groupSetChecked);
            this.EnableGroupActions(groupSorting);
            this.EnableGroupFilterActions(this.groupFilter);
            this.pane.EndInit();
        }

        protected void BeginInit()
        {
            this.pane.BeginInit();

        }

        protected void EndInit()
        {
            this.pane.EndInit();

        }

        protected virtual void task_Click(object sender, SmartItemClickEventArgs e)
        {
            SmartItem group = (SmartItem) sender;
            if (group != null && this.CPWroController != null)
            {
                // Every bound item must carry an Action in its Tag; only its Command string goes
                // to the controller.
                this.CPWroController.DoCommand(((Action) group.Tag).Command);
            }
        }
        #endregion
        
        // вызываются из конркетных вью
        #region Protected methods

        protected void ShowPopupMenu(SmartItem task)
        {
     
            // The menu opens at the top-right corner of the task, converted from pane coordinates
            // to screen coordinates.
            new ContextMenuBuilder(((Action) task.Tag).SubActions, (ICommandTarget) CPWroController).ShowAt(this.PointToScreen(new Point(task.DisplayRectangle.Right, task.DisplayRectangle.Y)));

         }

        protected void ShowPopupMenu(SmartItem task, SmartItemClickEventHandler handler)
        {
            new ContextMenuBuilder(((Action)task.Tag).SubActions, (ICommandTarget) CPWroController, handler).ShowAt(this.PointToScreen(new Point(task.DisplayRectangle.Right, task.DisplayRectangle.Y)));
        
        }

        /// <summary>
        /// Shows a single line with the selection count, using the Russian noun and participle
        /// ending that fits the number, under the state's title. 1 or 21 gives "а"/"ь"; 3 or 24
        /// gives "о"/"и"; 0, 5, 11, 12 or 111 gives "о"/"ей".
        /// </summary>
        protected void SetDetail(int selectionCount)
        {
            string strYo = "";
            string strJie = "";
            int lastDigit = selectionCount % 10;
            string comma = selectionCount.ToString();
            // A number counts as a teen when its tens digit is 1: for 12 the string is "12" and
            // comma[0] is '1', while for 21 it is '2'. Values of 10 or less never reach the index,
            // so one-digit strings are safe.
            bool teen = selectionCount > 10 && comma[comma.Length - 2] == '1';
            if (selectionCount == 1 || (lastDigit == 1 && !teen))
            {
                strYo = "а";
                strJie = "ь";
            }
            else
            {
                strYo = "о";
                strJie = lastDigit > 1 && lastDigit < 5 && !teen ? "и" : "ей";
            }
            this.SetDetail(this.MyState.Title, new [] {new NamePair("", String.Format("Выделен{0} {1} запис{2}", strYo, selectionCount , strJie))});
        }

        /// <summary>
        /// Replaces the detail group's content. The group is shown only when a title or properties
        /// are given, so passing two nulls hides it.
        /// </summary>
        protected void SetDetail(string title, IEnumerable properties)
        {
            this.pane.BeginInit();
            this.ClearDetail();
            this.groupDetail.Visible = (title != null) || (properties != null);
            if (this.groupDetail.Visible)
            {
                if (title != null)
                {
                    Task task = (Task) PaneHelper.CreateTask(this.groupDetail, title, "", string.Empty, null, null);
                    task.Font = new Font(task.Font, FontStyle.Bold);
                }
                if (properties != null)
                {
                    foreach (NamePair item in properties)
                    {
                        // Each line reads "First: Second", or just Second when First is empty. A
                        // value that starts with a line break keeps it and loses only trailing
                        // whitespace; any other value is trimmed at both ends.
                        PaneHelper.CreateTask(this.groupDetail, String.Format("{0}{1}{2}", item.First, (item.First == "" ? "" : ": "), (item.Second.StartsWith("\r\n") ? item.Second.TrimEnd() : item.Second.Trim())), "", string.Empty, null, null);
                    }
                }

                var f = MyState;
                // This reads CurrentRowsCount on MyState, so the state must be set whenever this
                // group is visible.
                if (List && f.CurrentRowsCount == 1 && this.MyState.CurrentRow != null && this.MyState.CurrentRow.Tag != null)
                {
                    var task2 = new Task(this.MyState.CurrentRow.Tag.ToString());
                    task2.Cursor = Cursors.Default;
                    task2.ForeColor = this.MyState.CurrentRow.ForeColor;
                    groupDetail.Items.Add(task2);
                }
            }
            this.pane.EndInit();
        }

        protected void ClearDetail()
        {
            this.groupDetail.Items.Clear();
        }

        /// <summary>
        /// Rebuilds the attachments group from the letter. It stays hidden for a null letter or a
        /// letter with no attachments.
        /// </summary>
        protected void SetAttachments(ILetter letter)
        {
            this.pane.BeginInit();
            this.ClearAttachments();
            this.groupAttachments.Visible = (letter != null) && (letter.AttachmentCount > 0);
            if (this.groupAttachments.Visible)
            {
                // The array is sized from AttachmentCount, so Attachments must enumerate exactly
                // that many items.
                Action[] tasks = new Action[letter.AttachmentCount];
                int num2 = 0;
                foreach (IAttachment attachment in letter.Attachments)
                {
                    // The label is the file name without its folder and with ".p7s.p7m" removed,
                    // so "C:\in\act.pdf.p7s.p7m" shows as "act.pdf".
                    string text = System.IO.Path.GetFileName(attachment.FileName).Replace(".p7s.p7m", "");
                    // The command carries the attachment's position in enumeration order; the
                    // first one is "OpenAttachment0".
                    tasks[num2] = new Action(text, "OpenAttachment" + num2);
                    num2++;
                }
                this.BindGroup(this.groupAttachments, tasks, new SmartItemClickEventHandler(this.task_Click));

                var f = MyState;
                if (List && f.CurrentRowsCount == 1 && this.MyState.CurrentRow != null && this.MyState.CurrentRow.Tag != null)
                {
                    var task2 = new Task(this.MyState.CurrentRow.Tag.ToString());
                    task2.Cursor = Cursors.Default;
                    task2.ForeColor = this.MyState.CurrentRow.ForeColor;
                    groupAttachments.Items.Add(task2);
                }
            }
            this.pane.EndInit();
        }

        protected void ClearAttachments()
        {
            this.groupAttachments.Items.Clear();
        }

        /// <summary>
        /// Sets the check marks positionally, so argument i applies to item i. It does nothing when
        /// the group is empty or the counts differ.
        /// </summary>
        protected void SetChecked(IList arguments)
        {
            if ((this.groupSetChecked.Items.Count <= 0) || (this.groupSetChecked.Items.Count != arguments.Count))
            {
                return;
            }
            int index = 0;
            CheckedListBoxItem item = null;
            Action tag = null;
            foreach (SetCheckedArg arg in arguments)
            {
                item = (CheckedListBoxItem)this.groupSetChecked.Items[index++];
                tag = (Action)item.Tag;
                item.Checked = arg.Checked;
                // A checked item with extra text shows it in parentheses, for example title "Read"
                // and text "3" gives "Read (3)"; otherwise the item's text goes back to the plain
                // action title.
                item.Text = ((item.Checked && arg.AdditionalText != "") ? String.Format("{0} ({1})", tag.Title, arg.AdditionalText) : tag.Title);
            }
        }

        /// <summary>
        /// Appends the tasks to the group without clearing it first; a null list leaves the group
        /// unchanged.
        /// </summary>
        protected void AddTaskInGroup(Group group, IEnumerable tasks, SmartItemClickEventHandler handler)
        {
            if (tasks != null)
            {
                PaneHelper.SetUpGroup(group, tasks, handler, new EventHandler(this.itemApply_DropDownOpening));
            }
        }

        /// <summary>
        /// Replaces the group's items with the tasks; a null list hides the group and leaves its
        /// old items in place.
        /// </summary>
        protected void BindGroup(Group group, IEnumerable tasks, SmartItemClickEventHandler handler)
        {
            if (tasks != null)
            {
                PaneHelper.ClearGroup(group);
                PaneHelper.SetUpGroup(group, tasks, handler, new EventHandler(this.itemApply_DropDownOpening));
            }
            else
            {
                group.Visible = false;
            }
        }
        #endregion

        // просит конкретные вью
        #region Virtual methods
        protected virtual void BindPrimaryActionsGroup(SmartItemClickEventHandler handler)
        {
            // Derived views override this to bind their own primary actions in place of the
            // controller's list.
            this.BindGroup(this.groupActions, CPWroController.PrimaryActions, handler);
        }
        #endregion



        #region private methods

        /// <summary>
        /// Each call adds another Paint subscription to the pane.
        /// </summary>
        internal void InitializeSortGroup(SortTaskGroup groupSorting, SmartItemClickEventHandler handler, EventHandler DropDownOpening)
        {
            groupSorting.SetupGroupSorting(handler, DropDownOpening);
            pane.Paint += new PaintEventHandler(PanePaint);
            UpdateSortingMenuTitle();
        }

        /// <summary>
        /// A null action list hides the filter group, and then neither the paint hook nor the menu
        /// refresh is set up.
        /// </summary>
        internal void InitializeFilterGroup(FilterTaskGroup groupFilter, GALRIRIX.Common.UI.IAction[] FilterActions, SmartItemClickEventHandler handler, EventHandler DropDownOpening)
        {
            if (FilterActions == null)
            {
                groupFilter.Visible = false;
            }
            else
            {
                groupFilter.SetupGroupFilter(FilterActions, handler, DropDownOpening);
            }

            if (this.groupFilter.Visible)
            {
                pane.Paint += new PaintEventHandler(PanePaint);
                UpdateFilterMenus();
            }
            
        }

        /// <summary>
        /// Shows each item whose command the controller enables, never two separators in a row, and
        /// no trailing separator. The group is hidden when no item is left visible. Separators need
        /// an Action tag as well, because their command is checked too.
        /// </summary>
        protected void EnableGroupActions(Group group)
        {
            bool groupEnabled = false;
            bool sepVisible = false;
            bool btnHideMore = false;
            SmartItem last = null;

            foreach (SmartItem item in group.Items)
            {
                bool isSeparator = (item is SeparatorMenuItem);

                // Each "UnEnableAction" item flips the hide flag while ShowMore is off, so items
                // from one marker up to the next are hidden. While ShowMore is on the flag stays
                // false.
                if (item.Text == "UnEnableAction")
                    btnHideMore = !PaneHelper.ShowMore && !btnHideMore;

                // A separator is suppressed when the last visible item was itself a separator.
                item.Visible = (!isSeparator || !sepVisible) && 
                    this.CPWroController.IsCommandEnabled(((Action) item.Tag).Command);

                //если группа кнопок "Ещё" или др. должна быть скрыта
                if (btnHideMore)
                    item.Visible = !btnHideMore;

                // Only visible items update sepVisible and last, so last is the final item
                // actually shown.
                groupEnabled |= item.Visible;
                if (item.Visible)
                {
                    sepVisible = isSeparator;
                    last = item;
                }
            }

            if (sepVisible) last.Visible = false;
            group.Visible = groupEnabled;
        }

        /// <summary>
        /// Only "FilterCancel" commands are touched, either directly on a group item or inside the
        /// toolbar held by a ToolBarControls tag. They are enabled or disabled rather than hidden.
        /// </summary>
        private void EnableGroupFilterActions(FilterTaskGroup groupFilter)
        {
            Action command = null;

            foreach (SmartItem item in groupFilter.Items)
            {
                command = item.Tag as Action;
                ToolBarControls control = item.Tag as ToolBarControls;
                if (control == null)
                {
                    if ((command != null) && (command.Command == "FilterCancel"))
                    {
                        item.Enabled = this.CPWroController.IsCommandEnabled(command.Command);
                    }
                }
                else
                {
                    Action action2 = null;
                    foreach (SmartItem item2 in control.toolbar.Items)
                    {
                        action2 = item2.Tag as Action;
                        if ((action2 != null) && (action2.Command == "FilterCancel"))
                        {
                            item2.Enabled = this.CPWroController.IsCommandEnabled(action2.Command);
                        }
                    }
                }
            
            }
        }

        /// <summary>
        /// Every item in the group must be a CheckedListBoxItem with an Action tag, or the foreach
        /// cast fails.
        /// </summary>
        protected void EnableGroupCheckedActions(Group group)
        {
            bool groupEnabled = false;
            foreach (CheckedListBoxItem item in group.Items)
            {
                item.Visible = this.CPWroController.IsCommandEnabled(((Action) item.Tag).Command);
                groupEnabled |= item.Visible;
            }
            group.Visible = groupEnabled;
        }

        private void SetTheme()
        {
            GALRIRIX.Common.UI.Helpers.StyleHelper.ApplyStyleHooks(this.pane);
            // The style from the settings is applied only when no resource assembly already
            // supplies one.
            if (this.pane.UIStyleResourceAssembly == null)
            {
                this.pane.UIStyle = StyleSettings.GetStyle();
            }
        }

        private void RefreshGroupActions()
        {
            this.pane.BeginInit();
            // Rebinding replaces the primary actions, and visibility is then computed again for
            // the new items.
            this.BindPrimaryActionsGroup(new SmartItemClickEventHandler(this.task_Click));
            this.EnableGroupActions(this.groupActions);
            this.pane.EndInit();
        }
        
        private void RefreshGroupCheckedActions()
        {
            this.pane.BeginInit();
            this.BindGroup(this.groupSetChecked, CPWroController.CheckedActions, new SmartItemClickEventHandler(this.task_Click));
            this.EnableGroupActions(this.groupSetChecked);
            this.pane.EndInit();
        }

        private void BaseToolboxView_SystemColorsChanged(object sender, EventArgs e)
        {
            this.SetTheme();
        }

        private void groupFilter_ExpandedChanged(object sender, EventArgs e)
        {
            // Item spacing is reset on each expand or collapse, and the filter values are reloaded
            // from the state only on expand.
            groupFilter.ResetItemSpacing();
            if (groupFilter.Expanded)
                RefreshFilterField();
        }

        private void PanePaint(object sender, PaintEventArgs e)
        {
            // Redraws the selected-filter marker on each pane repaint.
            groupFilter.PaintIconSelectedFilter();
        }

        private void RefreshFilterField()
        {
            groupFilter.ConditionValues = MyState.extraItems;
        }

        private void groupFilter_DropDownOpening(object sender, EventArgs e)
        {
            // The filter menu is rebuilt from the controller's filter actions each time it opens.
            DoOpeningDropDown((SmartItem)sender, (ICollection<GALRIRIX.Common.UI.IAction>)CPWroController.FilterActions);
        }

        private void groupSorting_DropDownOpening(object sender, EventArgs e)
        {
            DoOpeningDropDown((SmartItem)sender, GetSortingActions());
        }

        protected void actionMore_Click(object sender, EventArgs e)
        {
            // ShowMore is read from PaneHelper, and flipping it changes the label and reruns
            // EnableGroupActions so the hidden block shows or hides.
            PaneHelper.ShowMore = !PaneHelper.ShowMore;
            ((Task)sender).Text = PaneHelper.ShowMore ? "Меньше…" : "Больше…";
            EnableGroupActions(groupActions);
        }

        /// <summary>
        /// Builds the sort menu: the default entry, a separator, "DateLastEdit" if the grid has it,
        /// then every other sortable column except "IsGroup", and last the compound entry. Column
        /// commands are "Sorting." plus the field name, for example "Sorting.Subject"; the compound
        /// entry's command is the bare prefix. The list is copied into an Action array.
        /// </summary>
        private ICollection GetSortingActions()
        {
            IList columns = MyState.GridInfo.Columns;
            IList actions = new ArrayList();

            string prefixName = "Sorting.";
            string defSort = "SortDefault";
            ColumnInfo columnInfoLastEdit = MyState.GridInfo.GetColumnByName("DateLastEdit");
            ColumnInfo columnInfoGroup = MyState.GridInfo.GetColumnByName("IsGroup");

            actions.Add(new Action("По умолчанию", defSort, ""));
            actions.Add(new EmptyAction());

            if (columnInfoLastEdit != null)
                actions.Add(new Action(columnInfoLastEdit.Title, prefixName + columnInfoLastEdit.FieldName, ""));

            foreach (ColumnInfo item in columns)
            {
                if (item.CanBeSorted &&
                    !(columnInfoLastEdit != null && item.FieldName == columnInfoLastEdit.FieldName) &&
                    !(columnInfoGroup != null && item.FieldName == columnInfoGroup.FieldName))
                {
                    actions.Add(new Action(item.Title, prefixName + item.FieldName, ""));
                }
            }
            actions.Add(new Action("Сложная", prefixName, ""));

            Action[] temp = new Action[actions.Count];
            int k = 0;
            foreach (Action item in actions)
            {
                temp[k++] = item;
            }

            return temp;
        }

        protected void DoOpeningDropDown(SmartItem menu, ICollection menuActions)
        {
            new MenuBuilderBase(menuActions, (ICommandTarget)this.CPWroController, new SmartItemClickEventHandler(task_Click)).RebuildMenu(menu);
        }

        protected void DoOpeningDropDown(SmartItem menu, ICollection<GALRIRIX.Common.UI.IAction> menuActions)
        {
            new MenuBuilderBase(menuActions, (ICommandTarget)this.CPWroController, new SmartItemClickEventHandler(task_Click)).RebuildMenu(menu);
        }

        private void itemApply_DropDownOpening(object sender, EventArgs e)
        {
            SmartItem item = (SmartItem)sender;
            // A task's dropdown is filled from its own Action's SubActions when it opens.
            DoOpeningDropDown(item, ((Action)item.Tag).SubActions);
        }

        private void UpdateFilterMenus()
        {
            NamedCustomDBFilter filter = MyState.Filter;
            groupFilter.RefreshFilter(filter);
        }

        private void UpdateSortingMenuTitle()
        {
            IList sortedColumns = this.MyState.GridInfo.SortedColumns;
            string str = string.Empty;
            groupSorting.SetSortTitle(GetCurrentSortedName(sortedColumns, ref str), str);
        }

        /// <summary>
        /// Returns the sort menu title and puts a comma-separated list of column titles in
        /// sortedNames. A default sort gives "По умолчанию" with every sorted column except
        /// "IsGroup". One column gives its title and an empty list. Several give "Сложная" with all
        /// titles. No columns with a non-default sort gives two empty strings.
        /// </summary>
        public string GetCurrentSortedName(IList columns, ref string sortedNames)
        {
            var result = "";
            var sb = new System.Text.StringBuilder();

            if (MyState.GridInfo.isSortDefault)
            {
                result = "По умолчанию";
                foreach (ColumnInfo info in columns)
                {
                    if (info.FieldName != "IsGroup")
                        sb.AppendFormat("{0}, ", info.Title);
                }
            }
            else
            if (columns.Count == 1)
            {
                result = ((ColumnInfo)columns[0]).Title;
            }
            else
            if (columns.Count > 1)
            {
                result = "Сложная";
                foreach (ColumnInfo info in columns)
                {
                    sb.AppendFormat("{0}, ", info.Title);
                }
            }

            // Each title is appended as "Title, ", so the trailing separator is cut here: "A, B, "
            // becomes "A, B".
            sortedNames = sb.ToString().TrimEnd(new char[] { ',', ' ' });

            return result;
        }


        #endregion


        /// <summary>
        /// One instance per set-checked item, in group order, passed to SetChecked as a list.
        /// </summary>
        protected class SetCheckedArg
        {
            public bool Checked;
            public string AdditionalText = "";
            public SetCheckedArg(bool checkedl, string additionalText)
            {
                this.Checked = checkedl;
                this.AdditionalText = additionalText;
            }
        }

    }
}
