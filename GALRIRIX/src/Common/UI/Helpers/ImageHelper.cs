/*
 * Loads an image from an embedded resource named relative to the given type's namespace, and
 * returns null when no such resource exists.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
namespace GALRIRIX.Common.UI.Helpers
{
	public class ImageHelper
	{
		private ImageHelper()
		{
		}

		public static Image LoadImageFromResurce(Type t,string name)
		{
			Assembly assembly=t.Assembly;
			Stream stream =assembly.GetManifestResourceStream(t,name);
			if(stream==null)
				return null;
			return Image.FromStream(stream);
		}
	}
}
