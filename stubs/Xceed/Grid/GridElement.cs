// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// the common base of rows, cells and row selectors, with colours, font, tag, mouse events and painting.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public abstract class GridElement
	{
		private Color m_backColor = Color.Empty;
		private Color m_foreColor = Color.Empty;
		private Font m_font;
		private bool m_visible = true;
		private object m_tag;

		// Where the grid drew this element last, in the grid's client coordinates.
		internal Rectangle DisplayBounds;

		public event EventHandler Click;
		public event EventHandler DoubleClick;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;

		protected GridElement()
		{
		}

		/// <summary>Copies the template's look and event handlers (the grid builds each row from its template).</summary>
		protected GridElement(GridElement template)
		{
			if (template != null)
				CopyLookAndEvents(template);
		}

		internal void CopyLookAndEvents(GridElement template)
		{
			m_backColor = template.m_backColor;
			m_foreColor = template.m_foreColor;
			m_font = template.m_font;
			m_visible = template.m_visible;
			m_tag = template.m_tag;
			Click = template.Click;
			DoubleClick = template.DoubleClick;
			MouseDown = template.MouseDown;
			MouseUp = template.MouseUp;
		}

		internal Font FontOrNull
		{
			get { return m_font; }
		}

		public abstract GridControl GridControl { get; }

		public GridControl ParentGrid
		{
			get { return this.GridControl; }
		}

		public virtual Color BackColor
		{
			get
			{
				if (!m_backColor.IsEmpty)
					return m_backColor;
				return this.DefaultBackColor;
			}
			set { m_backColor = value; Invalidate(); }
		}

		public virtual Color ForeColor
		{
			get
			{
				if (!m_foreColor.IsEmpty)
					return m_foreColor;
				return this.DefaultForeColor;
			}
			set { m_foreColor = value; Invalidate(); }
		}

		internal virtual Color DefaultBackColor
		{
			get { return SystemColors.Window; }
		}

		internal virtual Color DefaultForeColor
		{
			get { return this.GridControl != null ? this.GridControl.ForeColor : SystemColors.WindowText; }
		}

		public virtual Font Font
		{
			get
			{
				if (m_font != null)
					return m_font;
				return this.GridControl != null ? this.GridControl.Font : Control.DefaultFont;
			}
			set { m_font = value; Invalidate(); }
		}

		public virtual bool Visible
		{
			get { return m_visible; }
			set
			{
				if (m_visible == value)
					return;
				m_visible = value;
				OnVisibleChanged(EventArgs.Empty);
				if (this.GridControl != null)
					this.GridControl.LayoutChanged();
			}
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public Rectangle Bounds
		{
			get { return DisplayBounds; }
		}

		public Rectangle ClientRectangle
		{
			get { return new Rectangle(0, 0, DisplayBounds.Width, DisplayBounds.Height); }
		}

		public Point PointToScreen(Point point)
		{
			GridControl grid = this.GridControl;
			Point p = new Point(point.X + DisplayBounds.X, point.Y + DisplayBounds.Y);
			return grid != null ? grid.PointToScreen(p) : p;
		}

		public void Invalidate()
		{
			GridControl grid = this.GridControl;
			if (grid != null)
				grid.Invalidate();
		}

		protected virtual void OnVisibleChanged(EventArgs e)
		{
		}

		internal void Paint(Graphics graphics, Rectangle bounds)
		{
			DisplayBounds = bounds;
			System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
			try
			{
				graphics.SetClip(bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
				graphics.TranslateTransform(bounds.X, bounds.Y);
				Rectangle client = new Rectangle(0, 0, bounds.Width, bounds.Height);
				GridPaintEventArgs e = new GridPaintEventArgs(this, graphics, client, client);
				PaintBackground(e);
				PaintForeground(e);
			}
			finally
			{
				graphics.Restore(state);
			}
		}

		protected virtual void PaintBackground(GridPaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(this.PaintBackColor))
				e.Graphics.FillRectangle(brush, e.ClientRectangle);
		}

		protected virtual void PaintForeground(GridPaintEventArgs e)
		{
		}

		internal virtual Color PaintBackColor
		{
			get { return this.BackColor; }
		}

		internal virtual void RaiseClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		internal virtual void RaiseDoubleClick(EventArgs e)
		{
			if (DoubleClick != null)
				DoubleClick(this, e);
		}

		internal virtual void RaiseMouseDown(MouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);
		}

		internal virtual void RaiseMouseUp(MouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}
	}
}
