/*
 * Search box that pairs a text field with a drop-down of check items that chooses what to search,
 * and paints the drop-down's button itself, just left of its own bounds. A gray placeholder shows
 * while the box is unfocused and empty. _search tells real input from that placeholder, and
 * SelectItemName gives the tag of the one checked item.
 */
using System;
using System.Drawing;

using Xceed.SmartUI;
using Xceed.SmartUI.UIStyle;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;
using NORROTO.UIBase.Icons;




namespace NORROTO
{
	public class SearchControl : TextBoxTool
	{
		public SearchMenuControl menu;

		/// <summary>
		/// True only while the placeholder is hidden, so the text is user input.
		/// </summary>
		private bool _search;

		public SearchControl()
		{
			menu = new SearchMenuControl(this);
			menu.ToolTipText = "Отправитель";
			
			ShowWaterMark();
		}

		public bool IsSearch
		{
			get { return _search; }
		}

		public int MinWidth { get { return 200; } }

		public int CalculateWidth
		{
			get
			{
				int widthAll = Width;
				widthAll += menu.Bounds.Width;

				return widthAll;
			}
		}

		/// <summary>
		/// Clamps to MinWidth and gives the rest to the text field; e.g. 150 with a 24-wide menu
		/// becomes 200, leaving a field width of 176.
		/// </summary>
		public void SetWidth(int wigth)
		{
			if (wigth < MinWidth)
			{
				wigth = MinWidth;
			}

			Width = wigth - menu.Bounds.Width;
		}

		private void ShowWaterMark()
		{
			VirtualTextBox.Text = "Текст поиска";
			VirtualTextBox.ForeColor = Color.Gray;

			_search = false;
		}

		private void HideWaterMark()
		{
			VirtualTextBox.Text = "";
			VirtualTextBox.ForeColor = Color.Black;
			
			_search = true;
		}

		public void AddItem(string text, string tag)
		{
			CheckMenuItem item = new CheckMenuItem(text);
			item.Tag = tag;
			item.Click += new SmartItemClickEventHandler(TaskItem_Click);
			menu.Items.Add(item);

			// Nothing is checked until an item is clicked or set, so the first added item stays
			// unchecked; once one is checked, DoClick is called on each new item.
			if (SelectItemIndex >= 0)
			{
				item.DoClick();
			}
		}

		private void TaskItem_Click(object sender, SmartItemClickEventArgs e)
		{
			CheckMenuItem item = (CheckMenuItem)sender;

			foreach (CheckMenuItem smenu in menu.Items)
			{
				smenu.Checked = false;
			}

			item.Checked = true;
		}

		public void SetItemCheched(int index)
		{
			TaskItem_Click(menu.Items[index], null);
		}

		public int SelectItemIndex
		{
			get
			{
				// Every item must be a CheckMenuItem, since the loop casts each one; -1 means none
				// is checked.
				foreach (CheckMenuItem item in menu.Items)
				{
					if (item.Checked) return item.Index;
				}

				return -1;
			}
		}

		public string SelectItemName
		{
			get
			{
				int index = SelectItemIndex;

				if (index >= 0)
				{
					return (string)menu.Items[index].Tag;
				}

				return "";
			}
		}

		protected override void OnAddedToCollection(EventArgs e)
		{
			ParentSmartControl.Items.Add(menu);
			menu.Index = this.Index;
			base.OnAddedToCollection(e);
		}



		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			if (Focused)
			{
				if (!IsSearch) HideWaterMark();
			}
			else
			{
				if (VirtualTextBox.Text == String.Empty) ShowWaterMark();
			}

			base.PaintForeground(e);

			Rectangle rec1 = new Rectangle(e.Bounds.X - menu.Bounds.Width, e.Bounds.Y, menu.Bounds.Width + 4, menu.Bounds.Height);

			menu.PaintButton(rec1, e, Font);
		}
	}
}
