// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the menu bar and its menu items (plain, popup with sub-items, main menu titles, check, separator).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.MenuBar
{
	public class SmartMenuBar : SmartControl
	{
		private readonly ShortcutFilter m_shortcutFilter;

		public SmartMenuBar()
		{
			this.Dock = DockStyle.Top;
			this.Height = 24;
			m_shortcutFilter = new ShortcutFilter(this);
		}

		public SmartMenuBar(IContainer container)
			: base(container)
		{
			this.Dock = DockStyle.Top;
			this.Height = 24;
			m_shortcutFilter = new ShortcutFilter(this);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Application.AddMessageFilter(m_shortcutFilter);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			Application.RemoveMessageFilter(m_shortcutFilter);
			base.OnHandleDestroyed(e);
		}

		/// <summary>Clicks the enabled menu item whose shortcut is the key pressed.</summary>
		internal bool ProcessShortcut(Keys keys)
		{
			MenuItem item = FindShortcut(this.Items, keys);
			if (item == null)
				return false;
			ActivateItem(item);
			return true;
		}

		private static MenuItem FindShortcut(SmartItemCollection items, Keys keys)
		{
			foreach (SmartItem item in items)
			{
				if (!item.Visible || !item.Enabled)
					continue;
				MenuItem menuItem = item as MenuItem;
				if (menuItem != null && menuItem.Shortcut != Shortcut.None && (Keys)menuItem.Shortcut == keys)
					return menuItem;
				MenuItem found = FindShortcut(item.Items, keys);
				if (found != null)
					return found;
			}
			return null;
		}

		private sealed class ShortcutFilter : IMessageFilter
		{
			private const int WM_KEYDOWN = 0x100;
			private const int WM_SYSKEYDOWN = 0x104;
			private readonly SmartMenuBar m_bar;

			internal ShortcutFilter(SmartMenuBar bar)
			{
				m_bar = bar;
			}

			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
					return false;
				Form form = m_bar.FindForm();
				if (form == null || Form.ActiveForm != form || !m_bar.Visible)
					return false;
				Keys keys = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
				return m_bar.ProcessShortcut(keys);
			}
		}
	}

	public class MenuItem : SmartItem
	{
		private Shortcut m_shortcut = Shortcut.None;
		private bool m_showShortcut = true;

		/// <summary>The key that clicks the item while its menu bar's form is active.</summary>
		public Shortcut Shortcut
		{
			get { return m_shortcut; }
			set { m_shortcut = value; }
		}

		public bool ShowShortcut
		{
			get { return m_showShortcut; }
			set { m_showShortcut = value; }
		}

		public MenuItem()
		{
		}

		public MenuItem(string text)
			: base(text)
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

		internal override bool OpensDropDown
		{
			get { return true; }
		}
	}

	/// <summary>A title on the menu bar: a click always opens its drop-down, so an OpeningDropDown handler may fill it first.</summary>
	public class MainMenuItem : PopupMenuItem
	{
		public MainMenuItem()
		{
		}

		public MainMenuItem(string text)
			: base(text)
		{
		}

		internal override bool OpensDropDownAt(Point location)
		{
			return true;
		}
	}

	public class CheckMenuItem : MenuItem
	{
		public CheckMenuItem()
		{
		}

		public CheckMenuItem(string text)
			: base(text)
		{
		}

		public bool Checked
		{
			get { return m_checked; }
			set { SetChecked(value); }
		}

		/// <summary>Grouped check items of one menu act as radio items.</summary>
		public bool Grouped
		{
			get { return m_grouped; }
			set { m_grouped = value; }
		}

		internal override bool IsCheckItem
		{
			get { return true; }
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
