/*
 * Shows the bank accounts of an IBankAccounted object in a read-only grid, with a marker on the
 * main one, and lets the user make another account main or delete one. DataLoad stores the object
 * and calls FillGrid, which wraps each account in a BankAccountRow, binds the list, ensures three
 * named columns exist and stretches the bank column. The delete and make-main handlers change the
 * accounted object first, rebuild the grid with FillGrid and then reselect the same row index.
 */
using System;
using System.Windows.Forms;
using Xceed.Grid;
using GALRIRIX.Common.Utils;
using GALRIRIX.Common;
using GALRIRIX.Common.UI.Helpers;
using GALRIRIX.Common.XML;
using System.Collections;

namespace GALRIRIX.Economic.Subjects.UI.Bank 
{
	public class BankAccountList : System.Windows.Forms.UserControl 
	{
		private System.Windows.Forms.LinkLabel linkBankAccountChange;
		private System.Windows.Forms.LinkLabel linkBankAccountDoMain;
		private System.Windows.Forms.LinkLabel linkBankAccountAdd;
		private System.Windows.Forms.LinkLabel linkBankAccountDelete;
		private Xceed.Grid.GridControl gridBankAccount;
		private Xceed.Grid.DataRow dataRow;
		private Xceed.Grid.ColumnManagerRow columnManagerRow;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Null until DataLoad runs; gridBankAccount_Resize uses that to skip width work before the
        /// grid has any columns.
        /// </summary>
        private IBankAccounted _accounted;
        private IBankHome _home;
        private ISubject  _economic_member;
		public BankAccountList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
        /// Must run before the delete or make-main links are used. The fix-up writes to the
        /// accounted object itself, not only to the view: with accounts A and B and no main set, A
        /// becomes main; with no accounts, main stays null and the grid shows no rows.
        /// </summary>
        public void DataLoad(IBankAccounted accounted, IBankHome home, ISubject em)
        {
            _accounted = accounted;
            _home = home;
            _economic_member = em;
            // если основного расчетного счета нет, то главным расчетным счетом делаем первый
            // выводимый
            IList l = _accounted.BankAccounts;
            if (_accounted.MainBankAccount == null && l.Count > 0)
                _accounted.MainBankAccount = (IBankAccount)l[0];
            FillGrid();
        }
        public void DataSave()
        {

        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.linkBankAccountChange = new System.Windows.Forms.LinkLabel();
			this.linkBankAccountDoMain = new System.Windows.Forms.LinkLabel();
			this.linkBankAccountAdd = new System.Windows.Forms.LinkLabel();
			this.linkBankAccountDelete = new System.Windows.Forms.LinkLabel();
			this.gridBankAccount = new Xceed.Grid.GridControl();
			this.dataRow = new Xceed.Grid.DataRow();
			this.columnManagerRow = new Xceed.Grid.ColumnManagerRow();
			((System.ComponentModel.ISupportInitialize)(this.gridBankAccount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).BeginInit();
			this.SuspendLayout();
			// 
			// linkBankAccountChange
			// 
			this.linkBankAccountChange.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.linkBankAccountChange.Location = new System.Drawing.Point(228, 148);
			this.linkBankAccountChange.Name = "linkBankAccountChange";
			this.linkBankAccountChange.Size = new System.Drawing.Size(84, 17);
			this.linkBankAccountChange.TabIndex = 34;
			this.linkBankAccountChange.TabStop = true;
			this.linkBankAccountChange.Text = "Изменить";
			this.linkBankAccountChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkBankAccountChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBankAccountChange_LinkClicked);
			// 
			// linkBankAccountDoMain
			// 
			this.linkBankAccountDoMain.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.linkBankAccountDoMain.Location = new System.Drawing.Point(4, 148);
			this.linkBankAccountDoMain.Name = "linkBankAccountDoMain";
			this.linkBankAccountDoMain.Size = new System.Drawing.Size(132, 17);
			this.linkBankAccountDoMain.TabIndex = 33;
			this.linkBankAccountDoMain.TabStop = true;
			this.linkBankAccountDoMain.Text = "Сделать основным";
			this.linkBankAccountDoMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkBankAccountDoMain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBankAccountDoMain_LinkClicked);
			// 
			// linkBankAccountAdd
			// 
			this.linkBankAccountAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.linkBankAccountAdd.Location = new System.Drawing.Point(140, 148);
			this.linkBankAccountAdd.Name = "linkBankAccountAdd";
			this.linkBankAccountAdd.Size = new System.Drawing.Size(84, 17);
			this.linkBankAccountAdd.TabIndex = 32;
			this.linkBankAccountAdd.TabStop = true;
			this.linkBankAccountAdd.Text = "Добавить";
			this.linkBankAccountAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkBankAccountAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBankAccountAdd_LinkClicked);
			// 
			// linkBankAccountDelete
			// 
			this.linkBankAccountDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.linkBankAccountDelete.Location = new System.Drawing.Point(316, 148);
			this.linkBankAccountDelete.Name = "linkBankAccountDelete";
			this.linkBankAccountDelete.Size = new System.Drawing.Size(48, 17);
			this.linkBankAccountDelete.TabIndex = 31;
			this.linkBankAccountDelete.TabStop = true;
			this.linkBankAccountDelete.Text = "Удалить";
			this.linkBankAccountDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkBankAccountDelete.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBankAccountDelete_LinkClicked);
			// 
			// gridBankAccount
			// 
			this.gridBankAccount.AllowCellNavigation = false;
			this.gridBankAccount.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gridBankAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridBankAccount.DataRowTemplate = this.dataRow;
			this.gridBankAccount.FixedHeaderRows.Add(this.columnManagerRow);
			this.gridBankAccount.GridLineColor = System.Drawing.Color.Transparent;
			this.gridBankAccount.Location = new System.Drawing.Point(4, 4);
			this.gridBankAccount.Name = "gridBankAccount";
			this.gridBankAccount.ReadOnly = true;
			this.gridBankAccount.Size = new System.Drawing.Size(360, 140);
			this.gridBankAccount.TabIndex = 30;
			this.gridBankAccount.Resize += new System.EventHandler(this.gridBankAccount_Resize);
			// 
			// BankAccountList
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(368, 172);
			this.Controls.Add(this.linkBankAccountChange);
			this.Controls.Add(this.linkBankAccountDoMain);
			this.Controls.Add(this.linkBankAccountAdd);
			this.Controls.Add(this.linkBankAccountDelete);
			this.Controls.Add(this.gridBankAccount);
			this.Name = "BankAccountList";
			this.Size = new System.Drawing.Size(368, 172);
			((System.ComponentModel.ISupportInitialize)(this.gridBankAccount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private void gridBankAccount_DoubleClick(object sender, System.EventArgs e)
		{
			OnChangeAccount();
		}

        /// <summary>
        /// Row bound to the grid: the property names RS, Bank and MainAccount are the field names
        /// SetupColumns looks up, so renaming one loses its column. The account reference lets
        /// handlers get from a row's SourceObject back to the account.
        /// </summary>
        class BankAccountRow
        {
            internal IBankAccount bank_account;
            internal string _MainAccount = "";
            internal BankAccountRow(IBankAccount ba)
            {
                bank_account = ba;
            }

            public string RS
            {
                get
                {
                    return bank_account.RS;
                }
            }

            public string Bank
            {
                get
                {
                    return SubjectUtil.NameForList(bank_account.Bank);
                }
            }

            public string MainAccount
            {
                get
                {
                    return _MainAccount;
                }
            }
        }

        /// <summary>
        /// One row per account, in the order BankAccounts returns them. The main check compares
        /// references, so only the instance held in MainBankAccount gets the marker.
        /// </summary>
        private IList PrepareDataSource()
        {
            ArrayList l = new ArrayList();
            BankAccountRow row;
            foreach (IBankAccount ba in _accounted.BankAccounts)
            {
                row = new BankAccountRow(ba);
                row._MainAccount = (_accounted.MainBankAccount == ba) ? "основной" : "";
                l.Add(row);
            }
            return l;
        }
		
        private void SetupBankField(Column col)
        {
            col.VisibleIndex = 1;
        }

        private void SetupRSField(Column col)
        {
            col.VisibleIndex = 2;
            col.Width = 135;
        }

        /// <summary>
        /// Display order is marker column (0), bank (1), RS (2); the fixed marker and RS widths are
        /// what ChangeColumnsWidthByGridWidth subtracts.
        /// </summary>
        private void SetupMainAccountField(Column col)
        {
            col.VisibleIndex = 0;
            col.Width = 65;
        }


        private delegate void SetupColumnDelegate(Column col);

        /// <summary>
        /// Finds the column for FieldName or adds one. Title and style are applied only when the
        /// title differs, so on later fills an existing column keeps its current width and
        /// position.
        /// </summary>
        private void SetupColumn(string FieldName, string Title, SetupColumnDelegate sc)
        {
            Xceed.Grid.Collections.ColumnList cols = gridBankAccount.Columns;
            int idx = cols.IndexOf(FieldName);
            Column col;
            if (idx != -1) col = cols[idx];
            else
            {
                col = new Column(FieldName);
                cols.Add(col);
            }

            if (col.Title != Title)
            {
                col.Title = Title;
                // для новых столбцов устанавливаем стили
                sc(col);
            }
        }

        /// <summary>
        /// Also guarantees all three columns exist, which ChangeColumnsWidthByGridWidth relies on
        /// when it indexes them by name.
        /// </summary>
        private void SetupColumns()
        {
            SetupColumn("Bank", "Банк", new SetupColumnDelegate(SetupBankField) );
            SetupColumn("RS", "Расчётный счёт", new SetupColumnDelegate(SetupRSField));
            SetupColumn("MainAccount", "Основной?", new SetupColumnDelegate(SetupMainAccountField));
        }

        /// <summary>
        /// Rebuilds the grid from _accounted between BeginInit and EndInit. Columns are cleared if
        /// the grid had no rows or the new list is empty; SetupColumns then re-creates them and
        /// must run before the width step.
        /// </summary>
        private void FillGrid()
        {
            gridBankAccount.BeginInit();

            if (gridBankAccount.DataRows.Count == 0)
                gridBankAccount.Columns.Clear();
            IList l = PrepareDataSource();
            gridBankAccount.DataSource = l;
            if (l.Count == 0)
                gridBankAccount.Columns.Clear();


            // Double-clicking any cell goes to OnChangeAccount, the same path as the change link.
            foreach (DataCell c in gridBankAccount.DataRowTemplate.Cells)
            {
                c.DoubleClick += new EventHandler(gridBankAccount_DoubleClick);
            }

            GridHelper.SetXceedColumnWidth(gridBankAccount, 1, 2);

            SetupColumns();

            ChangeColumnsWidthByGridWidth();
            gridBankAccount.EndInit();
        }

        private void OnChangeAccount()
        {
            DataRow dr = gridBankAccount.CurrentRow as DataRow;
        }

        private void linkBankAccountChange_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnChangeAccount();
        }

        private void linkBankAccountAdd_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing without a current data row. A deleted main account leaves main null; no
        /// other account is promoted here. After the rebuild the old index is reselected, stepped
        /// back one if it fell off the end: deleting index 2 of three rows leaves two, 2 &gt;= 2,
        /// so index 1 is selected.
        /// </summary>
        private void linkBankAccountDelete_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DataRow dr = gridBankAccount.CurrentRow as DataRow;
            if (dr != null)
            {
                int idx = dr.Index;
                // The source item is taken from the row itself, so sorting does not matter.
                BankAccountRow ba_row = (BankAccountRow)dr.SourceObject;
                if (_accounted.MainBankAccount == ba_row.bank_account)
                    _accounted.MainBankAccount = null;
                ba_row.bank_account.Delete();
                FillGrid();
                // restore position
                if (gridBankAccount.DataRows.Count > 0)
                {
                    if (idx >= gridBankAccount.DataRows.Count)
                        idx--;
                    gridBankAccount.SelectedRows.Remove(gridBankAccount.CurrentRow);
                    Row r = gridBankAccount.DataRows[idx];
                    gridBankAccount.CurrentRow = r;
                    gridBankAccount.SelectedRows.Add(r);
                }
            }
        }

        /// <summary>
        /// The row is reselected by its old index, which relies on FillGrid producing the same rows
        /// in the same order.
        /// </summary>
        private void linkBankAccountDoMain_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            DataRow dr = gridBankAccount.CurrentRow as DataRow;
            if (dr != null)
            {
                int idx = dr.Index;
                BankAccountRow ba_row = (BankAccountRow)dr.SourceObject;
                _accounted.MainBankAccount = ba_row.bank_account;
                FillGrid();
                // restore position
                gridBankAccount.SelectedRows.Remove(gridBankAccount.CurrentRow);
                Row r = gridBankAccount.DataRows[idx];
                gridBankAccount.CurrentRow = r;
                gridBankAccount.SelectedRows.Add(r);
            }

        }

        /// <summary>
        /// Gives the bank column what remains after the marker and RS columns, the row selector
        /// pane and a fixed 23. Grid 360, widths 65 and 135, pane 20: 360 - 65 - 135 - 20 - 23 =
        /// 117. A result of zero or less keeps the old width.
        /// </summary>
        private void ChangeColumnsWidthByGridWidth()
        {
            int w = gridBankAccount.Width;

            Xceed.Grid.Collections.ColumnList cols = gridBankAccount.Columns;
            Column mainAccountCol = cols[cols.IndexOf("MainAccount")];
            Column bankCol = cols[cols.IndexOf("Bank")];
            Column rsCol = cols[cols.IndexOf("RS")];

            int bankWidth = w - mainAccountCol.Width - rsCol.Width - gridBankAccount.RowSelectorPane.Width  - 23;
            if (bankWidth > 0)
                bankCol.Width = bankWidth;
        }

        /// <summary>
        /// Before DataLoad the grid has no columns to look up, so a resize then is ignored.
        /// </summary>
        private void gridBankAccount_Resize(object sender, System.EventArgs e)
        {
            if (_accounted == null)
                return;
            ChangeColumnsWidthByGridWidth();
        }

    }
}
