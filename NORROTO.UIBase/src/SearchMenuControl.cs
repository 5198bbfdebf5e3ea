/*
 * Drop-down button drawn beside a text box: a bordered white box holding the search icon and a
 * menu arrow, fixed at 24 pixels wide and sized from the text box's font.
 */
using System.Drawing;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using NORROTO.UIBase.Icons;
using Xceed.SmartUI.UIStyle;


namespace NORROTO
{
	public class SearchMenuControl : MenuTool
	{
		TextBoxTool ParentTextTool;
		public SearchMenuControl(TextBoxTool txtBox)
		{
			FitHeightToLayout = true;
			ParentTextTool = txtBox;
		}

		public void PaintButton (Rectangle recPaint, SmartItemPaintEventArgs e, Font f)
		{
			// The box is the font height plus 7, centered in the given rectangle; e.g. a 13-pixel
			// font in a 30-high rectangle gives a box 20 high at Y+5.
			int calc_h = f.Height + 7;
			int calc_y = recPaint.Y + (recPaint.Height - calc_h) / 2;
			Rectangle rec1 = new Rectangle(recPaint.X, calc_y, recPaint.Width, calc_h);
			e.SmartPaint.DrawThemePart(ThemePart.ChildBorder, rec1);
			Rectangle rec2 = new Rectangle(rec1.X + 1, rec1.Y + 1, rec1.Width, rec1.Height - 2);
			e.Graphics.FillRectangle(new SolidBrush(SystemColors.Window), rec2);
			// The arrow sits 19 pixels in, after the icon drawn at 5.
			Rectangle rec3 = new Rectangle(rec1.X + 19, rec1.Y + 1, 5, rec1.Height - 2);
			e.SmartPaint.DrawThemePart(ThemePart.MenuArrow, rec3);

			Image im = IconList.GetImage(IconList.ControlSearch);
			e.Graphics.DrawImage(im, new Point(rec1.X + 5, rec1.Y + (rec1.Height - im.Height) / 2));
		}

		protected override void PaintForeground(SmartItemPaintEventArgs e)
		{
			Rectangle rec = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 4, e.Bounds.Height);
			PaintButton (rec, e, ParentTextTool.Font);

		}


		protected override Size CalculateSize(Graphics graphics, Font font, StringFormat format)
		{
			Size s = base.CalculateSize(graphics, font, format);
			return new Size(24, s.Height  );
		}

	}
}
