// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the painter handed to items, drawing text and theme parts in the control's look.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI
{
	public class SmartPaint
	{
		private readonly Graphics m_graphics;
		private readonly SmartItem m_item;
		private readonly SmartControl m_control;

		internal SmartPaint(Graphics graphics, SmartControl control, SmartItem item)
		{
			m_graphics = graphics;
			m_control = control;
			m_item = item;
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		/// <summary>Draws the item's text in its font and colour, aligned in the rectangle (multiline).</summary>
		public void DrawString(string text, Rectangle bounds, ContentAlignment alignment)
		{
			Font font = m_item != null ? m_item.Font : m_control.Font;
			Color color = m_item != null ? (m_item.Enabled ? m_item.ForeColor : SystemColors.GrayText) : m_control.ForeColor;
			TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
			switch (alignment)
			{
				case ContentAlignment.TopLeft: flags |= TextFormatFlags.Top | TextFormatFlags.Left; break;
				case ContentAlignment.TopCenter: flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter; break;
				case ContentAlignment.TopRight: flags |= TextFormatFlags.Top | TextFormatFlags.Right; break;
				case ContentAlignment.MiddleLeft: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left; break;
				case ContentAlignment.MiddleCenter: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter; break;
				case ContentAlignment.MiddleRight: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right; break;
				case ContentAlignment.BottomLeft: flags |= TextFormatFlags.Bottom | TextFormatFlags.Left; break;
				case ContentAlignment.BottomCenter: flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
				default: flags |= TextFormatFlags.Bottom | TextFormatFlags.Right; break;
			}
			TextRenderer.DrawText(m_graphics, text ?? string.Empty, font, bounds, color, flags);
		}

		public void DrawThemePart(ThemePart part, Rectangle bounds)
		{
			switch (part)
			{
				case ThemePart.ToolBand:
				case ThemePart.ChildBorder:
					using (Pen pen = new Pen(SystemColors.ControlDark))
						m_graphics.DrawRectangle(pen, bounds.X, bounds.Y, Math.Max(0, bounds.Width - 1), Math.Max(0, bounds.Height - 1));
					break;
				case ThemePart.PanelListener:
					using (SolidBrush brush = new SolidBrush(SystemColors.Window))
						m_graphics.FillRectangle(brush, bounds);
					using (Pen pen = new Pen(SystemColors.ControlDark))
						m_graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
					break;
				case ThemePart.MenuArrow:
					DrawArrow(bounds);
					break;
			}
		}

		internal void DrawArrow(Rectangle bounds)
		{
			int cx = bounds.X + bounds.Width / 2;
			int cy = bounds.Y + bounds.Height / 2;
			Point[] tri = { new Point(cx - 3, cy - 1), new Point(cx + 3, cy - 1), new Point(cx, cy + 2) };
			m_graphics.FillPolygon(SystemBrushes.ControlText, tri);
		}

		internal void DrawHot(Rectangle bounds, bool pressed)
		{
			Color back = pressed ? Color.FromArgb(120, SystemColors.Highlight) : Color.FromArgb(60, SystemColors.Highlight);
			using (SolidBrush brush = new SolidBrush(back))
				m_graphics.FillRectangle(brush, bounds);
			using (Pen pen = new Pen(SystemColors.Highlight))
				m_graphics.DrawRectangle(pen, bounds.X, bounds.Y, Math.Max(0, bounds.Width - 1), Math.Max(0, bounds.Height - 1));
		}
	}
}
