/*
 * Adds type-to-search to an Xceed grid. After Initialize, a plain key typed in the grid opens a
 * text box over the search column's header. Every change to that text re-highlights the matching
 * rows of the column, makes the first match current and reports the match count. The column is
 * chosen by clicking a non-bool data cell, or moved with Ctrl+Left/Right inside the box, and a
 * picture box beside it cycles the match mode. Navigation keys, lost focus, header clicks and
 * column moves or resizes all go to one cancel handler, which hides the box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils;
using GALRIRIX.Common.UI.Grids.Icons;

namespace GALRIRIX.Commons.Grid
{
	public class QuickSearch
	{
		//Events
		public delegate void SearchChangedEventHandler(int count);
		/// <summary>
		/// Raised after each non-blank search with the number of highlighted rows; an empty or
		/// blank search raises nothing.
		/// </summary>
		public event SearchChangedEventHandler SearchChangedEvent;
		//TypeSearch
		public enum TypeSearchEnum
		{
			StartsWith,
			IndexOf,
			EndsWith
		}
		/// <summary>
		/// Chooses how Search compares the cell text with the typed text; clicking the icon cycles
		/// it.
		/// </summary>
		public TypeSearchEnum TypeSearch = TypeSearchEnum.IndexOf;

		//Privates
		private ArrayList m_FoundRows;
        private TextBox m_TextBoxSearch;
        private PictureBox m_ImageType;
        private GridControl m_GridControl;
        private Column m_CurrentColumn;
        /// <summary>
        /// Set by GridControlKeyDown for a plain key and read by the KeyPress that follows, so
        /// Ctrl/Alt combinations and cancelling keys never start a search.
        /// </summary>
        private bool m_CanSearch;
        private ColumnManagerRow m_ColumnManager;
        private ToolTip m_ToolTip;
        /// <summary>
        /// One shared delegate instance, subscribed to many grid, column and header events, each of
        /// which hides the search UI.
        /// </summary>
        private EventHandler m_CancelSearch;

		public QuickSearch()
		{
            //
            // QuickSearch
			//
			m_FoundRows = new ArrayList();
            
            //
            // TextBox
            //
            m_TextBoxSearch = new TextBox();
            m_TextBoxSearch.Name = "TextBoxSearch";
            m_TextBoxSearch.KeyDown += new KeyEventHandler(TextBoxKeyDown);
            m_TextBoxSearch.TextChanged += new EventHandler(TextBoxChanged);
            m_TextBoxSearch.LostFocus += new EventHandler(TextBoxLostFocus);
            m_TextBoxSearch.Visible = false;
            // Turning AutoSize off lets BeginSearch give the box the header cell's height.
            m_TextBoxSearch.AutoSize = false;
            //
            // Image
            //
            m_ImageType = new PictureBox();
            m_ImageType.Name = "TypeImage";
            m_ImageType.Visible = false;
            m_ImageType.Image = BaseIconList.LoadImage(BaseIconList.IndexOf);
            m_ImageType.Click += new EventHandler(m_ImageType_Click);
            m_ImageType.SizeMode = PictureBoxSizeMode.StretchImage;
            m_ImageType.BorderStyle = BorderStyle.FixedSingle;
            //
            // ToolTip
            //
            m_ToolTip = new ToolTip();
            m_ToolTip.SetToolTip(m_ImageType,"Значение содержит");
            m_ToolTip.Active = true;
            //
            // Event
            //
            m_CancelSearch = new EventHandler(EventCancelSearch);
		}

        /// <summary>
        /// Must be called before the search is used, because BeginSearch, Search and the handlers
        /// all use the grid stored here. Only rows added after this call get the cell-click hook
        /// that picks the search column.
        /// </summary>
        public void Initialize(GridControl grid)
        {
            m_GridControl = grid;
            m_GridControl.KeyDown += new KeyEventHandler(GridControlKeyDown);
            m_GridControl.KeyPress += new KeyPressEventHandler(GridControlKeyPress);
            m_GridControl.AddingDataRow += new AddingDataRowEventHandler(GridControlAddingDataRow);
            m_GridControl.FirstVisibleColumnChanged += m_CancelSearch;
            m_GridControl.Controls.Add(m_TextBoxSearch);
            m_GridControl.Controls.Add(m_ImageType);
        }
        
        private void BeginSearch(string searchText)
        {
            // Nothing opens on a group row, or before a search column has been chosen.
            if (m_GridControl.CurrentRow is GroupManagerRow ||m_CurrentColumn == null)
            {
                return;
            }
            m_ColumnManager = m_GridControl.FixedHeaderRows[0] as ColumnManagerRow;

            if (m_ColumnManager != null)
            foreach (ColumnManagerCell cell in m_ColumnManager.Cells)
            {
                cell.Click += m_CancelSearch;
                cell.VisibleChanged += m_CancelSearch;
            }

            if (m_ColumnManager != null)
            {
                // The box covers the column's header cell. Clearing the text, focusing the box and
                // then setting the text leaves the caret after the first typed character.
                ColumnManagerCell cell = (ColumnManagerCell)m_ColumnManager.Cells[m_CurrentColumn.FieldName];
                m_TextBoxSearch.Size = cell.Bounds.Size;
                m_TextBoxSearch.Location = cell.Bounds.Location;
                m_TextBoxSearch.Text = "";
                m_TextBoxSearch.Visible = true;
                m_TextBoxSearch.Focus();
                m_TextBoxSearch.Text = searchText;
                m_TextBoxSearch.SelectionStart = searchText.Length;
                m_TextBoxSearch.SelectionLength = 0;
                // The box gives up a square as wide as its height for the mode icon: an 80x20
                // header cell gives a 60-wide box and a 20x20 icon at its right edge.
                m_TextBoxSearch.Width = m_TextBoxSearch.Width - m_TextBoxSearch.Height;
                m_ImageType.Size = new Size(m_TextBoxSearch.Height,m_TextBoxSearch.Height);
                m_ImageType.Location = m_TextBoxSearch.Location;
                m_ImageType.Left = m_TextBoxSearch.Location.X+m_TextBoxSearch.Width;
                m_ImageType.Visible = true;

                foreach (Column column in m_GridControl.Columns)
                {
                    column.WidthChanged += m_CancelSearch;
                    column.VisibleIndexChanged += m_CancelSearch;
                }
                
                // Assigning non-empty text above already fires TextBoxChanged and so searches;
                // this call searches once more in any case.
                Search();
            }
        }

        private void Search()
        {
            // Blank text only resets the colours and returns, without selecting a row or raising
            // SearchChangedEvent.
            if (m_TextBoxSearch.Text.Trim() == String.Empty)
            {
                ClearAllRows();
                return;
            }
            ClearSearchResult();

            foreach (DataRow row in m_GridControl.DataRows)
            {
                Cell cell = row.Cells[m_CurrentColumn.FieldName];
                string str;
                // Bool cells are compared against fixed words for true and false instead of their
                // painted text. Both sides are upper-cased, but the typed text is not trimmed, so
                // trailing spaces must match too.
                if (!(cell.Value is bool))
                    str = row.Cells[m_CurrentColumn.FieldName].GetTextToPaint().ToUpper();
                else
                {
                    str = ((bool)cell.Value)? "ДА":"НЕТ";
                }
                switch (TypeSearch)
                {
                    // For example, typed "ab" matches a cell showing "Abc" in StartsWith and
                    // IndexOf modes but not in EndsWith mode.
                    case TypeSearchEnum.StartsWith:
                        if (str.StartsWith(m_TextBoxSearch.Text.ToUpper()))
                        {
                            HighlightRow(row,true);
                        }
                        break;
                    case TypeSearchEnum.EndsWith:
                        if (str.EndsWith(m_TextBoxSearch.Text.ToUpper()))
                        {
                            HighlightRow(row,true);
                        }
                        break;
                    case TypeSearchEnum.IndexOf:
                        if (str.IndexOf(m_TextBoxSearch.Text.ToUpper()) != -1)
                        {
                            HighlightRow(row,true);
                        }
                        break;
                }
            }
            // The first match in DataRows order becomes the current row and the only selected row,
            // and is scrolled into view.
            SetCurrentRow();
            if (SearchChangedEvent != null)
                SearchChangedEvent(m_FoundRows.Count);
        }

        private void HighlightRow(DataRow row, bool ishighlight)
        {
            // Highlighting also records the row in the found list; unhighlighting only resets its
            // colour.
            row.BackColor = ishighlight ? SystemColors.Highlight : SystemColors.Window;
            if (ishighlight)
                m_FoundRows.Add(row);
        }

        private void ClearSearchResult()
        {
            // Every data row is reset, and then the found list is emptied so that Search can
            // refill it.
            ClearAllRows();

            foreach (DataRow row in m_FoundRows)
                this.HighlightRow(row, false);

            m_FoundRows.Clear();
        }

        private void ClearAllRows()
        {
            foreach (DataRow row in m_GridControl.DataRows)
            {
                this.HighlightRow(row, false);
            }
        }

        private void SetCurrentRow()
        {
            //if the count of the ArrayList m_Found isn't null we set the first FoundRow as the current row
            if (m_FoundRows.Count != 0)
            {
                //Выбираем строку которую нашли
                m_GridControl.CurrentRow = m_FoundRows[0] as DataRow;
                m_GridControl.SelectedRows.Clear();
                m_GridControl.SelectedRows.Add(m_GridControl.CurrentRow);
                m_GridControl.CurrentRow.BringIntoView();
            }
        }
        /// <summary>
        /// Сдвигаем нашу колонку
        /// </summary>
        private void ChangeCurrentColumn(int delta)
        {
            // Walks by delta from the column's Index in the grid's Columns collection, skipping
            // hidden columns. For example, from index 2 with delta +1, a hidden column 3 and a
            // visible column 4 move the search to column 4 and restart it with the same text.
            // Running off either end leaves the column unchanged.
            int newindex = m_CurrentColumn.Index;
            //Сдвигаем...
            newindex += delta;
            //если мы еще в адекватных пределах
            if (m_CurrentColumn.GridControl.Columns.Count-1 >= newindex 
                &&
                newindex >= 0)
            {
                //пока колона которую мы выбрали не видима
                while (!m_CurrentColumn.GridControl.Columns[newindex].Visible)
                {
                    //сдвигаем дальше
                    newindex += delta;
                    //проверяем пределы
                    if (!(m_CurrentColumn.GridControl.Columns.Count - 1 < newindex || newindex < 0))
                        continue;
                    else
                        return;
                }
                //Сделали, выводим резульат
                m_CurrentColumn = m_CurrentColumn.GridControl.Columns[newindex];
                //Изменяем колонку
                BeginSearch(m_TextBoxSearch.Text);
            }            
        }

        private void GridControlKeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_CanSearch)
            {
                // The typed character becomes the first character of the search text.
                BeginSearch(e.KeyChar.ToString());
            }
        }

        private void GridControlKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl or Alt stop the following KeyPress from starting a search. Tab, Return, Up,
            // Down and Escape hide the box, and any other key allows a search.
            if (e.Control || e.Alt)
            {
                m_CanSearch = false;
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.Up:
                case Keys.Escape:
                case Keys.Down:
                    m_CancelSearch(null, null);
                    break;
                default:
                    m_CanSearch = true;
                    break;
            }
        }

        void GridControlAddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            // Hooking every cell of each new row lets a click choose the search column.
            foreach (DataCell cell in e.DataRow.Cells)
            {
                cell.Click += new EventHandler(Cell_Click);
            }
        }

        void Cell_Click(object sender, EventArgs e)
        {
            m_CancelSearch(null, null);
            // Clicking a bool column cancels the search but keeps the previous search column.
            if ((sender as Cell).ParentColumn.DataType == typeof(bool))
                return;
            m_GridControl.CurrentColumn = (sender as Cell).ParentColumn;
            m_CurrentColumn = (sender as Cell).ParentColumn;
        }

        private void EventCancelSearch(object sender, EventArgs e)
        {
            // Hides the box and the icon and returns focus to the grid; the row highlights stay
            // until the next search.
            m_CanSearch = false;
            m_TextBoxSearch.Visible = false;
            m_ImageType.Visible = false;
            m_GridControl.Focus();
        }
        /// <summary>
        /// Обработка нажатий в TextBox
        /// </summary>
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down close the box even with Ctrl held, so only Ctrl+Left and Ctrl+Right
            // switch columns.
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Escape:
                case Keys.Up:
                case Keys.Down:
                    m_CancelSearch(null, null);
                    break;
            }
            if (e.Control)
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        ChangeCurrentColumn(-1);
                        break;
                    case Keys.Right:
                        ChangeCurrentColumn(1);
                        break;
                }
        }

        /// <summary>
        /// Изменения в текстбоксе
        /// </summary>
        private void TextBoxChanged(object sender,EventArgs e)
        {
            Search();
        }

        private void TextBoxLostFocus(object sender, EventArgs e)
        {
            m_CancelSearch(null, null);
        }

        /// <summary>
        /// Смена типа поиска
        /// </summary>
        private void m_ImageType_Click(object sender, EventArgs e)
        {
            // Cycles from IndexOf to EndsWith to StartsWith and back, swapping the icon and
            // tooltip. It then reopens the box with the current text so the new mode applies at
            // once.
            switch (TypeSearch)
            {
                case TypeSearchEnum.StartsWith:
                    m_ImageType.Image = BaseIconList.LoadImage(BaseIconList.IndexOf);
                    m_ToolTip.SetToolTip(m_ImageType, "Значение содержит");
                    TypeSearch = TypeSearchEnum.IndexOf;
                    BeginSearch(m_TextBoxSearch.Text);
                    break;
                case TypeSearchEnum.IndexOf:
                    m_ImageType.Image = BaseIconList.LoadImage(BaseIconList.EndsWith);
                    m_ToolTip.SetToolTip(m_ImageType, "Значение заканчивается на ");
                    TypeSearch = TypeSearchEnum.EndsWith;
                    BeginSearch(m_TextBoxSearch.Text);
                    break;
                case TypeSearchEnum.EndsWith:
                    m_ImageType.Image = BaseIconList.LoadImage(BaseIconList.StartsWith);
                    m_ToolTip.SetToolTip(m_ImageType, "Значение начинается на ");
                    TypeSearch = TypeSearchEnum.StartsWith;
                    BeginSearch(m_TextBoxSearch.Text);
                    break;
                default:
                    break;
            }
        }
	}
}
