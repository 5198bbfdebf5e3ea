// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// rows (data rows, column header rows, group-by band, group headers) and row selectors.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public abstract class Row : GridElement, System.ComponentModel.ISupportInitialize
	{
		internal GridControl m_grid;
		internal int m_index = -1;
		private int m_height = -1;
		private bool m_readOnly;
		private RowSelector m_rowSelector;

		protected Row()
		{
		}

		protected Row(Row template) : base(template)
		{
			if (template == null)
				return;
			m_height = template.m_height;
			m_readOnly = template.m_readOnly;
			m_grid = template.m_grid;
		}

		public override GridControl GridControl
		{
			get { return m_grid; }
		}

		/// <summary>Position of the row in the list that holds it (data rows: in the grid's DataRows).</summary>
		public int Index
		{
			get { return m_index; }
		}

		public virtual int Height
		{
			get
			{
				if (m_height >= 0)
					return m_height;
				return this.DefaultHeight;
			}
			set
			{
				m_height = value;
				if (m_grid != null)
					m_grid.LayoutChanged();
			}
		}

		internal virtual int DefaultHeight
		{
			get { return this.Font.Height + 5; }
		}

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public virtual bool CanBeSelected
		{
			get { return false; }
		}

		public bool IsSelected
		{
			get { return m_grid != null && m_grid.SelectedRows.Contains(this); }
			set
			{
				if (m_grid == null || value == this.IsSelected)
					return;
				if (value)
					m_grid.SelectedRows.Add(this);
				else
					m_grid.SelectedRows.Remove(this);
			}
		}

		public RowSelector RowSelector
		{
			get { return m_rowSelector; }
			set
			{
				m_rowSelector = value;
				if (value != null)
					value.m_row = this;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (m_grid != null)
				m_grid.LayoutChanged();
		}

		/// <summary>Scrolls the grid so that the row is shown.</summary>
		public void BringIntoView()
		{
			if (m_grid != null)
				m_grid.BringIntoView(this);
		}

		/// <summary>Makes a new row from this one used as a template.</summary>
		protected virtual Row CreateInstance()
		{
			return (Row)Activator.CreateInstance(GetType());
		}

		internal Row CreateFromTemplate()
		{
			Row row = CreateInstance();
			if (m_rowSelector != null)
				row.RowSelector = m_rowSelector.CreateFromTemplate(row);
			return row;
		}

		internal virtual void OnAddedToGrid(GridControl grid)
		{
			m_grid = grid;
		}

		internal virtual void PaintRow(Graphics g, Rectangle bounds, int rowSelectorWidth)
		{
			if (rowSelectorWidth > 0)
			{
				Rectangle sel = new Rectangle(bounds.X, bounds.Y, rowSelectorWidth, bounds.Height);
				if (m_rowSelector != null)
					m_rowSelector.Paint(g, sel);
				else
					RowSelector.PaintDefault(g, sel, this);
			}
			Rectangle rest = new Rectangle(bounds.X + rowSelectorWidth, bounds.Y, Math.Max(0, bounds.Width - rowSelectorWidth), bounds.Height);
			Paint(g, rest);
		}

		internal virtual GridElement HitTest(Point p)
		{
			if (m_rowSelector != null && m_rowSelector.DisplayBounds.Contains(p))
				return m_rowSelector;
			return this;
		}
	}

	/// <summary>A row made of one cell per column.</summary>
	public abstract class CellRow : Row
	{
		private readonly CellList m_cells;
		private AutoHeightMode m_autoHeightMode = AutoHeightMode.None;

		protected CellRow()
		{
			m_cells = new CellList(this);
		}

		protected CellRow(CellRow template) : base(template)
		{
			m_cells = new CellList(this);
			if (template != null)
				m_autoHeightMode = template.m_autoHeightMode;
		}

		public CellList Cells
		{
			get
			{
				EnsureCells();
				return m_cells;
			}
		}

		public AutoHeightMode AutoHeightMode
		{
			get { return m_autoHeightMode; }
			set
			{
				m_autoHeightMode = value;
				if (this.GridControl != null)
					this.GridControl.LayoutChanged();
			}
		}

		protected abstract Cell CreateCell(Column parentColumn);

		internal virtual CellRow CellTemplate
		{
			get { return null; }
		}

		/// <summary>Gives the row one cell per column of its grid, each copied from the template's cell when there is one.</summary>
		internal void EnsureCells()
		{
			GridControl grid = this.GridControl;
			if (grid == null)
				return;
			m_cells.Sync(grid.Columns);
		}

		internal Cell MakeCell(Column column)
		{
			Cell cell = CreateCell(column);
			CellRow template = this.CellTemplate;
			if (template != null && template != this)
			{
				Cell tc = template.Cells[column];
				if (tc != null)
					cell.CopyFrom(tc);
			}
			cell.m_row = this;
			return cell;
		}

		internal override int DefaultHeight
		{
			get
			{
				int h = base.DefaultHeight;
				if (m_autoHeightMode == AutoHeightMode.None || this.GridControl == null)
					return h;
				foreach (Cell cell in this.Cells)
				{
					if (!cell.ParentColumn.Visible)
						continue;
					int fitted = cell.GetFittedHeight();
					if (fitted > h)
						h = fitted;
				}
				return h;
			}
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			GridControl grid = this.GridControl;
			if (grid == null)
				return;
			int x = -grid.HorizontalOffset;
			foreach (Column column in grid.Columns.VisibleColumns)
			{
				Cell cell = this.Cells[column];
				Rectangle r = new Rectangle(x, 0, column.Width, e.ClientRectangle.Height);
				x += column.Width;
				if (cell == null || r.Right < 0 || r.Left > e.ClientRectangle.Width)
					continue;
				Rectangle abs = new Rectangle(r.X + this.DisplayBounds.X, r.Y + this.DisplayBounds.Y, r.Width, r.Height);
				GraphicsStateKeeper.PaintChild(e.Graphics, cell, r, abs);
			}
		}

		internal override GridElement HitTest(Point p)
		{
			GridElement hit = base.HitTest(p);
			if (hit != this)
				return hit;
			foreach (Cell cell in this.Cells)
			{
				if (cell.ParentColumn.Visible && cell.DisplayBounds.Contains(p))
					return cell;
			}
			return this;
		}
	}

	internal static class GraphicsStateKeeper
	{
		/// <summary>Paints a child element at r (relative to the current transform) and records its bounds in grid coordinates.</summary>
		internal static void PaintChild(Graphics g, GridElement element, Rectangle r, Rectangle absolute)
		{
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			try
			{
				element.Paint(g, r);
			}
			finally
			{
				g.Restore(state);
				element.DisplayBounds = absolute;
			}
		}
	}

	public class DataRow : CellRow
	{
		private DataRow m_template;
		internal object m_dataItem;
		internal bool m_pending;

		public DataRow()
		{
		}

		protected DataRow(DataRow template) : base(template)
		{
			m_template = template;
		}

		protected override Row CreateInstance()
		{
			return new DataRow(this);
		}

		protected override Cell CreateCell(Column parentColumn)
		{
			return new DataCell(parentColumn);
		}

		internal override CellRow CellTemplate
		{
			get { return m_template; }
		}

		/// <summary>The item of the grid's data source that this row shows.</summary>
		public object SourceObject
		{
			get { return m_dataItem; }
		}

		public override bool CanBeSelected
		{
			get { return true; }
		}

		internal override Color PaintBackColor
		{
			get
			{
				GridControl grid = this.GridControl;
				if (grid != null && this.IsSelected)
					return grid.SelectionBackColor;
				return this.BackColor;
			}
		}

		/// <summary>Ends the edition of a row given by DataRows.AddNew(): the row joins the grid.</summary>
		public void EndEdit()
		{
			if (m_pending && this.GridControl != null)
			{
				m_pending = false;
				this.GridControl.CommitNewRow(this);
			}
		}

		/// <summary>
		/// This stub leaves BeginEdit empty, so calling it changes nothing. In Xceed Grid,
		/// BeginEdit puts the row into edit mode.
		/// </summary>
		public void BeginEdit()
		{
		}

		public void Remove()
		{
			if (this.GridControl != null)
				this.GridControl.DataRows.RemoveRow(this);
		}
	}

	public class ColumnManagerRow : CellRow
	{
		public ColumnManagerRow()
		{
		}

		protected ColumnManagerRow(ColumnManagerRow template) : base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return (Row)Activator.CreateInstance(GetType());
		}

		protected override Cell CreateCell(Column parentColumn)
		{
			return new ColumnManagerCell(parentColumn);
		}

		internal override Color DefaultBackColor
		{
			get { return SystemColors.Control; }
		}
	}

	/// <summary>The band above the headers that names the grouped columns.</summary>
	public class GroupByRow : Row
	{
		public GroupByRow()
		{
		}

		internal override Color DefaultBackColor
		{
			get { return SystemColors.ControlDark; }
		}

		internal override int DefaultHeight
		{
			get { return this.Font.Height + 12; }
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			GridControl grid = this.GridControl;
			if (grid == null)
				return;
			int x = 4;
			foreach (Group group in grid.GroupTemplates)
			{
				Column column = grid.Columns[group.GroupBy];
				string text = column != null ? column.Title : group.GroupBy;
				Size size = TextRenderer.MeasureText(text, this.Font);
				Rectangle r = new Rectangle(x, 3, size.Width + 8, e.ClientRectangle.Height - 6);
				e.Graphics.FillRectangle(SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r);
				TextRenderer.DrawText(e.Graphics, text, this.Font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
				x = r.Right + 6;
			}
		}
	}

	/// <summary>The header row of a group: shows the group's value and the number of its rows.</summary>
	public class GroupManagerRow : Row
	{
		internal Group m_group;

		public GroupManagerRow()
		{
		}

		public Group ParentGroup
		{
			get { return m_group; }
		}

		public override bool CanBeSelected
		{
			get { return false; }
		}

		internal override Color DefaultBackColor
		{
			get { return SystemColors.Control; }
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			if (m_group == null)
				return;
			Rectangle r = e.ClientRectangle;
			int indent = 4 + 16 * m_group.Level;
			r.X += indent;
			r.Width -= indent;
			string text = m_group.Title + " (" + m_group.RowCount + ")";
			using (Font bold = new Font(this.Font, FontStyle.Bold))
				TextRenderer.DrawText(e.Graphics, text, bold, r, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			e.Graphics.DrawLine(SystemPens.ControlDark, e.ClientRectangle.Left, e.ClientRectangle.Bottom - 1, e.ClientRectangle.Right, e.ClientRectangle.Bottom - 1);
		}
	}

	/// <summary>The small box at the left of a row; each row gets its own copy of the template through CreateInstance.</summary>
	public class RowSelector : GridElement
	{
		internal Row m_row;

		public RowSelector()
		{
		}

		protected RowSelector(RowSelector template, Row parentRow) : base(template)
		{
			m_row = parentRow;
		}

		public override GridControl GridControl
		{
			get { return m_row != null ? m_row.GridControl : null; }
		}

		public Row Row
		{
			get { return m_row; }
		}

		protected virtual RowSelector CreateInstance(Row parentRow)
		{
			return new RowSelector(this, parentRow);
		}

		internal RowSelector CreateFromTemplate(Row row)
		{
			RowSelector selector = CreateInstance(row);
			selector.m_row = row;
			return selector;
		}

		internal override Color DefaultBackColor
		{
			get { return SystemColors.Control; }
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			PaintMarker(e.Graphics, e.ClientRectangle, m_row);
		}

		internal static void PaintDefault(Graphics g, Rectangle bounds, Row row)
		{
			g.FillRectangle(SystemBrushes.Control, bounds);
			Rectangle r = new Rectangle(0, 0, bounds.Width, bounds.Height);
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.TranslateTransform(bounds.X, bounds.Y);
			PaintMarker(g, r, row);
			g.Restore(state);
		}

		private static void PaintMarker(Graphics g, Rectangle r, Row row)
		{
			g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
			g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
			if (row != null && row.GridControl != null && row.GridControl.CurrentRow == row)
			{
				int cy = r.Top + r.Height / 2;
				int cx = r.Left + r.Width / 2 - 2;
				Point[] arrow = { new Point(cx, cy - 4), new Point(cx + 4, cy), new Point(cx, cy + 4) };
				g.FillPolygon(SystemBrushes.ControlText, arrow);
			}
		}
	}

	/// <summary>The column of row selectors at the left of the grid.</summary>
	public class RowSelectorPane
	{
		private readonly GridControl m_grid;
		private int m_width = 18;
		private bool m_visible = true;
		private Color m_backColor = SystemColors.Control;

		internal RowSelectorPane(GridControl grid)
		{
			m_grid = grid;
		}

		public int Width
		{
			get { return m_width; }
			set { m_width = value; m_grid.LayoutChanged(); }
		}

		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; m_grid.LayoutChanged(); }
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; m_grid.Invalidate(); }
		}

		internal int PaintWidth
		{
			get { return m_visible ? m_width : 0; }
		}
	}
}
