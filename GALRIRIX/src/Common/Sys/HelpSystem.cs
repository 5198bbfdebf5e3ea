/*
 * Opens the help file named by g_HelpFilePath, which must be set beforehand. Each ShowHelp
 * overload first checks that the file exists, warning and returning if not. It then opens the file
 * by navigator or topic ID, parented to the given control or the process main window.
 */
using System.IO;
using System.Windows.Forms;

namespace GALRIRIX.Common.Sys
{
	public sealed class HelpSystem
	{
		public static string g_HelpFilePath;

		private HelpSystem()
		{}

		private static Control	MainForm
		{
			get 
			{ 
				// Control.FromHandle gives null when the main window handle does not belong to a
				// WinForms control.
				return Control.FromHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
			}
		}
		
		private static bool		CheckHelpFileExists()
		{
			if(!File.Exists(g_HelpFilePath))
			{
				Alert.Warning( MainForm, "Файл справки не найден:\n\n" + g_HelpFilePath);
				return false;
			}
			return true;
		}

		public static void	ShowHelp(HelpNavigator val)
		{
			if (!CheckHelpFileExists()) return;
			Help.ShowHelp(MainForm, g_HelpFilePath, val);
		}

		public static void	ShowHelp(Control parent, HelpNavigator val)
		{
			if (!CheckHelpFileExists()) return;
			Help.ShowHelp(parent, g_HelpFilePath, val);
		}

		public static void ShowHelp(int contextID)
		{
			if (!CheckHelpFileExists())	return;
			Help.ShowHelp(MainForm, g_HelpFilePath, HelpNavigator.TopicId, contextID);
		}

		public static void ShowHelp(Control parent, int contextID)
		{
			if (!CheckHelpFileExists())
				return;
			Help.ShowHelp(parent, g_HelpFilePath, HelpNavigator.TopicId, contextID);
		}

	}
}
