// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// the grid's lists of columns, cells, rows, selected rows and groups.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid.Collections
{
	/// <summary>Common read side of the grid's lists.</summary>
	public abstract class GridList<T> : IList where T : class
	{
		internal readonly List<T> m_items = new List<T>();

		public int Count
		{
			get { return m_items.Count; }
		}

		public T this[int index]
		{
			get { return m_items[index]; }
		}

		public bool Contains(T item)
		{
			return m_items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return m_items.IndexOf(item);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.ToArray().GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)m_items).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return m_items; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }

		object IList.this[int index]
		{
			get { return m_items[index]; }
			set { throw new NotSupportedException(); }
		}

		int IList.Add(object value)
		{
			InsertItem(m_items.Count, (T)value);
			return m_items.Count - 1;
		}

		void IList.Clear()
		{
			ClearItems();
		}

		bool IList.Contains(object value)
		{
			return m_items.Contains(value as T);
		}

		int IList.IndexOf(object value)
		{
			return m_items.IndexOf(value as T);
		}

		void IList.Insert(int index, object value)
		{
			InsertItem(index, (T)value);
		}

		void IList.Remove(object value)
		{
			RemoveItem(value as T);
		}

		void IList.RemoveAt(int index)
		{
			RemoveItem(m_items[index]);
		}

		internal virtual void InsertItem(int index, T item)
		{
			m_items.Insert(index, item);
		}

		internal virtual void RemoveItem(T item)
		{
			m_items.Remove(item);
		}

		internal virtual void ClearItems()
		{
			m_items.Clear();
		}
	}

	public class ColumnList : GridList<Column>
	{
		private readonly GridControl m_grid;

		internal ColumnList(GridControl grid)
		{
			m_grid = grid;
		}

		public Column this[string fieldName]
		{
			get
			{
				foreach (Column column in m_items)
				{
					if (string.Equals(column.FieldName, fieldName, StringComparison.Ordinal))
						return column;
				}
				foreach (Column column in m_items)
				{
					if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return column;
				}
				return null;
			}
		}

		/// <summary>Position of the column of that field name, or -1.</summary>
		public int IndexOf(string fieldName)
		{
			return m_items.IndexOf(this[fieldName]);
		}

		public int Add(Column column)
		{
			InsertItem(m_items.Count, column);
			return m_items.Count - 1;
		}

		public void AddRange(Column[] columns)
		{
			foreach (Column column in columns)
				InsertItem(m_items.Count, column);
		}

		public void Insert(int index, Column column)
		{
			InsertItem(index, column);
		}

		public void Remove(Column column)
		{
			RemoveItem(column);
		}

		public void Clear()
		{
			ClearItems();
		}

		internal override void InsertItem(int index, Column item)
		{
			item.m_grid = m_grid;
			base.InsertItem(index, item);
			Renumber();
			if (item.RawVisibleIndex < 0 || item.RawVisibleIndex >= m_items.Count)
				item.SetVisibleIndex(MaxVisibleIndex() + 1);
			m_grid.ColumnsChanged();
		}

		internal override void RemoveItem(Column item)
		{
			if (item == null)
				return;
			base.RemoveItem(item);
			item.m_grid = null;
			Renumber();
			CompactVisibleIndexes();
			m_grid.ColumnsChanged();
		}

		internal override void ClearItems()
		{
			foreach (Column column in m_items)
				column.m_grid = null;
			base.ClearItems();
			m_grid.ColumnsChanged();
		}

		private void Renumber()
		{
			for (int i = 0; i < m_items.Count; i++)
				m_items[i].m_index = i;
		}

		private int MaxVisibleIndex()
		{
			int max = -1;
			foreach (Column column in m_items)
			{
				if (column.RawVisibleIndex >= 0 && column.RawVisibleIndex < m_items.Count && column.RawVisibleIndex > max)
					max = column.RawVisibleIndex;
			}
			return max;
		}

		private List<Column> InDisplayOrder()
		{
			List<Column> list = new List<Column>(m_items);
			list.Sort(delegate(Column a, Column b)
			{
				int c = a.VisibleIndex.CompareTo(b.VisibleIndex);
				return c != 0 ? c : a.Index.CompareTo(b.Index);
			});
			return list;
		}

		private void CompactVisibleIndexes()
		{
			List<Column> list = InDisplayOrder();
			for (int i = 0; i < list.Count; i++)
				list[i].SetVisibleIndex(i);
		}

		/// <summary>Moves a column to a display position; the others shift to make room.</summary>
		internal void MoveVisibleIndex(Column column, int value)
		{
			List<Column> list = InDisplayOrder();
			list.Remove(column);
			if (value < 0)
				value = 0;
			if (value > list.Count)
				value = list.Count;
			list.Insert(value, column);
			for (int i = 0; i < list.Count; i++)
				list[i].SetVisibleIndex(i);
			m_grid.LayoutChanged();
		}

		internal int NextSortIndex(Column except)
		{
			int max = -1;
			foreach (Column column in m_items)
			{
				if (column != except && column.SortDirection != SortDirection.None && column.SortIndex > max)
					max = column.SortIndex;
			}
			return max + 1;
		}

		/// <summary>The visible columns in display order.</summary>
		internal List<Column> VisibleColumns
		{
			get
			{
				List<Column> list = InDisplayOrder();
				list.RemoveAll(delegate(Column c) { return !c.Visible; });
				return list;
			}
		}
	}

	public class CellList : GridList<Cell>
	{
		private readonly CellRow m_row;

		internal CellList(CellRow row)
		{
			m_row = row;
		}

		public Cell this[string fieldName]
		{
			get
			{
				GridControl grid = m_row.GridControl;
				if (grid == null)
					return null;
				Column column = grid.Columns[fieldName];
				return column != null ? this[column] : null;
			}
		}

		public Cell this[Column column]
		{
			get
			{
				foreach (Cell cell in m_items)
				{
					if (cell.ParentColumn == column)
						return cell;
				}
				return null;
			}
		}

		/// <summary>Adds a cell made by the designer; it takes the place of its column's cell once Cell.Initialize has named the column.</summary>
		public int Add(Cell cell)
		{
			cell.m_row = m_row;
			m_added.Add(cell);
			if (m_row.GridControl != null)
				Sync(m_row.GridControl.Columns);
			return m_items.Contains(cell) ? m_items.IndexOf(cell) : m_items.Count + m_added.IndexOf(cell);
		}

		// Cells added by the designer and not yet matched to a column.
		private readonly List<Cell> m_added = new List<Cell>();

		/// <summary>One cell per column, in the order of the columns.</summary>
		internal void Sync(ColumnList columns)
		{
			bool same = m_added.Count == 0 && m_items.Count == columns.Count;
			for (int i = 0; same && i < columns.Count; i++)
				same = m_items[i].ParentColumn == columns[i];
			if (same)
				return;
			List<Cell> cells = new List<Cell>();
			foreach (Column column in columns)
			{
				Cell cell = m_added.Find(delegate(Cell c) { return c.ParentColumn == column; });
				if (cell != null)
					m_added.Remove(cell);
				else
					cell = m_items.Find(delegate(Cell c) { return c.ParentColumn == column; });
				cells.Add(cell ?? m_row.MakeCell(column));
			}
			m_items.Clear();
			m_items.AddRange(cells);
		}
	}

	/// <summary>The data rows of the grid, in the order of its source.</summary>
	public class DataRowList : GridList<DataRow>
	{
		private readonly GridControl m_grid;

		internal DataRowList(GridControl grid)
		{
			m_grid = grid;
		}

		/// <summary>A new row made from the grid's template; it joins the grid on EndEdit().</summary>
		public DataRow AddNew()
		{
			DataRow row = m_grid.NewDataRow();
			row.m_pending = true;
			return row;
		}

		public void Clear()
		{
			m_grid.ClearDataRows();
		}

		internal void RemoveRow(DataRow row)
		{
			m_grid.RemoveDataRow(row);
		}

		internal void Renumber()
		{
			for (int i = 0; i < m_items.Count; i++)
				m_items[i].m_index = i;
		}
	}

	/// <summary>Fixed header or footer rows.</summary>
	public class RowList : GridList<Row>
	{
		private readonly GridControl m_grid;

		internal RowList(GridControl grid)
		{
			m_grid = grid;
		}

		public int Add(Row row)
		{
			InsertItem(m_items.Count, row);
			return m_items.Count - 1;
		}

		public void AddRange(Row[] rows)
		{
			foreach (Row row in rows)
				InsertItem(m_items.Count, row);
		}

		public void Insert(int index, Row row)
		{
			InsertItem(index, row);
		}

		public void Remove(Row row)
		{
			RemoveItem(row);
		}

		public void Clear()
		{
			ClearItems();
		}

		internal override void InsertItem(int index, Row item)
		{
			base.InsertItem(index, item);
			item.OnAddedToGrid(m_grid);
			Renumber();
			m_grid.LayoutChanged();
		}

		internal override void RemoveItem(Row item)
		{
			base.RemoveItem(item);
			Renumber();
			m_grid.LayoutChanged();
		}

		internal override void ClearItems()
		{
			base.ClearItems();
			m_grid.LayoutChanged();
		}

		private void Renumber()
		{
			for (int i = 0; i < m_items.Count; i++)
				m_items[i].m_index = i;
		}
	}

	public class SelectedRowList : GridList<Row>
	{
		private readonly GridControl m_grid;

		internal SelectedRowList(GridControl grid)
		{
			m_grid = grid;
		}

		public int Add(Row row)
		{
			if (row == null || m_items.Contains(row))
				return m_items.IndexOf(row);
			if (m_grid.SelectionMode == System.Windows.Forms.SelectionMode.None)
				return -1;
			if (m_grid.SelectionMode == System.Windows.Forms.SelectionMode.One)
				m_items.Clear();
			m_items.Add(row);
			m_grid.SelectionChanged();
			return m_items.Count - 1;
		}

		public void AddRange(Row[] rows)
		{
			foreach (Row row in rows)
				Add(row);
		}

		public void Remove(Row row)
		{
			if (m_items.Remove(row))
				m_grid.SelectionChanged();
		}

		public void Clear()
		{
			if (m_items.Count == 0)
				return;
			m_items.Clear();
			m_grid.SelectionChanged();
		}

		internal void ClearSilently()
		{
			m_items.Clear();
		}

		internal override void InsertItem(int index, Row item)
		{
			Add(item);
		}

		internal override void RemoveItem(Row item)
		{
			Remove(item);
		}

		internal override void ClearItems()
		{
			Clear();
		}
	}

	/// <summary>The columns the grid sorts by, in order.</summary>
	public class SortedColumnList : GridList<Column>
	{
		private readonly GridControl m_grid;

		internal SortedColumnList(GridControl grid)
		{
			m_grid = grid;
		}

		internal void Refresh()
		{
			m_items.Clear();
			foreach (Column column in m_grid.Columns)
			{
				if (column.SortDirection != SortDirection.None)
					m_items.Add(column);
			}
			m_items.Sort(delegate(Column a, Column b) { return a.SortIndex.CompareTo(b.SortIndex); });
		}

		/// <summary>Sorts also by this column, after the ones already sorted (ascending unless it has a direction).</summary>
		public int Add(Column column)
		{
			if (column == null)
				return -1;
			Refresh();
			if (!m_items.Contains(column))
			{
				column.SortIndex = m_items.Count;
				if (column.SortDirection == SortDirection.None)
					column.SortDirection = SortDirection.Ascending;
				Refresh();
			}
			return m_items.IndexOf(column);
		}

		public int Add(string fieldName)
		{
			return Add(m_grid.Columns[fieldName]);
		}

		public void AddRange(Column[] columns)
		{
			foreach (Column column in columns)
				Add(column);
		}

		public void Remove(Column column)
		{
			column.SortDirection = SortDirection.None;
			Refresh();
		}

		/// <summary>No column sorts any more.</summary>
		public void Clear()
		{
			foreach (Column column in m_grid.Columns)
				column.SortDirection = SortDirection.None;
			m_items.Clear();
		}
	}

	public class ReadOnlyGroupList : GridList<Group>
	{
		internal ReadOnlyGroupList()
		{
		}
	}

	/// <summary>The grid's group templates: each groups the rows by one field.</summary>
	public class GroupList : ReadOnlyGroupList
	{
		private readonly GridControl m_grid;

		internal GroupList(GridControl grid)
		{
			m_grid = grid;
		}

		public int Add(Group group)
		{
			InsertItem(m_items.Count, group);
			return m_items.Count - 1;
		}

		public void Remove(Group group)
		{
			RemoveItem(group);
		}

		public void Clear()
		{
			ClearItems();
		}

		internal override void InsertItem(int index, Group item)
		{
			base.InsertItem(index, item);
			m_grid.SortChanged();
		}

		internal override void RemoveItem(Group item)
		{
			base.RemoveItem(item);
			m_grid.SortChanged();
		}

		internal override void ClearItems()
		{
			base.ClearItems();
			m_grid.SortChanged();
		}
	}
}
