/*
 * Paints Xceed grid cells whose value is a GridObject, choosing by field name between a small
 * icon, a larger icon with one line of text beside it, or two stacked lines in different fonts.
 * Text that does not fit is shortened and ended with an ellipsis by the two Prepare methods. The
 * row height is the sum of the two line-font heights plus fixed padding.
 */
namespace NORROTO
{
	using System;
	using Xceed.Grid;
	using System.Drawing;
	using NORROTO.Mock;
	
	public class MyCellViewer : ICellViewer
	{
		
		public MyCellViewer()
		{
		}

		/// <summary>
		/// Keeps the cell's font family and style but fixes the size at 8.25 pt; with no cell, the
		/// system default font is used.
		/// </summary>
		internal static Font FirstLineFont(Cell cell) 
		{
			Font font = cell != null ? cell.Font : SystemFonts.DefaultFont;
			return new Font(font.FontFamily, 8.25f, font.Style);
		}

		internal static Font SecondLineFont(Cell cell) 
		{
			Font font = cell != null ? cell.Font : SystemFonts.DefaultFont;
			// Uses the same family at 6.75 pt in regular style.
			return new Font(font.FontFamily, 6.75f);
		}

		#region ICellViewer Members

		public static int StaticHeight
		{
			get 
			{
				// The same sum as GetFittedHeight, using the default font so no cell is needed:
				// both line heights plus 7 and 3 units of padding.
				return FirstLineFont(null).Height + SecondLineFont(null).Height + 7 + 3;
			}
		}
		

		public int GetFittedHeight(Xceed.Grid.Cell cell, Xceed.Grid.AutoHeightMode mode)
		{
			return FirstLineFont(cell).Height + SecondLineFont(cell).Height + 7 + 3;
		}

		public int GetFittedWidth(Xceed.Grid.Cell cell)
		{
			return cell.ParentColumn.Width;
		}

		public bool PaintCellValue(Xceed.Grid.GridPaintEventArgs e, Xceed.Grid.Cell cell)
		{
			bool isRowSelected = ((Row)cell.ParentRow).IsSelected;
			GridObject gridObject = (cell.Value as GridObject);

			if (cell.FieldName == "Image")
			{
				if (gridObject.Image != null)
				{
					e.Graphics.DrawImage(gridObject.Image, new Rectangle(e.ClientRectangle.Left, e.ClientRectangle.Top + 2, 16, 16));
				}
			}
			else if (cell.FieldName == "ImageState")
			{
				if (gridObject.Image != null)
				{
					Graphics gr = e.Graphics;
					Rectangle imgRect = new Rectangle(e.ClientRectangle.Left + 7 - 2, e.ClientRectangle.Height / 2 - 12, 24, 24);
					gr.DrawImage(gridObject.Image, imgRect);

					Font font1 = FirstLineFont(cell);
					// In this branch the text beside the icon is LineSecond, shortened to the cell
					// width minus the 24-unit icon and centred vertically to the right of the
					// icon.
					string firstLine = this.PrepareLineToWidthCell(gr, gridObject.LineSecond, font1, cell.GetFittedWidth() - imgRect.Width);
					SizeF firstLineSizeF = gr.MeasureString(firstLine, font1);
					int firstLineX = e.ClientRectangle.Left + imgRect.Width + 7;
					int firstLineY = Convert.ToInt16(e.ClientRectangle.Height / 2 - firstLineSizeF.Height / 2);

					Rectangle firstRect = new Rectangle(firstLineX, firstLineY, Convert.ToInt16(firstLineSizeF.Width) + 1, e.ClientRectangle.Bottom);
					gr.DrawString(firstLine, font1, new SolidBrush(isRowSelected ? cell.ParentGrid.SelectionForeColor : cell.ForeColor), firstRect);
				}
			}
			else
			{
				string firstLine = gridObject.LineFirst;
				string secondLine = gridObject.LineSecond;
				Graphics g = e.Graphics;

				Rectangle firstLineRect = new Rectangle(e.ClientRectangle.Left + 7 - 3, e.ClientRectangle.Top + 7 - 3, e.ClientRectangle.Right, cell.Font.Height);
				Rectangle secondLineRect = new Rectangle(e.ClientRectangle.Left + 7 - 2, FirstLineFont(cell).Height + 7 - 3, e.ClientRectangle.Right, e.ClientRectangle.Bottom);

				var fontFirst = FirstLineFont(cell);
				var fontSecond = SecondLineFont(cell);

				firstLine = this.PrepareLineToWidthCell(g, firstLine, fontFirst, cell.GetFittedWidth());
				secondLine = this.PrepareLineToWidthCell(g, secondLine, fontSecond, cell.GetFittedWidth());

				g.DrawString(firstLine, fontFirst, new SolidBrush(isRowSelected ? cell.ParentGrid.SelectionForeColor : cell.ForeColor), firstLineRect);
				// The second line is gray unless the row is selected, in which case both lines use
				// the grid's selection colour.
				g.DrawString(secondLine, fontSecond, isRowSelected ? new SolidBrush(cell.ParentGrid.SelectionForeColor) : SystemBrushes.GrayText, secondLineRect);
			}
			// Returns true in every branch.
			return true;
		}

		private string PrepareLineToWidthCell(Graphics g, string line, Font font, int cellWidth)
		{
			// Example: if "ABCDEFGHIJ" is too wide, it is cut to "ABCDEFG"; if "ABCDEFG…" is still
			// too wide, the next pass tries "ABCD…".
			if (g.MeasureString(line, font).Width > cellWidth - 3)
			{
				var tempLine = line.Substring(0, line.Length < 3 ? 0 : line.Length - 3);
				line = this.PrepareSubLineToWidthCell(g, tempLine, font, cellWidth);
			}
			return line;
		}

		private string PrepareSubLineToWidthCell(Graphics g, string line, Font font, int cellWidth)
		{
			// Lines shorter than 3 characters are cut to empty, so text that never fits ends as an
			// empty string.
			if (string.IsNullOrEmpty(line))
			{
				return string.Empty;
			}
			string doubleQ = "…";

			// Drops 3 characters per pass until the text plus the ellipsis fits within the cell
			// width minus 3.
			if (g.MeasureString(line + doubleQ, font).Width > cellWidth - 3)
			{
				var tempLine = line.Substring(0, line.Length < 3 ? 0 : line.Length - 3);
				return this.PrepareSubLineToWidthCell(g, tempLine, font, cellWidth);
			}
			else 
			{
				return string.Format("{0}{1}", line, doubleQ);
			}
		}
		#endregion
	}
}
