/*
 * Base for list pages: a read-only, multi-select grid over the current folder's subfolders and
 * records, with a strip of page links below it. StartView binds to the navigator's active
 * NORROTOListState. It creates that state's grid layout and Pager on first use and subscribes to
 * page-change, view-command and state-changed events, which FinishView detaches. Those paths end
 * in RefreshList. RefreshList builds a query from the state's filter, its sorted columns and the
 * pager position, asks the subclass for folders and items, rebinds the grid and restores the
 * earlier selection. Grid events keep the state's selection fields in step with the grid, and the
 * IPagerControl members let the Pager place its links on the strip.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NORROTO;
using NORROTO.UIBase;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.UIProcess;
using Correspondence.Navigators;
using Xceed.Grid;

using ColumnInfo = NORROTO.ColumnInfo;
using QuerySpecificator = NORROTO.QuerySpecificator;

namespace Correspondence.Views
{
	/// <summary>
	/// Содержимое страницы-списка: таблица папок и записей текущей папки, выбранных через IFilterHome
	/// по фильтру состояния (с условиями полей отбора), с сортировкой и разбиением на страницы.
	/// Обрабатывает команды представления, которые поднимают контроллеры и панель инструментов.
	/// </summary>
	public abstract class BaseContentView : NORROTOBaseView, IPagerControl, IGridHost
	{
		/// <summary>Порядок сортировки страниц из настроек (SettingsForm записывает его сюда).</summary>
		public static ISortOrder sortOrder;
		/// <summary>Сортировка по умолчанию (из настроек) включена.</summary>
		public static bool sortDefault;
		/// <summary>
		/// Size given to a Pager created by StartView, used both as its portion size and as its
		/// page size.
		/// </summary>
		public static int LastPagingPortionSize = 50;
		public static int LastPagingPortionSizeFitWindow = 50;
		/// <summary>Выделение строк сбрасывается (щелчок по строке без Ctrl/Shift).</summary>
		public static bool isClearSelectedRows;
		public static bool isCtrlShiftPressed;
		/// <summary>Показывать папки строками списка (команда "Панель дерева").</summary>
		public static bool ShowFolders = true;

		private GridControl grid;
		private Panel pagerPanel;
		private Label pagerInfo;
		/// <summary>
		/// Link labels added by the pager, in order. GetPagesWidth places each one after the
		/// visible labels before it.
		/// </summary>
		private ArrayList pages = new ArrayList();
		/// <summary>
		/// Row objects in grid row order. ItemOf maps a data row to its object by index, so this
		/// list is replaced together with each rebinding of the grid.
		/// </summary>
		private IList items = new ArrayList();
		private ViewCommandEventHandler viewCommandHandler;
		private StateChangedEventHandler stateChangedHandler;
		private EventHandler pageChangeHandler;
		/// <summary>
		/// State whose events were subscribed, kept so FinishView detaches from that same state
		/// even if the navigator's active state has since changed.
		/// </summary>
		private NORROTOListState startedState;

		protected BaseContentView()
		{
			grid = new GridControl();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.SelectionMode = SelectionMode.MultiExtended;
			grid.CurrentRowChanged += new EventHandler(grid_SelectionChanged);
			grid.MouseUp += new MouseEventHandler(grid_MouseUp);
			grid.DoubleClick += new EventHandler(grid_DoubleClick);
			grid.KeyDown += new KeyEventHandler(grid_KeyDown);

			pagerInfo = new Label();
			pagerInfo.Dock = DockStyle.Right;
			pagerInfo.AutoSize = true;
			pagerInfo.TextAlign = ContentAlignment.MiddleRight;
			pagerPanel = new Panel();
			pagerPanel.Dock = DockStyle.Bottom;
			pagerPanel.Height = 22;
			pagerPanel.Controls.Add(pagerInfo);

			Controls.Add(grid);
			Controls.Add(pagerPanel);
			Dock = DockStyle.Fill;
		}

		public GridControl Grid
		{
			get { return grid; }
		}

		/// <summary>Объекты строк таблицы в порядке строк (папки, затем записи).</summary>
		public IList Items
		{
			get { return items; }
		}

		/// <summary>
		/// Null when there is no navigator or the active state is not a list state; most members
		/// then do nothing.
		/// </summary>
		protected NORROTOListState MyState
		{
			get { return PageNavigator == null ? null : PageNavigator.ActiveState as NORROTOListState; }
		}

		#region per page
		/// <summary>Столбцы страницы по умолчанию.</summary>
		protected abstract ColumnInfo[] DefaultColumns { get; }

		/// <summary>Тип, по свойствам которого строятся столбцы (общий для папок и записей).</summary>
		protected abstract Type RowType { get; }

		/// <summary>Вложенные папки текущей папки (null - верхний уровень).</summary>
		protected abstract IList GetFolders(IGroupBase group);

		/// <summary>Записи страницы по спецификации запроса; count - всего записей.</summary>
		protected abstract IList GetItems(QuerySpecificator spec, ref int count);

		/// <summary>Условие фильтра для поля отбора с заголовком title (null - поле не отбирает).</summary>
		protected abstract SFISpec GetFilterFieldSpec(string title);

		/// <summary>Одна выделенная строка через 2 с отмечается прочитанной (страницы писем).</summary>
		protected virtual bool MarksRead
		{
			get { return false; }
		}

		/// <summary>Постоянные условия страницы (папка писем пользователя, тип писем, архив) в её фильтре "все".</summary>
		protected virtual void SetAllFilter()
		{
		}

		/// <summary>Поле сущности для сортировки по столбцу (null - столбец не сортирует запрос).</summary>
		protected virtual string GetSortField(string fieldName)
		{
			// Maps DateLastEdit to the DateLastEditNHiber field. An override may return null to
			// keep a column out of the query order.
			return fieldName == "DateLastEdit" ? "DateLastEditNHiber" : fieldName;
		}
		#endregion

		#region View life cycle
		public override void StartView()
		{
			base.StartView();
			NORROTOListState state = MyState;
			if (state == null)
				return;
			startedState = state;
			SetAllFilter();
			// Grid layout and pager are created only once per state, so coming back to the page
			// keeps its columns, sort and page position. A reused pager is only re-pointed at this
			// control.
			if (state.GridInfo == null)
				state.GridInfo = CreateGridInfo(state.Title);
			if (state.PagerSpecifier == null)
			{
				Pager pager = new Pager(this);
				pager.PortionSize = LastPagingPortionSize;
				pager.PageItemsCount = LastPagingPortionSize;
				state.PagerSpecifier = pager;
			}
			else
				state.PagerSpecifier.parentControl = this;
			// Handlers are kept in fields so FinishView removes exactly these delegates.
			pageChangeHandler = new EventHandler(Pager_OnPageChange);
			state.PagerSpecifier.OnPageChange += pageChangeHandler;
			viewCommandHandler = new ViewCommandEventHandler(OnViewCommand);
			state.ViewCommand += viewCommandHandler;
			stateChangedHandler = new StateChangedEventHandler(OnStateChanged);
			state.StateChanged += stateChangedHandler;
		}

		public override void FinishView()
		{
			if (startedState != null)
			{
				startedState.ViewCommand -= viewCommandHandler;
				startedState.StateChanged -= stateChangedHandler;
				startedState.PagerSpecifier.OnPageChange -= pageChangeHandler;
				startedState = null;
			}
			base.FinishView();
		}

		public override void DataLoad()
		{
			RefreshList();
		}
		#endregion

		/// <summary>
		/// Builds two separate column copies: the working set and a default set. Sort comes from
		/// this page's entry in the settings sort order, taken from the static field or else from
		/// _home, matched by field name with unknown names skipped. Example: an entry with Subject
		/// at index 0 and Date "D" at index 1 sorts those two columns and sets isSortDefault. With
		/// no entry or an empty one, DateLastEdit descending is used.
		/// </summary>
		private NORROTO.NHiber.GridInfo CreateGridInfo(string page)
		{
			NORROTO.NHiber.GridInfo info = new NORROTO.NHiber.GridInfo(CopyColumns(DefaultColumns));
			info.DefaultGridInfo = new NORROTO.NHiber.GridInfo(CopyColumns(DefaultColumns));
			ISortOrder order = sortOrder ?? _home.GetSettingsSortOrder();
			IPageSortOrder pageOrder = order == null ? null : order.GetPageToName(page);
			if (pageOrder != null && pageOrder.SortOrderColumnInfos.Count > 0)
			{
				foreach (ISortOrderColumnInfo c in pageOrder.SortOrderColumnInfos)
				{
					ColumnInfo ci = info.GetColumnByName(c.FieldName);
					if (ci == null)
						continue;
					ci.SortIndex = c.SortIndex;
					ci.SortDirection = c.SortDirection;
				}
				info.isSortDefault = true;
			}
			else
			{
				ColumnInfo last = info.GetColumnByName("DateLastEdit");
				if (last != null)
				{
					last.SortIndex = 0;
					last.SortDirection = "D";
				}
			}
			return info;
		}

		/// <summary>
		/// Copies each column field by field so that edits to a grid info never reach the
		/// DefaultColumns instances. Alignment is passed by its enum name.
		/// </summary>
		private static ArrayList CopyColumns(ColumnInfo[] columns)
		{
			ArrayList list = new ArrayList();
			foreach (ColumnInfo c in columns)
				list.Add(new ColumnInfo(c.FieldName, c.Title, c.Width, c.SortIndex, c.SortDirection, c.GroupIndex, c.Visible, c.ReadOnly,
					c.HorizontalAlignment.ToString(), c.FormatSpecifier, c.CanBeSorted, c.isShowInToolGrid));
			return list;
		}

		#region list
		/// <summary>Фильтр запроса: фильтр состояния и условия полей отбора.</summary>
		protected NamedCustomDBFilter BuildFilter(NORROTOListState state)
		{
			// The state's current filter wins, falling back to the current group's filter. Each
			// extra item whose title yields a non-null spec adds a Like condition on its value.
			NamedCustomDBFilter filter = new NamedCustomDBFilter(state.Filter ?? state.GetFilter(state.CurrentGroup));
			foreach (FilterTaskGroup.ListItem item in state.extraItems)
			{
				SFISpec spec = GetFilterFieldSpec(item.Title);
				if (spec != null)
					filter.FieldFilters.Add(spec.CreateField(CompareStringVariants.Like, item.Value, true));
			}
			return filter;
		}

		/// <summary>
		/// NORROTO.QuerySpecificator берёт сортировку как NORROTO.IOrderBySpecificator, тот же
		/// интерфейс, что GALRIRIX.BLL.IOrderBySpecificator, под которым её строит OrderBySpecificator.
		/// </summary>
		private class Order : NORROTO.IOrderBySpecificator
		{
			private readonly OrderBySpecificator order;
			public Order(OrderBySpecificator order) { this.order = order; }
			public void PrepareCriteria(object criteria) { order.PrepareCriteria(criteria); }
			public int OrderConditionCount { get { return order.OrderConditionCount; } }
		}

		/// <summary>
		/// One ordering term per column in SortedColumns order, skipping columns whose sort field
		/// is null. For example, DateLastEdit descending becomes a descending term on
		/// DateLastEditNHiber.
		/// </summary>
		private NORROTO.IOrderBySpecificator BuildOrder(NORROTOListState state)
		{
			ArrayList fields = new ArrayList();
			foreach (ColumnInfo column in state.GridInfo.SortedColumns)
			{
				string field = GetSortField(column.FieldName);
				if (field == null)
					continue;
				OrderByFieldSpecificator spec = new OrderByFieldSpecificator(column.FieldName, field);
				spec.Order = column.IsSortedAscending() ? OrderType.Asc : OrderType.Desc;
				fields.Add(spec);
			}
			return new Order(new OrderBySpecificator(fields));
		}

		/// <summary>Перечитывает список текущей папки с учётом фильтра, сортировки и страницы.</summary>
		public void RefreshList()
		{
			NORROTOListState state = MyState;
			if (state == null || state.GridInfo == null || state.PagerSpecifier == null)
				return;
			Pager pager = state.PagerSpecifier;
			QuerySpecificator spec = new QuerySpecificator(BuildFilter(state));
			spec.orderBySpecificator = BuildOrder(state);
			// With paging, the query asks for PageItemsCount rows starting at Position. Without
			// paging, position 0 and maxSize -1 are passed.
			if (pager.IsPaging)
			{
				spec.position = pager.Position;
				spec.maxSize = pager.PageItemsCount;
			}
			else
			{
				spec.position = 0;
				spec.maxSize = -1;
			}

			// Read before rebinding, because any current-row change the grid raises meanwhile goes
			// through UpdateSelection and replaces state.CurrentSelection.
			IList selected = state.CurrentSelection;
			int count = 0;
			ArrayList list = new ArrayList();
			// Folders are added only on the first page or with paging off, so they do not repeat
			// on later pages. They are not part of count.
			if (ShowFolders && (!pager.IsPaging || pager.Position == 0))
				list.AddRange(GetFolders(state.CurrentGroup));
			// GetItems sets count to the total number of matching records, and the pager builds
			// its links from that total.
			list.AddRange(GetItems(spec, ref count));
			items = list;

			GridHelper.SetUpGrid(grid, state.GridInfo, new TypedListWrapper(list, RowType));
			// Столбцы GridObject (две строки текста и картинка) рисует MyCellViewer.
			foreach (Column column in grid.Columns)
			{
				System.Reflection.PropertyInfo property = RowType.GetProperty(column.FieldName);
				if (property != null && property.PropertyType == typeof(NORROTO.Mock.GridObject) && column.CellViewer == null)
					column.CellViewer = new MyCellViewer();
			}
			pager.ItemsCount = count;
			pager.RefreshPages();
			// Строки, выделенные до обновления и оставшиеся в списке, остаются выделенными.
			ArrayList kept = new ArrayList();
			foreach (object item in selected)
				if (list.Contains(item))
					kept.Add(item);
			Select(kept);
		}

		/// <summary>
		/// Returns null for rows that are not data rows and for indexes outside items.
		/// </summary>
		private object ItemOf(Row row)
		{
			DataRow dataRow = row as DataRow;
			if (dataRow == null || dataRow.Index < 0 || dataRow.Index >= items.Count)
				return null;
			return items[dataRow.Index];
		}

		/// <summary>Выделяет строки данных с объектами из objects (и делает первую текущей).</summary>
		public void Select(IList objects)
		{
			grid.SelectedRows.Clear();
			Row first = null;
			foreach (DataRow row in grid.DataRows)
			{
				if (objects.Contains(ItemOf(row)))
				{
					grid.SelectedRows.Add(row);
					if (first == null)
						first = row;
				}
			}
			if (first != null)
				grid.CurrentRow = first;
			UpdateSelection();
		}

		/// <summary>
		/// Collects the objects of selected data rows. When none are selected but the current row
		/// has an object, that object alone becomes the selection, so a focused row counts as
		/// selected.
		/// </summary>
		private void UpdateSelection()
		{
			ArrayList selection = new ArrayList();
			foreach (Row row in grid.SelectedRows)
			{
				object item = ItemOf(row);
				if (item != null)
					selection.Add(item);
			}
			Row current = grid.CurrentRow;
			object currentItem = ItemOf(current);
			if (currentItem != null && selection.Count == 0)
				selection.Add(currentItem);
			SetSelection(selection, currentItem, current);
		}

		private void SetSelection(ArrayList selection, object currentItem, Row currentRow)
		{
			NORROTOListState state = MyState;
			if (state == null)
				return;
			state.CurrentSelection = selection;
			// The current item falls back to the first selected object when the current row has
			// none.
			state.CurrentItem = currentItem ?? (selection.Count > 0 ? selection[0] : null);
			state.CurrentRow = currentRow;
			state.CurrentRowsCount = selection.Count;
			// ReadLetter is sent only on pages with MarksRead and only for a selection of exactly
			// one row.
			if (MarksRead && selection.Count == 1 && CPWroController != null)
				CPWroController.DoCommand("ReadLetter");
		}
		#endregion

		#region grid events
		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			UpdateSelection();
		}

		private void grid_MouseUp(object sender, MouseEventArgs e)
		{
			// Selection is refreshed first, so the state holds the clicked rows when the context
			// menu opens.
			UpdateSelection();
			if (e.Button == MouseButtons.Right && CPWroController != null)
				CPWroController.ShowContextMenu(grid.PointToScreen(e.Location));
		}

		private void grid_DoubleClick(object sender, EventArgs e)
		{
			if (CPWroController != null && MyState != null && MyState.CurrentItem != null)
				CPWroController.DoDefaultCommand(DefaultCommand.Open);
		}

		private void grid_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter opens and Delete deletes, both only when there is a current item.
			if (CPWroController == null || MyState == null || MyState.CurrentItem == null)
				return;
			if (e.KeyCode == Keys.Enter)
				CPWroController.DoDefaultCommand(DefaultCommand.Open);
			else if (e.KeyCode == Keys.Delete)
				CPWroController.DoDefaultCommand(DefaultCommand.Delete);
		}

		private void Pager_OnPageChange(object sender, EventArgs e)
		{
			RefreshList();
		}
		#endregion

		#region view commands
		private void OnStateChanged(object sender, StateChangedEventArgs e)
		{
			// Only changes to the current filter reload the list; other keys are ignored.
			if (e.Key == NORROTOListState.NameCurrentFilter)
				RefreshList();
		}

		protected virtual void OnViewCommand(object sender, ViewCommandEventArgs e)
		{
			NORROTOListState state = MyState;
			switch (e.Command)
			{
				case ViewCommand.Refresh:
				case ViewCommand.UpdateFolders:
				case ViewCommand.UpdateFoldersTitles:
					RefreshList();
					break;
				case ViewCommand.GotoFolder:
					GotoFolder(state);
					break;
				case ViewCommand.SelectAll:
					Select(items);
					break;
				case ViewCommand.CancelSelection:
					Select(new ArrayList());
					break;
				// Arguments are a field name and a direction, handled by SetSort.
				case NORROTOListState.SetSort:
					SetSort(state, (string[])e.Arguments);
					break;
				case ViewCommand.Synchronization:
				case ViewCommand.SynchronizationAll:
					Synchronize(e.Command == ViewCommand.SynchronizationAll);
					break;
				case ViewCommand.AddOutcoming:
				case ViewCommand.AddOutcomingSReport:
				case "CaseDB":
					if (CPWroController != null)
						CPWroController.DoCommand(e.Command);
					break;
				// ShowFolders is static, so the toggle is shared by every list view, not only this
				// one.
				case ViewCommand.SetVisibleGroup:
					ShowFolders = !ShowFolders;
					RefreshList();
					break;
				case ViewCommand.ExportCurrentDataToCSV:
					ExportToCSV();
					break;
			}
		}

		/// <summary>
		/// Переход в папку state.CurrentGroup: фильтр папки, имя папки в заголовке, шаг истории.
		/// </summary>
		private void GotoFolder(NORROTOListState state)
		{
			IGroupBase group = state.CurrentGroup;
			NamedCustomDBFilter filter = state.GetFilter(group);
			if (state.MyHistory != null)
			{
				// The history depth before the push is stored with the entry, for example 0 for
				// the first step.
				int depth = state.MyHistory.Histrory.Count;
				state.MyHistory.Histrory.Push(new NavigatorArguments(PageNavigator.ActivePage, group, filter, PageNavigator, depth));
			}
			state.NameGroup = group == null ? String.Empty : group.GroupName;
			state.Filter = filter;
		}

		/// <summary>
		/// Аргументы: поле и направление ("A", "D" или пусто: по возрастанию, повторно - по убыванию).
		/// Пустое поле - сортировка, уже выставленная контроллером (по умолчанию).
		/// </summary>
		private void SetSort(NORROTOListState state, string[] args)
		{
			string field = args[0];
			if (field != String.Empty)
			{
				ColumnInfo column = state.GridInfo.GetColumnByName(field);
				if (column == null)
					return;
				string direction = args[1];
				// An empty direction toggles. It becomes "D" only if this column is the single
				// ungrouped sort column and is ascending; otherwise it is "A". For example,
				// Subject clicked three times gives A, then D, then A.
				if (direction == String.Empty)
				{
					IList sorted = state.GridInfo.SortedNoGroupedColumns;
					direction = (sorted.Count == 1 && sorted[0] == column && column.IsSortedAscending()) ? "D" : "A";
				}
				// Grouped columns keep their sort and all others are cleared. The chosen column
				// becomes the only extra key, placed after the grouping keys: its index is the
				// number of grouped columns, so 1 with one grouping.
				foreach (ColumnInfo c in state.GridInfo.Columns)
				{
					if (c.GroupIndex != -1)
						continue;
					c.SortIndex = -1;
					c.SortDirection = String.Empty;
				}
				column.SortIndex = state.GridInfo.GroupedColumns.Count;
				column.SortDirection = direction;
			}
			// With an empty field the columns are left as set, and only the menu title and the
			// list are refreshed.
			state.RaiseUpdateSortingMenuTitle();
			RefreshList();
		}

		private void Synchronize(bool updateAll)
		{
			if (Global.OfflineMode)
			{
				Alert.Warning(this, "Выставлен режим \"offline\". Синхронизация невозможна.");
				return;
			}
			// Nothing is started while CheckSynchronizationProcessRuning reports a run in
			// progress.
			if (CheckSynchronizationProcessRuning())
				return;
			SynchronizationHelper.Instance.DoSynchronization(updateAll);
		}

		/// <summary>Видимые столбцы текущего списка в файл CSV (разделитель ";").</summary>
		private void ExportToCSV()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Файлы CSV (*.csv)|*.csv";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				WriteCSV(dialog.FileName);
			}
		}

		/// <summary>
		/// The header joins visible column titles with ";" without quotes. Each cell is quoted with
		/// inner quotes doubled, so He said "hi" becomes "He said ""hi""", and null becomes "".
		/// Rows follow the grid's data rows in their current order, and the file is written as
		/// UTF-8.
		/// </summary>
		public void WriteCSV(string fileName)
		{
			StringBuilder text = new StringBuilder();
			ArrayList columns = new ArrayList();
			foreach (ColumnInfo c in MyState.GridInfo.Columns)
				if (c.Visible)
					columns.Add(c);
			for (int i = 0; i < columns.Count; i++)
				text.Append(i == 0 ? "" : ";").Append(((ColumnInfo)columns[i]).Title);
			text.AppendLine();
			foreach (DataRow row in grid.DataRows)
			{
				for (int i = 0; i < columns.Count; i++)
				{
					object value = row.Cells[((ColumnInfo)columns[i]).FieldName].Value;
					string cell = value == null ? "" : value.ToString().Replace("\"", "\"\"");
					text.Append(i == 0 ? "" : ";").Append('"').Append(cell).Append('"');
				}
				text.AppendLine();
			}
			File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
		}
		#endregion

		#region IPagerControl
		/// <summary>
		/// Removes only the pager's link labels; the info label stays on the panel.
		/// </summary>
		public void ClearPages()
		{
			foreach (Control page in pages)
				pagerPanel.Controls.Remove(page);
			pages.Clear();
		}

		/// <summary>
		/// New labels start hidden. SetPage shows them and AddPage places them.
		/// </summary>
		public object CreatePage()
		{
			LinkLabel page = new LinkLabel();
			page.AutoSize = true;
			page.Visible = false;
			page.LinkClicked += new LinkLabelLinkClickedEventHandler(page_LinkClicked);
			return page;
		}

		private void page_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel page = (LinkLabel)sender;
			// Tag holds either a GoTo for the arrow links or a GoToPage for numbered links. A
			// numbered link gets the page number parsed from its text, so " 3 " gives 3.
			GoTo go = page.Tag as GoTo;
			GoToPage goPage = page.Tag as GoToPage;
			if (go != null)
				go();
			else if (goPage != null)
				goPage(int.Parse(page.Text.Trim()));
		}

		public void AddPage(object page)
		{
			Control control = (Control)page;
			pages.Add(control);
			pagerPanel.Controls.Add(control);
			// Placed after the visible labels added before it, 3 pixels from the top.
			control.Location = new Point(GetPagesWidth(control), 3);
		}

		/// <summary>
		/// Starts at a 4-pixel margin and adds each earlier visible label's preferred width plus 2.
		/// For example, visible labels 10 and 12 wide put the next one at 4+12+14=30.
		/// </summary>
		private int GetPagesWidth(Control before)
		{
			int x = 4;
			foreach (Control c in pages)
			{
				if (c == before)
					break;
				if (c.Visible)
					x += c.PreferredSize.Width + 2;
			}
			return x;
		}

		public void SetNextPage(object item, int currentPage, int pagesCount, GoTo gotoHandler)
		{
			// ">" is enabled only before the last page, and "<" below only after page 1.
			SetPage(item, ">", gotoHandler);
			((Control)item).Enabled = currentPage < pagesCount;
		}

		public void SetPreviousPage(object item, int currentPage, int pagesCount, GoTo gotoHandler)
		{
			SetPage(item, "<", gotoHandler);
			((Control)item).Enabled = currentPage > 1;
		}

		public object SetPage(object item, string text, object gotoHandler)
		{
			LinkLabel page = (LinkLabel)item;
			page.Text = text;
			page.Tag = gotoHandler;
			page.Visible = true;
			return page;
		}

		public int GetPageWidth(object page)
		{
			return ((Control)page).PreferredSize.Width;
		}

		public void SetPageLocation(object page, Point p)
		{
			((Control)page).Location = p;
		}

		public void SetCurrentPage(object page)
		{
			LinkLabel label = (LinkLabel)page;
			// The current page link is shown bold and never underlined.
			label.LinkBehavior = LinkBehavior.NeverUnderline;
			label.Font = new Font(label.Font, FontStyle.Bold);
		}

		public void SetInfo(string text)
		{
			pagerInfo.Text = text;
		}

		public void HidePage(object page)
		{
			((Control)page).Visible = false;
		}

		/// <summary>
		/// Opens the pager options dialog with the current portion size, position and fit-to-window
		/// flag, and returns what it reports.
		/// </summary>
		public IPagerOptionsForm DoPagerOptions(int portitionSize, int position, bool fitPortionSizeToWindow)
		{
			return PagerOptionsDialog.Show(this, portitionSize, position, fitPortionSizeToWindow);
		}
		#endregion
	}
}
