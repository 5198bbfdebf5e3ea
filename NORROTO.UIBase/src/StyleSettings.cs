/*
 * Picks the UI style from the current Windows visual theme: Office2007 when the theme file name is
 * empty, ends in aero.msstyles, or the lookup throws; otherwise Windows.
 */
using System;
using System.Text;
using GALRIRIX.Common;
using Xceed.SmartUI.UIStyle;

namespace NORROTO
{
	public class StyleSettings
	{
		
		public static UIStyle GetStyle()
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder(260);
				StringBuilder stringBuilder2 = new StringBuilder(260);
				StringBuilder stringBuilder3 = new StringBuilder(260);
				WinAPI.GetCurrentThemeName(stringBuilder, 260, stringBuilder2, 260, stringBuilder3, 260);
				string text = stringBuilder.ToString().ToLower();
				if (text.Length == 0 || text.EndsWith("aero.msstyles"))
				{
					return UIStyle.Office2007;
				}
				return UIStyle.Windows;
			}
			catch
			{
			}
			return UIStyle.Office2007;
		}
	}
}
