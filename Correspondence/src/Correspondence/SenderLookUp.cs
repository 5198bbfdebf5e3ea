/*
 * Shows a small lookup window that lists sender actions in a one-column grid. The first row is
 * always a "not selected" entry. On Load, the window builds the grid and then the search toolbar,
 * highlights the current sender, and aligns its right edge with the right edge of the calling
 * control. Typing in the search box highlights matching rows and moves to the first match.
 * Confirming sets DialogResult to OK. The caller then reads CurrentRow, whose Tag holds the chosen
 * action's Command.
 */
using NORROTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Common.UI;
using GALRIRIX.Commons;
using Xceed.Grid;

namespace Correspondence
{
	public class SenderLookUp : Form
	{
		#region .ctor & Init

		private SearchControl _search;
		private Control _lookupControl;
		
		private ICollection<IAction> _senders;

		/// <summary>
		/// Follows the grid's current row through CurrentRowChanged. It is null when no data row is
		/// current.
		/// </summary>
		private DataRow currentRow;

		/// <summary>
		/// Текущая строка
		/// </summary>
		public DataRow CurrentRow
		{
			get { return currentRow; }
			set { currentRow = value; }
		}

		/// <summary>
		/// Ширина формы
		/// </summary>
		private int FormWidth = 235;

		/// <summary>
		/// The grid is filled in the Load handler, not in the constructor.
		/// </summary>
		public SenderLookUp(ICollection<IAction> senders, Control control)
		{
			_lookupControl = control;
			_senders = senders;
			InitializeComponent();
		}

		/// <summary>
		/// загружаем форму
		/// </summary>
		private void SenderLookUp_Load(object sender, EventArgs e)
		{
			InitGrid(_senders);
			// InitToolbar must follow InitGrid, because the search field is taken from the grid's
			// first column.
			InitGridProperties();
			InitToolbar();
			_search.SetItemCheched(0);
			OnSize();
			SelectSenderInGrid();
			// The control's point (Width - 235, 0) is mapped to the screen. For a control 300
			// wide, that point is (65, 0), so the form ends at the control's right edge.
			DesktopLocation = _lookupControl.PointToScreen(new Point(_lookupControl.Width - FormWidth, 0));
		}


		/// <summary>
		/// Настройка тулбара
		/// </summary>
		public void InitToolbar()
		{
			_search = new SearchControl();
			toolBar.Items.Add(_search);
			if (gridSenders.Columns.Count > 0)
			{
				// Запоняем выбор поиска по названию колонки 0
				Xceed.Grid.Column col = gridSenders.Columns[0];
				_search.AddItem(col.Title, col.FieldName);
			}
			_search.VirtualTextBox.TextChanged += new EventHandler(_search_TextChange);
		}

		/// <summary>
		/// Инициализация вводимых данных для поиска
		/// </summary>
		/// <returns>IList</returns>
		/// <param name="senders">Отправители</param>
		public IList InitData(ICollection<IAction> senders)
		{
			IList objects = new ArrayList();
			// The "not selected" entry always comes first. Senders whose Command contains
			// "NotSelect", and empty actions, are skipped so that entry appears only once. For
			// example, [A, NotSelect, Empty] becomes [NotSelect, A].
			NORROTO.UIBase.Action notSelect = new NORROTO.UIBase.Action("Не выбран", "Contragent.NotSelect");
			objects.Add(notSelect);
			foreach (IAction action in senders)
			{
				if (!action.Command.Contains("NotSelect") && !(action is NORROTO.UIBase.EmptyAction))
					objects.Add(action);
			}
			return objects;
		}

		/// <summary>
		/// Инициализация данными грида в соотвествии с переданной коллекцией отправителей
		/// </summary>
		/// <param name="senders">Коллекция отправителей</param>
		public void InitGrid(ICollection<IAction> senders)
		{
			IList objects = InitData(senders);
			gridSenders.BeginInit();
			GridHelper.SetUpGrid(gridSenders, new GridInfo(new ColumnInfo[] { GridHelper.MakeColumn("Title", "Отправитель", 230, true) }), objects);
			// Если колонки отображены без прокрутки - задаем ширину грида
			if (objects.Count <= 12)
			{
				gridSenders.Size = new Size(gridSenders.Width + 30, gridSenders.Height);
			}
			GridHelper.SetXceedColumnWidth(gridSenders, 0, 1);
			gridSenders.DataRowTemplate.AutoHeightMode = AutoHeightMode.Always;

			foreach (DataCell cell in gridSenders.DataRowTemplate.Cells)
			{
				// A double-click on any cell acts like OK.
				cell.DoubleClick += new EventHandler(btnOk_Click);
			}
			gridSenders.EndInit();
			//создаем в каждой строке тэг, который будет хранить имя action-а
			int j = 0;
			// Tags are set by position, so the grid rows must follow the order of objects one to
			// one.
			foreach (IAction action in objects)
			{
				gridSenders.DataRows[j].Tag = action.Command;
				j++;
			}
		}

		/// <summary>
		/// Инициализация свойств грида
		/// </summary>
		private void InitGridProperties()
		{
			gridSenders.AllowCellNavigation = false;
			gridSenders.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
			gridSenders.GridLineBackColor = System.Drawing.Color.WhiteSmoke;
			gridSenders.GridLineColor = System.Drawing.Color.WhiteSmoke;
			gridSenders.ReadOnly = true;
			gridSenders.RowSelectorPane.Visible = false;
			gridSenders.RowSelectorPane.Width = 0;
			gridSenders.SelectionMode = System.Windows.Forms.SelectionMode.One;
			gridSenders.ShowTreeLines = false;
			gridSenders.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// This removes the column header row that InitializeComponent adds.
			gridSenders.FixedHeaderRows.Clear();
			gridSenders.CurrentRowChanged += new EventHandler(gridSenders_CurrentRowChanged);
		}

		#endregion

		#region Private methods & events

		private void OnSize()
		{
			_search.SetWidth(toolBar.Width - 6);
		}
		
		/// <summary>
		/// Выполняет поиск
		/// </summary>
		private void _search_SearchClick(object sender, EventArgs e)
		{
			this.Search();
		}

		private void _search_TextChange(object sender, EventArgs e)
		{
			this.Search();
		}
		#region FindStr метод
		private void Search()
		{
			SetAllRowNotSelected();
			// Old highlights are always cleared. A search runs only when searching is enabled and
			// the text is not blank. For example, typing "  " leaves nothing highlighted.
			if (_search.IsSearch && _search.VirtualTextBox.Text.Trim() != string.Empty)
			{
				ArrayList selectedRows = FindString(_search.VirtualTextBox.Text);
				ShowSelectedRows(selectedRows);
			}
		}

		private ArrayList FindString(string text)
		{
			ArrayList list = new ArrayList();
			// Находим строку
			foreach (DataRow row in gridSenders.DataRows)
			{
				// Ищем выделенной клетке
				Cell cell = row.Cells[_search.SelectItemName];
				// The match is a case-insensitive substring on the painted text of the column
				// chosen in the search box. For example, "ива" matches "Иванов".
				string cellValue = cell.GetTextToPaint().ToUpper();
				if (cellValue.IndexOf(text.ToUpper()) != -1)
				{
					row.BackColor = System.Drawing.SystemColors.Highlight;
					row.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
					list.Add(row);
				}
			}
			return list;
		}
		#endregion

		private void SelectSenderInGrid()
		{
			string senderName = CurrentSender.Sender == null ? string.Empty : CurrentSender.Sender.GlobalName;
			// With no current sender, the search text is empty. IndexOf("") is 0, so every row is
			// highlighted and the first row becomes current.
			ArrayList selectedRows = FindString(senderName);
			ShowSelectedRows(selectedRows);
		}	
		
		/// <summary>
		/// Отобразить выделенные строки
		/// </summary>
		/// <param name="selectedRows">Коллекция выбранных строк</param>
		private void ShowSelectedRows(ArrayList selectedRows)
		{
			// Устанавливаем текущую позицию на первом из найденных элементов
			if (selectedRows.Count != 0)
			{
				// The first match becomes the current and only selected row, scrolled to the top.
				// With no match, the current row stays as it was.
				gridSenders.CurrentRow = ((DataRow)selectedRows[0]);
				gridSenders.SelectedRows.Clear();
				gridSenders.SelectedRows.Add(gridSenders.CurrentRow);
				gridSenders.FirstVisibleRow = gridSenders.CurrentRow;
			}
		}

		private void gridSenders_CurrentRowChanged(object sender, EventArgs e)
		{
			if (gridSenders.CurrentRow == null)
			{
				currentRow = null;
				return;
			}
			// A current row that is not a DataRow leaves currentRow null.
			currentRow = gridSenders.CurrentRow as DataRow;
		}

		/// <summary>
		/// Сбрасывает выделение строки 
		/// </summary>
		private void SetAllRowNotSelected()
		{
			foreach (DataRow row in gridSenders.DataRows)
			{
				// These restore the default colors that FindString replaced.
				row.BackColor = System.Drawing.SystemColors.Window;
				row.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private Xceed.Grid.GridControl gridSenders;
		internal Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolBar;
		/// <summary>
		/// Both buttons have zero size, so they are invisible. They still work as AcceptButton and
		/// CancelButton, so Enter confirms and Esc closes.
		/// </summary>
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Several grid settings made here, such as border style, line color and the header row,
		/// are replaced later by InitGridProperties.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SenderLookUp));
			this.gridSenders = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridSenders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// gridSenders
			// 
			this.gridSenders.AllowCellNavigation = false;
			this.gridSenders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridSenders.DataRowTemplate = this.dataRowTemplate1;
			this.gridSenders.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridSenders.GridLineColor = System.Drawing.Color.Transparent;
			this.gridSenders.Location = new System.Drawing.Point(0, 27);
			this.gridSenders.Name = "gridSenders";
			this.gridSenders.ReadOnly = true;
			this.gridSenders.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridSenders.ShowUnlinkedColumns = false;
			this.gridSenders.Size = new System.Drawing.Size(229, 219);
			this.gridSenders.TabIndex = 1;
			this.gridSenders.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// toolBar
			// 
			this.toolBar.BackColor = System.Drawing.SystemColors.Control;
			this.toolBar.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "senderSelectorToolbar";
			this.toolBar.Size = new System.Drawing.Size(229, 26);
			this.toolBar.TabIndex = 0;
			this.toolBar.TabStop = true;
			this.toolBar.Text = "senderSelectorToolbar";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(0, 0);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(0, 0);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "button1";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(0, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(0, 0);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "button2";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SenderLookUp
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(229, 245);
			this.Controls.Add(this.gridSenders);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.toolBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(235, 269);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(235, 269);
			this.Name = "SenderLookUp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Выбор отправителя";
			this.Load += new System.EventHandler(this.SenderLookUp_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridSenders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
