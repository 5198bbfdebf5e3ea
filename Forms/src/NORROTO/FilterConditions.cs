/*
 * Dialog that edits the list of field conditions of a filter. DataLoad copies the incoming
 * conditions into a new NamedCustomDBFilter and shows one list view row per condition. The New and
 * Change buttons open FilterConditionDialog, and AddCondition writes the returned item both into
 * the list view and into currentFilter.FieldFilters. Row index and list index must therefore stay
 * aligned through every add, replace and delete. modifyFilterIndex is the shared switch between
 * appending and replacing. Save closes the form with OK, and the caller then reads CurrentFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Persistence;

using GALRIRIX.Common;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;

using NORROTO.NHiber;

namespace NORROTO {
	/// <summary>
	/// Диалог редактирования объекта типа CustomDBFilter
	/// </summary>
    public class FilterConditions : System.Windows.Forms.Form {

        #region Данные

        /// <summary>
        /// -1 means the next condition is appended. Any other value is the row index to replace,
        /// and it is the same index in lvConditions and in currentFilter.FieldFilters. DataLoad
        /// relies on it being -1 so that its rows are appended.
        /// </summary>
        private int modifyFilterIndex = -1;
        /// <summary>
        /// Working filter that all edits go into; it is exposed through CurrentFilter.
        /// </summary>
        private NamedCustomDBFilter currentFilter;
        private FilterAction filterAction;

        private IUserFilterState userFilterState;

        #endregion

        #region Элементы управления

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button btnSaveFilter;
        private System.Windows.Forms.Button btnDeleteFilterCondition;
        private System.Windows.Forms.Button btnChangeFilterCondition;
        private System.Windows.Forms.Button btnNewFilterCondition;
        private Xceed.Grid.Column colFieldName;
        private Xceed.Grid.Column colValue;
        private Xceed.Grid.Column colIsFilled;
        private Xceed.Grid.DataCell celldataRowTemplate1Column11;
        private Xceed.Grid.DataCell celldataRowTemplate1Column21;
        private Xceed.Grid.DataCell celldataRowTemplate1Column3;
        private Xceed.Grid.ColumnManagerCell cellColumnManagerRow1Column3;
        private System.Windows.Forms.ListView lvConditions;
        private System.Windows.Forms.ColumnHeader colFilled;
        private System.Windows.Forms.ColumnHeader colField;
        private System.Windows.Forms.ColumnHeader colValueFiled;

        #endregion

		/// <summary>
		/// конструктор базового класса диалога
		/// позволяет запускать диалог без параметров(при этом он окажется заблокированным из-за 
		/// невозможности привязать данные) Для того, чтобы конструктор с параметрами работал 
		/// корректно необходимо сначала вызвать конструктор по умолчанию, и только потом задавать 
		/// необходимые параметры.
		/// </summary>
		public	FilterConditions()
		{
			InitializeComponent();
            
            FormHelper.FixFormIcon(this);
		}
        
		/// <summary>
		/// Holds every edit made in the dialog even if it was cancelled, so callers should check
		/// the dialog result before using it.
		/// </summary>
		public NamedCustomDBFilter CurrentFilter {
			
            get {
                return currentFilter;
            }
        }

        #region Работа с данными

        /// <summary>
        /// Загрузка данных базового класса в диалог
        /// </summary>
        public void DataLoad(CustomDBFilter filter, FilterAction action, IUserFilterState state) {
            
            // The working filter starts from the state's specifications, and the caller's
            // conditions are then appended to its FieldFilters.
            currentFilter = new NamedCustomDBFilter(state.FilterSpecifications);
            if(currentFilter != null)
                currentFilter.FieldFilters.AddRange(filter.FieldFilters);
            
            filterAction = action;
            userFilterState = state;

            // Rows are appended in FieldFilters order, which sets up the index alignment that
            // Change and Delete depend on.
            foreach(CustomFilterItem filteritem in currentFilter.FieldFilters)
                AddNewRowToList(filteritem);

            // With no conditions, EmptyConditions resets the edit index and disables Save;
            // otherwise Save is disabled directly.
            if (currentFilter.FieldFilters.Count == 0) {
                EmptyConditions();
            }
            else {
                // Save stays disabled on load until the first edit.
                ModifyButtonsEnabled(false);
            }
        }

        /// <summary>
        /// Перевод списка фильтров в исходное состояние
        /// </summary>
        private void EmptyConditions() {

            modifyFilterIndex = -1;
            ModifyButtonsEnabled(false);
        }


        /// <summary>
        /// Only Save follows the argument; the other buttons are derived from the list. Example:
        /// after loading two conditions with no selection, Clear all is on, Delete and Change are
        /// off, and Save is off.
        /// </summary>
        private void ModifyButtonsEnabled(bool enabled) {

            btnClearAll.Enabled = lvConditions.Items.Count > 0;
            btnDeleteFilterCondition.Enabled = btnChangeFilterCondition.Enabled = lvConditions.SelectedItems.Count > 0;
            btnSaveFilter.Enabled = enabled;
        }

        #endregion

        #region Обработчики кнопок фильтров

        private void btnNewFilterCondition_Click(object sender, EventArgs e) {

            // The message limits unfilled conditions to at most 3, so at a CustomItemCount of 3
            // only the warning is shown.
            if (currentFilter.CustomItemCount < 3) {
                modifyFilterIndex = -1;
                LoadFilterConditionDialog(modifyFilterIndex);

            }
            else {
                Alert.Warning(this, "Число незаполненных условий фильтра может быть не больше 3");
            }
        }

        /// <summary>
        /// This handler is also wired to DoubleClick on the list, so double-clicking a row edits
        /// it; with no selection it does nothing.
        /// </summary>
        private void btnChangeFilterCondition_Click(object sender, EventArgs e) {

            if (lvConditions.SelectedItems.Count > 0) {
                // MultiSelect is off, so the first selected row is the only one; its index also
                // addresses FieldFilters.
                modifyFilterIndex = lvConditions.SelectedItems[0].Index;
                LoadFilterConditionDialog(modifyFilterIndex);
            }
        }

        /// <summary>
        ///  Загрузка окна редактирования абстрактого фильтра
        /// </summary>
        private void LoadFilterConditionDialog(int index) {

            // The dialog gets a separate filter built from currentFilter plus its conditions. Only
            // the item returned on OK is written back, and the last argument tells the dialog
            // whether another unfilled condition is allowed.
            NamedCustomDBFilter filter = new NamedCustomDBFilter(currentFilter);
            if (currentFilter.FieldFilters.Count > 0) {
                filter.FieldFilters.AddRange(currentFilter.FieldFilters);
            }

            FilterConditionDialog filterDialog = new FilterConditionDialog(filter, index,
                    Home.Instance, (currentFilter.CustomItemCount < 3));

            // On Cancel, neither the list nor the filter changes.
            if (filterDialog.ShowDialog(this) == DialogResult.OK) {	
                AddCondition(filterDialog.CurrentFilterItem);
            }
        }

        /// <summary>
        /// Добавление фильтра
        /// </summary>
        /// <param name="filteritem">Абстрактный фильтр</param>
        private void AddCondition(CustomFilterItem filteritem) {

            // The row is updated first. Both updates use the same modifyFilterIndex, so for
            // example index 1 replaces row 1 and FieldFilters[1] together.
            AddNewRowToList(filteritem);
            if (modifyFilterIndex == -1) {
                currentFilter.FieldFilters.Add(filteritem);
            }
            else {
                currentFilter.FieldFilters[modifyFilterIndex] = filteritem;
            }
            // Any accepted condition counts as an edit and enables Save.
            ModifyButtonsEnabled(true);
        }

        /// <summary>
        /// The current selection is recorded by the text of each selected row's first column.
        /// </summary>
        private IList GetSelectItems() {
            IList select = new ArrayList();
            foreach(ListViewItem item in lvConditions.SelectedItems) 
                select.Add(item.Text);
            return select;
        }

        /// <summary>
        /// Rows are reselected by matching that first-column text rather than by row identity.
        /// </summary>
        private void SetSelectItems(IList items) {

            lvConditions.Focus();
            foreach(ListViewItem item in lvConditions.Items) 
                item.Selected = (items.Contains(item.Text));
        }

        /// <summary>
        /// Добавление строки условия в список/
        /// Если modifyFilterIndex == -1, то добавление нового условия иначе изменение существующего.
        /// </summary>
        /// <param name="filteritem">Абстрактный фильтр</param>
        private void AddNewRowToList(CustomFilterItem filteritem) {

            // The selection is saved before the update so it can be restored after the rows
            // change.
            IList currentSelect = GetSelectItems();

            lvConditions.BeginUpdate();
            ListViewItem newitem;
            StringBuilder conditionString = new StringBuilder();
            // PrepareDescription appends the condition's description to the builder; it becomes
            // the third column.
            filteritem.PrepareDescription(conditionString);

            // The new-row path stores the item in Tag. The replace path rewrites the three texts
            // of the existing row, and SubItems[0] is the row's own Text.
            if (modifyFilterIndex == -1) {

                newitem = new ListViewItem();
                newitem.Text = filteritem.IsFilledText;
                newitem.Tag = filteritem;
                newitem.SubItems.Add(new ListViewItem.ListViewSubItem(newitem, filteritem.Title));
                newitem.SubItems.Add(new ListViewItem.ListViewSubItem(newitem, conditionString.ToString()));

                lvConditions.Items.Add(newitem);
            } else {
                newitem = lvConditions.Items[modifyFilterIndex];
                newitem.SubItems[0].Text = filteritem.IsFilledText;
                newitem.SubItems[1].Text = filteritem.Title;
                newitem.SubItems[2].Text = conditionString.ToString();
            }
            lvConditions.EndUpdate();

            SetSelectItems(currentSelect);
        }

        #endregion Обработчики кнопок фильтров

        #region Обработчики событий контролов

        private void btnDeleteFilterCondition_Click(object sender, EventArgs e) {

            // The row's index is used to remove the matching entry from FieldFilters, which keeps
            // the two lists aligned.
            ListViewItem selectedItem = lvConditions.SelectedItems.Count > 0
                    ? lvConditions.SelectedItems[0]
                    : null;

            if (selectedItem != null) {
                currentFilter.FieldFilters.RemoveAt(selectedItem.Index);
                lvConditions.Items.Remove(selectedItem);
            }
            // Once the last condition is gone, the edit index goes back to -1.
            if (currentFilter.FieldFilters.Count == 0) {
                EmptyConditions();
            }
            // A deletion counts as a change that can be saved.
            ModifyButtonsEnabled(true);
        }

        /// <summary>
        /// Both lists are cleared together. EmptyConditions disables Save, and the next call
        /// enables it again, so clearing everything can still be saved.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e) {

            if(lvConditions.Items.Count > 0) {
                currentFilter.FieldFilters.Clear();
                lvConditions.Items.Clear();
                EmptyConditions();
                ModifyButtonsEnabled(true);
            }
        }

        /// <summary>
        /// Passing Save's current state through keeps it unchanged while Delete, Change and Clear
        /// all follow the new selection.
        /// </summary>
        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e) {
            ModifyButtonsEnabled(btnSaveFilter.Enabled);
        }

        #endregion

        protected override void Dispose(bool disposing){
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Save and Cancel close the form through their DialogResult values (OK and Cancel) and are
        /// also the Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent() {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnSaveFilter = new System.Windows.Forms.Button();
            this.btnDeleteFilterCondition = new System.Windows.Forms.Button();
            this.btnChangeFilterCondition = new System.Windows.Forms.Button();
            this.btnNewFilterCondition = new System.Windows.Forms.Button();
            this.colFieldName = new Xceed.Grid.Column();
            this.colValue = new Xceed.Grid.Column();
            this.colIsFilled = new Xceed.Grid.Column();
            this.celldataRowTemplate1Column11 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1Column21 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1Column3 = new Xceed.Grid.DataCell();
            this.cellColumnManagerRow1Column3 = new Xceed.Grid.ColumnManagerCell();
            this.lvConditions = new System.Windows.Forms.ListView();
            this.colFilled = new System.Windows.Forms.ColumnHeader();
            this.colField = new System.Windows.Forms.ColumnHeader();
            this.colValueFiled = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(327, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(200, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Отменить";
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearAll.Location = new System.Drawing.Point(414, 7);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(113, 23);
            this.btnClearAll.TabIndex = 11;
            this.btnClearAll.Text = "Удалить все";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnSaveFilter
            // 
            this.btnSaveFilter.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSaveFilter.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSaveFilter.Location = new System.Drawing.Point(121, 415);
            this.btnSaveFilter.Name = "btnSaveFilter";
            this.btnSaveFilter.Size = new System.Drawing.Size(200, 23);
            this.btnSaveFilter.TabIndex = 13;
            this.btnSaveFilter.Text = "Сохранить фильтр";
            // 
            // btnDeleteFilterCondition
            // 
            this.btnDeleteFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDeleteFilterCondition.Location = new System.Drawing.Point(250, 7);
            this.btnDeleteFilterCondition.Name = "btnDeleteFilterCondition";
            this.btnDeleteFilterCondition.Size = new System.Drawing.Size(111, 23);
            this.btnDeleteFilterCondition.TabIndex = 10;
            this.btnDeleteFilterCondition.Text = "Удалить условие";
            this.btnDeleteFilterCondition.Click += new System.EventHandler(this.btnDeleteFilterCondition_Click);
            // 
            // btnChangeFilterCondition
            // 
            this.btnChangeFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnChangeFilterCondition.Location = new System.Drawing.Point(126, 7);
            this.btnChangeFilterCondition.Name = "btnChangeFilterCondition";
            this.btnChangeFilterCondition.Size = new System.Drawing.Size(118, 23);
            this.btnChangeFilterCondition.TabIndex = 9;
            this.btnChangeFilterCondition.Text = "Изменить условие";
            this.btnChangeFilterCondition.Click += new System.EventHandler(this.btnChangeFilterCondition_Click);
            // 
            // btnNewFilterCondition
            // 
            this.btnNewFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNewFilterCondition.Location = new System.Drawing.Point(7, 7);
            this.btnNewFilterCondition.Name = "btnNewFilterCondition";
            this.btnNewFilterCondition.Size = new System.Drawing.Size(113, 23);
            this.btnNewFilterCondition.TabIndex = 8;
            this.btnNewFilterCondition.Text = "Добавить условие";
            this.btnNewFilterCondition.Click += new System.EventHandler(this.btnNewFilterCondition_Click);
            // 
            // colFieldName
            // 
            this.colFieldName.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.colFieldName.Title = "Поле";
            this.colFieldName.VisibleIndex = 1;
            this.colFieldName.Width = 257;
            // 
            // colValue
            // 
            this.colValue.SortDirection = Xceed.Grid.SortDirection.None;
            this.colValue.Title = "Значение";
            this.colValue.VisibleIndex = 2;
            this.colValue.Width = 458;
            // 
            // colIsFilled
            // 
            this.colIsFilled.SortDirection = Xceed.Grid.SortDirection.None;
            this.colIsFilled.Title = "Заполнен";
            this.colIsFilled.VisibleIndex = 0;
            this.colIsFilled.Width = 66;
            // 
            // celldataRowTemplate1Column11
            // 
            this.celldataRowTemplate1Column11.BackColor = System.Drawing.SystemColors.Window;
            this.celldataRowTemplate1Column11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.celldataRowTemplate1Column11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.celldataRowTemplate1Column11.ReadOnly = true;
            // 
            // celldataRowTemplate1Column21
            // 
            this.celldataRowTemplate1Column21.BackColor = System.Drawing.SystemColors.Window;
            this.celldataRowTemplate1Column21.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.celldataRowTemplate1Column21.ForeColor = System.Drawing.SystemColors.WindowText;
            this.celldataRowTemplate1Column21.ReadOnly = true;
            // 
            // lvConditions
            // 
            this.lvConditions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colFilled,
                this.colField,
                this.colValueFiled});
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.GridLines = true;
            this.lvConditions.Location = new System.Drawing.Point(7, 36);
            this.lvConditions.MultiSelect = false;
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(520, 373);
            this.lvConditions.TabIndex = 15;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = System.Windows.Forms.View.Details;
            this.lvConditions.SelectedIndexChanged += new System.EventHandler(this.lvConditions_SelectedIndexChanged);
            this.lvConditions.DoubleClick += new System.EventHandler(this.btnChangeFilterCondition_Click);
            // 
            // colFilled
            // 
            this.colFilled.Text = "Заполнен";
            this.colFilled.Width = 66;
            // 
            // colField
            // 
            this.colField.Text = "Поле";
            this.colField.Width = 210;
            // 
            // colValueFiled
            // 
            this.colValueFiled.Text = "Значение";
            this.colValueFiled.Width = 210;
            // 
            // FilterConditions
            // 
            this.AcceptButton = this.btnSaveFilter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 450);
            this.Controls.Add(this.lvConditions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnSaveFilter);
            this.Controls.Add(this.btnDeleteFilterCondition);
            this.Controls.Add(this.btnChangeFilterCondition);
            this.Controls.Add(this.btnNewFilterCondition);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(549, 488);
            this.Name = "FilterConditions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Редактор фильтра";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
