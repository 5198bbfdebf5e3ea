/*
 * Highlights every data row in which some non-null cell's painted text contains the search text,
 * ignoring case, after first resetting all rows to the normal colour. The first matching row then
 * becomes the current row, the only selected row and the first visible row. Empty text only resets
 * the colours.
 */
using System;
using System.Drawing;
using Xceed.Grid;
using Xceed.Utils;
using System.Collections;
using Xceed.UI;
namespace GALRIRIX.Common.UI.Grids
{
	public class QuickSearchHelper
	{
		public QuickSearchHelper()
		{
		}
		
		private static void ClearSearchResult(GridControl grid, Color BackColor)
		{
			//Очищаем цвет.
			foreach (DataRow row in grid.DataRows)
			{
				row.BackColor = BackColor;
			}
		}

		public static void QuickSearch(GridControl grid,string text,Color BackColorNormal,Color BackColorHighlight )
		{
			//Очищаем цвет.
			ClearSearchResult(grid, BackColorNormal);
			//Если есть что искать
			if (text != string.Empty)
			{
				ArrayList m_FoundRows = new ArrayList();
				//Проходим все...
				foreach (DataRow row in grid.DataRows)
				{
					foreach (Cell cell in row.Cells)
					{
						if (cell.Value == null)
							continue;
                        // Both sides are upper-cased, so "ab" matches a cell painted as "Cab".
                        if (cell.GetTextToPaint().ToUpper().IndexOf(text.ToUpper()) != -1)
						{
							row.BackColor = BackColorHighlight;
							m_FoundRows.Add(row);
						}
					}
				}
				//Выделяем то что нашли...
				SelectRows(grid, m_FoundRows);

			}
		}

		private static void SelectRows(GridControl grid, ArrayList rows)
		{
            if (rows.Count > 0)
            {
                grid.CurrentRow = rows[0] as DataRow;
                grid.SelectedRows.Clear();
                grid.SelectedRows.Add(grid.CurrentRow);
                grid.FirstVisibleRow = grid.CurrentRow;
            }
		}

	}
}
