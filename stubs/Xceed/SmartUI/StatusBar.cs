// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the status bar and its panels; a SpringPanel takes the width the other panels leave.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.StatusBar
{
	public class SmartStatusBar : SmartControl
	{
		public SmartStatusBar()
		{
			this.Dock = DockStyle.Bottom;
			this.Height = 22;
		}

		public SmartStatusBar(IContainer container)
			: base(container)
		{
			this.Dock = DockStyle.Bottom;
			this.Height = 22;
		}

		internal override void LayoutItems(Graphics g)
		{
			base.LayoutItems(g);
			// The spring panels share what is left of the width.
			int springs = 0;
			int used = this.Items.Margins.Left + this.Items.Margins.Right;
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible)
					continue;
				if (item is SpringPanel)
					springs++;
				else
					used += item.m_bounds.Width;
			}
			if (springs == 0)
				return;
			int each = Math.Max(0, (ClientSize.Width - used) / springs);
			int x = this.Items.Margins.Left;
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible)
					continue;
				Rectangle b = item.m_bounds;
				int w = item is SpringPanel ? each : b.Width;
				item.SetBounds(new Rectangle(x, b.Y, w, b.Height));
				x += w;
			}
			PlaceHostedControls();
		}
	}

	public class Panel : SmartItem
	{
		public Panel()
		{
		}

		public Panel(string text)
			: base(text)
		{
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		protected override void PaintBackground(SmartItemPaintEventArgs e)
		{
			base.PaintBackground(e);
			Rectangle b = e.Bounds;
			e.Graphics.DrawLine(SystemPens.ControlDark, b.Right - 1, b.Top + 2, b.Right - 1, b.Bottom - 2);
		}
	}

	public class SpringPanel : Panel
	{
		public SpringPanel()
		{
		}

		public SpringPanel(string text)
			: base(text)
		{
		}
	}
}
