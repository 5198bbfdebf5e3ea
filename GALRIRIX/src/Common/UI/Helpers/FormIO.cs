/*
 * Copies values between text boxes and variables in both directions. With input true, a value is
 * formatted into the box and cut to its MaxLength; with input false, the box text is parsed back
 * through StringUtil.
 */
using System;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Helpers 
{
	public class FormIO 
	{
		protected FormIO() {}
		
		/// <summary>
		/// Null gives an empty box, and longer text is cut: MaxLength 5 turns "abcdefgh" into
		/// "abcde".
		/// </summary>
		protected  static void SafeAssing(TextBox ctl, string s)
		{
			if( s == null ) ctl.Text = String.Empty;
			else ctl.Text = (s.Length <= ctl.MaxLength) ? s : s.Substring(0,ctl.MaxLength);
		}

		public static void MapText(TextBox ctl,ref string str,bool input)
		{
			if( input ) SafeAssing(ctl,str);
			else str = ctl.Text;
		}
		public static void MapCurrency(TextBox ctl,ref decimal val,bool input)
		{
			if( input ) SafeAssing(ctl,StringUtil.FormatCurrency(val));
			else val = StringUtil.ParseCurrency(ctl.Text);
		}
		public static void MapDate(TextBox ctl,ref DateTime val,bool input)
		{
			if( input ) SafeAssing(ctl,StringUtil.FormatDate(val));
			else val = StringUtil.ParseDate(ctl.Text);
		}
		public static void MapInt(TextBox ctl,ref Int32 val,bool input)
		{
			if( input ) SafeAssing(ctl,val.ToString());
			else val = StringUtil.ParseInt(ctl.Text);
		}
		public static void ClearText(TextBox ctl)
		{
			ctl.Text = String.Empty;
		}
	}
}
