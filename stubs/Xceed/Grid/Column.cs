// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// a grid column (field, title, width, order, sorting, alignment, cell viewer).
using System;
using System.ComponentModel;

namespace Xceed.Grid
{
	public class Column
	{
		internal GridControl m_grid;
		internal PropertyDescriptor m_property;
		internal int m_index = -1;
		private string m_fieldName;
		private Type m_dataType;
		private string m_title;
		private int m_width = 75;
		private int m_minWidth = 5;
		private bool m_visible = true;
		private int m_visibleIndex = -1;
		private bool m_readOnly;
		private SortDirection m_sortDirection = SortDirection.None;
		private int m_sortIndex = -1;
		private HorizontalAlignment m_horizontalAlignment = HorizontalAlignment.None;
		private string m_formatSpecifier = string.Empty;
		private object m_tag;
		private ICellViewer m_cellViewer;

		public event EventHandler WidthChanged;
		public event EventHandler VisibleChanged;
		public event EventHandler VisibleIndexChanged;

		public Column()
			: this(string.Empty, typeof(string))
		{
		}

		public Column(string fieldName)
			: this(fieldName, typeof(string))
		{
		}

		public Column(string fieldName, Type dataType)
		{
			m_fieldName = fieldName;
			m_dataType = dataType;
		}

		/// <summary>Sets the field and type of a column made by the designer.</summary>
		public void Initialize(string fieldName, Type dataType)
		{
			m_fieldName = fieldName;
			m_dataType = dataType;
			if (m_grid != null)
				m_grid.ColumnsChanged();
		}

		public GridControl GridControl
		{
			get { return m_grid; }
		}

		public string FieldName
		{
			get { return m_fieldName; }
			set { m_fieldName = value; }
		}

		public Type DataType
		{
			get { return m_dataType; }
			set { m_dataType = value; }
		}

		public string Title
		{
			get { return m_title ?? m_fieldName; }
			set { m_title = value; Invalidate(); }
		}

		public int Index
		{
			get { return m_index; }
		}

		public int Width
		{
			get { return m_width; }
			set
			{
				int width = Math.Max(value, m_minWidth);
				if (m_width == width)
					return;
				m_width = width;
				if (WidthChanged != null)
					WidthChanged(this, EventArgs.Empty);
				Changed();
			}
		}

		public int MinWidth
		{
			get { return m_minWidth; }
			set { m_minWidth = value; }
		}

		public bool Visible
		{
			get { return m_visible; }
			set
			{
				if (m_visible == value)
					return;
				m_visible = value;
				if (VisibleChanged != null)
					VisibleChanged(this, EventArgs.Empty);
				if (m_grid != null)
					m_grid.ColumnVisibleChanged(this);
				Changed();
			}
		}

		/// <summary>Display position among the grid's columns.</summary>
		public int VisibleIndex
		{
			get { return m_visibleIndex < 0 ? m_index : m_visibleIndex; }
			set
			{
				if (m_grid != null)
				{
					m_grid.Columns.MoveVisibleIndex(this, value);
				}
				else
				{
					m_visibleIndex = value;
				}
			}
		}

		internal void SetVisibleIndex(int value)
		{
			if (m_visibleIndex == value)
				return;
			m_visibleIndex = value;
			if (VisibleIndexChanged != null)
				VisibleIndexChanged(this, EventArgs.Empty);
		}

		internal int RawVisibleIndex
		{
			get { return m_visibleIndex; }
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public SortDirection SortDirection
		{
			get { return m_sortDirection; }
			set
			{
				if (m_sortDirection == value)
					return;
				m_sortDirection = value;
				if (value != SortDirection.None && m_sortIndex < 0 && m_grid != null)
					m_sortIndex = m_grid.Columns.NextSortIndex(this);
				if (value == SortDirection.None)
					m_sortIndex = -1;
				Resort();
			}
		}

		public int SortIndex
		{
			get { return m_sortIndex; }
			set
			{
				if (m_sortIndex == value)
					return;
				m_sortIndex = value;
				Resort();
			}
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return m_horizontalAlignment; }
			set { m_horizontalAlignment = value; Invalidate(); }
		}

		public string FormatSpecifier
		{
			get { return m_formatSpecifier; }
			set { m_formatSpecifier = value; Invalidate(); }
		}

		/// <summary>Paints the column's cells and gives their fitted size in place of the cell's text (null: the text).</summary>
		public ICellViewer CellViewer
		{
			get { return m_cellViewer; }
			set { m_cellViewer = value; Changed(); }
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public override string ToString()
		{
			return this.Title;
		}

		private void Invalidate()
		{
			if (m_grid != null)
				m_grid.Invalidate();
		}

		private void Changed()
		{
			if (m_grid != null)
				m_grid.LayoutChanged();
		}

		private void Resort()
		{
			if (m_grid != null)
				m_grid.SortChanged();
		}
	}
}
