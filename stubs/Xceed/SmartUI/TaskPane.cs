// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the explorer task pane (groups with a title that expand to show their tasks) and the
// office task pane group.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.ExplorerTaskPane
{
	public class SmartExplorerTaskPane : SmartControl
	{
		public SmartExplorerTaskPane()
		{
			this.AutoScroll = true;
			this.BackColor = SystemColors.ControlLight;
		}

		public SmartExplorerTaskPane(IContainer container)
			: base(container)
		{
			this.AutoScroll = true;
			this.BackColor = SystemColors.ControlLight;
		}

		/// <summary>Groups one under the other; an expanded group shows its tasks below its title.</summary>
		internal override void LayoutItems(Graphics g)
		{
			Margins m = this.Items.Margins;
			int width = Math.Max(0, ClientSize.Width - m.Left - m.Right - 8);
			int y = m.Top + 4 + AutoScrollPosition.Y;
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible)
				{
					item.SetBounds(Rectangle.Empty);
					continue;
				}
				Group group = item as Group;
				int titleHeight = Math.Max(item.Font.Height + 8, 22);
				Rectangle title = new Rectangle(m.Left + 4, y, width, titleHeight);
				y += titleHeight;
				if (group != null)
					group.TitleBounds = title;
				int spacing = group != null ? group.ItemSpacing : 2;
				int top = y;
				bool expanded = group == null || group.Expanded;
				foreach (SmartItem task in item.Items)
				{
					if (!expanded || !task.Visible)
					{
						task.SetBounds(Rectangle.Empty);
						continue;
					}
					Size size = MeasureItem(task, g);
					y += spacing;
					task.SetBounds(new Rectangle(m.Left + 12, y, Math.Max(0, width - 16), size.Height));
					y += size.Height;
				}
				if (expanded && y > top)
					y += 6;
				item.SetBounds(new Rectangle(title.X, title.Y, title.Width, y - title.Y));
				y += 8;
			}
			this.AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
			// A control put on the pane over a task (a group's tool bar) is hidden while no shown
			// task holds it (its group collapsed); the task's painting shows it again.
			foreach (Control control in this.Controls)
			{
				if (control.Visible && !OverShownTask(control.Bounds))
					control.Visible = false;
			}
		}

		private bool OverShownTask(Rectangle bounds)
		{
			foreach (SmartItem item in this.Items)
			{
				foreach (SmartItem task in item.Items)
				{
					if (item.Visible && task.Visible && !task.m_bounds.IsEmpty && task.m_bounds.IntersectsWith(bounds))
						return true;
				}
			}
			return false;
		}

		internal override SmartItem ItemAt(Point p)
		{
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible)
					continue;
				Group group = item as Group;
				if (group != null && group.TitleBounds.Contains(p))
					return group;
				foreach (SmartItem task in item.Items)
				{
					if (task.Visible && !task.m_bounds.IsEmpty && task.m_bounds.Contains(p))
						return task;
				}
			}
			return null;
		}

		internal override void ClickItem(SmartItem item, Point location)
		{
			Group group = item as Group;
			if (group != null)
			{
				group.Expanded = !group.Expanded;
				return;
			}
			base.ClickItem(item, location);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureLayout();
			PaintBackgroundOfControl(e.Graphics);
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible || item.m_bounds.IsEmpty)
					continue;
				PaintItem(e.Graphics, item);
				foreach (SmartItem task in item.Items)
				{
					if (task.Visible && !task.m_bounds.IsEmpty)
						PaintItem(e.Graphics, task);
				}
			}
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			ItemsChanged();
		}
	}

	/// <summary>A titled group of tasks that can be folded.</summary>
	public class Group : SmartItem
	{
		private bool m_expanded = true;
		private int m_itemSpacing = 2;
		internal Rectangle TitleBounds;

		public event EventHandler ExpandedChanged;

		public Group()
		{
		}

		public Group(string text)
			: base(text)
		{
		}

		public bool Expanded
		{
			get { return m_expanded; }
			set
			{
				if (m_expanded == value)
					return;
				m_expanded = value;
				LayoutChanged();
				if (ExpandedChanged != null)
					ExpandedChanged(this, EventArgs.Empty);
			}
		}

		public int ItemSpacing
		{
			get { return m_itemSpacing; }
			set { m_itemSpacing = value; LayoutChanged(); }
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		private Rectangle LocalTitleBounds
		{
			get { return new Rectangle(TitleBounds.X - m_bounds.X, TitleBounds.Y - m_bounds.Y, TitleBounds.Width, TitleBounds.Height); }
		}

		protected override void PaintBackground(SmartItemPaintEventArgs e)
		{
			Rectangle b = e.Bounds;
			e.Graphics.FillRectangle(SystemBrushes.Window, b);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y, Math.Max(0, b.Width - 1), Math.Max(0, b.Height - 1));
			Rectangle t = LocalTitleBounds;
			using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
				new Rectangle(t.X, t.Y, Math.Max(1, t.Width), Math.Max(1, t.Height)), SystemColors.Window, SystemColors.InactiveCaption, 0f))
				e.Graphics.FillRectangle(brush, t);
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle t = LocalTitleBounds;
			int x = t.X + 4;
			if (this.Image != null)
			{
				e.Graphics.DrawImage(this.Image, x, t.Y + (t.Height - this.Image.Height) / 2, this.Image.Width, this.Image.Height);
				x += this.Image.Width + 4;
			}
			using (Font bold = new Font(this.Font, FontStyle.Bold))
				TextRenderer.DrawText(e.Graphics, this.Text, bold, new Rectangle(x, t.Y, Math.Max(0, t.Right - x - 18), t.Height), this.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			int cx = t.Right - 10;
			int cy = t.Y + t.Height / 2;
			Point[] chevron = m_expanded
				? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
				: new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
			e.Graphics.FillPolygon(SystemBrushes.ControlText, chevron);
		}
	}

	/// <summary>A clickable task in a group.</summary>
	public class Task : SmartItem
	{
		public Task()
		{
		}

		public Task(string text)
			: base(text)
		{
		}



	}
}

namespace Xceed.SmartUI.Controls.OfficeTaskPane
{
	/// <summary>A titled group of items in an office-style task pane.</summary>
	public class Group : Xceed.SmartUI.Controls.ExplorerTaskPane.Group
	{
		public Group()
		{
		}

		public Group(string text)
			: base(text)
		{
		}
	}
}
