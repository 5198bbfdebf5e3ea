// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the control that lays out, paints and clicks its items (tool bars, menu bars, status bars,
// task panes, checked list boxes derive from it), and the drop-down lists of items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
	public abstract class SmartControl : ScrollableControl, ISupportInitialize
	{
		private readonly SmartItemCollection m_items;
		private Xceed.SmartUI.UIStyle.UIStyle m_uiStyle = Xceed.SmartUI.UIStyle.UIStyle.WindowsXP;
		private Assembly m_uiStyleResourceAssembly;
		private bool m_gainFocusOnMouseDown = true;
		private bool m_layoutValid;
		private int m_initCount;
		private SmartItem m_hot;
		private SmartItem m_pressed;
		private readonly ToolTip m_toolTip = new ToolTip();
		private static ContextMenuStrip s_dropDown;
		private static readonly Bitmap s_measureBitmap = new Bitmap(1, 1);

		protected SmartControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			m_items = new SmartItemCollection(this);
		}

		protected SmartControl(IContainer container)
			: this()
		{
			if (container != null)
				container.Add(this);
		}

		public SmartItemCollection Items
		{
			get { return m_items; }
		}

		public Xceed.SmartUI.UIStyle.UIStyle UIStyle
		{
			get { return m_uiStyle; }
			set { m_uiStyle = value; Invalidate(); }
		}

		/// <summary>The assembly the look is taken from; only stored.</summary>
		public Assembly UIStyleResourceAssembly
		{
			get { return m_uiStyleResourceAssembly; }
			set { m_uiStyleResourceAssembly = value; }
		}

		public bool GainFocusOnMouseDown
		{
			get { return m_gainFocusOnMouseDown; }
			set { m_gainFocusOnMouseDown = value; }
		}

		public void BeginInit()
		{
			m_initCount++;
		}

		public void EndInit()
		{
			if (m_initCount > 0)
				m_initCount--;
			ItemsChanged();
		}

		#region Layout

		internal void ItemsChanged()
		{
			m_layoutValid = false;
			if (m_initCount == 0)
			{
				EnsureLayout();
				Invalidate();
			}
		}

		internal void EnsureLayout()
		{
			if (m_layoutValid)
				return;
			m_layoutValid = true;
			using (Graphics g = Graphics.FromImage(s_measureBitmap))
				LayoutItems(g);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			m_layoutValid = false;
			EnsureLayout();
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			ItemsChanged();
		}

		internal static Size MeasureItem(SmartItem item, Graphics g)
		{
			return item.Measure(g);
		}

		/// <summary>Places the items in a row from the left, within the bar's height; items that fit their height fill the bar.</summary>
		internal virtual void LayoutItems(Graphics g)
		{
			Margins m = m_items.Margins;
			int x = m.Left;
			int height = Math.Max(0, ClientSize.Height - m.Top - m.Bottom);
			foreach (SmartItem item in m_items)
			{
				if (!item.Visible)
				{
					item.SetBounds(Rectangle.Empty);
					continue;
				}
				Size size = MeasureItem(item, g);
				int h = height == 0 ? size.Height : item.FitHeightToLayout ? height : Math.Min(height, size.Height);
				int y = m.Top + Math.Max(0, (height - h) / 2);
				item.SetBounds(new Rectangle(x, y, size.Width, h));
				x += size.Width + m_items.InnerMargins.Left + m_items.InnerMargins.Right;
			}
			PlaceHostedControls();
		}

		internal void PlaceHostedControls()
		{
			foreach (SmartItem item in m_items)
			{
				IHostsControl host = item as IHostsControl;
				if (host != null)
					host.Place(this);
			}
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureLayout();
			PaintBackgroundOfControl(e.Graphics);
			foreach (SmartItem item in m_items)
			{
				if (!item.Visible || item.m_bounds.IsEmpty || !e.ClipRectangle.IntersectsWith(item.m_bounds))
					continue;
				PaintItem(e.Graphics, item);
			}
			base.OnPaint(e);
		}

		internal virtual void PaintBackgroundOfControl(Graphics g)
		{
			using (SolidBrush brush = new SolidBrush(this.BackColor))
				g.FillRectangle(brush, ClientRectangle);
		}

		internal void PaintItem(Graphics g, SmartItem item)
		{
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			try
			{
				// The item paints in its own coordinates: its top left corner is (0, 0).
				g.SetClip(item.m_bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
				g.TranslateTransform(item.m_bounds.X, item.m_bounds.Y);
				item.Render(g, new SmartPaint(g, this, item));
			}
			finally
			{
				g.Restore(state);
			}
		}

		#endregion

		#region Mouse

		internal virtual SmartItem ItemAt(Point p)
		{
			foreach (SmartItem item in m_items)
			{
				if (item.Visible && item.m_bounds.Contains(p))
					return item;
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			SmartItem item = ItemAt(e.Location);
			if (item == m_hot)
				return;
			if (m_hot != null)
				m_hot.m_hot = false;
			m_hot = item;
			if (item != null)
			{
				item.m_hot = true;
				m_toolTip.SetToolTip(this, item.ToolTipText);
				this.Cursor = item.Cursor ?? Cursors.Default;
			}
			else
			{
				m_toolTip.SetToolTip(this, string.Empty);
				this.Cursor = Cursors.Default;
			}
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_hot != null)
			{
				m_hot.m_hot = false;
				m_hot = null;
				Invalidate();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (m_gainFocusOnMouseDown)
				Focus();
			if (e.Button != MouseButtons.Left)
				return;
			m_pressed = ItemAt(e.Location);
			if (m_pressed != null)
			{
				m_pressed.m_pressed = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			SmartItem pressed = m_pressed;
			m_pressed = null;
			if (pressed == null)
				return;
			pressed.m_pressed = false;
			Invalidate();
			if (ItemAt(e.Location) == pressed && pressed.Enabled)
				ClickItem(pressed, e.Location);
		}

		/// <summary>A click on an item: opens its drop-down or acts on it (check items toggle first).</summary>
		internal virtual void ClickItem(SmartItem item, Point location)
		{
			if (item.OpensDropDownAt(location))
			{
				OpenDropDown(item);
				return;
			}
			ActivateItem(item);
		}

		internal void ActivateItem(SmartItem item)
		{
			item.ToggleOnClick();
			item.DoClick();
		}

		#endregion

		#region Drop-downs

		/// <summary>Shows the item's sub-items in a drop-down list below the item (or at its corner when its control stands alone).</summary>
		internal static void OpenDropDown(SmartItem item)
		{
			item.RaiseOpeningDropDown();
			if (!item.HasDropDown)
				return;
			if (s_dropDown != null)
			{
				s_dropDown.Dispose();
				s_dropDown = null;
			}
			ContextMenuStrip strip = new ContextMenuStrip();
			strip.ShowItemToolTips = true;
			FillDropDown(strip.Items, item);
			s_dropDown = strip;
			SmartControl control = item.ParentSmartControl;
			Rectangle b = item.Bounds;
			Point screen;
			if (control != null && control.IsHandleCreated && control.Parent != null)
				screen = control.PointToScreen(new Point(b.Left, b.Bottom));
			else if (control != null)
				screen = new Point(control.Left + b.Right, control.Top + b.Bottom);
			else
				screen = Cursor.Position;
			strip.Show(screen);
		}

		private static void FillDropDown(ToolStripItemCollection target, SmartItem owner)
		{
			foreach (SmartItem sub in owner.Items)
			{
				if (!sub.Visible)
					continue;
				if (sub.IsSeparator)
				{
					target.Add(new ToolStripSeparator());
					continue;
				}
				ToolStripMenuItem menuItem = new ToolStripMenuItem(sub.Text, sub.Image);
				menuItem.Enabled = sub.Enabled;
				menuItem.ToolTipText = sub.ToolTipText;
				menuItem.Checked = sub.IsChecked;
				Xceed.SmartUI.Controls.MenuBar.MenuItem withShortcut = sub as Xceed.SmartUI.Controls.MenuBar.MenuItem;
				if (withShortcut != null && withShortcut.ShowShortcut && withShortcut.Shortcut != Shortcut.None)
					menuItem.ShortcutKeyDisplayString = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)withShortcut.Shortcut);
				SmartItem current = sub;
				if (sub.HasDropDown)
				{
					FillDropDown(menuItem.DropDownItems, sub);
					menuItem.DropDownOpening += delegate
					{
						current.RaiseOpeningDropDown();
						menuItem.DropDownItems.Clear();
						FillDropDown(menuItem.DropDownItems, current);
					};
				}
				else
				{
					menuItem.Click += delegate
					{
						current.ToggleOnClick();
						current.DoClick();
					};
				}
				target.Add(menuItem);
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_toolTip.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>Items that show a real WinForms control (text box, combo box) over their bounds.</summary>
	internal interface IHostsControl
	{
		void Place(SmartControl control);
	}
}
