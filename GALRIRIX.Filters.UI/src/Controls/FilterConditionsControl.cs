/*
 * Edits one named custom filter: a grid lists its conditions, buttons add, change, delete or clear
 * them, and a text box holds the filter's name for saving. Assigning theFilterListControl
 * subscribes this control to the list control's events. An edit event loads a filter and shows the
 * panel, a load event hides it, and a finalize event offers to save pending changes. Grid rows
 * mirror the filter's FieldFilters list index for index, and m_ModifyFilterIndex decides whether a
 * condition from the dialog is appended or replaces one. Saving checks the name, then changes or
 * adds the filter through the user filter instance according to FilterAction, and raises
 * CloseEvent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;
using GALRIRIX.Filters.Dialogs;

namespace GALRIRIX.Filters.Controls
{
	public class FilterConditionsControl : System.Windows.Forms.UserControl
	{
		private Xceed.Grid.GridControl gridFilterValues;
		private Xceed.Grid.Column colFieldName;
		private Xceed.Grid.Column colValue;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.ColumnManagerRow ColumnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellColumnManagerRow1Column1;
		private Xceed.Grid.ColumnManagerCell cellColumnManagerRow1Column2;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button buttonDeleteFilterCondition;
		private System.Windows.Forms.Button buttonChangeFilterCondition;
		private System.Windows.Forms.Button buttonNewFilterCondition;

		private NamedCustomDBFilter m_CurrentFilter;
		private System.Windows.Forms.TextBox textBoxFilterName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSaveFilter;
		private bool m_IsChanged;
		private System.Windows.Forms.Button buttonClearAll;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Null while no filter is loaded, and the setter then does nothing. Row i of the grid
		/// always shows item i of this list.
		/// </summary>
		private ArrayList m_FilterValues
		{
			get
			{
				if(m_CurrentFilter != null)
				{
					return m_CurrentFilter.FieldFilters;
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(m_CurrentFilter != null)
				{
					m_CurrentFilter.FieldFilters = value;
				}
			}
		}
		internal bool IsChanged
		{
			get
			{
				return m_IsChanged;
			}
			set
			{
				m_IsChanged=value;
			}
		}

		/// <summary>
		/// -1 means the next condition is appended. Any other value is the row and list position to
		/// replace.
		/// </summary>
		internal int m_ModifyFilterIndex = -1;
		private Xceed.Grid.Column colIsFilled;
		private Xceed.Grid.ColumnManagerCell cellColumnManagerRow1Column3;
		private Xceed.Grid.DataCell celldataRowTemplate1Column3;
		private FilterListControl m_FilterListControl;
		/// <summary>
		/// Must be set before saving, because CheckFilterName queries the list control for standard
		/// filter names.
		/// </summary>
		internal FilterListControl theFilterListControl
		{
			set
			{
				value.FilterListEditEvent += new FilterListControl.FilterListEditEventHandler(DataLoad);
				value.LoadFiltersEvent += new EventHandler(OnLoadFilters);
				value.FinalizeViewEvent+=new EventHandler(OnFinalizeView);
				m_FilterListControl = value;
			}
		}

		private object m_Home;
		private FilterAction m_FilterAction;
		private Xceed.Grid.DataCell celldataRowTemplate1Column21;
		private Xceed.Grid.DataCell celldataRowTemplate1Column11;
		internal object Home
		{
			set
			{
				m_Home = value;
			}
		}

		internal FilterAction FilterAction
		{
			get
			{
				return m_FilterAction;
			}
			set
			{
				m_FilterAction = value;
			}
		}
		internal string LastFilter
		{
			get
			{
				return textBoxFilterName.Text;
			}
		}
		public delegate void ChangeConditionEventHandler(object sender, ChangeConditionEventArgs ea);
		public event CloseEventHandler CloseEvent;
		public delegate void CloseEventHandler(object sender, CloseFilterConditionEventArgs ea);
		public delegate void EditFilterConditionLoadEventHandler(object sender, EditFilterConditionLoadEventArgs ea);

		public FilterConditionsControl()
		{
			Xceed.Grid.Licenser.LicenseKey = "<XCEED-GRID-LICENSE-KEY>";
			// Required for Windows Form Designer support
			InitializeComponent();
		}
		#region WinForm

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		/// <summary>
		/// SaveFilter's result is ignored here, so a failed name check leaves IsChanged set.
		/// </summary>
		protected void OnFinalizeView(object sender, EventArgs ea)
		{
			if (IsChanged && m_FilterValues.Count != 0 &&
				Alert.YesNo(this, "Сохранить изменения в фильтре " + m_CurrentFilter.Name))
			{
				SaveFilter();
			}
		}
		public void DataLoad(object sender, FilterListEditEventArgs ea)
		{
			// Reset first so that AddNewRowToGrid appends one row per condition instead of
			// overwriting a row.
			m_ModifyFilterIndex = -1;
			m_CurrentFilter = ea.Filter;
			this.FilterAction = ea.Action;
			UserFilterState = ea.UserFilterState;
			gridFilterValues.BeginInit();
			gridFilterValues.DataRows.Clear();
			foreach(CustomFilterItem filteritem in m_FilterValues)
			{
				AddNewRowToGrid(filteritem);
			}
			gridFilterValues.EndInit();
			// Recomputes column widths for the new rows.
			gridFilterValues_Resize(null, null);
			if(m_FilterValues.Count == 0)
			{
				EmptyConditions();
			}
			else
			{
				ConditionsExist();
			}
				textBoxFilterName.Text = m_CurrentFilter.Name;
			this.Visible=true;
			this.Focus();
		}
		public void OnLoadFilters(object sender, EventArgs ea)
		{
			this.Visible=false;
		}
		/// <summary>
		/// Appends a row, or edits the row at m_ModifyFilterIndex. Its cells are the title, the
		/// text built by PrepareDescription and IsFilledText.
		/// </summary>
		private void AddNewRowToGrid(CustomFilterItem filteritem)
		{
			gridFilterValues.BeginInit();
			Xceed.Grid.DataRow row=null;
			if(m_ModifyFilterIndex == -1)
			{
				row=gridFilterValues.DataRows.AddNew();
			}
			else
			{
				row=gridFilterValues.DataRows[m_ModifyFilterIndex];
				row.BeginEdit();
			}
			row.Cells[0].Value = filteritem.Title;
			StringBuilder description = new StringBuilder();
			filteritem.PrepareDescription(description);
			row.Cells[1].Value = description.ToString();
			row.Cells[2].Value = filteritem.IsFilledText;
			row.EndEdit();
			gridFilterValues.EndInit();
		}		
		private void EmptyConditions()
		{
			m_ModifyFilterIndex = -1;
			ModifyButtonsEnabled(false);
		}
		private void ConditionsExist()
		{
			ModifyButtonsEnabled(true);
		}
		private void ModifyButtonsEnabled(bool enabled)
		{
			buttonClearAll.Enabled = enabled;
			buttonDeleteFilterCondition.Enabled = enabled;
			buttonChangeFilterCondition.Enabled = enabled;
			buttonSaveFilter.Enabled = enabled;
		}

		public void OnChange()
		{
			
			// Requires the grid's current row to be a data row.
			m_ModifyFilterIndex = (gridFilterValues.CurrentRow as Xceed.Grid.DataRow).Index;
		}

		private UserFilter UserFilter
		{
			get
			{
				return UserFilterState.UserFilterInstance;
			}
		}
		private string UserFilterType
		{
			get
			{
				return UserFilterState.UserFilterType;
			}
		}
		private IUserFilterState m_private_userFilterState;
		private IUserFilterState UserFilterState
		{
			get
			{
				return m_private_userFilterState;
			}
			set
			{
				m_private_userFilterState = value;
			}
		}
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridFilterValues = new Xceed.Grid.GridControl();
			this.colFieldName = new Xceed.Grid.Column();
			this.colValue = new Xceed.Grid.Column();
			this.colIsFilled = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1Column11 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1Column21 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1Column3 = new Xceed.Grid.DataCell();
			this.ColumnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellColumnManagerRow1Column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellColumnManagerRow1Column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellColumnManagerRow1Column2 = new Xceed.Grid.ColumnManagerCell();
			this.buttonDeleteFilterCondition = new System.Windows.Forms.Button();
			this.buttonChangeFilterCondition = new System.Windows.Forms.Button();
			this.buttonNewFilterCondition = new System.Windows.Forms.Button();
			this.textBoxFilterName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonSaveFilter = new System.Windows.Forms.Button();
			this.buttonClearAll = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridFilterValues)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ColumnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridFilterValues
			// 
			this.gridFilterValues.AllowCellNavigation = false;
			this.gridFilterValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridFilterValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridFilterValues.Columns.Add(this.colFieldName);
			this.gridFilterValues.Columns.Add(this.colValue);
			this.gridFilterValues.Columns.Add(this.colIsFilled);
			this.gridFilterValues.DataRowTemplate = this.dataRowTemplate1;
			this.gridFilterValues.FixedHeaderRows.Add(this.ColumnManagerRow1);
			this.gridFilterValues.GridLineBackColor = System.Drawing.SystemColors.Control;
			this.gridFilterValues.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.gridFilterValues.Location = new System.Drawing.Point(10, 69);
			this.gridFilterValues.Name = "gridFilterValues";
			this.gridFilterValues.ReadOnly = true;
			this.gridFilterValues.RowSelectorPane.Visible = false;
			this.gridFilterValues.ScrollBars = Xceed.Grid.GridScrollBars.Vertical;
			this.gridFilterValues.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridFilterValues.Size = new System.Drawing.Size(480, 287);
			this.gridFilterValues.SortedColumns.AddRange(new Xceed.Grid.Column[] {});
			this.gridFilterValues.TabIndex = 5;
			this.gridFilterValues.Title = "";
			this.gridFilterValues.TreeLineColor = System.Drawing.SystemColors.ControlDark;
			this.gridFilterValues.UIStyle = Xceed.UI.UIStyle.Standard;
			this.gridFilterValues.DoubleClick += new System.EventHandler(this.buttonNewFilterCondition_Click);
			// 
			// colFieldName
			// 
			this.colFieldName.SortDirection = Xceed.Grid.SortDirection.None;
			this.colFieldName.Title = "Поле";
			this.colFieldName.VisibleIndex = 1;
			this.colFieldName.Width = 257;
			this.colFieldName.Initialize("Column1", typeof(string));
			// 
			// colValue
			// 
			this.colValue.SortDirection = Xceed.Grid.SortDirection.None;
			this.colValue.Title = "Значение";
			this.colValue.VisibleIndex = 2;
			this.colValue.Width = 458;
			this.colValue.Initialize("Column2", typeof(string));
			// 
			// colIsFilled
			// 
			this.colIsFilled.SortDirection = Xceed.Grid.SortDirection.None;
			this.colIsFilled.Title = "Заполнен";
			this.colIsFilled.VisibleIndex = 0;
			this.colIsFilled.Width = 66;
			this.colIsFilled.Initialize("column1", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.AutoHeightMode = Xceed.Grid.AutoHeightMode.MaxLines;
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1Column11);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1Column21);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1Column3);
			this.dataRowTemplate1.DoubleClick += new System.EventHandler(this.buttonChangeFilterCondition_Click);
			// 
			// celldataRowTemplate1Column11
			// 
			this.celldataRowTemplate1Column11.BackColor = System.Drawing.SystemColors.Window;
			this.celldataRowTemplate1Column11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.celldataRowTemplate1Column11.ForeColor = System.Drawing.SystemColors.WindowText;
			this.celldataRowTemplate1Column11.ReadOnly = true;
			this.celldataRowTemplate1Column11.DoubleClick += new System.EventHandler(this.buttonChangeFilterCondition_Click);
			this.celldataRowTemplate1Column11.Initialize("Column1");
			// 
			// celldataRowTemplate1Column21
			// 
			this.celldataRowTemplate1Column21.BackColor = System.Drawing.SystemColors.Window;
			this.celldataRowTemplate1Column21.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.celldataRowTemplate1Column21.ForeColor = System.Drawing.SystemColors.WindowText;
			this.celldataRowTemplate1Column21.ReadOnly = true;
			this.celldataRowTemplate1Column21.DoubleClick += new System.EventHandler(this.buttonChangeFilterCondition_Click);
			this.celldataRowTemplate1Column21.Initialize("Column2");
			// 
			// celldataRowTemplate1Column3
			// 
			this.celldataRowTemplate1Column3.DoubleClick += new System.EventHandler(this.buttonChangeFilterCondition_Click);
			this.celldataRowTemplate1Column3.Initialize("column1");
			// 
			// ColumnManagerRow1
			// 
			this.ColumnManagerRow1.Cells.Add(this.cellColumnManagerRow1Column3);
			// 
			// cellColumnManagerRow1Column3
			// 
			this.cellColumnManagerRow1Column3.Initialize("column1");
			// 
			// buttonDeleteFilterCondition
			// 
			this.buttonDeleteFilterCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDeleteFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDeleteFilterCondition.Location = new System.Drawing.Point(242, 39);
			this.buttonDeleteFilterCondition.Name = "buttonDeleteFilterCondition";
			this.buttonDeleteFilterCondition.Size = new System.Drawing.Size(113, 23);
			this.buttonDeleteFilterCondition.TabIndex = 3;
			this.buttonDeleteFilterCondition.Text = "Удалить условие";
			this.buttonDeleteFilterCondition.Click += new System.EventHandler(this.buttonDeleteFilterCondition_Click);
			// 
			// buttonChangeFilterCondition
			// 
			this.buttonChangeFilterCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonChangeFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonChangeFilterCondition.Location = new System.Drawing.Point(126, 39);
			this.buttonChangeFilterCondition.Name = "buttonChangeFilterCondition";
			this.buttonChangeFilterCondition.Size = new System.Drawing.Size(113, 23);
			this.buttonChangeFilterCondition.TabIndex = 2;
			this.buttonChangeFilterCondition.Text = "Изменить условие";
			this.buttonChangeFilterCondition.Click += new System.EventHandler(this.buttonChangeFilterCondition_Click);
			// 
			// buttonNewFilterCondition
			// 
			this.buttonNewFilterCondition.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNewFilterCondition.Location = new System.Drawing.Point(10, 39);
			this.buttonNewFilterCondition.Name = "buttonNewFilterCondition";
			this.buttonNewFilterCondition.Size = new System.Drawing.Size(113, 23);
			this.buttonNewFilterCondition.TabIndex = 1;
			this.buttonNewFilterCondition.Text = "Добавить условие";
			this.buttonNewFilterCondition.Click += new System.EventHandler(this.buttonNewFilterCondition_Click);
			// 
			// textBoxFilterName
			// 
			this.textBoxFilterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFilterName.Location = new System.Drawing.Point(136, 10);
			this.textBoxFilterName.MaxLength = 100;
			this.textBoxFilterName.Name = "textBoxFilterName";
			this.textBoxFilterName.Size = new System.Drawing.Size(352, 21);
			this.textBoxFilterName.TabIndex = 0;
			this.textBoxFilterName.Text = "";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 23);
			this.label1.TabIndex = 18;
			this.label1.Text = "Название фильтра";
			// 
			// buttonSaveFilter
			// 
			this.buttonSaveFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSaveFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSaveFilter.Location = new System.Drawing.Point(80, 363);
			this.buttonSaveFilter.Name = "buttonSaveFilter";
			this.buttonSaveFilter.Size = new System.Drawing.Size(200, 23);
			this.buttonSaveFilter.TabIndex = 6;
			this.buttonSaveFilter.Text = "Сохранить фильтр";
			this.buttonSaveFilter.Click += new System.EventHandler(this.buttonSaveFilter_Click);
			// 
			// buttonClearAll
			// 
			this.buttonClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClearAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonClearAll.Location = new System.Drawing.Point(378, 39);
			this.buttonClearAll.Name = "buttonClearAll";
			this.buttonClearAll.Size = new System.Drawing.Size(113, 23);
			this.buttonClearAll.TabIndex = 4;
			this.buttonClearAll.Text = "Удалить все";
			this.buttonClearAll.Click += new System.EventHandler(this.buttonClearAll_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(291, 363);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(200, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FilterConditionsControl
			// 
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonClearAll);
			this.Controls.Add(this.buttonSaveFilter);
			this.Controls.Add(this.textBoxFilterName);
			this.Controls.Add(this.buttonDeleteFilterCondition);
			this.Controls.Add(this.buttonChangeFilterCondition);
			this.Controls.Add(this.buttonNewFilterCondition);
			this.Controls.Add(this.gridFilterValues);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "FilterConditionsControl";
			this.Size = new System.Drawing.Size(500, 400);
			((System.ComponentModel.ISupportInitialize)(this.gridFilterValues)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ColumnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonSaveFilter_Click(object sender, System.EventArgs e)
		{
			// On success the control resets its state and raises CloseEvent. CloseEvent must have
			// a subscriber at this point.
			if(SaveFilter())
			{
				m_ModifyFilterIndex = -1;
				IsChanged = false;
				CloseEvent(this, new CloseFilterConditionEventArgs(textBoxFilterName.Text));
			}
		}
		private bool CheckFilterName()
		{
			bool add = UserFilter.CheckFilterName(UserFilterType, textBoxFilterName.Text);
			// Passes if the user-filter check returns true and no standard filter has this name.
			// It also passes under ChangeFilter when the name is unchanged, so an edited filter
			// can keep its own name.
			if (
				(add && !m_FilterListControl.FindInStandartFilters(textBoxFilterName.Text)) ||
				((m_CurrentFilter.Name == textBoxFilterName.Text) &&
				(FilterAction == FilterAction.ChangeFilter)))
			{
				return true;
			}
			else
			{
				Alert.Warning(this, "Фильтр с таким именем уже существует." + 
					Environment.NewLine + "Введите другое имя.");
				return false;
			}
		}
		private bool CheckStarInName()
		{
			if (textBoxFilterName.Text.IndexOf("*") == -1)
			{
				return true;
			}
			else
			{
				Alert.Warning(this, "Имя фильтра не может содержать символ '*'." + 
					Environment.NewLine + "Введите другое имя.");
				return false;
			}
		}
		private bool CheckEmptyName()
		{
			if (textBoxFilterName.Text.Trim() != String.Empty)
			{
				return true;
			}
			else
			{
				Alert.Warning(this, "Имя фильтра не может быть пустым." + 
					Environment.NewLine + "Введите другое имя.");
				return false;
			}
		}
		/// <summary>
		/// Checks run in order (empty, then '*', then uniqueness) and stop at the first failure,
		/// each showing its own warning.
		/// </summary>
		private bool SaveFilter()
		{
			if(!CheckEmptyName())
			{
				return false;
			}
			if(!CheckStarInName())
			{
				return false;
			}
			if(!CheckFilterName())
			{
				return false;
			}
			switch(FilterAction)
			{
				case FilterAction.ChangeFilter:
					string old_name;
					// The old name is kept so ChangeFilter can find the stored filter before it is
					// renamed.
					old_name = m_CurrentFilter.Name;
					m_CurrentFilter.Name = textBoxFilterName.Text;
					return UserFilter.ChangeFilter(UserFilterType, old_name, m_CurrentFilter);
				case FilterAction.NewFilter:
					m_CurrentFilter.Name = textBoxFilterName.Text;
					return UserFilter.AddFilter(UserFilterType, m_CurrentFilter);
				case FilterAction.CloneFilter:
					m_CurrentFilter.Name = textBoxFilterName.Text;
					return UserFilter.AddFilter(UserFilterType, m_CurrentFilter);
				// Any other action saves nothing and reports failure.
				default:
					return false;
			}
		}		
		/// <summary>
		/// Also bound to the grid's double-click.
		/// </summary>
		private void buttonNewFilterCondition_Click(object sender, System.EventArgs e)
		{
			// New conditions are allowed only while CustomItemCount is below 3. For example, 2
			// allows one more condition and 3 shows a warning.
			if (m_CurrentFilter.CustomItemCount < 3)
			{
				m_ModifyFilterIndex = -1;

				LoadFilterConditionDialog(m_ModifyFilterIndex);
			}
			else
			{
				Alert.Warning(this, 
					"Число незаполненных условий фильтра может быть не больше 3");
			}
		} 

		/// <summary>
		/// The index is not reset here, so the next add after a change relies on the callers
		/// setting it to -1.
		/// </summary>
		private void AddCondition(CustomFilterItem filteritem)
		{
			
			if (m_ModifyFilterIndex == -1)
			{
				m_FilterValues.Add(filteritem);
				ModifyButtonsEnabled(true);
			}
			else
			{
				m_FilterValues[m_ModifyFilterIndex] = filteritem;
			}
			AddNewRowToGrid(filteritem);
			gridFilterValues_Resize(null, null);
			IsChanged = true;
		}

		private void buttonChangeFilterCondition_Click(object sender, System.EventArgs e)
		{
			if (gridFilterValues.CurrentRow != null)
			{
				
				// A row index is also the list index, because rows are built in list order.
				m_ModifyFilterIndex = (gridFilterValues.CurrentRow as Xceed.Grid.DataRow).Index;
				LoadFilterConditionDialog(m_ModifyFilterIndex);
			}
		}

		private void LoadFilterConditionDialog(int index)
		{
			// The dialog receives -1 for a new condition, plus whether CustomItemCount is still
			// below 3.
			FilterConditionDialog conditiondialog=new FilterConditionDialog(
				m_CurrentFilter, 
						   index, 
						   m_Home, 
						   m_CurrentFilter.CustomItemCount < 3);
			if(conditiondialog.ShowDialog(this) == DialogResult.OK)
			{
				AddCondition(conditiondialog.CurrentFilterItem);
			}
		}

		private void buttonDeleteFilterCondition_Click(object sender, System.EventArgs e)
		{
			Xceed.Grid.DataRow row=gridFilterValues.CurrentRow as Xceed.Grid.DataRow;
			if(row != null)
			{
				// The list item and the row are removed at the same index to keep them aligned.
				m_FilterValues.RemoveAt(row.Index);
				row.Remove();
				gridFilterValues_Resize(null, null);
				IsChanged = true;
			}
			// Runs even when no row was selected, so an empty list always disables the modify
			// buttons.
			if(m_FilterValues.Count == 0)
			{
				EmptyConditions();
			}
		}

		private void gridFilterValues_Resize(object sender, System.EventArgs e)
		{
			// Example: a display width of 500 gives 80 for the filled column, 210 for the field
			// column, and the remaining 210 for the value column, so rounding never leaves a gap.
			colIsFilled.Width = Convert.ToInt32(this.gridFilterValues.DisplayRectangle.Width * 0.16);
			colFieldName.Width = Convert.ToInt32(this.gridFilterValues.DisplayRectangle.Width * 0.42);
			colValue.Width = (this.gridFilterValues.DisplayRectangle.Width - colFieldName.Width - colIsFilled.Width);
			foreach(Xceed.Grid.Column col in this.gridFilterValues.Columns)
			{
				col.ReadOnly = true;
			}
		}

		/// <summary>
		/// Resets only the changed flag and the edit index before closing.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			m_ModifyFilterIndex = -1;
			IsChanged = false;
			
			CloseControl();
		}

		private void buttonClearAll_Click(object sender, System.EventArgs e)
		{
			// Clearing an empty grid is skipped, so IsChanged is not set.
			if(gridFilterValues.DataRows.Count != 0)
			{
				m_FilterValues.Clear();
				gridFilterValues.DataRows.Clear();
				gridFilterValues_Resize(null, null);
				EmptyConditions();
				IsChanged = true;
			}
		}
		private void CloseControl()
		{
			// Re-enables the modify buttons before raising CloseEvent, which must have a
			// subscriber.
			ConditionsExist();
			CloseEvent(this, new CloseFilterConditionEventArgs(textBoxFilterName.Text));
		}
	}
}
