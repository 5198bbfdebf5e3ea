/*
 * Adds type-to-find to an Xceed grid: a hidden TextBox is placed inside the grid over the header
 * cell of the column the user last clicked. AttachGrid must run once before use, because it wires
 * the grid's key events, row creation and column scrolling. A key pressed in the grid without Ctrl
 * or Alt sets isTyping in KeyDown, and KeyPress then opens the box with that character. Every text
 * change bolds rows whose displayed text in that column starts with the text, ignoring case, and
 * selects the first of them. Navigation keys, header clicks, column resize or move, a change of
 * first visible column and focus loss all hide the box through one shared handler.
 */
using NORROTO;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace Correspondence
{
    internal class GridSearchBox
    {
        private TextBox searchBox = new TextBox();
        private GridControl grid;
        private Column searchColumn;

        /// <summary>
        /// Set by Grid_KeyDown for non-navigation keys and read by Grid_KeyPress; hiding the box
        /// clears it.
        /// </summary>
        bool isTyping = false;
        private ColumnManagerRow columnManagerRow;
        /// <summary>
        /// Rows currently shown in bold, kept so that ClearHighlight can restore them before a new
        /// search.
        /// </summary>
        private ArrayList foundRows = new ArrayList();
        /// <summary>
        /// A single delegate instance shared by all the events that hide the box.
        /// </summary>
        EventHandler hideHandler;
        public GridSearchBox()
        {
            searchBox.Name = "TextBoxSearch";
            searchBox.KeyDown += new KeyEventHandler(SearchBox_KeyDown);
            searchBox.TextChanged += new EventHandler(SearchBox_TextChanged);
            searchBox.LostFocus += new EventHandler(SearchBox_LostFocus);

            searchBox.Visible = false;
            // With AutoSize off, the box can take the full height of the header cell.
            searchBox.AutoSize = false;

            hideHandler = new EventHandler(HideSearchBox);
        }
        public void AttachGrid(GridControl gridControl)
        {
            grid = gridControl;
            ((Control)grid).KeyDown += new KeyEventHandler(Grid_KeyDown);
            ((Control)grid).KeyPress += new KeyPressEventHandler(Grid_KeyPress);
            grid.AddingDataRow += new AddingDataRowEventHandler(Grid_AddingDataRow);
            grid.FirstVisibleColumnChanged += hideHandler;
            ((Control)grid).Controls.Add((Control)searchBox);
        }

        private void ShowSearchBox(string text)
        {
            // No box while a group header row is current or before any cell click has chosen a
            // search column.
            if (grid.CurrentRow is GroupManagerRow || searchColumn == null)
            {
                return;
            }
            // Uses the first fixed header row; if it is not a ColumnManagerRow, nothing is shown.
            columnManagerRow = grid.FixedHeaderRows[0] as ColumnManagerRow;

            if (columnManagerRow != null)
            {
                foreach (ColumnManagerCell cell in columnManagerRow.Cells)
                {
                    cell.Click += hideHandler;
                    cell.VisibleChanged += hideHandler;
                }

                ColumnManagerCell headerCell = (ColumnManagerCell)columnManagerRow.Cells[searchColumn.FieldName];
                searchBox.Size = headerCell.Bounds.Size;
                searchBox.Location = headerCell.Bounds.Location;
                // Clearing first makes the later assignment a real change, so TextChanged fires;
                // the empty text passes through HighlightMatches without effect.
                searchBox.Text = "";
                searchBox.Visible = true;
                searchBox.Focus();
                searchBox.Text = text;
                // The caret goes after the first character so further typing appends to it.
                searchBox.SelectionStart = text.Length;
                searchBox.SelectionLength = 0;
                foreach (Column column in grid.Columns)
                {
                    column.WidthChanged += hideHandler;
                    column.VisibleIndexChanged += hideHandler;
                }
                HighlightMatches();
            }
        }

        private void HighlightMatches()
        {
            // Empty or blank text returns before ClearHighlight, so the current bold rows and the
            // selection stay as they are.
            if (searchBox.Text.Trim() == string.Empty)
            {
                return;
            }
            ClearHighlight();
            foreach (DataRow row in grid.DataRows)
            {
                // Prefix match on the painted text, ignoring case: searching "sm" matches "Smith"
                // but not "Asmith".
                string text = row.Cells[searchColumn.FieldName].GetTextToPaint().ToUpper();
                if (text.StartsWith(searchBox.Text.ToUpper()))
                {
                    row.Font = new Font(row.Font, FontStyle.Bold);
                    foundRows.Add(row);
                }
            }
            SelectFirstMatch();
        }
        private void ClearHighlight()
        {
            foreach (DataRow row in foundRows)
            {
                row.Font = new Font(row.Font, FontStyle.Regular);
            }
            foundRows.Clear();
        }

        private void SelectFirstMatch()
        {
            if (foundRows.Count != 0)
            {
                // Only the first match in grid.DataRows order becomes current and selected, and it
                // is scrolled into view.
                grid.CurrentRow = (Row)(foundRows[0] as DataRow);
                grid.SelectedRows.Clear();
                grid.SelectedRows.Add(grid.CurrentRow);
                grid.CurrentRow.BringIntoView();
            }
        }
        private void Grid_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (isTyping == true)
            {
                ShowSearchBox(e.KeyChar.ToString());
            }
        }
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl or Alt combinations cancel typing, so the KeyPress they produce does not open
            // the box.
            if (e.Control || e.Alt)
            {
                isTyping = false;
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    hideHandler(null, null);
                    break;
                default:
                    // KeyPress follows only for keys that produce a character, and that is when
                    // the box opens.
                    isTyping = true;
                    break;
            }
        }
        private void Grid_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            foreach (DataCell cell in e.DataRow.Cells)
            {
                // Each new row's cells get a click handler, so clicking any cell can pick the
                // search column.
                cell.Click += new EventHandler(Cell_Click);
            }
        }
        private void Cell_Click(object sender, EventArgs e)
        {
            hideHandler(null, null);
            // A click in a bool column hides the box but keeps the previous search column.
            if ((sender as Cell).ParentColumn.DataType == typeof(bool))
            {
                return;
            }
            grid.CurrentColumn = (sender as Cell).ParentColumn;
            searchColumn = (sender as Cell).ParentColumn;
        }
        private void HideSearchBox(object sender, System.EventArgs e)
        {
            isTyping = false;
            searchBox.Visible = false;
        }
        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    hideHandler(null, null);
                    break;
                case Keys.Right:
                    break;
            }
        }
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            HighlightMatches();
        }
        private void SearchBox_LostFocus(object sender, EventArgs e)
        {
            hideHandler(null, null);
        }
    }
}
