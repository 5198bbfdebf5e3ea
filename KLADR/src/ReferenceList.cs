/*
 * A Windows Forms list control that shows the items of a ReferenceBase in a read-only Xceed grid
 * and offers add, edit and delete links. DataLoad binds the grid to reference.GetList(), applies
 * column widths and sorting, and wires the links. The add and edit handlers come from the caller,
 * and a double-click on a cell also runs the edit handler. Delete is handled here: it deletes the
 * selected objects in one transaction. It then calls DataLoad again with the stored handlers to
 * refresh the grid.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Microsoft.VisualBasic;
using System.ComponentModel;
using System;
using System.Diagnostics;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;

namespace KLADR
{
    /// <summary>
    /// Orders integers in descending order. For example, Compare(2, 5) returns 1, so 5 sorts before
    /// 2. Equal values return 0.
    /// </summary>
    public class ReverseIntComparer : IComparer
    {
        public ReverseIntComparer()
        {
        }

        public int Compare(object x, object y)
        {
            if (Conversions.ToInteger(x) == Conversions.ToInteger(y))
            {
                return 0;
            }

            return Conversions.ToInteger((Interaction.IIf((Conversions.ToInteger(x) < Conversions.ToInteger(y)), 1, -1)));
        }
    }

    [DesignerGenerated()]
    public class ReferenceList : UserControl
    {
        private IContainer components;
        internal LinkLabel lnkDelete;
        internal Xceed.Grid.GridControl grid;
        internal Xceed.Grid.DataRow dataRowTemplate1;
        internal Xceed.Grid.ColumnManagerRow ColumnManagerRow1;
        internal LinkLabel lnkEdit;
        internal LinkLabel lnkAdd;

        private LinkLabelLinkClickedEventHandler _editHandler;
        private LinkLabelLinkClickedEventHandler _addHandler;
        /// <summary>
        /// The reference passed to the last DataLoad. Delete reads its list from here and reloads
        /// the grid with it.
        /// </summary>
        private ReferenceBase _reference;

        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            lnkDelete = new LinkLabel();
            grid = new Xceed.Grid.GridControl();
            dataRowTemplate1 = new Xceed.Grid.DataRow();
            ColumnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            lnkEdit = new LinkLabel();
            lnkAdd = new LinkLabel();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)dataRowTemplate1).BeginInit();
            ((ISupportInitialize)ColumnManagerRow1).BeginInit();
            SuspendLayout();
            //
            // lnkDelete
            //
            lnkDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkDelete.AutoSize = true;
            lnkDelete.BackColor = Color.Transparent;
            lnkDelete.Location = new Point(242, 177);
            lnkDelete.Name = "lnkDelete";
            lnkDelete.Size = new Size(51, 13);
            lnkDelete.TabIndex = 8;
            lnkDelete.TabStop = true;
            lnkDelete.Text = "Удалить";
            //
            // grid
            //
            grid.AllowCellNavigation = false;
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.BorderStyle = BorderStyle.None;
            grid.DataRowTemplate = dataRowTemplate1;
            grid.FixedHeaderRows.Add(ColumnManagerRow1);
            grid.GridLineColor = Color.Transparent;
            grid.Location = new Point(8, 10);
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.ShowUnlinkedColumns = true;
            grid.Size = new Size(284, 164);
            grid.TabIndex = 6;
            //
            // lnkEdit
            //
            lnkEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkEdit.AutoSize = true;
            lnkEdit.BackColor = Color.Transparent;
            lnkEdit.Location = new Point(175, 177);
            lnkEdit.Name = "lnkEdit";
            lnkEdit.Size = new Size(55, 13);
            lnkEdit.TabIndex = 12;
            lnkEdit.TabStop = true;
            lnkEdit.Text = "Изменить";
            //
            // lnkAdd
            //
            lnkAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkAdd.AutoSize = true;
            lnkAdd.BackColor = Color.Transparent;
            lnkAdd.Location = new Point(117, 177);
            lnkAdd.Name = "lnkAdd";
            lnkAdd.Size = new Size(57, 13);
            lnkAdd.TabIndex = 11;
            lnkAdd.TabStop = true;
            lnkAdd.Text = "Добавить";
            //
            // ReferenceList
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lnkEdit);
            Controls.Add(lnkAdd);
            Controls.Add(lnkDelete);
            Controls.Add(grid);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            Name = "ReferenceList";
            Size = new Size(300, 200);
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)dataRowTemplate1).EndInit();
            ((ISupportInitialize)ColumnManagerRow1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        public ReferenceList()
        {
            _editHandler = null;
            _addHandler = null;
            _reference = null;
            InitializeComponent();
        }

        /// <summary>
        /// Maps the grid's current row to the object at the same index in the bound IList. Returns
        /// null when there is no current row.
        /// </summary>
        public object CurrentItem
        {
            get
            {
                if (grid.CurrentRow == null)
                {
                    return null;
                }

                Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)(grid.CurrentRow);
                return ((IList)grid.DataSource)[dr.Index];
            }
        }

        /// <summary>
        /// Called by the owner and again after each delete, so it must tolerate being called
        /// repeatedly with the same handlers.
        /// </summary>
        public void DataLoad(ReferenceBase reference, LinkLabelLinkClickedEventHandler addClick, LinkLabelLinkClickedEventHandler editClick)
        {
            _reference = reference;
            InitializeEvent(addClick, editClick);
            grid.BeginInit();
            NORROTO.GridHelper.SetUpGrid(grid, reference.GridInfo, reference.GetList());
            int columnCount = reference.ColumnCount;
            // Widths are set for the columns from 0 up to the count reported by the reference.
            NORROTO.GridHelper.SetXceedColumnWidth(grid, 0, columnCount);
            SetSorted(reference);
            // Handlers are attached to the template's cells, so every data row built from it opens
            // the edit handler on double-click.
            foreach (Xceed.Grid.Cell cell in ((Xceed.Grid.CellRow)grid.DataRowTemplate).Cells)
            {
                cell.DoubleClick += Grid_DoubleClick;
            }

            grid.DataRowTemplate.AutoHeightMode = Xceed.Grid.AutoHeightMode.Word;
            grid.EndInit();
        }

        private void SetSorted(ReferenceBase reference)
        {
            grid.SortedColumns.Clear();
            foreach (var col in reference.SortedColums)
            {
                grid.SortedColumns.Add(col);
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so repeated DataLoad calls with the same
        /// delegates leave only one subscription per link.
        /// </summary>
        private void InitializeEvent(LinkLabelLinkClickedEventHandler addClick, LinkLabelLinkClickedEventHandler editClick)
        {
            lnkAdd.LinkClicked -= addClick;
            lnkEdit.LinkClicked -= editClick;
            lnkDelete.LinkClicked -= lnkDelete_LinkClicked;
            lnkAdd.LinkClicked += addClick;
            lnkEdit.LinkClicked += editClick;
            lnkDelete.LinkClicked += lnkDelete_LinkClicked;
            _editHandler = editClick;
            _addHandler = addClick;
        }

        /// <summary>
        /// Passes null sender and args to the edit handler. It needs DataLoad to have stored
        /// _editHandler first.
        /// </summary>
        private void Grid_DoubleClick(object sender, EventArgs e)
        {
            _editHandler(null, null);
        }

        private void lnkDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (grid.SelectedRows.Count == 0)
                return;

            if (!GALRIRIX.Common.Alert.YesNo(this,"Вы действительно хотите удалить выделенные объекты?"))
            {
                return;
            }

            grid.BeginInit();
            var rows = new ArrayList();
            foreach (Xceed.Grid.Row row in grid.SelectedRows)
            {
                // Row indices are collected before the grid is unbound, since they point into the
                // same list that GetList returns.
                rows.Add(((Xceed.Grid.DataRow)(row)).Index);
            }
            // At least one row is selected at this point, so DataRows[0] exists. The grid is then
            // unbound, and DataLoad rebinds it at the end.
            grid.CurrentRow = (Xceed.Grid.Row)grid.DataRows[0];
            grid.DataSource = null;
            // Indices are processed from highest to lowest, so [1, 4, 2] is handled as 4, 2, 1.
            rows.Sort(new ReverseIntComparer());
            IList list = _reference.GetList();
            GALRIRIX.BLL.IDeleteable deleteObj = null;
            
            GALRIRIX.BLL.ITransaction tr = ((GALRIRIX.BLL.IHome)NORROTO.NHiber.Home.Instance).StartTransaction();
            try
            {
                foreach (object index in rows)
                {
                    int i = Conversions.ToInteger(index);
                    deleteObj = (GALRIRIX.BLL.IDeleteable)list[i];
                    deleteObj.Delete(tr);
                }
            }
            catch
            {
                tr.Rollback();
                grid.EndInit();
                DataLoad(_reference, _addHandler, _editHandler);
                throw;
            }

            grid.EndInit();
            // Commits through the helper with the parent form as owner window. The grid is then
            // reloaded from the reference.
            NORROTO.TransactionHelper.SafeCommitOnDelete((IWin32Window)ParentForm, tr);
            DataLoad(_reference, _addHandler, _editHandler);
        }
    }
}
