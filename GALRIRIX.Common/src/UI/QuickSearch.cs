/*
 * Adds type-to-search to an Xceed grid, which Initialize must be given once after construction to
 * hook its key and row events and host the hidden text box. A printable key opens the box over the
 * header of the last clicked column. Rows whose displayed text there starts with the typed text,
 * ignoring case, turn bold, and the first is selected. Header clicks, column moves or resizes,
 * navigation keys and lost focus share one cancel handler that hides the box.
 */
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Xceed.Grid;

namespace GALRIRIX.Common.UI
{
    public class QuickSearch
    {
        TextBox m_TextBoxSearch;
        GridControl m_GridControl;
        Column m_CurrentColumn;
        /// <summary>
        /// Set by KeyDown and read by the KeyPress that follows it, so Ctrl or Alt combinations
        /// never start a search.
        /// </summary>
        bool m_CanSearch;
        ColumnManagerRow m_ColumnManager;
        /// <summary>
        /// Rows currently shown bold, kept so the next search can restore their regular font.
        /// </summary>
        ArrayList m_FoundRows = new ArrayList();

        /// <summary>
        /// One delegate instance is kept so every hook and direct call uses the same handler.
        /// </summary>
        System.EventHandler m_CancelSearch;

        public QuickSearch()
        {
            m_TextBoxSearch = new TextBox();
            m_TextBoxSearch.Name = "TextBoxSearch";
            m_TextBoxSearch.KeyDown += new KeyEventHandler(TextBoxKeyDown);
            m_TextBoxSearch.TextChanged += new System.EventHandler(TextBoxChanged);
            m_TextBoxSearch.LostFocus += new System.EventHandler(TextBoxLostFocus);
            m_TextBoxSearch.Visible = false;
            m_TextBoxSearch.AutoSize = false;
            m_CancelSearch = new System.EventHandler(EventCancelSearch);
        }

        public void Initialize(GridControl grid)
        {
            m_GridControl = grid;
            m_GridControl.KeyDown +=new KeyEventHandler(GridControlKeyDown);
            m_GridControl.KeyPress +=new KeyPressEventHandler(GridControlKeyPress);
            m_GridControl.AddingDataRow +=new Xceed.Grid.AddingDataRowEventHandler(GridControlAddingDataRow);
            m_GridControl.FirstVisibleColumnChanged += m_CancelSearch;

            m_GridControl.Controls.Add(m_TextBoxSearch);
        }

        private void BeginSearch(string searchText)
        {
            // No search starts on a group row or before a data cell has been clicked to choose the
            // column.
            if (m_GridControl.CurrentRow is GroupManagerRow || m_CurrentColumn == null)
                return;

            // Only the first fixed header row is used; if it is not a column manager row no box is
            // shown.
            m_ColumnManager = m_GridControl.FixedHeaderRows[0] as ColumnManagerRow;

            if (m_ColumnManager != null)
            foreach (ColumnManagerCell cell in m_ColumnManager.Cells)
            {
                // Clicking or hiding a header cell ends the search.
                cell.Click += m_CancelSearch;
                cell.VisibleChanged += m_CancelSearch;
            }

            if (m_ColumnManager != null)
            {
                ColumnManagerCell cell = (ColumnManagerCell)m_ColumnManager.Cells[m_CurrentColumn.FieldName];
                // The box is placed over the search column's header cell, shown, focused and
                // seeded with the key that started the search, with the caret after it.
                m_TextBoxSearch.Size = cell.Bounds.Size;
                m_TextBoxSearch.Location = cell.Bounds.Location;
                m_TextBoxSearch.Text = "";
                m_TextBoxSearch.Visible = true;
                m_TextBoxSearch.Focus();
                m_TextBoxSearch.Text = searchText;
                m_TextBoxSearch.SelectionStart = searchText.Length;
                m_TextBoxSearch.SelectionLength = 0;

                foreach (Column col in m_GridControl.Columns)
                {
                    col.WidthChanged += m_CancelSearch;
                    col.VisibleIndexChanged += m_CancelSearch;
                }
                Search();
            }
        }
        
        private void Search()
        {
            // Blank or whitespace-only text keeps the previous bold rows and selection.
            if (m_TextBoxSearch.Text.Trim() == string.Empty)
                return;

            ClearSearchResult();
            string value;

            foreach (DataRow dr in m_GridControl.DataRows)
            {
                // Matching uses the painted text, so values are compared as displayed; for
                // example, typing "ab" matches "Abc" but not "cab".
                value = dr.Cells[m_CurrentColumn.FieldName].GetTextToPaint().ToUpper();
                if (value.StartsWith(m_TextBoxSearch.Text.ToUpper()))
                {
                    dr.Font = new Font(dr.Font, FontStyle.Bold);
                    m_FoundRows.Add(dr);
                }
            }

            // Only the first match in DataRows order becomes current and selected.
            SetCurrentRow();
        }

        private void ClearSearchResult()
        {
            foreach (DataRow dr in m_FoundRows)
            {
                dr.Font = new Font(dr.Font, FontStyle.Regular);
            }
            m_FoundRows.Clear();
        }

        private void SetCurrentRow()
        {
            if (m_FoundRows.Count != 0)
            {
                m_GridControl.CurrentRow = m_FoundRows[0] as DataRow;
                m_GridControl.SelectedRows.Clear();
                m_GridControl.SelectedRows.Add(m_GridControl.CurrentRow);
                m_GridControl.CurrentRow.BringIntoView();
            }
        }

        private void GridControlKeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_CanSearch)
            {
                BeginSearch(e.KeyChar.ToString());
            }
        }

        private void GridControlKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl or Alt disables search for the key press that follows.
            if (e.Control || e.Alt)
            {
                m_CanSearch = false;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                case Keys.Back:
                    // Navigation, Escape and Backspace close the search instead of starting one.
                    m_CancelSearch(null, null);
                    return;
                case Keys.Right:
                default:
                    break;
            }
            m_CanSearch = true;
        }

        private void GridControlAddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            foreach (DataCell dc in e.DataRow.Cells)
            {
                dc.Click += new System.EventHandler(Cell_Click);
            }
        }

        private void Cell_Click(object sender, System.EventArgs e)
        {
            m_CancelSearch(null, null);

            // Clicking any cell closes the search; a cell in a bool column does not become the
            // search column.
            if ((sender as Cell).ParentColumn.DataType == typeof(bool)) return;

            m_GridControl.CurrentColumn = (sender as Cell).ParentColumn;
            m_CurrentColumn = (sender as Cell).ParentColumn;
        }

        private void EventCancelSearch(object sender, System.EventArgs e)
        {
            m_CanSearch = false;
            m_TextBoxSearch.Visible = false;
            m_GridControl.Focus();            
        }

        /// <summary>
        /// Inside the box Backspace edits the text normally; only these keys close it.
        /// </summary>
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    m_CancelSearch(null, null);
                    break;
                case Keys.Right:
                default:
                    break;
            }
        }

        private void TextBoxChanged(object sender, System.EventArgs e)
        {
            // Each edit reruns the search from scratch over all data rows.
            Search();
        }

        private void TextBoxLostFocus(object sender, System.EventArgs e)
        {
            m_CancelSearch(null, null);
        }
    }
}
