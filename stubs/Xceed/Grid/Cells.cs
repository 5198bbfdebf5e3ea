// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// cells of data rows and of column header rows.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public abstract class Cell : GridElement
	{
		private Column m_column;
		private string m_fieldName;
		internal CellRow m_row;
		private object m_value;
		private bool m_readOnly;
		private HorizontalAlignment m_horizontalAlignment = HorizontalAlignment.None;

		protected Cell()
		{
		}

		protected Cell(Column parentColumn)
		{
			m_column = parentColumn;
		}

		/// <summary>Links a cell made by the designer to the column of that field name.</summary>
		public void Initialize(string fieldName)
		{
			m_fieldName = fieldName;
			m_column = null;
		}

		internal void CopyFrom(Cell template)
		{
			CopyTemplate(template);
		}

		internal virtual void CopyTemplate(Cell template)
		{
			GridElementCopier.Copy(template, this);
			m_readOnly = template.m_readOnly;
			m_horizontalAlignment = template.m_horizontalAlignment;
		}

		public override GridControl GridControl
		{
			get { return m_row != null ? m_row.GridControl : (m_column != null ? m_column.GridControl : null); }
		}

		public Column ParentColumn
		{
			get
			{
				if (m_column == null && m_fieldName != null && m_row != null && m_row.GridControl != null)
					m_column = m_row.GridControl.Columns[m_fieldName];
				return m_column;
			}
		}

		public CellRow ParentRow
		{
			get { return m_row; }
		}

		public string FieldName
		{
			get { return this.ParentColumn != null ? this.ParentColumn.FieldName : (m_fieldName ?? string.Empty); }
		}

		public virtual object Value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				Invalidate();
			}
		}

		internal void SetValueSilently(object value)
		{
			m_value = value;
		}

		public bool ReadOnly
		{
			get { return m_readOnly || (this.ParentColumn != null && this.ParentColumn.ReadOnly); }
			set { m_readOnly = value; }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				if (m_horizontalAlignment != HorizontalAlignment.None)
					return m_horizontalAlignment;
				return this.ParentColumn != null ? this.ParentColumn.HorizontalAlignment : HorizontalAlignment.None;
			}
			set { m_horizontalAlignment = value; Invalidate(); }
		}

		public override Font Font
		{
			get
			{
				Font own = base.FontOrNull;
				if (own != null)
					return own;
				if (m_row != null)
					return m_row.Font;
				return base.Font;
			}
			set { base.Font = value; }
		}

		internal override Color DefaultForeColor
		{
			get { return m_row != null ? m_row.ForeColor : base.DefaultForeColor; }
		}

		internal override Color DefaultBackColor
		{
			get { return m_row != null ? m_row.PaintBackColor : base.DefaultBackColor; }
		}

		/// <summary>A selected data row shows the grid's selection colour over its cells' own.</summary>
		internal override Color PaintBackColor
		{
			get
			{
				GridControl grid = this.GridControl;
				if (grid != null && m_row is DataRow && m_row.IsSelected)
					return grid.SelectionBackColor;
				return this.BackColor;
			}
		}

		/// <summary>The text the cell shows: its value formatted by the column's format specifier.</summary>
		public virtual string GetTextToPaint()
		{
			object value = this.Value;
			if (value == null || value == DBNull.Value)
				return string.Empty;
			string format = this.ParentColumn != null ? this.ParentColumn.FormatSpecifier : null;
			IFormattable formattable = value as IFormattable;
			if (!string.IsNullOrEmpty(format) && formattable != null)
				return formattable.ToString(format, CultureInfo.CurrentCulture);
			if (value is bool)
				return (bool)value ? "Да" : "Нет";
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		private ICellViewer CellViewer
		{
			get { return this.ParentColumn != null ? this.ParentColumn.CellViewer : null; }
		}

		public int GetFittedWidth()
		{
			if (this.CellViewer != null)
				return this.CellViewer.GetFittedWidth(this);
			return TextRenderer.MeasureText(GetTextToPaint(), this.Font).Width + 6;
		}

		public int GetFittedHeight()
		{
			if (this.CellViewer != null)
				return this.CellViewer.GetFittedHeight(this, m_row != null ? m_row.AutoHeightMode : AutoHeightMode.None);
			int width = this.ParentColumn != null ? Math.Max(1, this.ParentColumn.Width - 4) : 100;
			TextFormatFlags flags = TextFormatFlags.WordBreak;
			return TextRenderer.MeasureText(GetTextToPaint(), this.Font, new Size(width, int.MaxValue), flags).Height + 5;
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			if (this.CellViewer != null && this.CellViewer.PaintCellValue(e, this))
			{
				PaintGridLines(e);
				return;
			}
			Rectangle r = Rectangle.Inflate(e.ClientRectangle, -2, 0);
			TextFormatFlags flags = TextFormatFlags.NoPrefix;
			GridControl grid = this.GridControl;
			StringTrimming trimming = grid != null ? grid.Trimming : StringTrimming.EllipsisCharacter;
			if (trimming == StringTrimming.EllipsisCharacter || trimming == StringTrimming.EllipsisWord)
				flags |= TextFormatFlags.EndEllipsis;
			else if (trimming == StringTrimming.EllipsisPath)
				flags |= TextFormatFlags.PathEllipsis;
			if (m_row != null && m_row.AutoHeightMode != AutoHeightMode.None)
				flags |= TextFormatFlags.WordBreak | TextFormatFlags.Top;
			else
				flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
			switch (this.HorizontalAlignment)
			{
				case HorizontalAlignment.Center: flags |= TextFormatFlags.HorizontalCenter; break;
				case HorizontalAlignment.Right: flags |= TextFormatFlags.Right; break;
				default: flags |= TextFormatFlags.Left; break;
			}
			TextRenderer.DrawText(e.Graphics, GetTextToPaint(), this.Font, r, this.PaintForeColor, flags);
			PaintGridLines(e);
		}

		internal virtual Color PaintForeColor
		{
			get { return this.ForeColor; }
		}

		internal virtual void PaintGridLines(GridPaintEventArgs e)
		{
			Rectangle r = e.ClientRectangle;
			GridControl grid = this.GridControl;
			Color color = grid != null ? grid.GridLineColor : SystemColors.ControlLight;
			if (color.A == 0)
				return;
			using (Pen pen = new Pen(color))
			{
				e.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
				e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
			}
		}
	}

	internal static class GridElementCopier
	{
		internal static void Copy(GridElement from, GridElement to)
		{
			to.CopyLookAndEvents(from);
		}
	}

	public class DataCell : Cell
	{
		public DataCell()
		{
		}

		public DataCell(Column parentColumn) : base(parentColumn)
		{
		}

		internal override Color PaintForeColor
		{
			get
			{
				GridControl grid = this.GridControl;
				if (grid != null && this.ParentRow != null && this.ParentRow.IsSelected)
					return grid.SelectionForeColor;
				return this.ForeColor;
			}
		}

		/// <summary>Setting the value of a bound row writes it to the source object too.</summary>
		public override object Value
		{
			get { return base.Value; }
			set
			{
				base.Value = value;
				DataRow row = this.ParentRow as DataRow;
				if (row != null && row.m_dataItem != null && this.ParentColumn != null)
				{
					PropertyDescriptor pd = this.ParentColumn.m_property;
					if (pd != null && !pd.IsReadOnly)
					{
						try
						{
							pd.SetValue(row.m_dataItem, value == null || pd.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType, CultureInfo.CurrentCulture));
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	}

	public class ColumnManagerCell : Cell
	{
		private ColumnManagerCellMouseState m_mouseState = ColumnManagerCellMouseState.None;

		public event EventHandler VisibleChanged;

		public ColumnManagerCell()
		{
		}

		public ColumnManagerCell(Column parentColumn) : base(parentColumn)
		{
		}

		public ColumnManagerCellMouseState MouseState
		{
			get { return m_mouseState; }
		}

		internal void SetMouseState(ColumnManagerCellMouseState state)
		{
			if (m_mouseState == state)
				return;
			m_mouseState = state;
			Invalidate();
		}

		internal void RaiseVisibleChanged()
		{
			if (VisibleChanged != null)
				VisibleChanged(this, EventArgs.Empty);
		}

		internal override void CopyTemplate(Cell template)
		{
			base.CopyTemplate(template);
			ColumnManagerCell t = template as ColumnManagerCell;
			if (t != null)
				VisibleChanged = t.VisibleChanged;
		}

		public override object Value
		{
			get { return this.ParentColumn != null ? this.ParentColumn.Title : base.Value; }
			set { base.Value = value; }
		}

		internal override Color DefaultBackColor
		{
			get { return SystemColors.Control; }
		}

		protected override void PaintBackground(GridPaintEventArgs e)
		{
			Rectangle r = e.ClientRectangle;
			Color back = m_mouseState == ColumnManagerCellMouseState.Pressed ? SystemColors.ControlDark : this.BackColor;
			using (SolidBrush brush = new SolidBrush(back))
				e.Graphics.FillRectangle(brush, r);
			ControlPaint.DrawBorder3D(e.Graphics, r, m_mouseState == ColumnManagerCellMouseState.Pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
		}

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			Rectangle r = Rectangle.Inflate(e.ClientRectangle, -3, 0);
			Column column = this.ParentColumn;
			if (column != null && column.SortDirection != SortDirection.None)
			{
				int cx = r.Right - 8;
				int cy = r.Top + r.Height / 2;
				Point[] tri = column.SortDirection == SortDirection.Ascending
					? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
					: new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
				e.Graphics.FillPolygon(SystemBrushes.ControlDark, tri);
				r.Width -= 14;
			}
			TextRenderer.DrawText(e.Graphics, GetTextToPaint(), this.Font, r, this.ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}

		internal override void PaintGridLines(GridPaintEventArgs e)
		{
		}
	}
}
