/*
 * Loads an image embedded in this assembly by file name and returns null when no resource matches.
 */
using System;
using System.Reflection;
using System.IO;

namespace GALRIRIX.Common.UI.Icons
{
	/// <summary>
	/// Summary description for IconList.
	/// </summary>
	public class IconList
	{
		public const string ControlSearch = "control_search.png";

		public static System.Drawing.Image GetImage(string imageName)
		{
			Type thisType = typeof(IconList);
			Assembly asm = thisType.Assembly;
			Stream fs;
			// For runtime 1.1 the resource is found by this type's namespace plus the name;
			// otherwise the name gets a fixed resource prefix.
			if (asm.ImageRuntimeVersion.IndexOf("v1.1") >= 0) 
				fs = asm.GetManifestResourceStream(thisType, imageName);
			else
				fs = asm.GetManifestResourceStream("LookUp.Icons." + imageName);
			if (fs == null)	return null;
			System.Drawing.Image Im = System.Drawing.Image.FromStream(fs);
			return Im;
		}
	}
}
