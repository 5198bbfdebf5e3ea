// Stand-in for Xceed.UI (part of Xceed's commercial libraries, not served by any registry):
// the grid's look and the Windows version test the code reads.
using System;

namespace Xceed.UI
{
	public enum UIStyle
	{
		System,
		Standard,
		WindowsClassic,
		WindowsXP,
		ResourceAssembly
	}

	public sealed class SystemUtils
	{
		public enum WindowsVersion
		{
			Unknown,
			Windows95,
			Windows98,
			WindowsME,
			WindowsNT4,
			Windows2000,
			WindowsXP,
			Windows2003,
			WindowsVista,
			Windows7,
			Other
		}

		private SystemUtils()
		{
		}

		/// <summary>The version of Windows the program runs on; any other system gives Unknown.</summary>
		public static WindowsVersion GetWindowsVersion()
		{
			OperatingSystem os = Environment.OSVersion;
			if (os.Platform != PlatformID.Win32NT)
				return os.Platform == PlatformID.Win32Windows ? WindowsVersion.Windows98 : WindowsVersion.Unknown;
			Version v = os.Version;
			if (v.Major == 5 && v.Minor == 0)
				return WindowsVersion.Windows2000;
			if (v.Major == 5 && v.Minor == 1)
				return WindowsVersion.WindowsXP;
			if (v.Major == 5)
				return WindowsVersion.Windows2003;
			if (v.Major == 6 && v.Minor == 0)
				return WindowsVersion.WindowsVista;
			if (v.Major == 6 && v.Minor == 1)
				return WindowsVersion.Windows7;
			return v.Major < 5 ? WindowsVersion.WindowsNT4 : WindowsVersion.Other;
		}
	}
}
