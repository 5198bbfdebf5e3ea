// Stand-in for Xceed Grid for .NET (commercial library, not served by any registry):
// enums, delegates, event arguments and the licenser that the project's code uses.
using System;
using System.Drawing;

namespace Xceed.Grid
{
	public enum SortDirection
	{
		None,
		Ascending,
		Descending
	}

	public enum HorizontalAlignment
	{
		None,
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		None,
		Top,
		Center,
		Bottom
	}

	public enum AutoHeightMode
	{
		None,
		Always,
		MaxLines,
		Word,
		WithContent
	}

	public enum GridScrollBars
	{
		None,
		Horizontal,
		Vertical,
		Both,
		ForcedHorizontal,
		ForcedVertical,
		ForcedBoth
	}

	public enum ColumnManagerCellMouseState
	{
		None,
		Pressed,
		ColumnPressed = Pressed
	}

	/// <summary>The licence key is only stored.</summary>
	public sealed class Licenser
	{
		private static string s_licenseKey = string.Empty;

		private Licenser()
		{
		}

		public static string LicenseKey
		{
			get { return s_licenseKey; }
			set { s_licenseKey = value; }
		}
	}

	public delegate void AddingDataRowEventHandler(object sender, AddingDataRowEventArgs e);

	public class AddingDataRowEventArgs : EventArgs
	{
		private readonly DataRow m_dataRow;

		public AddingDataRowEventArgs(DataRow dataRow)
		{
			m_dataRow = dataRow;
		}

		public DataRow DataRow
		{
			get { return m_dataRow; }
		}
	}

	public class GridPaintEventArgs : EventArgs
	{
		private readonly Graphics m_graphics;
		private readonly Rectangle m_clientRectangle;
		private readonly Rectangle m_displayRectangle;
		private readonly GridElement m_element;

		public GridPaintEventArgs(GridElement element, Graphics graphics, Rectangle clientRectangle, Rectangle displayRectangle)
		{
			m_element = element;
			m_graphics = graphics;
			m_clientRectangle = clientRectangle;
			m_displayRectangle = displayRectangle;
		}

		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		public Rectangle ClientRectangle
		{
			get { return m_clientRectangle; }
		}

		public Rectangle DisplayRectangle
		{
			get { return m_displayRectangle; }
		}

		public GridElement Element
		{
			get { return m_element; }
		}
	}

	/// <summary>A cell viewer paints the cell's value in place of the grid's own text drawing.</summary>
	public interface ICellViewer
	{
		int GetFittedHeight(Cell cell, AutoHeightMode mode);
		int GetFittedWidth(Cell cell);
		bool PaintCellValue(GridPaintEventArgs e, Cell cell);
	}
}
