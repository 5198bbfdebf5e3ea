// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// a list of items with check boxes, a selected item and CheckedChanged/Click events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.CheckedListBox
{
	public class SmartCheckedListBox : SmartControl
	{
		private SmartItem m_selectedItem;

		public event EventHandler SelectedItemChanged;

		public SmartCheckedListBox()
		{
			Init();
		}

		public SmartCheckedListBox(IContainer container)
			: base(container)
		{
			Init();
		}

		private void Init()
		{
			this.AutoScroll = true;
			this.BackColor = SystemColors.Window;
			SetStyle(ControlStyles.Selectable, true);
		}

		public SmartItem SelectedItem
		{
			get
			{
				if (m_selectedItem != null && m_selectedItem.ParentSmartControl != this)
					m_selectedItem = null;
				return m_selectedItem;
			}
			set
			{
				if (m_selectedItem == value)
					return;
				if (m_selectedItem != null)
					m_selectedItem.Selected = false;
				m_selectedItem = value;
				if (value != null)
					value.Selected = true;
				Invalidate();
				if (SelectedItemChanged != null)
					SelectedItemChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>Items one under the other, scrolled with the control.</summary>
		internal override void LayoutItems(Graphics g)
		{
			Margins m = this.Items.Margins;
			int y = m.Top + AutoScrollPosition.Y;
			int width = Math.Max(0, ClientSize.Width - m.Left - m.Right);
			foreach (SmartItem item in this.Items)
			{
				if (!item.Visible)
				{
					item.SetBounds(Rectangle.Empty);
					continue;
				}
				Size size = MeasureItem(item, g);
				item.SetBounds(new Rectangle(m.Left, y, width, size.Height));
				y += size.Height;
			}
			this.AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y + m.Bottom);
		}

		/// <summary>Scrolls so that the item is shown.</summary>
		internal void EnsureVisible(SmartItem item)
		{
			EnsureLayout();
			if (item == null || item.m_bounds.IsEmpty)
				return;
			Rectangle b = item.m_bounds;
			int scroll = -AutoScrollPosition.Y;
			if (b.Top < 0)
				scroll += b.Top;
			else if (b.Bottom > ClientSize.Height)
				scroll += b.Bottom - ClientSize.Height;
			else
				return;
			AutoScrollPosition = new Point(0, Math.Max(0, scroll));
			ItemsChanged();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			ItemsChanged();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			ItemsChanged();
		}

		/// <summary>A click on the box toggles the item; a click anywhere selects it.</summary>
		internal override void ClickItem(SmartItem item, Point location)
		{
			this.SelectedItem = item;
			CheckedListBoxItem checkItem = item as CheckedListBoxItem;
			if (checkItem != null && location.X < item.m_bounds.X + 20)
				checkItem.Checked = !checkItem.Checked;
			item.DoClick();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			CheckedListBoxItem item = ItemAt(e.Location) as CheckedListBoxItem;
			if (item != null && item.Enabled && e.X >= item.m_bounds.X + 20)
				item.Checked = !item.Checked;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Space:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			int index = this.SelectedItem != null ? this.SelectedItem.Index : -1;
			if (e.KeyCode == Keys.Down && index + 1 < this.Items.Count)
				this.SelectedItem = this.Items[index + 1];
			else if (e.KeyCode == Keys.Up && index > 0)
				this.SelectedItem = this.Items[index - 1];
			else if (e.KeyCode == Keys.Space && this.SelectedItem is CheckedListBoxItem)
				((CheckedListBoxItem)this.SelectedItem).Checked = !((CheckedListBoxItem)this.SelectedItem).Checked;
			else
				return;
			EnsureVisible(this.SelectedItem);
			e.Handled = true;
		}
	}

	public class CheckedListBoxItem : SmartItem
	{
		public event EventHandler CheckedChanged
		{
			add { m_checkedChanged += value; }
			remove { m_checkedChanged -= value; }
		}

		public CheckedListBoxItem()
		{
		}

		public CheckedListBoxItem(string text)
			: base(text)
		{
		}

		public bool Checked
		{
			get { return m_checked; }
			set { SetChecked(value); }
		}

		internal override bool IsCheckItem
		{
			get { return true; }
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			Size size = base.CalculateSize(graphics, font, format);
			return new Size(size.Width + 20, Math.Max(size.Height - 4, 18));
		}

		protected override void PaintBackground(SmartItemPaintEventArgs e)
		{
			if (this.Selected)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			else
				base.PaintBackground(e);
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle b = e.Bounds;
			Rectangle box = new Rectangle(b.X + 3, b.Y + (b.Height - 13) / 2, 13, 13);
			ControlPaint.DrawCheckBox(e.Graphics, box, (m_checked ? ButtonState.Checked : ButtonState.Normal) | (this.Enabled ? 0 : ButtonState.Inactive));
			int x = box.Right + 4;
			if (this.Image != null)
			{
				e.Graphics.DrawImage(this.Image, x, b.Y + (b.Height - this.Image.Height) / 2, this.Image.Width, this.Image.Height);
				x += this.Image.Width + 4;
			}
			Color color = !this.Enabled ? SystemColors.GrayText : (this.Selected ? SystemColors.HighlightText : this.ForeColor);
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, new Rectangle(x, b.Y, Math.Max(0, b.Right - x), b.Height), color,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
		}
	}
}
