/*
 * A text column whose editing, painting and value writes can be steered by handlers.
 * SetCellEditState may veto an edit, and SetCellFormat may supply brushes, font or text, or
 * suppress base drawing. The commit and changing events may rewrite a value on its way into the
 * data source. The row at the currency manager's position gets the selected-row background, which
 * gives full-row selection.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

namespace GALRIRIX.Commons.Grid
{
	public class FullRowSelectionTextColumn : DataGridTextBoxColumn
	{
		public event FormatCellEventHandler SetCellFormat;
		public event CellEditStateEventHandler SetCellEditState;
		
		public event CellValueCommitEventHandler CellValueCommit;
		public event CellValueChangingEventHandler CellValueChanging;
		public event CellValueChangedEventHandler CellValueChanged;

		protected override void Edit( CurrencyManager source,  int rowNum, Rectangle bounds,  bool readOnly, string instantText, bool cellIsVisible)
		{
			int colNum = this.DataGridTableStyle.GridColumnStyles.IndexOf(this);

			DataGridCellEditStateEventArgs e = new DataGridCellEditStateEventArgs(rowNum, colNum, this.GetColumnValueAtRow(source, rowNum), source);
			if(SetCellEditState != null)
			{
				SetCellEditState(this, e);
			}

			// A handler that sets ReadOnly makes Abort cancel the edit, and the base edit box is
			// never shown.
			if(e.ReadOnly == true)
			{
				this.Abort(rowNum);
				return;
			}

			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source,  int rowNum,  Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			int colNum = this.DataGridTableStyle.GridColumnStyles.IndexOf(this);

			DataGridFormatCellEventArgs e = new DataGridFormatCellEventArgs(rowNum, colNum, this.GetColumnValueAtRow(source, rowNum), source);
			if(SetCellFormat != null)
			{
				SetCellFormat(this, e);
			}

			try
			{
				bool useBaseDrawing = true;
				// The current row overrides any back brush from the handler, but a fore brush from
				// the handler still wins over the selected-row one.
				if(source.Position == rowNum)
				{
                    backBrush = DataGridColors.SELECTED_ROW_BACK_BRUSH;
					if(e.ForeBrush != null)
					{
						foreBrush = e.ForeBrush;
					}
					else
					{
						foreBrush = DataGridColors.SELECTED_ROW_FORE_BRUSH;
					}
				}
				else
				{
					if(e.BackBrush != null)
					{
						backBrush = e.BackBrush;
					}

					if(e.ForeBrush != null)
					{
						foreBrush = e.ForeBrush;
					}
				}

				// Custom drawing runs when the handler gave a font or text. It paints the
				// background itself and turns off base drawing, even if drawing the text then
				// throws.
				if(e.TextFont != null || e.Text != String.Empty)
				{
					g.FillRectangle(backBrush, bounds);
					try
					{
						Font font;
						if(e.TextFont == null)
							font = this.DataGridTableStyle.DataGrid.Font;
						else
							font = e.TextFont;
						
						// The width of one "c" serves as the per-character width used to clip the
						// text.
						int maxWidth = (int) Math.Ceiling(g.MeasureString("c", font, 20, StringFormat.GenericTypographic).Width);
						string text;
						// Without handler text, the cell value is formatted with the column's
						// Format; for example, Format "n" builds "{0:n}".
						if(e.Text == string.Empty)
						{
							if(this.Format != string.Empty)
							{
								text = String.Format("{0:" + this.Format + "}", this.GetColumnValueAtRow(source, rowNum));
							}
							else
							{
								text = this.GetColumnValueAtRow(source, rowNum).ToString();
							}
						}
						else
						{
							text = e.Text;
						}

						// Text is cut to the whole characters that fit: bounds 100 wide with a
						// 7-pixel "c" show at most 14 characters.
						int visibleChars = Math.Min(text.Length, bounds.Width / maxWidth);

						try
						{
							if (this.DataGridTableStyle.GridColumnStyles[colNum].Alignment == HorizontalAlignment.Left)
							{
								g.DrawString(text.Substring(0, visibleChars), font, foreBrush, (float)bounds.X, (float)(bounds.Y + 2));
							}
							else
							{
								// Columns that are not left-aligned draw inside the cell rectangle
								// without wrapping, either centred or against the right edge.
								StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
								switch(this.DataGridTableStyle.GridColumnStyles[colNum].Alignment)
								{
									case HorizontalAlignment.Center:
										format.Alignment  = StringAlignment.Center;
										break;

									case HorizontalAlignment.Right:
										format.Alignment = StringAlignment.Far;
										break;
								}
								g.DrawString(text.Substring(0, visibleChars), font, foreBrush, bounds, format);
							}
						}
						catch(Exception ex)
						{
							Console.WriteLine(ex.Message.ToString());
						}
					}
					catch
					{
					}

					useBaseDrawing = false;
				}

				if(!e.UseBaseClassDrawing)
				{
					useBaseDrawing = false;
				}

				if(useBaseDrawing)
				{
					base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
				}
			}
			finally
			{
				// The handler decides ownership: any brush or font it flagged for disposal is
				// released here, whether or not painting failed.
				if(e != null)
				{
					if(e.BackBrushDispose)
					{
						e.BackBrush.Dispose();
					}

					if(e.ForeBrushDispose)
					{
						e.ForeBrush.Dispose();
					}

					if(e.TextFontDispose)
					{
						e.TextFont.Dispose();
					}
				}
			}
		}

		protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
		{
			int colNum = this.DataGridTableStyle.GridColumnStyles.IndexOf(this);

			// A CellValueChanging handler may replace e.Value, and the replacement is what gets
			// stored. CellValueChanged fires only after the write.
			DataGridCellValueChangingEventArgs e = new DataGridCellValueChangingEventArgs(rowNum, colNum, source, value);
			if(CellValueChanging != null)
				CellValueChanging(this, e);

			base.SetColumnValueAtRow(source, rowNum, e.Value);

			DataGridCellEventArgs e2 = new DataGridCellEventArgs(rowNum, colNum, source);
			if(CellValueChanged != null)
				CellValueChanged(this, e2);
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (this.TextBox != null)
			{
				int colNum = this.DataGridTableStyle.GridColumnStyles.IndexOf(this);

				// Before the base commit reads the text box, a CellValueCommit handler can rewrite
				// the typed text through e.Value.
				DataGridCellValueCommitEventArgs e = new DataGridCellValueCommitEventArgs(rowNum, colNum, dataSource, this.TextBox.Text);
				if(CellValueCommit != null)
					CellValueCommit(this, e);	

				TextBox.Text = e.Value;
			}

			return base.Commit (dataSource, rowNum);
		}
	}
}
