// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the item that every tool, menu item, panel, group, task and list item derives from.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
	public delegate void SmartItemClickEventHandler(object sender, SmartItemClickEventArgs e);

	public class SmartItemClickEventArgs : EventArgs
	{
		private readonly SmartItem m_item;

		public SmartItemClickEventArgs(SmartItem item)
		{
			m_item = item;
		}

		public SmartItem Item
		{
			get { return m_item; }
		}
	}

	public delegate void SmartItemPaintEventHandler(object sender, SmartItemPaintEventArgs e);

	public class SmartItemPaintEventArgs : EventArgs
	{
		private readonly Graphics m_graphics;
		private readonly Rectangle m_bounds;
		private readonly SmartItem m_item;
		private readonly SmartPaint m_smartPaint;

		public SmartItemPaintEventArgs(Graphics graphics, Rectangle bounds, SmartItem item, SmartPaint smartPaint)
		{
			m_graphics = graphics;
			m_bounds = bounds;
			m_item = item;
			m_smartPaint = smartPaint;
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		/// <summary>Where the item is painted, in its own coordinates (the graphics start at its top left corner).</summary>
		public Rectangle Bounds
		{
			get { return m_bounds; }
		}

		public SmartItem Item
		{
			get { return m_item; }
		}

		public SmartPaint SmartPaint
		{
			get { return m_smartPaint; }
		}
	}

	/// <summary>The licence key is only stored.</summary>
	public sealed class Licenser
	{
		private static string s_licenseKey = string.Empty;

		private Licenser()
		{
		}

		public static string LicenseKey
		{
			get { return s_licenseKey; }
			set { s_licenseKey = value; }
		}
	}

	[ToolboxItem(false), DesignTimeVisible(false)]
	public class SmartItem : Component
	{
		private readonly SmartItemCollection m_items;
		internal SmartItemCollection m_ownerCollection;
		internal SmartControl m_control;
		private string m_text = string.Empty;
		private Image m_image;
		private string m_key = string.Empty;
		private object m_tag;
		private bool m_enabled = true;
		private bool m_visible = true;
		private string m_toolTipText = string.Empty;
		private Font m_font;
		private Color m_foreColor = Color.Empty;
		private Color m_backColor = Color.Empty;
		private Cursor m_cursor;
		private bool m_fitWidthToLayout;
		private bool m_fitHeightToLayout;
		internal Rectangle m_bounds;
		internal bool m_hot;
		private bool m_selected;
		private string m_accessibleName = string.Empty;
		internal bool m_grouped;
		internal bool m_checked;
		internal EventHandler m_checkedChanged;
		internal bool m_pressed;

		public event SmartItemClickEventHandler Click;
		public event EventHandler OpeningDropDown;
		public event EventHandler BoundsChanged;
		public event EventHandler TextChanged;
		public event SmartItemPaintEventHandler Paint;

		public SmartItem()
		{
			m_items = new SmartItemCollection(this);
		}

		public SmartItem(string text)
			: this()
		{
			m_text = text ?? string.Empty;
		}

		public SmartItemCollection Items
		{
			get { return m_items; }
		}

		public virtual string Text
		{
			get { return m_text; }
			set
			{
				m_text = value ?? string.Empty;
				if (TextChanged != null)
					TextChanged(this, EventArgs.Empty);
				LayoutChanged();
			}
		}

		public Image Image
		{
			get { return m_image; }
			set { m_image = value; LayoutChanged(); }
		}

		public bool HasImage
		{
			get { return m_image != null; }
		}

		public string Key
		{
			get { return m_key; }
			set { m_key = value ?? string.Empty; }
		}

		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public virtual bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; Invalidate(); }
		}

		public virtual bool Visible
		{
			get { return m_visible; }
			set
			{
				if (m_visible == value)
					return;
				m_visible = value;
				LayoutChanged();
			}
		}

		public string AccessibleName
		{
			get { return m_accessibleName; }
			set { m_accessibleName = value ?? string.Empty; }
		}

		public string ToolTipText
		{
			get { return m_toolTipText; }
			set { m_toolTipText = value ?? string.Empty; }
		}

		public Font Font
		{
			get
			{
				if (m_font != null)
					return m_font;
				if (this.ParentItem != null)
					return this.ParentItem.Font;
				if (this.ParentSmartControl != null)
					return this.ParentSmartControl.Font;
				return Control.DefaultFont;
			}
			set { m_font = value; LayoutChanged(); }
		}

		public Color ForeColor
		{
			get
			{
				if (!m_foreColor.IsEmpty)
					return m_foreColor;
				if (this.ParentSmartControl != null)
					return this.ParentSmartControl.ForeColor;
				return SystemColors.ControlText;
			}
			set { m_foreColor = value; Invalidate(); }
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; Invalidate(); }
		}

		public Cursor Cursor
		{
			get { return m_cursor; }
			set { m_cursor = value; }
		}

		public bool FitWidthToLayout
		{
			get { return m_fitWidthToLayout; }
			set { m_fitWidthToLayout = value; LayoutChanged(); }
		}

		public bool FitHeightToLayout
		{
			get { return m_fitHeightToLayout; }
			set { m_fitHeightToLayout = value; LayoutChanged(); }
		}

		/// <summary>Position in the collection that holds the item; setting it moves the item there.</summary>
		public int Index
		{
			get { return m_ownerCollection != null ? m_ownerCollection.IndexOf(this) : -1; }
			set
			{
				if (m_ownerCollection != null)
					m_ownerCollection.Move(this, value);
			}
		}

		/// <summary>Scrolls the checked list that holds the item so that the item is shown.</summary>
		public void EnsureVisible()
		{
			Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox list = this.ParentSmartControl as Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox;
			if (list != null)
				list.EnsureVisible(this);
		}

		public SmartItem ParentItem
		{
			get { return m_ownerCollection != null ? m_ownerCollection.OwnerItem : null; }
		}

		public SmartControl ParentSmartControl
		{
			get
			{
				if (m_ownerCollection == null)
					return null;
				if (m_ownerCollection.OwnerControl != null)
					return m_ownerCollection.OwnerControl;
				return m_ownerCollection.OwnerItem != null ? m_ownerCollection.OwnerItem.ParentSmartControl : null;
			}
		}

		/// <summary>Where the item is, in the coordinates of its control.</summary>
		public Rectangle Bounds
		{
			get
			{
				SmartControl control = this.ParentSmartControl;
				if (control != null)
					control.EnsureLayout();
				return m_bounds;
			}
		}

		/// <summary>Where the item is shown, in the coordinates of its control.</summary>
		public Rectangle DisplayRectangle
		{
			get { return this.Bounds; }
		}

		internal void SetBounds(Rectangle bounds)
		{
			if (m_bounds == bounds)
				return;
			m_bounds = bounds;
			if (BoundsChanged != null)
				BoundsChanged(this, EventArgs.Empty);
		}

		/// <summary>Whether the item is drawn as the selected item of its control.</summary>
		public bool Selected
		{
			get { return m_selected; }
			set
			{
				if (m_selected == value)
					return;
				m_selected = value;
				Invalidate();
			}
		}

		public bool HasDropDown
		{
			get
			{
				foreach (SmartItem item in m_items)
				{
					if (item.Visible)
						return true;
				}
				return false;
			}
		}

		/// <summary>Items that open a drop-down list of their sub-items when clicked.</summary>
		internal virtual bool OpensDropDown
		{
			get { return false; }
		}

		internal virtual bool IsSeparator
		{
			get { return false; }
		}

		/// <summary>Whether a click at this point (control coordinates) opens the drop-down instead of clicking.</summary>
		internal virtual bool OpensDropDownAt(Point location)
		{
			return this.OpensDropDown && this.HasDropDown;
		}

		internal bool IsChecked
		{
			get { return m_checked; }
		}

		internal virtual bool IsCheckItem
		{
			get { return false; }
		}

		/// <summary>The Checked of check tools, check menu items and checked list items.</summary>
		internal void SetChecked(bool value)
		{
			if (m_checked == value)
				return;
			m_checked = value;
			Invalidate();
			if (m_checkedChanged != null)
				m_checkedChanged(this, EventArgs.Empty);
		}

		/// <summary>Check items toggle before their Click is raised; a grouped one is checked and its grouped neighbours unchecked.</summary>
		internal void ToggleOnClick()
		{
			if (!this.IsCheckItem)
				return;
			if (!m_grouped)
			{
				SetChecked(!this.IsChecked);
				return;
			}
			if (m_ownerCollection != null)
			{
				foreach (SmartItem other in m_ownerCollection)
				{
					if (other != this && other.m_grouped && other.IsCheckItem)
						other.SetChecked(false);
				}
			}
			SetChecked(true);
		}

		public void OpenDropDown()
		{
			SmartControl.OpenDropDown(this);
		}

		internal void RaiseOpeningDropDown()
		{
			if (OpeningDropDown != null)
				OpeningDropDown(this, EventArgs.Empty);
		}

		/// <summary>Acts as if the user clicked the item.</summary>
		public void DoClick()
		{
			if (!m_enabled)
				return;
			OnClick(new SmartItemClickEventArgs(this));
		}

		protected virtual void OnClick(SmartItemClickEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		protected virtual void OnAddedToCollection(EventArgs e)
		{
		}

		protected virtual void OnRemovedFromCollection(EventArgs e)
		{
		}

		internal void AddedToCollection()
		{
			OnAddedToCollection(EventArgs.Empty);
		}

		internal void RemovedFromCollection()
		{
			OnRemovedFromCollection(EventArgs.Empty);
		}

		/// <summary>The size the item needs for its image and text.</summary>
		protected virtual Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			Size text = string.IsNullOrEmpty(m_text) ? Size.Empty : Size.Ceiling(graphics.MeasureString(m_text, font, int.MaxValue, format));
			int width = 6 + text.Width;
			int height = Math.Max(font.Height, 16) + 6;
			if (m_image != null)
			{
				width += m_image.Width + (text.Width > 0 ? 4 : 0);
				height = Math.Max(height, m_image.Height + 6);
			}
			return new Size(Math.Max(width, 8), height);
		}

		internal Size Measure(Graphics graphics)
		{
			using (StringFormat format = new StringFormat(StringFormat.GenericDefault))
				return CalculateSize(graphics, this.Font, format);
		}

		protected virtual void PaintBackground(SmartItemPaintEventArgs e)
		{
			if (!m_backColor.IsEmpty)
			{
				using (SolidBrush brush = new SolidBrush(m_backColor))
					e.Graphics.FillRectangle(brush, e.Bounds);
			}
			if (m_enabled && (m_hot || m_pressed) && this.ShowsHotState)
				e.SmartPaint.DrawHot(e.Bounds, m_pressed);
			if (m_checked && this.ShowsHotState)
				e.SmartPaint.DrawHot(e.Bounds, true);
		}

		internal virtual bool ShowsHotState
		{
			get { return true; }
		}

		/// <summary>Draws the image at the left and the text beside it.</summary>
		protected virtual void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle r = e.Bounds;
			int x = r.X + 3;
			if (m_image != null)
			{
				int y = r.Y + (r.Height - m_image.Height) / 2;
				if (m_enabled)
					e.Graphics.DrawImage(m_image, x, y, m_image.Width, m_image.Height);
				else
					ControlPaint.DrawImageDisabled(e.Graphics, m_image, x, y, Color.Transparent);
				x += m_image.Width + 4;
			}
			if (!string.IsNullOrEmpty(m_text))
			{
				Rectangle tr = new Rectangle(x, r.Y, Math.Max(0, r.Right - x - 2), r.Height);
				TextRenderer.DrawText(e.Graphics, m_text, this.PaintFont, tr, m_enabled ? this.ForeColor : SystemColors.GrayText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
		}

		internal void Render(Graphics graphics, SmartPaint smartPaint)
		{
			SmartItemPaintEventArgs e = new SmartItemPaintEventArgs(graphics, new Rectangle(Point.Empty, m_bounds.Size), this, smartPaint);
			PaintBackground(e);
			PaintForeground(e);
			if (Paint != null)
				Paint(this, e);
		}

		/// <summary>The font the item's text is drawn with.</summary>
		internal virtual Font PaintFont
		{
			get { return this.Font; }
		}

		public void Invalidate()
		{
			SmartControl control = this.ParentSmartControl;
			if (control != null)
				control.Invalidate();
		}

		/// <summary>Lays the items out again and repaints the control that holds the item at once.</summary>
		public void Refresh()
		{
			SmartControl control = this.ParentSmartControl;
			if (control != null)
			{
				control.ItemsChanged();
				control.Refresh();
			}
		}

		protected void LayoutChanged()
		{
			SmartControl control = this.ParentSmartControl;
			if (control != null)
				control.ItemsChanged();
		}

		public override string ToString()
		{
			return m_text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_ownerCollection != null)
				m_ownerCollection.Remove(this);
			base.Dispose(disposing);
		}
	}
}
