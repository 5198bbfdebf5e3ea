using System;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;

namespace GALRIRIX.Common
{
	/// <summary>
	/// Типы звуков MessageBeep (значения MB_* из winuser.h).
	/// </summary>
	public enum MessageBeepTypes : uint
	{
		Default = 0xFFFFFFFF,
		Ok = 0x00000000,
		Error = 0x00000010,
		Question = 0x00000020,
		Warning = 0x00000030,
		Information = 0x00000040
	}

	/// <summary>
	/// Вызовы Win32 API и их константы.
	/// </summary>
	public sealed class WinAPI
	{
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONUP = 0x0202;

		/// <summary>
		/// Флаги клавиш в wParam мышиных сообщений.
		/// </summary>
		public enum MouseKeys
		{
			MK_LBUTTON = 0x0001,
			MK_RBUTTON = 0x0002,
			MK_SHIFT = 0x0004,
			MK_CONTROL = 0x0008,
			MK_MBUTTON = 0x0010
		}

		private WinAPI() {}

		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
		public static extern int GetCurrentThemeName(StringBuilder pszThemeFileName, int dwMaxNameChars,
			StringBuilder pszColorBuff, int cchMaxColorChars, StringBuilder pszSizeBuff, int cchMaxSizeChars);

		/// <summary>
		/// Младшее слово - low, старшее - high (как MAKELONG).
		/// </summary>
		public static int MakeLong(int low, int high)
		{
			return (high << 16) | (low & 0xFFFF);
		}

		/// <summary>
		/// Системный звук того же вида, что MessageBeep.
		/// </summary>
		public static void MessageBeep(MessageBeepTypes type)
		{
			switch (type)
			{
				case MessageBeepTypes.Error:
					SystemSounds.Hand.Play();
					break;
				case MessageBeepTypes.Question:
					SystemSounds.Question.Play();
					break;
				case MessageBeepTypes.Warning:
					SystemSounds.Exclamation.Play();
					break;
				case MessageBeepTypes.Information:
					SystemSounds.Asterisk.Play();
					break;
				default:
					SystemSounds.Beep.Play();
					break;
			}
		}
	}
}
