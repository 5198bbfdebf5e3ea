// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the menu bar and its menu items (plain, popup with sub-items, check, separator).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.MenuBar
{
	public class SmartMenuBar : SmartControl
	{
		public SmartMenuBar()
		{
			this.Dock = DockStyle.Top;
			this.Height = 24;
		}

		public SmartMenuBar(IContainer container)
			: base(container)
		{
			this.Dock = DockStyle.Top;
			this.Height = 24;
		}
	}

	public class MenuItem : SmartItem
	{
		public MenuItem()
		{
		}

		public MenuItem(string text)
			: base(text)
		{
		}

		public MenuItem(string text, Image image)
			: base(text, image)
		{
		}

		public MenuItem(string text, Image image, object tag)
			: base(text, image, tag)
		{
		}
	}

	/// <summary>A menu item that opens the drop-down list of its items.</summary>
	public class PopupMenuItem : MenuItem
	{
		public PopupMenuItem()
		{
		}

		public PopupMenuItem(string text)
			: base(text)
		{
		}

		public PopupMenuItem(string text, Image image)
			: base(text, image)
		{
		}

		internal override bool OpensDropDown
		{
			get { return true; }
		}
	}

	public class CheckMenuItem : MenuItem
	{
		private bool m_checked;

		public event EventHandler CheckedChanged;

		public CheckMenuItem()
		{
		}

		public CheckMenuItem(string text)
			: base(text)
		{
		}

		public CheckMenuItem(string text, Image image)
			: base(text, image)
		{
		}

		public bool Checked
		{
			get { return m_checked; }
			set
			{
				if (m_checked == value)
					return;
				m_checked = value;
				Invalidate();
				if (CheckedChanged != null)
					CheckedChanged(this, EventArgs.Empty);
			}
		}

		internal override bool IsChecked
		{
			get { return m_checked; }
		}

		internal override void ToggleOnClick()
		{
			this.Checked = !m_checked;
		}

		protected override void PaintBackground(SmartItemPaintEventArgs e)
		{
			base.PaintBackground(e);
			if (m_checked)
				e.SmartPaint.DrawHot(e.Bounds, true);
		}
	}

	public class SeparatorMenuItem : MenuItem
	{
		public SeparatorMenuItem()
		{
		}

		internal override bool IsSeparator
		{
			get { return true; }
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			return new Size(6, 8);
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle b = e.Bounds;
			int x = b.X + b.Width / 2;
			e.Graphics.DrawLine(SystemPens.ControlDark, x, b.Top + 2, x, b.Bottom - 2);
		}
	}
}
