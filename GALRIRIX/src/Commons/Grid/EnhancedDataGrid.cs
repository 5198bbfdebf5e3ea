/*
 * A DataGrid that turns a single left click on a data cell into a row-header click, so the whole
 * row is selected and Ctrl or Shift extend the selection. Row resizing by mouse is blocked.
 * Setting MultiRowSelect to false returns clicks to the base handling.
 */
using GALRIRIX.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Commons.Grid
{
	public class EnhancedDataGrid : DataGrid
	{
		public bool MultiRowSelect = true;
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			HitTestInfo te = this.HitTest(e.X, e.Y);

			// Moves over a row border are not passed to the base, so a row resize cannot start
			// from them.
			if (te.Type == HitTestType.RowResize) 
				return;

			base.OnMouseMove(e);
		}

		protected override void OnMouseDown (MouseEventArgs e)
		{
			HitTestInfo te = this.HitTest (e.X, e.Y);

			if (te.Type == HitTestType.RowResize) 
				return;

			if (e.Button == MouseButtons.Left && e.Clicks == 1 && te.Column >= 0 && te.Row >= 0  &&  MultiRowSelect)
			{
				ClickRowHeader (te.Row);
				return;
			}
			
			base.OnMouseDown(e);
		}
	
		void ClickRowHeader(int Row) 
		{			
			if (Row>=0)
			{
				Rectangle rect = GetCellBounds(Row,0);
			
				int lParam = WinAPI.MakeLong(rect.Left-2,rect.Top+2);			// sdvigaem nemnogo v seredinu e4eyki (tak kak shelchok delaem vsegda v dannie iskluchitelno zagolovka stroki)
		
				int wParam = (int)WinAPI.MouseKeys.MK_LBUTTON;
		
				if ((ModifierKeys & Keys.Control)!=0)
					wParam += (int)WinAPI.MouseKeys.MK_CONTROL;

				if ((ModifierKeys & Keys.Shift)!=0)
					wParam += (int)WinAPI.MouseKeys.MK_SHIFT;

				// Sending both a down and an up message, with the current Ctrl and Shift state in
				// wParam, replays a complete click that the grid handles as its own input.
				WinAPI.SendMessage(this.Handle, WinAPI.WM_LBUTTONDOWN, wParam, lParam); 
				WinAPI.SendMessage(this.Handle, WinAPI.WM_LBUTTONUP  , wParam, lParam);
			}
		}

	}
}
