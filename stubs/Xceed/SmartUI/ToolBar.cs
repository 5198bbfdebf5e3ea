// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the tool bar and its tools (buttons, check buttons, menus, mixed buttons, text boxes,
// combo boxes, labels, separators).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.ToolBar
{
	public class SmartToolBar : SmartControl
	{
		public SmartToolBar()
		{
			this.Dock = DockStyle.Top;
			this.Height = 28;
		}

		public SmartToolBar(IContainer container)
			: base(container)
		{
			this.Dock = DockStyle.Top;
			this.Height = 28;
		}

		internal override void PaintBackgroundOfControl(Graphics g)
		{
			base.PaintBackgroundOfControl(g);
			g.DrawLine(SystemPens.ControlDark, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
		}
	}

	public class Tool : SmartItem
	{
		public Tool()
		{
		}

		public Tool(string text)
			: base(text)
		{
		}

	}

	public class ButtonTool : Tool
	{
		public ButtonTool()
		{
		}

		public ButtonTool(string text)
			: base(text)
		{
		}

	}

	public class CheckTool : Tool
	{
		public CheckTool()
		{
		}

		public CheckTool(string text)
			: base(text)
		{
		}

		public bool Checked
		{
			get { return m_checked; }
			set { SetChecked(value); }
		}

		/// <summary>Grouped check tools of one bar act as radio buttons.</summary>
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

	/// <summary>A tool that opens the drop-down list of its items.</summary>
	public class MenuTool : Tool
	{
		public MenuTool()
		{
		}

		public MenuTool(string text)
			: base(text)
		{
		}

		internal override bool OpensDropDown
		{
			get { return true; }
		}

		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			Size size = base.CalculateSize(graphics, font, format);
			return new Size(size.Width + 10, size.Height);
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			base.PaintForeground(e);
			Rectangle b = e.Bounds;
			e.SmartPaint.DrawArrow(new Rectangle(b.Right - 10, b.Y, 8, b.Height));
		}
	}

	/// <summary>A button with an arrow at its right: the button clicks, the arrow opens the drop-down.</summary>
	public class MixedTool : MenuTool
	{
		public MixedTool()
		{
		}

		public MixedTool(string text)
			: base(text)
		{
		}

		internal override bool OpensDropDownAt(Point location)
		{
			return this.HasDropDown && location.X >= m_bounds.Right - 12;
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			base.PaintForeground(e);
			Rectangle b = e.Bounds;
			e.Graphics.DrawLine(SystemPens.ControlDark, b.Right - 12, b.Top + 3, b.Right - 12, b.Bottom - 3);
		}
	}

	public class SeparatorTool : Tool
	{
		public SeparatorTool()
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

	public class LabelTool : Tool
	{
		private Font m_overFont;

		/// <summary>The font of the text while the mouse is over the label.</summary>
		public Font OverFont
		{
			get { return m_overFont; }
			set { m_overFont = value; Invalidate(); }
		}

		internal override Font PaintFont
		{
			get { return m_hot && m_overFont != null ? m_overFont : this.Font; }
		}

		public LabelTool()
		{
		}

		public LabelTool(string text)
			: base(text)
		{
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}
	}

	/// <summary>A tool that shows a real text box; VirtualTextBox is that box.</summary>
	public class TextBoxTool : Tool, IHostsControl
	{
		private readonly TextBox m_textBox = new TextBox();
		private int m_width = 100;

		public TextBoxTool()
			: this(string.Empty)
		{
		}

		public TextBoxTool(string text)
			: base(text)
		{
			m_textBox.BorderStyle = BorderStyle.FixedSingle;
			m_textBox.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter && this.Enabled)
				{
					e.SuppressKeyPress = true;
					DoClick();
				}
			};
			m_textBox.GotFocus += delegate { Invalidate(); };
			m_textBox.LostFocus += delegate { Invalidate(); };
		}

		public TextBox VirtualTextBox
		{
			get { return m_textBox; }
		}

		public bool Focused
		{
			get { return m_textBox.Focused; }
		}

		public int Width
		{
			get { return m_width; }
			set
			{
				m_width = value;
				LayoutChanged();
			}
		}

		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				base.Enabled = value;
				m_textBox.Enabled = value;
			}
		}

		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			return new Size(m_width, Math.Max(font.Height + 8, 20));
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle b = e.Bounds;
			e.Graphics.DrawRectangle(SystemPens.ControlDark, b.X, b.Y, Math.Max(0, b.Width - 1), Math.Max(0, b.Height - 1));
		}

		void IHostsControl.Place(SmartControl control)
		{
			if (m_textBox.Parent != control)
				control.Controls.Add(m_textBox);
			m_textBox.Font = this.Font;
			Rectangle b = m_bounds;
			m_textBox.Visible = this.Visible && !b.IsEmpty;
			int h = m_textBox.PreferredHeight;
			m_textBox.SetBounds(b.X, b.Y + Math.Max(0, (b.Height - h) / 2), b.Width, h);
		}

		protected override void OnRemovedFromCollection(EventArgs e)
		{
			if (m_textBox.Parent != null)
				m_textBox.Parent.Controls.Remove(m_textBox);
			base.OnRemovedFromCollection(e);
		}
	}

	/// <summary>An entry of a ComboBoxTool; choosing it raises its Click.</summary>
	public class ComboBoxItem : SmartItem
	{
		public ComboBoxItem()
		{
		}

		public ComboBoxItem(string text)
			: base(text)
		{
		}

	}

	/// <summary>A tool that shows a real combo box listing its items.</summary>
	public class ComboBoxTool : Tool, IHostsControl
	{
		private readonly ComboBox m_comboBox = new ComboBox();
		private int m_width = 120;
		private bool m_filling;

		public event EventHandler SelectedItemChanged;

		public ComboBoxTool()
			: this(string.Empty)
		{
		}

		public ComboBoxTool(string text)
			: base(text)
		{
			m_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_comboBox.SelectedIndexChanged += delegate
			{
				if (m_filling)
					return;
				SmartItem item = this.SelectedItem;
				if (SelectedItemChanged != null)
					SelectedItemChanged(this, EventArgs.Empty);
				if (item != null && item.Enabled)
					item.DoClick();
			};
		}

		public SmartItem SelectedItem
		{
			get
			{
				int index = m_comboBox.SelectedIndex;
				return index >= 0 && index < m_comboBox.Items.Count ? (SmartItem)m_comboBox.Items[index] : null;
			}
			set { m_comboBox.SelectedItem = value; }
		}

		public int Width
		{
			get { return m_width; }
			set
			{
				m_width = value;
				LayoutChanged();
			}
		}

		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			return new Size(m_width, Math.Max(font.Height + 8, 21));
		}

		internal override bool ShowsHotState
		{
			get { return false; }
		}

		void IHostsControl.Place(SmartControl control)
		{
			if (m_comboBox.Parent != control)
				control.Controls.Add(m_comboBox);
			object selected = m_comboBox.SelectedItem;
			m_filling = true;
			m_comboBox.Items.Clear();
			foreach (SmartItem item in this.Items)
			{
				if (item.Visible)
					m_comboBox.Items.Add(item);
			}
			if (selected != null && m_comboBox.Items.Contains(selected))
				m_comboBox.SelectedItem = selected;
			m_filling = false;
			m_comboBox.Enabled = this.Enabled;
			Rectangle b = m_bounds;
			m_comboBox.Visible = this.Visible && !b.IsEmpty;
			m_comboBox.SetBounds(b.X, b.Y + Math.Max(0, (b.Height - m_comboBox.Height) / 2), b.Width, m_comboBox.Height);
		}

		protected override void OnRemovedFromCollection(EventArgs e)
		{
			if (m_comboBox.Parent != null)
				m_comboBox.Parent.Controls.Remove(m_comboBox);
			base.OnRemovedFromCollection(e);
		}
	}
}
