/*
 * A toolbar text box that shows a gray prompt until the user types, with a magnifier menu button
 * drawn to its left. The menu's check items pick the column to search, and the Tag of the checked
 * item is read as its code. `_isSearch` records whether the box holds real input;
 * `PaintForeground` switches between prompt and input as focus changes. Once the tool is added to
 * a toolbar, the menu joins the same item collection. From then on the tool's width follows the
 * toolbar's size.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.UIStyle;

using GALRIRIX.Common.UI.Icons;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Элемент тулбара для интерфейса поиска
	/// </summary>
	public class SearchTextTool : TextBoxTool
	{
		public ActionSimpleDelegate SelectItemEvent;
		public SearchMenuControl menu;

		/// <summary>
		/// True while the box holds user text in normal color, false while the gray prompt is
		/// shown; only SetDefaultText and SetActiveText change it.
		/// </summary>
		private bool _isSearch;
		public bool IsSearch
		{
			get { return _isSearch; }
		}

		public int MinWidth
		{
			get { return 200; }
		}

		/// <summary>
		/// Текущий размер элемента
		/// </summary>
		public int CalculateWidth
		{
			get
			{
				// SetWidth subtracts the menu width from the requested total, so this adds it
				// back: SetWidth(300) with a 24-wide menu gives Width 276 and CalculateWidth 300.
				return Width + menu.Bounds.Width;
			}
		}

		/// <summary>
		/// Индекс выбранного пункта
		/// </summary>
		public int SelectItemIndex
		{
			get
			{
				int selected = -1;

				// Returns the index of the first checked item, or -1 when the menu is empty or
				// nothing is checked.
				foreach (CheckMenuItem item in menu.Items)
				{
					if (item.Checked)
					{
						selected = item.Index;
						break;
					}
				}

				return selected;
			}
		}
		/// <summary>
		/// Код выбранного пункта
		/// </summary>
		public string SelectItemName
		{
			get
			{
				int selected = SelectItemIndex;
				if (selected >= 0)
				{
					// Tag holds the code string given to AddItem.
					return menu.Items[selected].Tag.ToString();
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Текст поиска
		/// </summary>
		public string SearchText
		{
			// While the prompt is shown this returns empty, so the prompt text is never used as a
			// search string.
			get { return _isSearch ? VirtualTextBox.Text : string.Empty; }
			set
			{
				// An empty value restores the prompt. Any other value first switches to active
				// mode, which clears the box, and only then writes the value.
				if (value == string.Empty)
				{
					SetDefaultText();
				}
				else
				{
					SetActiveText();
					VirtualTextBox.Text = value;
					VirtualTextBox.SelectionLength = value.Length;
				}
			}
		}

		public SearchTextTool()
			: base("")
		{
			Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));

			//  для пунктов меню
			menu = new SearchMenuControl(this);
			menu.ToolTipText = "Поиск по столбцу";

			SetDefaultText();
		}

		public void SetWidth(int width)
		{
			if (width < MinWidth)
			{
				width = MinWidth;
			}
			// The total is clamped to MinWidth before the menu width is subtracted: a request of
			// 150 becomes 200, leaving 176 for the box next to a 24-wide menu.
			this.Width = width - menu.Bounds.Width;
		}

		protected override void OnAddedToCollection(EventArgs e)
		{
			//  добавляем в коллекцию свойство для выбора параметра 
			this.ParentSmartControl.Items.Add(menu);
			// The menu takes this tool's index; SetIndex then places the tool right after it.
			menu.Index = Index;
			// Toolbar resizes reach ParentSmartControl_SizeChanged, which recomputes this tool's
			// width.
			this.ParentSmartControl.SizeChanged += new EventHandler(ParentSmartControl_SizeChanged);

			base.OnAddedToCollection(e);
		}

		public void AddItem(string text, string tag, bool isChecked)
		{
			// Empty captions are ignored and no item is added.
			if (text == string.Empty)
			{
				return;
			}

			CheckMenuItem item = new CheckMenuItem(text);
			item.Tag = tag;
			item.Checked = isChecked;
			// Every item shares item_Click, which keeps a single item checked and raises
			// SelectItemEvent.
			item.Click +=new SmartItemClickEventHandler(item_Click);
			menu.Items.Add(item);
		}

		/// <summary>
		/// Метод позволяет сделать выбор курсором в SMART-меню. Без него выбор только один раз приходит
		/// </summary>
		public void SetItemCheched(int index)
		{
			// Runs the same handler as a mouse click, so the other items are unchecked and
			// SelectItemEvent fires; index must be valid in menu.Items.
			item_Click(menu.Items[index], null);
		}

		#region Private methods
		
		private void SetDefaultText()
		{
			VirtualTextBox.Text = "Текст поиска";
			VirtualTextBox.ForeColor = Color.Gray;
			_isSearch = false;
		}

		private void SetActiveText()
		{
			VirtualTextBox.Text = string.Empty;
			VirtualTextBox.ForeColor = SystemColors.ControlText;
			_isSearch = true;
		}

		#endregion

		public void SetIndex(int index)
		{
			menu.Index = index;
			// The menu sits at index and this text tool directly after it.
			Index = index + 1;
		}

		#region Event methods

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			// The prompt toggles only on repaint: a focused box drops the prompt, and an unfocused
			// empty box gets it back.
			if (Focused)
			{
				if (!_isSearch)
				{
					SetActiveText();
				}
			}
			else if (VirtualTextBox.Text == string.Empty)
			{
				SetDefaultText();
			}
			base.PaintForeground( e );

			// The magnifier is drawn in the space left of this tool's bounds, one menu-width wide
			// plus 4.
			menu.PaintButton( new Rectangle(e.Bounds.X - menu.Bounds.Width, e.Bounds.Y,
				menu.Bounds.Width + 4, menu.Bounds.Height), e, Font );
		}

		/// <summary>
		/// Обработчик выбора меню
		/// </summary>
		private void item_Click(object sender, SmartItemClickEventArgs e)
		{
			CheckMenuItem item = (CheckMenuItem)sender;
			foreach (CheckMenuItem i in menu.Items)
			{
				i.Checked = false;
			}

			item.Checked = true;
			// SelectItemEvent must be assigned before any item is clicked or SetItemCheched is
			// called.
			SelectItemEvent();
		}

		/// <summary>
		/// Обработчик изменения размера строки тулбара
		/// </summary>
		private void ParentSmartControl_SizeChanged(object sender, EventArgs e)
		{
			SmartControl toolbar = (SmartControl)sender;
			// Leaves a 10-pixel margin; SetWidth then applies the MinWidth clamp.
			SetWidth( toolbar.Width - 10 );
		}
		#endregion
	}

	/// <summary>
	/// Представляет меню со значком лупы, котоорое слева добавляется в текстбокс
	/// </summary>
	public class SearchMenuControl : MenuTool
	{
		/// <summary>
		/// Text tool whose Font sets the button height when the menu paints itself.
		/// </summary>
		private TextBoxTool _txt;

		public SearchMenuControl(TextBoxTool txt)
		{
			FitHeightToLayout = true;
			_txt = txt;
		}

		public void PaintButton(Rectangle recPaint, SmartItemPaintEventArgs e, Font font)
		{
			//  Переопределим координаты пунктов меню, чтобы лупа была на свободном месте
			int heightDefault = font.Height + 7;
			// Centers a box of font height plus 7: with a font height of 13 the box is 20 tall,
			// and in a 24-tall area it starts at Y+2.
			int top = recPaint.Y + (recPaint.Height - heightDefault) / 2;
			Rectangle recEdit = new Rectangle(recPaint.X, top,
				recPaint.Width, heightDefault);

			//  Нарисуем границы
			e.SmartPaint.DrawThemePart(ThemePart.ToolBand, recEdit);

			//  Рисуем белый фон (он сотрется иконкой. Иконка внутренняя, размер 16х16)
			Rectangle recBg = new Rectangle(recEdit.X + 1, recEdit.Y + 1,
				recEdit.Width, recEdit.Height - 2);
			// Covers the box interior with the window color before the icon is drawn on top.
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), recBg);

			//  нарисуем линию справа (закрашиваем её. От иконки справа нарисуется)
			Rectangle linebar = new Rectangle(recEdit.X + 19, recEdit.Y + 1,
				5, recEdit.Height - 2);
			// A 5-wide themed strip starting 19 pixels in separates the icon area from the text.
			e.SmartPaint.DrawThemePart(ThemePart.PanelListener, linebar);

			Image img = Icons.IconList.GetImage("control_search.png");
			// The icon is drawn 5 pixels from the left and centered vertically.
			e.Graphics.DrawImage(img, recEdit.X + 5, recEdit.Y + (recEdit.Height - img.Height)/2);
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			PaintButton(new Rectangle(e.Bounds.X, e.Bounds.Y,
				e.Bounds.Width + 4, e.Bounds.Height), e, _txt.Font);
		}

		/// <summary>
		/// Переопределение размера элемента
		/// </summary>
		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			Size size =  base.CalculateSize(graphics, font, format);

			// Width is fixed at 24 while the base height is kept; SetWidth and CalculateWidth
			// depend on this menu width.
			return new Size(24, size.Height);
		}
	}
}
