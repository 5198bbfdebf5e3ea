using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Common.Forms
{
	/// <summary>
	/// Снимок окна с экрана.
	/// </summary>
	public sealed class ScreenCapture
	{
		private ScreenCapture() {}

		/// <summary>
		/// Снимает область окна handle; если окна нет (нулевой дескриптор), снимается весь основной экран.
		/// </summary>
		public static Image CaptureWindow(IntPtr handle)
		{
			Control ctl = handle == IntPtr.Zero ? null : Control.FromHandle(handle);
			Rectangle bounds = ctl == null ? Screen.PrimaryScreen.Bounds
				: (ctl.Parent == null ? ctl.Bounds : ctl.RectangleToScreen(ctl.ClientRectangle));
			Bitmap bmp = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			}
			return bmp;
		}
	}
}
