using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid
{
	/// <summary>
	/// Цвета текущей строки при выделении всей строки.
	/// </summary>
	public sealed class DataGridColors
	{
		public static readonly Brush SELECTED_ROW_BACK_BRUSH = SystemBrushes.Highlight;
		public static readonly Brush SELECTED_ROW_FORE_BRUSH = SystemBrushes.HighlightText;

		private DataGridColors() {}
	}

	/// <summary>
	/// Положение ячейки: строка, колонка и источник данных грида.
	/// </summary>
	public class DataGridCellEventArgs : EventArgs
	{
		public readonly int Row;
		public readonly int Column;
		public readonly CurrencyManager Source;

		public DataGridCellEventArgs(int row, int col, CurrencyManager source)
		{
			Row = row;
			Column = col;
			Source = source;
		}
	}

	/// <summary>
	/// Перед правкой ячейки: обработчик может запретить её, выставив ReadOnly.
	/// </summary>
	public class DataGridCellEditStateEventArgs : DataGridCellEventArgs
	{
		public readonly object Value;
		public bool ReadOnly;

		public DataGridCellEditStateEventArgs(int row, int col, object value, CurrencyManager source)
			: base(row, col, source)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Оформление ячейки при отрисовке; кисти и шрифт с флагом *Dispose освобождаются после отрисовки.
	/// </summary>
	public class DataGridFormatCellEventArgs : DataGridCellEventArgs
	{
		public readonly object Value;
		public Brush BackBrush;
		public Brush ForeBrush;
		public Font TextFont;
		public string Text = String.Empty;
		public bool BackBrushDispose;
		public bool ForeBrushDispose;
		public bool TextFontDispose;
		public bool UseBaseClassDrawing = true;

		public DataGridFormatCellEventArgs(int row, int col, object value, CurrencyManager source)
			: base(row, col, source)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Новое значение ячейки до записи; обработчик может его заменить.
	/// </summary>
	public class DataGridCellValueChangingEventArgs : DataGridCellEventArgs
	{
		public object Value;

		public DataGridCellValueChangingEventArgs(int row, int col, CurrencyManager source, object value)
			: base(row, col, source)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Текст редактора при фиксации правки; обработчик может его заменить.
	/// </summary>
	public class DataGridCellValueCommitEventArgs : DataGridCellEventArgs
	{
		public string Value;

		public DataGridCellValueCommitEventArgs(int row, int col, CurrencyManager source, string value)
			: base(row, col, source)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Колонка-флажок, у которой текущая строка рисуется цветами выделения, как у FullRowSelectionTextColumn.
	/// </summary>
	public class FullRowSelectionBoolColumn : DataGridBoolColumn
	{
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			if (source.Position == rowNum)
			{
				backBrush = DataGridColors.SELECTED_ROW_BACK_BRUSH;
				foreBrush = DataGridColors.SELECTED_ROW_FORE_BRUSH;
			}
			base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
		}
	}
}
