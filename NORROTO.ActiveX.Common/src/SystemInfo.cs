using System;
using System.Runtime.InteropServices;
using System.Management;
using System.Linq;
using System.Text;

using log4net;

using NORROTO.Kernel;

namespace NORROTO
{
	/// <summary>
	/// Registers and removes file extension to ProgID mappings under HKEY_CLASSES_ROOT.
	/// </summary>
	public class FileAssociation
	{
		/// <summary>
		/// Gets the short path name of a given long path.
		/// http://msdn.microsoft.com/en-us/library/aa364980%28v=VS.85%29.aspx
		/// </summary>
		/// <param name="lpszLongPath">File path</param>
		/// <param name="lpszShortPath">Path buffer</param>
		/// <param name="cchBuffer">Buffer size</param>
		/// <returns>0 if failed, long(path) if succeeded</returns>
		[DllImport("Kernel32.dll")]
		private static extern uint GetShortPathName(string lpszLongPath,
			[Out] StringBuilder lpszShortPath, uint cchBuffer);

		/// <summary>
		/// Associate file extension with specified ProgID
		/// </summary>
		/// <param name="extension">File extension to associate (including '.')</param>
		/// <param name="progID">ProgID to associate to (e.g. Giraffe.ShroomReader.1)</param>
		/// <param name="description">Description of this ProgID (e.g. Shroom Reader)</param>
		/// <param name="pathToIcon">Path to icon resource for file extension and/or ProgID</param>
		/// <param name="pathToApplication">Path to the application to be launched</param>
		public static void Associate(string extension, string progID,
			string description, string pathToIcon, string pathToApplication)
		{
			// opens subkey for ProgID
			using (var key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progID))
			{
				// set default value to given description
				key.SetValue("", description);

				// sets value for icon resource: iconPath or iconPath,n for dll/icl/exe
				key.SetValue("DefaultIcon", ToShortPathName(pathToIcon));

				// add icon resource in subkey
				using (var ik = key.CreateSubKey("DefaultIcon"))
					ik.SetValue("", ToShortPathName(pathToIcon));

				// sets value for open command
				using (var ok = key.CreateSubKey(@"Shell\Open\Command"))
					ok.SetValue("", ToShortPathName(pathToApplication) + " \"%1\"");
			}

			// associate extension to ProgID
			using (var key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension))
				key.SetValue("", progID);
		}

		/// <summary>
		/// De-associate file extension from specified ProgID
		/// </summary>
		/// <param name="extension">File extension to de-associate (including '.')</param>
		/// <param name="progID">ProgID to de-associate from (e.g. Giraffe.ShroomReader.1)</param>
		public static void DeAssociate(string extension, string progID)
		{
			// delete ProgID key must come first! two-tier recursion will fail
			try { Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(progID); }
			catch { /* run through */ }

			// A missing extension key makes OpenSubKey return null, so the access below throws and
			// lands in the catch. The default value is cleared only while it still names progID,
			// so an extension now owned by another ProgID is left alone.
			try
			{
				// open extension key and check value
				using (var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension, true))
					if (key.GetValue("", "").ToString() == progID)
					{
						// set default value to empty first
						// otherwise, DeleteValue will fail, catched on Exception()
						key.SetValue("", "");

						// remove default value
						key.DeleteValue("");

						// delete extension key if empty
						if (key.SubKeyCount == 0 && key.ValueCount == 0)
							Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(extension);
					}
			}
			catch { /* run through */}
		}

		/// <summary>
		/// Check if the specified file extension has been registered
		/// </summary>
		/// <param name="extension">File extension to test (e.g. .shroom)</param>
		/// <returns></returns>
		public static bool IsAssociated(string extension)
		{
			// opens extension key, return false if it does not exist
            return Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension, false)  != null ? true : false;
        }
		private static string ToShortPathName(string longName)
		{
			var shortNameBuffer = new StringBuilder(1000);
			uint bufferSize = (uint)shortNameBuffer.Capacity;

			// Capacity is passed as the buffer size in characters, so the result must fit in 1000
			// characters; the returned length is not checked.
			GetShortPathName(longName, shortNameBuffer, bufferSize);

			return shortNameBuffer.ToString();
		}

	}
	/// <summary>
	/// Builds diagnostic text that never throws to the caller.
	/// </summary>
	public class SystemInfo
	{
		static ILog log = LogManager.GetLogger(typeof(SystemInfo));

		public static string GetProcessorInfo()
		{
			try {
                var builder = new StringBuilder();
                
				// One entry per Win32_Processor instance, e.g. two sockets give "MaxClockSpeed
				// 2400 MGz, MaxClockSpeed 2400 MGz".
				using (var searcher = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor"))
					foreach (var x in searcher.Get())  {
						// The separator goes only between entries; no instances yield an empty
						// string.
						if (builder.Length > 0)
							builder.Append(", ");
						builder.AppendFormat("MaxClockSpeed {0} MGz",  x["MaxClockSpeed"]);
					}
                return builder.ToString();
			}
			catch(Exception e)
			{
				log.Error("can not get processor info", e);
                // Any failure is logged and reported as "?", so callers always get a string.
                return "?";				
			}
		}
		
		public static string GetMemoryInfo()
		{
			try {
				// Units are mixed: the first two figures are in Mb, the last in bytes. Passing
				// false means no collection is forced, so the byte count is approximate.
				return string.Format(
					"total: {0} Mb, available : {1} Mb, allocated: {2} b", 
					StandardStatisticHelper.GetTotalMemory(),
					StandardStatisticHelper.GetAvailableMemory(),
					GC.GetTotalMemory(false));
			}
			catch(Exception e)
			{
				log.Error("can not get memory info", e);
                return "?";				
			}
		}

	}
	
}
