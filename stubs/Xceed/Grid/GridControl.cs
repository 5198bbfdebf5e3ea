// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// the grid control, drawn and driven on a plain WinForms control. It shows its fixed header rows
// (column headers, group-by band), its data rows (bound to DataSource or added through
// DataRows.AddNew), sorted by the columns' SortIndex/SortDirection and grouped by GroupTemplates,
// keeps a current row and a selection, and raises the cells' and rows' mouse events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public class GridControl : Control, ISupportInitialize
	{
		private readonly ColumnList m_columns;
		private readonly DataRowList m_dataRows;
		private readonly RowList m_fixedHeaderRows;
		private readonly SelectedRowList m_selectedRows;
		private readonly GroupList m_groupTemplates;
		private readonly SortedColumnList m_sortedColumns;
		private BorderStyle m_borderStyle = BorderStyle.Fixed3D;
		private Color m_gridLineColor = SystemColors.ControlLight;
		private Color m_gridLineBackColor = SystemColors.Window;
		private Color m_treeLineColor = SystemColors.ControlDark;
		private bool m_showTreeLines = true;
		private StringTrimming m_trimming = StringTrimming.EllipsisCharacter;
		private string m_title = string.Empty;
		private readonly RowSelectorPane m_rowSelectorPane;
		private DataRow m_dataRowTemplate;
		private object m_dataSource;
		private IBindingList m_boundList;
		private Row m_currentRow;
		private Column m_currentColumn;
		private Column m_firstVisibleColumn;
		private int m_initCount;
		private bool m_bindPending;
		private bool m_readOnly;
		private bool m_allowCellNavigation = true;
		private bool m_showUnlinkedColumns = true;
		private SelectionMode m_selectionMode = SelectionMode.MultiExtended;
		private Color m_selectionBackColor = SystemColors.Highlight;
		private Color m_selectionForeColor = SystemColors.HighlightText;
		private Assembly m_resourceAssembly;
		private Xceed.UI.UIStyle m_uiStyle = Xceed.UI.UIStyle.System;
		private GridScrollBars m_scrollBars = GridScrollBars.Both;

		// What is shown below the fixed header rows: data rows in sorted order, with group header rows.
		private readonly List<Row> m_display = new List<Row>();
		private int m_firstDisplayIndex;
		private int m_horizontalOffset;
		private readonly VScrollBar m_vScroll;
		private readonly HScrollBar m_hScroll;
		private int m_anchorIndex = -1;
		private GridElement m_pressed;
		private Column m_resizing;
		private int m_resizeStartX;
		private int m_resizeStartWidth;

		public event AddingDataRowEventHandler AddingDataRow;
		public event EventHandler CurrentRowChanged;
		public event EventHandler FirstVisibleColumnChanged;

		public GridControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			m_columns = new ColumnList(this);
			m_dataRows = new DataRowList(this);
			m_fixedHeaderRows = new RowList(this);
			m_selectedRows = new SelectedRowList(this);
			m_groupTemplates = new GroupList(this);
			m_sortedColumns = new SortedColumnList(this);
			m_rowSelectorPane = new RowSelectorPane(this);
			m_dataRowTemplate = new DataRow();
			m_dataRowTemplate.m_grid = this;
			this.BackColor = SystemColors.Window;

			m_vScroll = new VScrollBar();
			m_vScroll.Dock = DockStyle.Right;
			m_vScroll.Visible = false;
			m_vScroll.ValueChanged += delegate { FirstDisplayIndex = m_vScroll.Value; };
			m_hScroll = new HScrollBar();
			m_hScroll.Dock = DockStyle.Bottom;
			m_hScroll.Visible = false;
			m_hScroll.ValueChanged += delegate { HorizontalOffset = m_hScroll.Value; };
			this.Controls.Add(m_vScroll);
			this.Controls.Add(m_hScroll);
		}

		#region Properties

		public ColumnList Columns
		{
			get { return m_columns; }
		}

		public DataRowList DataRows
		{
			get { return m_dataRows; }
		}

		public RowList FixedHeaderRows
		{
			get { return m_fixedHeaderRows; }
		}

		public SelectedRowList SelectedRows
		{
			get { return m_selectedRows; }
		}

		public GroupList GroupTemplates
		{
			get { return m_groupTemplates; }
		}

		public SortedColumnList SortedColumns
		{
			get
			{
				m_sortedColumns.Refresh();
				return m_sortedColumns;
			}
		}

		public BorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; Invalidate(); }
		}

		/// <summary>Colour of the lines between cells.</summary>
		public Color GridLineColor
		{
			get { return m_gridLineColor; }
			set { m_gridLineColor = value; Invalidate(); }
		}

		/// <summary>Colour painted under the grid lines (and below the last row).</summary>
		public Color GridLineBackColor
		{
			get { return m_gridLineBackColor; }
			set { m_gridLineBackColor = value; Invalidate(); }
		}

		public Color TreeLineColor
		{
			get { return m_treeLineColor; }
			set { m_treeLineColor = value; Invalidate(); }
		}

		public bool ShowTreeLines
		{
			get { return m_showTreeLines; }
			set { m_showTreeLines = value; Invalidate(); }
		}

		/// <summary>How the cells' text is cut when it does not fit.</summary>
		public StringTrimming Trimming
		{
			get { return m_trimming; }
			set { m_trimming = value; Invalidate(); }
		}

		public string Title
		{
			get { return m_title; }
			set { m_title = value ?? string.Empty; }
		}

		public RowSelectorPane RowSelectorPane
		{
			get { return m_rowSelectorPane; }
		}

		/// <summary>The row every data row is made from (its cells' events and look are copied).</summary>
		public DataRow DataRowTemplate
		{
			get { return m_dataRowTemplate; }
			set
			{
				m_dataRowTemplate = value ?? new DataRow();
				m_dataRowTemplate.m_grid = this;
				RequestBind();
			}
		}

		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				if (m_boundList != null)
				{
					m_boundList.ListChanged -= BoundList_ListChanged;
					m_boundList = null;
				}
				m_dataSource = value;
				// The columns of the source are there as soon as it is set, even between BeginInit and EndInit.
				Bind();
			}
		}

		public Row CurrentRow
		{
			get { return m_currentRow; }
			set
			{
				if (m_currentRow == value)
					return;
				m_currentRow = value;
				Invalidate();
				if (CurrentRowChanged != null)
					CurrentRowChanged(this, EventArgs.Empty);
			}
		}

		public Column CurrentColumn
		{
			get { return m_currentColumn; }
			set
			{
				if (m_currentColumn == value)
					return;
				m_currentColumn = value;
				Invalidate();
			}
		}

		/// <summary>The first row shown below the fixed header rows; setting it scrolls the grid.</summary>
		public Row FirstVisibleRow
		{
			get
			{
				EnsureBound();
				if (m_firstDisplayIndex < m_display.Count)
					return m_display[m_firstDisplayIndex];
				return null;
			}
			set
			{
				EnsureBound();
				int index = m_display.IndexOf(value);
				if (index >= 0)
					FirstDisplayIndex = index;
			}
		}

		internal Column FirstVisibleColumn
		{
			get
			{
				if (m_firstVisibleColumn == null)
				{
					List<Column> visible = m_columns.VisibleColumns;
					if (visible.Count > 0)
						return visible[0];
				}
				return m_firstVisibleColumn;
			}
			set
			{
				List<Column> visible = m_columns.VisibleColumns;
				int x = 0;
				foreach (Column column in visible)
				{
					if (column == value)
					{
						HorizontalOffset = x;
						return;
					}
					x += column.Width;
				}
			}
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public bool AllowCellNavigation
		{
			get { return m_allowCellNavigation; }
			set { m_allowCellNavigation = value; }
		}

		public bool ShowUnlinkedColumns
		{
			get { return m_showUnlinkedColumns; }
			set { m_showUnlinkedColumns = value; }
		}

		public SelectionMode SelectionMode
		{
			get { return m_selectionMode; }
			set
			{
				m_selectionMode = value;
				if (value == SelectionMode.None)
					m_selectedRows.Clear();
			}
		}

		internal Color SelectionBackColor
		{
			get { return m_selectionBackColor; }
			set { m_selectionBackColor = value; Invalidate(); }
		}

		public Color SelectionForeColor
		{
			get { return m_selectionForeColor; }
			set { m_selectionForeColor = value; Invalidate(); }
		}

		/// <summary>The assembly the look is taken from; only stored.</summary>
		public Assembly ResourceAssembly
		{
			get { return m_resourceAssembly; }
			set { m_resourceAssembly = value; }
		}

		public Xceed.UI.UIStyle UIStyle
		{
			get { return m_uiStyle; }
			set { m_uiStyle = value; Invalidate(); }
		}

		public GridScrollBars ScrollBars
		{
			get { return m_scrollBars; }
			set { m_scrollBars = value; LayoutChanged(); }
		}

		#endregion

		#region Initialization and binding

		public void BeginInit()
		{
			m_initCount++;
		}

		public void EndInit()
		{
			if (m_initCount > 0)
				m_initCount--;
			if (m_initCount == 0 && m_bindPending)
				Bind();
			SortChanged();
		}

		private void RequestBind()
		{
			m_bindPending = true;
			if (m_initCount == 0)
				Bind();
		}

		private void EnsureBound()
		{
			if (m_bindPending && m_initCount == 0)
				Bind();
		}

		private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
		{
			RequestBind();
		}

		/// <summary>Builds the columns the source has and one data row per source item.</summary>
		private void Bind()
		{
			m_bindPending = false;
			if (m_dataSource == null)
			{
				foreach (Column column in m_columns)
					column.m_property = null;
				return;
			}
			IList list = ListBindingHelper.GetList(m_dataSource, string.Empty) as IList;
			if (list == null)
			{
				IEnumerable enumerable = ListBindingHelper.GetList(m_dataSource, string.Empty) as IEnumerable;
				list = new ArrayList();
				if (enumerable != null)
				{
					foreach (object item in enumerable)
						list.Add(item);
				}
			}
			IBindingList bindingList = list as IBindingList;
			if (bindingList != null && bindingList != m_boundList)
			{
				if (m_boundList != null)
					m_boundList.ListChanged -= BoundList_ListChanged;
				m_boundList = bindingList;
				m_boundList.ListChanged += BoundList_ListChanged;
			}

			PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
			if (list.Count > 0 && !(list is ITypedList))
				properties = TypeDescriptor.GetProperties(list[0]);
			foreach (PropertyDescriptor pd in properties)
			{
				Column column = m_columns[pd.Name];
				if (column == null)
				{
					column = new Column(pd.Name, pd.PropertyType);
					column.Title = pd.DisplayName;
					m_columns.Add(column);
				}
			}
			foreach (Column column in m_columns)
				column.m_property = properties.Find(column.FieldName, true);

			ClearRowsOnly();
			foreach (object item in list)
			{
				DataRow row = NewDataRow();
				row.m_dataItem = item;
				foreach (Cell cell in row.Cells)
				{
					PropertyDescriptor pd = cell.ParentColumn.m_property;
					if (pd != null)
					{
						object value;
						try
						{
							value = pd.GetValue(item);
						}
						catch (Exception)
						{
							value = null;
						}
						cell.SetValueSilently(value);
					}
				}
				AddRow(row);
			}
			m_dataRows.Renumber();
			SortChanged();
		}

		internal DataRow NewDataRow()
		{
			DataRow row = (DataRow)m_dataRowTemplate.CreateFromTemplate();
			row.OnAddedToGrid(this);
			row.EnsureCells();
			return row;
		}

		private void AddRow(DataRow row)
		{
			if (AddingDataRow != null)
				AddingDataRow(this, new AddingDataRowEventArgs(row));
			row.m_index = m_dataRows.Count;
			m_dataRows.m_items.Add(row);
		}

		internal void CommitNewRow(DataRow row)
		{
			AddRow(row);
			SortChanged();
		}

		internal void RemoveDataRow(DataRow row)
		{
			if (!m_dataRows.m_items.Remove(row))
				return;
			m_dataRows.Renumber();
			if (m_selectedRows.Contains(row))
				m_selectedRows.Remove(row);
			if (m_currentRow == row)
				this.CurrentRow = null;
			SortChanged();
		}

		private void ClearRowsOnly()
		{
			m_dataRows.m_items.Clear();
			bool hadSelection = m_selectedRows.Count > 0;
			m_selectedRows.ClearSilently();
			m_display.Clear();
			m_firstDisplayIndex = 0;
			if (m_currentRow is DataRow || m_currentRow is GroupManagerRow)
				this.CurrentRow = null;
			if (hadSelection)
				Invalidate();
		}

		internal void ClearDataRows()
		{
			ClearRowsOnly();
			LayoutChanged();
		}

		#endregion

		#region Sorting, grouping, layout

		internal void ColumnVisibleChanged(Column column)
		{
			foreach (Row row in m_fixedHeaderRows.m_items)
			{
				CellRow cellRow = row as CellRow;
				ColumnManagerCell cell = cellRow != null ? cellRow.Cells[column] as ColumnManagerCell : null;
				if (cell != null)
					cell.RaiseVisibleChanged();
			}
		}

		internal void ColumnsChanged()
		{
			foreach (DataRow row in m_dataRows.m_items)
				row.EnsureCells();
			foreach (Row row in m_fixedHeaderRows.m_items)
			{
				CellRow cellRow = row as CellRow;
				if (cellRow != null)
					cellRow.EnsureCells();
			}
			LayoutChanged();
		}

		/// <summary>Orders the data rows by the group templates, then by the sorted columns, and puts a header row before each group.</summary>
		internal void SortChanged()
		{
			if (m_initCount > 0)
				return;
			List<Column> sorted = new List<Column>();
			foreach (Column column in m_columns)
			{
				if (column.SortDirection != SortDirection.None)
					sorted.Add(column);
			}
			sorted.Sort(delegate(Column a, Column b)
			{
				int ai = a.SortIndex < 0 ? int.MaxValue : a.SortIndex;
				int bi = b.SortIndex < 0 ? int.MaxValue : b.SortIndex;
				return ai.CompareTo(bi);
			});
			List<Column> groups = new List<Column>();
			foreach (Group group in m_groupTemplates)
			{
				group.m_grid = this;
				Column column = m_columns[group.GroupBy];
				if (column != null)
					groups.Add(column);
			}

			List<DataRow> rows = new List<DataRow>(m_dataRows.m_items);
			Comparison<DataRow> compare = delegate(DataRow a, DataRow b)
			{
				foreach (Column column in groups)
				{
					int c = CompareValues(a.Cells[column].Value, b.Cells[column].Value);
					if (column.SortDirection == SortDirection.Descending)
						c = -c;
					if (c != 0)
						return c;
				}
				foreach (Column column in sorted)
				{
					int c = CompareValues(a.Cells[column].Value, b.Cells[column].Value);
					if (column.SortDirection == SortDirection.Descending)
						c = -c;
					if (c != 0)
						return c;
				}
				return a.Index.CompareTo(b.Index);
			};
			rows.Sort(compare);

			m_display.Clear();
			object[] keys = new object[groups.Count];
			GroupManagerRow[] headers = new GroupManagerRow[groups.Count];
			bool first = true;
			foreach (DataRow row in rows)
			{
				for (int level = 0; level < groups.Count; level++)
				{
					object key = row.Cells[groups[level]].Value;
					if (first || CompareValues(key, keys[level]) != 0)
					{
						for (int deeper = level; deeper < groups.Count; deeper++)
						{
							object k = row.Cells[groups[deeper]].Value;
							keys[deeper] = k;
							Group g = new Group(groups[deeper].FieldName);
							g.m_grid = this;
							g.m_key = k;
							g.m_level = deeper;
							GroupManagerRow header = new GroupManagerRow();
							header.m_group = g;
							header.OnAddedToGrid(this);
							headers[deeper] = header;
							m_display.Add(header);
						}
						break;
					}
				}
				first = false;
				for (int level = 0; level < groups.Count; level++)
					headers[level].m_group.m_rowCount++;
				if (row.Visible)
					m_display.Add(row);
			}
			LayoutChanged();
		}

		private static int CompareValues(object a, object b)
		{
			if (a == DBNull.Value)
				a = null;
			if (b == DBNull.Value)
				b = null;
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (a is string && b is string)
				return string.Compare((string)a, (string)b, StringComparison.CurrentCultureIgnoreCase);
			IComparable ca = a as IComparable;
			if (ca != null && a.GetType() == b.GetType())
				return ca.CompareTo(b);
			return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
		}

		internal void LayoutChanged()
		{
			if (m_initCount > 0 || m_vScroll == null)
				return;
			UpdateScrollBars();
			Invalidate();
		}

		internal int HorizontalOffset
		{
			get { return m_horizontalOffset; }
			set
			{
				int max = Math.Max(0, TotalColumnsWidth - DataAreaWidth);
				value = Math.Max(0, Math.Min(value, max));
				if (m_horizontalOffset == value)
					return;
				Column before = this.FirstVisibleColumn;
				m_horizontalOffset = value;
				m_firstVisibleColumn = ColumnAt(value);
				if (m_hScroll.Visible && m_hScroll.Value != value)
					m_hScroll.Value = Math.Min(value, m_hScroll.Maximum);
				Invalidate();
				if (before != this.FirstVisibleColumn && FirstVisibleColumnChanged != null)
					FirstVisibleColumnChanged(this, EventArgs.Empty);
			}
		}

		private Column ColumnAt(int offset)
		{
			int x = 0;
			foreach (Column column in m_columns.VisibleColumns)
			{
				if (x + column.Width > offset)
					return column;
				x += column.Width;
			}
			return null;
		}

		private int FirstDisplayIndex
		{
			get { return m_firstDisplayIndex; }
			set
			{
				value = Math.Max(0, Math.Min(value, Math.Max(0, m_display.Count - 1)));
				if (m_firstDisplayIndex == value)
					return;
				m_firstDisplayIndex = value;
				if (m_vScroll.Visible && m_vScroll.Value != value)
					m_vScroll.Value = Math.Min(value, m_vScroll.Maximum);
				Invalidate();
			}
		}

		private int TotalColumnsWidth
		{
			get
			{
				int width = 0;
				foreach (Column column in m_columns.VisibleColumns)
					width += column.Width;
				return width;
			}
		}

		private int DataAreaWidth
		{
			get { return Math.Max(0, ClientSize.Width - m_rowSelectorPane.PaintWidth - (m_vScroll.Visible ? m_vScroll.Width : 0)); }
		}

		private int HeaderHeight
		{
			get
			{
				int h = 0;
				foreach (Row row in m_fixedHeaderRows.m_items)
				{
					if (row.Visible)
						h += row.Height;
				}
				return h;
			}
		}

		private int DataAreaHeight
		{
			get { return Math.Max(0, ClientSize.Height - HeaderHeight - (m_hScroll.Visible ? m_hScroll.Height : 0)); }
		}

		/// <summary>How many display rows fit from the given one downwards.</summary>
		private int RowsThatFit(int from)
		{
			int h = DataAreaHeight;
			int n = 0;
			for (int i = from; i < m_display.Count; i++)
			{
				h -= m_display[i].Height;
				if (h < 0)
					break;
				n++;
			}
			return Math.Max(1, n);
		}

		private void UpdateScrollBars()
		{
			bool vAllowed = m_scrollBars != GridScrollBars.None && m_scrollBars != GridScrollBars.Horizontal && m_scrollBars != GridScrollBars.ForcedHorizontal;
			bool hAllowed = m_scrollBars != GridScrollBars.None && m_scrollBars != GridScrollBars.Vertical && m_scrollBars != GridScrollBars.ForcedVertical;
			int totalHeight = 0;
			foreach (Row row in m_display)
				totalHeight += row.Height;
			bool needV = vAllowed && totalHeight > Math.Max(0, ClientSize.Height - HeaderHeight);
			m_vScroll.Visible = needV;
			bool needH = hAllowed && TotalColumnsWidth > DataAreaWidth;
			m_hScroll.Visible = needH;
			if (needV)
			{
				m_vScroll.Minimum = 0;
				int fit = RowsThatFit(Math.Max(0, m_firstDisplayIndex));
				m_vScroll.LargeChange = Math.Max(1, fit);
				m_vScroll.SmallChange = 1;
				m_vScroll.Maximum = Math.Max(0, m_display.Count - 1);
			}
			else
			{
				m_firstDisplayIndex = 0;
			}
			if (needH)
			{
				m_hScroll.Minimum = 0;
				m_hScroll.LargeChange = Math.Max(1, DataAreaWidth);
				m_hScroll.SmallChange = 16;
				m_hScroll.Maximum = Math.Max(0, TotalColumnsWidth - 1);
			}
			else if (m_horizontalOffset != 0)
			{
				m_horizontalOffset = 0;
			}
			if (m_firstDisplayIndex >= m_display.Count)
				m_firstDisplayIndex = Math.Max(0, m_display.Count - 1);
		}

		/// <summary>Scrolls so that the row is within the shown rows.</summary>
		internal void BringIntoView(Row row)
		{
			EnsureBound();
			int index = m_display.IndexOf(row);
			if (index < 0)
				return;
			if (index < m_firstDisplayIndex)
			{
				FirstDisplayIndex = index;
				return;
			}
			int first = m_firstDisplayIndex;
			while (first < index && index >= first + RowsThatFit(first))
				first++;
			FirstDisplayIndex = first;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutChanged();
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureBound();
			Graphics g = e.Graphics;
			using (SolidBrush back = new SolidBrush(m_gridLineBackColor))
				g.FillRectangle(back, ClientRectangle);
			int width = ClientSize.Width - (m_vScroll.Visible ? m_vScroll.Width : 0);
			int selectorWidth = m_rowSelectorPane.PaintWidth;
			int y = 0;
			foreach (Row row in m_fixedHeaderRows.m_items)
			{
				if (!row.Visible)
					continue;
				int h = row.Height;
				int sel = row is CellRow ? selectorWidth : 0;
				if (sel > 0)
					g.FillRectangle(SystemBrushes.Control, 0, y, sel, h);
				PaintRowAt(g, row, new Rectangle(0, y, width, h), sel, true);
				y += h;
			}
			int bottom = ClientSize.Height - (m_hScroll.Visible ? m_hScroll.Height : 0);
			for (int i = m_firstDisplayIndex; i < m_display.Count && y < bottom; i++)
			{
				Row row = m_display[i];
				int h = row.Height;
				int sel = row is DataRow ? selectorWidth : 0;
				PaintRowAt(g, row, new Rectangle(0, y, width, h), sel, row is DataRow);
				y += h;
			}
			for (int i = m_firstDisplayIndex + CountPainted(y); i < m_display.Count; i++)
				m_display[i].DisplayBounds = Rectangle.Empty;
			if (Focused && m_currentRow != null && !m_currentRow.DisplayBounds.IsEmpty)
			{
				Rectangle r = m_currentRow.DisplayBounds;
				ControlPaint.DrawFocusRectangle(g, new Rectangle(selectorWidth, r.Y, Math.Min(width - selectorWidth, TotalColumnsWidth), r.Height));
			}
			if (m_borderStyle == BorderStyle.FixedSingle)
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
			else if (m_borderStyle == BorderStyle.Fixed3D)
				ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
			base.OnPaint(e);
		}

		private int CountPainted(int y)
		{
			int n = 0;
			for (int i = m_firstDisplayIndex; i < m_display.Count; i++)
			{
				if (m_display[i].DisplayBounds.IsEmpty)
					break;
				n++;
			}
			return n;
		}

		private static void PaintRowAt(Graphics g, Row row, Rectangle bounds, int selectorWidth, bool withSelector)
		{
			CellRow cellRow = row as CellRow;
			if (cellRow != null)
				cellRow.EnsureCells();
			row.PaintRow(g, bounds, withSelector ? selectorWidth : 0);
			row.DisplayBounds = new Rectangle(bounds.X + (withSelector ? selectorWidth : 0), bounds.Y, bounds.Width - (withSelector ? selectorWidth : 0), bounds.Height);
		}

		#endregion

		#region Mouse and keyboard

		private Row RowAt(Point p)
		{
			foreach (Row row in m_fixedHeaderRows.m_items)
			{
				if (row.Visible && RowArea(row).Contains(p))
					return row;
			}
			for (int i = m_firstDisplayIndex; i < m_display.Count; i++)
			{
				Row row = m_display[i];
				if (row.DisplayBounds.IsEmpty)
					break;
				if (RowArea(row).Contains(p))
					return row;
			}
			return null;
		}

		private Rectangle RowArea(Row row)
		{
			Rectangle r = row.DisplayBounds;
			return new Rectangle(0, r.Y, Math.Max(r.Right, ClientSize.Width), r.Height);
		}

		private GridElement ElementAt(Point p)
		{
			Row row = RowAt(p);
			if (row == null)
				return null;
			return row.HitTest(p);
		}

		private static Row RowOf(GridElement element)
		{
			Cell cell = element as Cell;
			if (cell != null)
				return cell.ParentRow;
			RowSelector selector = element as RowSelector;
			if (selector != null)
				return selector.Row;
			return element as Row;
		}

		private static MouseEventArgs Relative(MouseEventArgs e, GridElement element)
		{
			return new MouseEventArgs(e.Button, e.Clicks, e.X - element.DisplayBounds.X, e.Y - element.DisplayBounds.Y, e.Delta);
		}

		/// <summary>The column whose header's right edge is under the point (for resizing).</summary>
		private Column ResizeColumnAt(Point p)
		{
			foreach (int dx in new int[] { 0, -4 })
			{
				ColumnManagerCell cell = ElementAt(new Point(p.X + dx, p.Y)) as ColumnManagerCell;
				if (cell != null && Math.Abs(p.X - cell.DisplayBounds.Right) <= 3)
					return cell.ParentColumn;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_resizing != null)
			{
				m_resizing.Width = Math.Max(m_resizing.MinWidth, m_resizeStartWidth + e.X - m_resizeStartX);
				return;
			}
			this.Cursor = e.Button == MouseButtons.None && ResizeColumnAt(e.Location) != null ? Cursors.VSplit : Cursors.Default;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left)
			{
				Column resize = ResizeColumnAt(e.Location);
				if (resize != null)
				{
					m_resizing = resize;
					m_resizeStartX = e.X;
					m_resizeStartWidth = resize.Width;
					return;
				}
			}
			GridElement element = ElementAt(e.Location);
			m_pressed = element;
			if (element == null)
				return;
			Row row = RowOf(element);
			ColumnManagerCell header = element as ColumnManagerCell;
			if (header != null && e.Button == MouseButtons.Left)
				header.SetMouseState(ColumnManagerCellMouseState.Pressed);
			if (row != null && row.CanBeSelected && (e.Button == MouseButtons.Left || !row.IsSelected))
			{
				int index = m_display.IndexOf(row);
				if ((ModifierKeys & Keys.Control) == Keys.Control && m_selectionMode == SelectionMode.MultiExtended)
				{
					row.IsSelected = !row.IsSelected;
					m_anchorIndex = index;
				}
				else if ((ModifierKeys & Keys.Shift) == Keys.Shift && m_selectionMode == SelectionMode.MultiExtended && m_anchorIndex >= 0)
				{
					SelectRange(m_anchorIndex, index);
				}
				else
				{
					SelectOnly(row);
					m_anchorIndex = index;
				}
			}
			if (row != null && (row is DataRow || row is GroupManagerRow))
			{
				Cell cell = element as Cell;
				if (cell != null && m_allowCellNavigation)
					this.CurrentColumn = cell.ParentColumn;
				this.CurrentRow = row;
			}
			MouseEventArgs rel = Relative(e, element);
			element.RaiseMouseDown(rel);
			if (row != null && row != element)
				row.RaiseMouseDown(Relative(e, row));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (m_resizing != null)
			{
				m_resizing = null;
				m_pressed = null;
				return;
			}
			GridElement pressed = m_pressed;
			m_pressed = null;
			ColumnManagerCell header = pressed as ColumnManagerCell;
			if (header != null)
				header.SetMouseState(ColumnManagerCellMouseState.None);
			if (pressed == null)
				return;
			pressed.RaiseMouseUp(Relative(e, pressed));
			Row row = RowOf(pressed);
			if (row != null && row != pressed)
				row.RaiseMouseUp(Relative(e, row));
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (this.Cursor == Cursors.VSplit)
				return;
			GridElement element = ElementAt(e.Location);
			if (element == null)
				return;
			ColumnManagerCell header = element as ColumnManagerCell;
			if (header != null && e.Button == MouseButtons.Left)
				SortBy(header.ParentColumn, (ModifierKeys & Keys.Shift) == Keys.Shift);
			element.RaiseClick(EventArgs.Empty);
			Row row = RowOf(element);
			if (row != null && row != element)
				row.RaiseClick(EventArgs.Empty);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			GridElement element = ElementAt(e.Location);
			if (element == null)
				return;
			element.RaiseDoubleClick(EventArgs.Empty);
			Row row = RowOf(element);
			if (row != null && row != element)
				row.RaiseDoubleClick(EventArgs.Empty);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (m_vScroll.Visible)
				FirstDisplayIndex = Math.Min(m_firstDisplayIndex - e.Delta / 120 * 3, m_vScroll.Maximum);
		}

		/// <summary>A header click sorts by that column, reversing the direction on a second click; with Shift it adds to the sort.</summary>
		private void SortBy(Column column, bool add)
		{
			if (column == null)
				return;
			SortDirection next = column.SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
			BeginInit();
			if (!add)
			{
				foreach (Column other in m_columns)
				{
					if (other != column)
					{
						other.SortDirection = SortDirection.None;
						other.SortIndex = -1;
					}
				}
				column.SortIndex = 0;
			}
			column.SortDirection = next;
			m_initCount--;
			SortChanged();
		}

		private void SelectOnly(Row row)
		{
			m_selectedRows.ClearSilently();
			m_selectedRows.Add(row);
		}

		private void SelectRange(int from, int to)
		{
			if (from > to)
			{
				int t = from;
				from = to;
				to = t;
			}
			m_selectedRows.ClearSilently();
			for (int i = from; i <= to && i < m_display.Count; i++)
			{
				if (m_display[i].CanBeSelected)
					m_selectedRows.m_items.Add(m_display[i]);
			}
			SelectionChanged();
		}

		internal void SelectionChanged()
		{
			Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || m_display.Count == 0)
				return;
			int index = m_display.IndexOf(m_currentRow);
			int target;
			// Only the up, down, page, Home and End keys move the current row. Left, Right and Tab
			// are ignored in this stub, unlike Xceed Grid, where they move the current cell when
			// cell navigation is allowed.
			switch (e.KeyCode)
			{
				case Keys.Up: target = index - 1; break;
				case Keys.Down: target = index + 1; break;
				case Keys.PageUp: target = index - RowsThatFit(m_firstDisplayIndex); break;
				case Keys.PageDown: target = index + RowsThatFit(m_firstDisplayIndex); break;
				case Keys.Home: target = 0; break;
				case Keys.End: target = m_display.Count - 1; break;
				default: return;
			}
			target = Math.Max(0, Math.Min(target, m_display.Count - 1));
			Row row = m_display[target];
			if (e.Shift && m_selectionMode == SelectionMode.MultiExtended && m_anchorIndex >= 0)
				SelectRange(m_anchorIndex, target);
			else if (row.CanBeSelected)
			{
				SelectOnly(row);
				m_anchorIndex = target;
			}
			this.CurrentRow = row;
			row.BringIntoView();
			e.Handled = true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion
	}
}
