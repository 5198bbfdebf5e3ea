/*
 * A search user control pairing a toolbar menu captioned "Столбец" with a plain text box, and
 * implementing ISearchControl. The menu's check items select a column, the caption follows the
 * checked item, and the Tag of the checked item is returned as the field name. DataLoad supplies
 * three callbacks: one for a column choice, one for entering the text box and one for leaving it.
 * Changes to the menu's bounds resize the toolbar so the text panel fills the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI;
using System.ComponentModel;
using Xceed.SmartUI.Controls.PageItemControls;
using System.Drawing;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Компонент поиска
	/// </summary>
	public class TitledSearchCtl : UserControl, ISearchControl
	{
		/// <summary>
		/// Called from the text box Enter and Leave handlers. Both are set only by DataLoad, so
		/// DataLoad must run before the box can gain focus.
		/// </summary>
		private ActionSimpleDelegate _enterTextSearch;
		private ActionSimpleDelegate _leaveTextSearch;

		private SmartToolBar toolBar;
		private Panel pnlSearchText;
		private TextBox txtSearch;
		private MenuTool menu;

		private System.ComponentModel.IContainer components;

		private ActionSimpleDelegate _selectItemEvent;

		public string SearchedText
		{
			get { return txtSearch.Text; }
			set { txtSearch.Text = value; }
		}

		private int SelectItemIndex
		{
			get
			{
				int selected = -1;

				// Returns the first checked item's index, or -1 when none is checked.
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

		public string SearchedFieldName
		{
			get
			{
				int selected = SelectItemIndex;
				if (selected >= 0)
				{
					// Tag holds the field code given to AddMenuItem.
					return menu.Items[selected].Tag.ToString();
				}

				return string.Empty;
			}
		}

		public ActionSimpleDelegate SelectItemEvent
		{
			get { return _selectItemEvent; }
			set { _selectItemEvent = value; }
		}

		public TitledSearchCtl()
		{
			InitializeComponent();

			//  Описываем стандартные обработчики событий
			menu.BoundsChanged += new EventHandler(menu_BoundsChanged);
			txtSearch.Enter += new EventHandler(txtSearch_Enter);
			txtSearch.Leave += new EventHandler(txtSearch_Leave);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar( this.components );
			this.menu = new Xceed.SmartUI.Controls.ToolBar.MenuTool("Столбец");
			this.pnlSearchText = new System.Windows.Forms.Panel();
			this.txtSearch = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			this.pnlSearchText.SuspendLayout();
			this.SuspendLayout();
			//
			// toolBar
			//
			this.toolBar.BackColor = System.Drawing.SystemColors.Control;
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolBar.Items.AddRange( new object[] {
			this.menu} );
			this.toolBar.Location = new System.Drawing.Point( 0, 0 );
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size( 70, 24 );
			this.toolBar.TabIndex = 0;
			this.toolBar.Text = "toolBar";
			//
			// menu
			//
			this.menu.Text = "Столбец";
			//
			// pnlSearchText
			//
			this.pnlSearchText.Controls.Add( this.txtSearch );
			this.pnlSearchText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSearchText.Location = new System.Drawing.Point( 70, 0 );
			this.pnlSearchText.Name = "pnlSearchText";
			this.pnlSearchText.Size = new System.Drawing.Size( 380, 26 );
			this.pnlSearchText.TabIndex = 1;
			//
			// txtSearch
			//
			this.txtSearch.Anchor = ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right ) );
			this.txtSearch.Location = new System.Drawing.Point( 0, 2 );
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size( 372, 21 );
			this.txtSearch.TabIndex = 0;
			this.txtSearch.Text = "";
			//
			// TitledSearchCtl
			//
			this.Controls.Add( this.pnlSearchText );
			this.Controls.Add( this.toolBar );
			this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte ) ( 204 ) ) );
			this.Name = "TitledSearchCtl";
			this.Size = new System.Drawing.Size( 450, 26 );
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			this.pnlSearchText.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		
		#endregion

		public void DataLoad(ActionSimpleDelegate handle, ActionSimpleDelegate handleOnEnter, ActionSimpleDelegate handleOnLeave)
		{
			// Stores the selection callback, which item_Click calls on every column choice.
			this.SelectItemEvent = handle;
			_enterTextSearch = handleOnEnter;
			_leaveTextSearch = handleOnLeave;
		}

		public void AddMenuItem(string text, string tag, bool isChecked)
		{
			CheckMenuItem item = new CheckMenuItem(text);
			item.Tag = tag;
			item.Checked = isChecked;
			item.Click += new SmartItemClickEventHandler(item_Click);
			menu.Items.Add(item);

			// The caption shows the checked item; if several items are added checked, the last one
			// sets the caption while SelectItemIndex still returns the first.
			if (isChecked)
			{
				menu.Text = item.Text;
			}
		}

		#region Event methods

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
			// The caption follows the newly chosen column before the callback runs.
			menu.Text = item.Text;
			SelectItemEvent();
		}

		/// <summary>
		/// Обработчик изменения ширины пункта выбора столбца
		/// </summary>
		private void menu_BoundsChanged(object sender, EventArgs e)
		{
			// Adds a 4-pixel margin: a 66-wide menu gives a 70-wide toolbar.
			Int32 toolWidth = menu.Bounds.Width + 4;

			// Assigns only on a real change, so resizing is skipped when the width already
			// matches.
			if (toolBar.Width != toolWidth)
			{
				toolBar.Width = toolWidth;
			}
		}

		/// <summary>
		/// Вcтаёт в поле поиска
		/// </summary>
		private void txtSearch_Enter(object sender, EventArgs e)
		{
			this._enterTextSearch();
		}

		/// <summary>
		/// Уходит из поля поиска
		/// </summary>
		private void txtSearch_Leave(object sender, EventArgs e)
		{
			this._leaveTextSearch();
		}
		#endregion
	}
}
