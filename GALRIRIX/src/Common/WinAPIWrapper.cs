using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace GALRIRIX.Common
{
	/// <summary>
	/// Обёртки над вызовами оболочки и окон Windows.
	/// </summary>
	public sealed class WinAPIWrapper
	{
		private const int SW_RESTORE = 9;

		private WinAPIWrapper() {}

		[DllImport("user32.dll")]
		private static extern int EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll")]
		private static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Открывает файл (или запускает программу) через оболочку.
		/// </summary>
		public static void ShellExecute(string fileName)
		{
			ShellExecute(fileName, null);
		}

		/// <summary>
		/// Запускает программу или открывает файл через оболочку с аргументами.
		/// </summary>
		public static void ShellExecute(string fileName, string arguments)
		{
			ProcessStartInfo psi = new ProcessStartInfo(fileName);
			if (arguments != null)
				psi.Arguments = arguments;
			psi.UseShellExecute = true;
			Process.Start(psi);
		}

		/// <summary>
		/// Выводит на передний план (и восстанавливает из свёрнутого) окно верхнего уровня с заголовком
		/// windowName. Вне Windows перебора окон нет, и вызов ничего не делает.
		/// </summary>
		public static void ActivateWindow(string windowName)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
			{
				StringBuilder sb = new StringBuilder(256);
				GetWindowText(hWnd, sb, sb.Capacity);
				if (sb.ToString() != windowName)
					return 1;
				if (IsIconic(hWnd))
					ShowWindow(hWnd, SW_RESTORE);
				SetForegroundWindow(hWnd);
				return 0;
			}, IntPtr.Zero);
		}
	}
}
