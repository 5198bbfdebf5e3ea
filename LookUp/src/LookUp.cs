/*
 * Provides a modal dialog for picking one object: ShowSearch hands the form a specifier, a search
 * mask, transactions and a preselected object, shows it, and on OK returns the object under the
 * grid's current row along with the nested transaction. On load, the specifier supplies the search
 * control, icon, titles and button texts. OnSearch asks the specifier for one page of items, sized
 * by the pager and optionally by the grid height, and LoadList binds that page to the grid,
 * building and numbering columns on first use. Paging, resizing and the search button all rerun
 * OnSearch. LookUpOptions is a separate dialog that edits the automatic search pause as -1, 0 or a
 * millisecond count.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

using GALRIRIX.Common;
using GALRIRIX.Common.UI.Helpers;

#endregion

namespace GALRIRIX.Common.UI
{
	public class LookUp : Form, ILookUp
	{
		private ISearchControl _ctlSearch;

		/// <summary>
		/// Holds the mask passed in before load, while no search control exists yet; OnLoad copies
		/// it into the control.
		/// </summary>
		private string _searchText = String.Empty;

		protected BLL.ITransaction m_nested_transaction;
		protected BLL.ITransaction m_root_transaction;
		protected ILookUpSpecifier m_Specifier;

		private object m_SelectedObject;
		private PagerControlSpecifier _pagerSpecifier;

		private GridControl grid;
		private GroupByRow groupByRow1;
		private ColumnManagerRow columnManagerRow1;
		private DataRow dataRowTemplate1;
		protected Button btnOk;
		private Button btnCancel;
		private PagerCtl ctlPager;
		private Button bNew;
		private Button bNewAlt;
		private Panel pnlSearch;
		private Button bSearch;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Reset on every search but never read by the shown code.
		/// </summary>
		private DateTime m_TimeToSearch = DateTime.MinValue;
		/// <summary>
		/// True when the next search should take its text from the search control; paging and
		/// resize set it false so the last submitted mask is kept.
		/// </summary>
		private bool _changeMask = true;

		/// <summary>
		/// The last mask actually sent to the specifier, restored into the search control when
		/// _changeMask is false.
		/// </summary>
		private string _oldSearchMask = String.Empty;

		public static bool ShowSearch(
			IWin32Window parent, ILookUpSpecifier spec,
			string SearchMask,
			BLL.ITransaction rootTransaction,
			ref object Result, ref BLL.ITransaction nestedTransaction)
		{
			// Uses a plain LookUp; the overload below accepts a prebuilt form, for example a
			// subclass.
			return ShowSearch(
				new LookUp(), parent, spec, SearchMask, rootTransaction,
				ref Result, ref nestedTransaction);
		}

		public static bool ShowSearch(
			LookUp form, IWin32Window parent, ILookUpSpecifier spec,
			string SearchMask,
			BLL.ITransaction rootTransaction,
			ref object Result, ref BLL.ITransaction nestedTransaction)
		{
			// Specifier is set first because the SelectedObject setter relies on it once the grid
			// has data.
			form.Specifier = spec;
			form.SearchText = SearchMask;
			form.RootTransaction = rootTransaction;
			form.SelectedObject = Result;
			form.NestedTransaction = nestedTransaction;

			// On any result other than OK, Result and nestedTransaction keep the caller's values.
			if (form.ShowDialog(parent) != DialogResult.OK)
			{
				return false;
			}
			else
			{
				Result = form.SelectedObject;
				nestedTransaction = form.NestedTransaction;

				return true;
			}
		}

		public LookUp()
		{
			InitializeComponent();

			StyleHelper.ApplyStyleHooks(grid);

			// These buttons are not wired in InitializeComponent, so their handlers are attached
			// here.
			bNew.Click += bNew_Click;
			bNewAlt.Click += bNewAlt_Click;
			bSearch.Click += bSearch_Click;

			grid.AddingDataRow += new AddingDataRowEventHandler(grid_AddingDataRow);
		}

		/// <summary>
		/// Вставка произвольного компонента.
		/// При вставке его размер и положение корректируется
		/// </summary>
		public void AddConditionControl(Control ctrl)
		{
			int ctrlHeight = ctrl.Size.Height;

			// For example, with the grid at (12,40) sized 544x264 and a control 30 high, the
			// control lands at (12,40) and the grid moves to (12,70) with height 234.
			ctrl.Size = new Size(grid.Width, ctrlHeight);
			ctrl.Location = new Point(grid.Left, grid.Top);
			ctrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

			grid.Size = new Size(grid.Width, grid.Height - ctrlHeight);
			grid.Location = new Point(ctrl.Location.X, ctrl.Location.Y + ctrlHeight);

			Controls.Add(ctrl);
		}

		public BLL.ITransaction NestedTransaction
		{
			get
			{
				return m_nested_transaction;
			}

			set
			{
				m_nested_transaction = value;
			}
		}
		
		public BLL.ITransaction RootTransaction
		{
			set
			{
				m_root_transaction = value;
			}
		}
		
		public object SelectedObject
		{
			get
			{
				// GridControl.SelectedRow не работает
				if (grid.CurrentRow == null)
				{
					return null;
				}

				// Этого достаточно при наличии одного выбранного объекта
				DataRow row = (DataRow)grid.CurrentRow;

				IList list = (IList)grid.DataSource;
				object obj = list[row.Index];

				return m_Specifier.RowObjectToSelected(obj);
			}

			set
			{
				// Kept even when the grid is still empty, so OnLoad can reapply the selection
				// after the first data load.
				m_SelectedObject = value;

				// Очистка
				grid.SelectedRows.Clear();

				if (value != null)
				{
					IList list = (IList)grid.DataSource;
					if (list != null)
					{
						int i = 0;

						foreach (object obj in list)
						{
							if (m_Specifier.IsTheSame(value, obj))
							{
								// Only the first item the specifier reports as the same object is
								// selected.
								grid.CurrentRow = grid.DataRows[i];
								((Row)grid.DataRows[i]).IsSelected = true;
								break;
							}

							i++;
						}
					}
				}
			}
		}

		public ILookUpSpecifier Specifier
		{
			set
			{
				m_Specifier = value;
			}
		}

		public string SearchText
		{
			set
			{
				if (_ctlSearch == null)
				{
					_searchText = value;
				}
				else
				{
					_ctlSearch.SearchedText = value;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grid = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ctlPager = new GALRIRIX.Common.UI.PagerCtl();
			this.bNew = new System.Windows.Forms.Button();
			this.bNewAlt = new System.Windows.Forms.Button();
			this.pnlSearch = new System.Windows.Forms.Panel();
			this.bSearch = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.pnlSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.AllowCellNavigation = false;
			this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
			this.grid.DataRowTemplate = this.dataRowTemplate1;
			this.grid.FixedHeaderRows.AddRange(new Xceed.Grid.Row[] {
                                                                        this.groupByRow1,
                                                                        this.columnManagerRow1});
			this.grid.Location = new System.Drawing.Point(12, 40);
			this.grid.Name = "grid";
			this.grid.ReadOnly = true;
			this.grid.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.grid.ShowUnlinkedColumns = true;
			this.grid.Size = new System.Drawing.Size(544, 264);
			this.grid.TabIndex = 3;
			this.grid.Resize += new System.EventHandler(this.grid_Resize);
			// 
			// groupByRow1
			// 
			this.groupByRow1.Visible = false;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(348, 332);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(100, 23);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "ОК";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(456, 332);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ctlPager
			// 
			this.ctlPager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            |(System.Windows.Forms.AnchorStyles.Right))));
			this.ctlPager.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.ctlPager.Location = new System.Drawing.Point(12, 306);
			this.ctlPager.Name = "ctlPager";
			this.ctlPager.Size = new System.Drawing.Size(548, 20);
			this.ctlPager.TabIndex = 16;
			this.ctlPager.TabStop = false;
			// 
			// bNew
			// 
			this.bNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bNew.Location = new System.Drawing.Point(12, 332);
			this.bNew.Name = "bNew";
			this.bNew.Size = new System.Drawing.Size(100, 23);
			this.bNew.TabIndex = 17;
			this.bNew.Text = "Новый объект";
			// 
			// bNewAlt
			// 
			this.bNewAlt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bNewAlt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bNewAlt.Location = new System.Drawing.Point(120, 332);
			this.bNewAlt.Name = "bNewAlt";
			this.bNewAlt.Size = new System.Drawing.Size(100, 23);
			this.bNewAlt.TabIndex = 18;
			this.bNewAlt.Text = "Новый объект";
			// 
			// pnlSearch
			// 
			this.pnlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |(System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSearch.Location = new System.Drawing.Point(10, 8);
			this.pnlSearch.Name = "pnlSearch";
			this.pnlSearch.Size = new System.Drawing.Size(450, 26);
			this.pnlSearch.TabIndex = 0;
			// 
			// bSearch
			// 
			this.bSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bSearch.Location = new System.Drawing.Point(456, 9);
			this.bSearch.Name = "bSearch";
			this.bSearch.Size = new System.Drawing.Size(100, 23);
			this.bSearch.TabIndex = 20;
			this.bSearch.Text = "Поиск";
			// 
			// LookUp
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(572, 366);
			this.Controls.Add(this.bSearch);
			this.Controls.Add(this.pnlSearch);
			this.Controls.Add(this.bNewAlt);
			this.Controls.Add(this.bNew);
			this.Controls.Add(this.ctlPager);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grid);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.MinimumSize = new System.Drawing.Size(580, 400);
			this.Name = "LookUp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Выбор объекта";
			this.Load += new System.EventHandler(this.LookUp_Load);
			this.Resize += new System.EventHandler(this.LookUp_Resize);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.pnlSearch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad()
		{
			if (m_Specifier.Icon != null)
			{
				Icon = m_Specifier.Icon;
			}

			_ctlSearch = m_Specifier.SearchControl;
			// The search control is created only here, so OnSearch must not run before this point.
			_ctlSearch.SearchedText = _searchText;
			_ctlSearch.DataLoad(new ActionSimpleDelegate(OnSearch), new ActionSimpleDelegate(OnEnterSearchField), new ActionSimpleDelegate(OnLeaveSearchField));
			pnlSearch.Controls.Add((Control)_ctlSearch);
			((Control)_ctlSearch).Dock = DockStyle.Fill;

			// Инициализация пейджера
            _pagerSpecifier = ctlPager.PagerSpecifier;
			_pagerSpecifier.OnPageChange += new EventHandler(pagerSpecifier_OnPageChange);

			// Загрузка данных
			OnSearch();
			// Reapplies the preselected object now that the grid holds data.
			SelectedObject = m_SelectedObject;

			Text = m_Specifier.TitleText;

			bNew.Text = m_Specifier.NewObjectButtonText;
			bNew.Visible = m_Specifier.AllowCreate;

			// The second "new" button is shown only for specifiers that also implement
			// ILookUpAltSpecifier.
			if (m_Specifier is ILookUpAltSpecifier)
			{
				bNewAlt.Text = ((ILookUpAltSpecifier)m_Specifier).NewObjectAltButtonText;
				bNewAlt.Visible = ((ILookUpAltSpecifier)m_Specifier).AllowAltCreate;
			}
			else
			{
				bNewAlt.Visible = false;
			}

			AdjustColumnSizes();
		}

		private void OnSearch()
		{
			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;

				m_TimeToSearch = DateTime.MinValue;
				CalculatePortionSizeByHeight();

				if (_changeMask)
				{
					_oldSearchMask = m_Specifier.SearchMask = _ctlSearch.SearchedText;
				}
				else
				{
					// Paging or resizing reruns the old query, discarding any unsubmitted edit in
					// the search field.
					_ctlSearch.SearchedText = _oldSearchMask;
				}

				m_Specifier.SearchColumn = _ctlSearch.SearchedFieldName;

				int count = -1;
				IList list = m_Specifier.Search(_pagerSpecifier.PortionSize, _pagerSpecifier.Position, ref count);
				// If the current position yields no items, for example after a narrower query, the
				// search restarts from position 0 once.
				if ((list.Count <= 0) && (_pagerSpecifier.Position > 0))
				{
					_pagerSpecifier.Position = 0;
					list = m_Specifier.Search(_pagerSpecifier.PortionSize, _pagerSpecifier.Position, ref count);
				}
				// The count filled in by the specifier drives the pager's page list.
				_pagerSpecifier.ItemsCount = count;

				LoadList(list);

				_pagerSpecifier.RefreshPages();
				_changeMask = true;
			}
			finally
			{
				Cursor = oldCursor;
			}
		}

		private void LoadList(IList list)
		{
			grid.BeginInit();
			// Columns are built only on the first load; later loads just swap the data source.
			if (grid.Columns.Count != 0)
			{
				grid.DataSource = list;
			}
			else
			{
				// № п/п
				Column column = new Column("№", typeof(int));
				column.VisibleIndex = 0;
				column.Width = 40;
				grid.Columns.Add(column);

				grid.DataSource = list;

				bool first = true;
				string title;
				int width, visibleIndex;
				foreach (Column col in grid.Columns)
				{
					title = col.Title;
					width = col.Width;
					visibleIndex = col.VisibleIndex;

					m_Specifier.GetColumnParameters(col.FieldName, ref title, ref width, ref visibleIndex);

					// Если ширина не 0, то это тображаемая колонка
					if (width > 0)
					{
						col.Title = title;
						col.Width = width;
						col.VisibleIndex = visibleIndex;

						// Первая колонка - "№ п/п"
						if (!first && (Array.IndexOf(m_Specifier.ExcludeSearchColumn, col.FieldName) == -1))
						{
							_ctlSearch.AddMenuItem(title, col.FieldName, (m_Specifier.DefaultSearchColumn == col.FieldName));
						}
					}
					else
					{
						if (!first)
						{
							col.Visible = false;
						}
					}

					first = false;
				}

				// Добавление дополнительных колонок поиска
				foreach (string[] col in m_Specifier.AdditionalSearchColumn)
				{
					_ctlSearch.AddMenuItem(col[0], col[1], (m_Specifier.DefaultSearchColumn == col[1]));
				}
			}

			grid.EndInit();

			// Заполнение нумерации строк (№)
			int NN = _pagerSpecifier.Position + 1;
			foreach (DataRow row in grid.DataRows)
			{
				row.Cells[0].Value = NN;
				NN++;
			}
		}

		private void OnEnterSearchField()
		{
			// While the search field has focus, Enter runs a search instead of confirming the
			// dialog.
			AcceptButton = bSearch;
		}

		private void OnLeaveSearchField()
		{
			AcceptButton = btnOk;
		}

		private void LookUp_Load(object sender, EventArgs e)
		{
			OnLoad();
		}

		protected virtual void btnOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is Cancel, so ShowSearch returns false.
			Close();
		}

		private void grid_AddingDataRow(object sender, AddingDataRowEventArgs e)
		{
			foreach (DataCell dataCell in e.DataRow.Cells)
			{
				// Every cell of each added row gets the handler, so double-clicking anywhere on a
				// row confirms it.
				dataCell.DoubleClick += new EventHandler(grid_DoubleClick);
			}
		}

		protected virtual void grid_DoubleClick(object sender, EventArgs e)
		{
			btnOk.PerformClick();
		}

		private void CalculatePortionSizeByHeight()
		{
			if (_pagerSpecifier.FitPortionSizeToWindow)
			{
				int gridHeight = grid.Height;
				int rowHeight = grid.DataRowTemplate.Height;
				// For example, a height of 264 with rows 18 high gives 14 rows; two are
				// subtracted, giving a portion of 12, and it never drops below 1.
				int rows = gridHeight / rowHeight;

				_pagerSpecifier.PortionSize = Math.Max(1, (rows - 2));
				_pagerSpecifier.PageItemsCount = _pagerSpecifier.PortionSize;
			}
		}

		protected int MaxWidth
		{
			get
			{
				return grid.Width;
			}
		}

		protected virtual void LookUp_Resize(object sender, EventArgs e)
		{
			// _pagerSpecifier is null until OnLoad, so resizes during form setup trigger no
			// search.
			if (_pagerSpecifier != null && _pagerSpecifier.FitPortionSizeToWindow)
			{
				_changeMask = false;
				OnSearch();
			}
		}

		private void AdjustColumnSizes()
		{
			if (grid.Columns.Count != 0 && grid.DataRows.Count != 0)
			{
				int width = grid.Width;
				// The row selector width plus 23 is reserved before sharing out width among
				// columns.
				int charsWidth = grid.RowSelectorPane.Width + 23;

				// Последняя растягиваемая
				int i = 0;
				foreach (Column column in grid.Columns)
				{
					// Widths of every column except the last, hidden ones included, are summed.
					if (i != grid.Columns.Count - 1)
					{
						charsWidth += column.Width;
					}

					i++;
				}

				int availableWidth = width - charsWidth;
				// For example, with a grid 544 wide, a selector 20 wide and other columns
				// totalling 300, 201 is left and the last column stretches to 201; at 100 or less
				// it keeps its width.
				if (availableWidth > 100)
				{
					grid.Columns[grid.Columns.Count - 1].Width = availableWidth;
				}
			}
		}

		private void grid_Resize(object sender, EventArgs e)
		{
			AdjustColumnSizes();
		}

		protected void MarkConditionChanged()
		{
			OnSearch();
		}

		private void llCondition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LookUpOptions form = new LookUpOptions();
			// The pause is round-tripped through the options dialog and written back only on OK.
			form.AutoSearchPause = m_Specifier.AutoSearchPause;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				m_Specifier.AutoSearchPause = form.AutoSearchPause;
			}
		}

		private void btnView_Click(object sender, EventArgs e)
		{
			object obj = SelectedObject;
			// Обрабатывается из LookUpSpecifier
			if (obj == null)
			{
				Alert.Warning(this, "Не выбрано ни одного объекта для просмотра");
				return;
			}

			m_Specifier.ViewProperties(this, SelectedObject);
		}

		protected void OnNew()
		{
			// The typed search text is offered to the specifier as a starting value for the new
			// object.
			object obj = m_Specifier.AddNewObject(this, _ctlSearch.SearchedText, m_root_transaction, ref m_nested_transaction);
			if (obj != null)
			{
				ArrayList list = new ArrayList();
				list.Add(obj);
				// The grid is reduced to just the new object so that the OK click returns it
				// through SelectedObject.
				LoadList(list);

				btnOk.PerformClick();
			}
		}

		protected virtual void OnAltNew()
		{
			if (m_Specifier is ILookUpAltSpecifier)
			{
				object obj = ((ILookUpAltSpecifier)m_Specifier).AddAltNewObject(this, _ctlSearch.SearchedText, m_root_transaction, ref m_nested_transaction);
				if (obj != null)
				{
					ArrayList list = new ArrayList();
					list.Add(obj);
					LoadList(list);

					btnOk.PerformClick();
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Combined, these flags equal Control with Keys.Right (39); the next branch equals
			// Control with Keys.Left (37). In both cases the key is still passed on to the base
			// class.
			if (keyData == (Keys.Control | Keys.Space | Keys.LButton | Keys.MButton | Keys.RButton))
			{
				_pagerSpecifier.GoToNextPage();
			}
			else if (keyData == (Keys.Control | Keys.LButton | Keys.MButton | Keys.Space))
			{
				_pagerSpecifier.GoToPreviousPage();
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		// поиск другой страницы
		private void pagerSpecifier_OnPageChange(object sender, EventArgs e)
		{
			_changeMask = false;
			OnSearch();
		}

		private void bNew_Click(object sender, EventArgs e)
		{
			OnNew();
		}

		private void bNewAlt_Click(object sender, EventArgs e)
		{
			OnAltNew();
		}

		private void bSearch_Click(object sender, EventArgs e)
		{
			OnSearch();
		}
	}

	public class LookUpOptions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Milliseconds placed in the pause box when the pause mode is picked with an empty box.
		/// </summary>
		private const int DEFAULT_PAUSE = 1000;

		private RadioButton rbSearchOnButtonOnly;
		private RadioButton rbSearchOnEveryChar;
		private RadioButton rbSearchOnPause;
		private Label lTitle;
		private Label label1;
		private TextBox txtPause;
		private Button btnOk;
		private Button btnCancel;

		/// <summary>
		/// -1 means search only on the button, 0 means search on every change, and a positive value
		/// is the pause in milliseconds.
		/// </summary>
		public int AutoSearchPause = -1;
		private System.ComponentModel.Container components = null;

		public LookUpOptions()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.rbSearchOnButtonOnly = new System.Windows.Forms.RadioButton();
			this.rbSearchOnEveryChar = new System.Windows.Forms.RadioButton();
			this.rbSearchOnPause = new System.Windows.Forms.RadioButton();
			this.lTitle = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtPause = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbSearchOnButtonOnly
			// 
			this.rbSearchOnButtonOnly.Location = new System.Drawing.Point(28, 32);
			this.rbSearchOnButtonOnly.Name = "rbSearchOnButtonOnly";
			this.rbSearchOnButtonOnly.Size = new System.Drawing.Size(328, 24);
			this.rbSearchOnButtonOnly.TabIndex = 0;
			this.rbSearchOnButtonOnly.Text = "только при явном нажатии кнопки поиска (или F5)";
			// 
			// rbSearchOnEveryChar
			// 
			this.rbSearchOnEveryChar.Location = new System.Drawing.Point(28, 60);
			this.rbSearchOnEveryChar.Name = "rbSearchOnEveryChar";
			this.rbSearchOnEveryChar.Size = new System.Drawing.Size(328, 24);
			this.rbSearchOnEveryChar.TabIndex = 1;
			this.rbSearchOnEveryChar.Text = "сразу на любое изменение условий";
			// 
			// rbSearchOnPause
			// 
			this.rbSearchOnPause.Location = new System.Drawing.Point(28, 88);
			this.rbSearchOnPause.Name = "rbSearchOnPause";
			this.rbSearchOnPause.Size = new System.Drawing.Size(328, 24);
			this.rbSearchOnPause.TabIndex = 2;
			this.rbSearchOnPause.Text = "спустя время после последнего редактирования условий";
			this.rbSearchOnPause.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// lTitle
			// 
			this.lTitle.Location = new System.Drawing.Point(12, 12);
			this.lTitle.Name = "lTitle";
			this.lTitle.Size = new System.Drawing.Size(232, 16);
			this.lTitle.TabIndex = 3;
			this.lTitle.Text = "Запускать поиск:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(52, 116);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(304, 28);
			this.label1.TabIndex = 4;
			this.label1.Text = "Количество миллисекунд с момента последнего изменения условий до автоматического" +
				" запуска поиска:";
			// 
			// txtPause
			// 
			this.txtPause.Location = new System.Drawing.Point(52, 148);
			this.txtPause.Name = "txtPause";
			this.txtPause.TabIndex = 5;
			this.txtPause.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(200, 176);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "ОК";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(280, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// LookUpOptions
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(366, 210);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtPause);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lTitle);
			this.Controls.Add(this.rbSearchOnPause);
			this.Controls.Add(this.rbSearchOnEveryChar);
			this.Controls.Add(this.rbSearchOnButtonOnly);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LookUpOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Параметры поиска";
			this.Load += new System.EventHandler(this.LookUpOptions_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (rbSearchOnEveryChar.Checked)
			{
				AutoSearchPause = 0;
			}
			else if (rbSearchOnButtonOnly.Checked)
			{
				AutoSearchPause = -1;
			}
			else
			{
				int pause;
				// Text that is not an integer keeps the dialog open and returns focus to the box;
				// a parsed 0 or negative value is stored as is.
				if (!int.TryParse(txtPause.Text, out pause))
				{
					txtPause.Focus();
					return;
				}
				AutoSearchPause = pause;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void LookUpOptions_Load(object sender, EventArgs e)
		{
			// Any negative value selects the button-only mode.
			if (AutoSearchPause > 0)
			{
				rbSearchOnPause.Checked = true;
				txtPause.Enabled = true;
				txtPause.Text = AutoSearchPause.ToString();
			}
			else
			{
				txtPause.Enabled = false;

				if (AutoSearchPause == 0)
				{
					rbSearchOnEveryChar.Checked = true;
				}
				else
				{
					rbSearchOnButtonOnly.Checked = true;
				}
			}
		}

		/// <summary>
		/// Wired only to rbSearchOnPause, which fires on both check and uncheck, so it alone
		/// toggles the pause box.
		/// </summary>
		private void CheckedChanged(object sender, EventArgs e)
		{
			if (rbSearchOnPause.Checked)
			{
				txtPause.Enabled = true;
				if (txtPause.Text == "")
				{
					txtPause.Text = (AutoSearchPause > 0) ? AutoSearchPause.ToString() : DEFAULT_PAUSE.ToString();
				}
			}
			else
			{
				txtPause.Enabled = false;
			}
		}
	}
}
