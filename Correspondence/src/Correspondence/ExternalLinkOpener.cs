/*
 * Opens fixed web and mail addresses through the operating system shell. Each public method hands
 * one address to OpenHref, which logs any failure to start the process and rethrows it.
 */
namespace Correspondence
{
	using NORROTO;
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;

	using log4net;

	internal class ExternalLinkOpener
	{
		public ExternalLinkOpener()
		{
		}

		public static void OpenForum()
		{
			OpenHref("http://forum.vendor.example/obshhie-voprosy-f22.html");
		}

		private static void OpenHref(string href)
		{
			try
			{
				// UseShellExecute lets the shell open the default handler for an http or mailto
				// address. Without it, Process.Start would try to run the string as a program.
				ProcessStartInfo info = new ProcessStartInfo(href)
				{
					UseShellExecute = true
				};
				Process.Start(info);
			}
			catch (Exception exception)
			{
				ExternalLinkOpener.log.Error(exception);
				throw exception;
			}
		}

		public static void OpenSupportEmail()
		{
			OpenHref("mailto:support@developer.example?subject=arm!");
		}

		public static void OpenHelp()
		{
			OpenHref("http://www.product.example/help");
		}

		public static void OpenWebsite()
		{
			OpenHref("http://product.example/");
		}

		private static ILog log = LogManager.GetLogger(typeof(ExternalLinkOpener));
	}
}
