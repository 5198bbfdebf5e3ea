/*
 * Names the three search-mode icon resources and loads one by name from the embedded resources in
 * this class's namespace, via ImageHelper.
 */
using System.Drawing;
using GALRIRIX.Common.UI.Helpers;
namespace GALRIRIX.Common.UI.Grids.Icons
{
	public class BaseIconList
	{
		public const string StartsWith = "up.png";
		public const string IndexOf = "mid.png";
		public const string EndsWith = "bot.png";
		
		private BaseIconList(){}

		public static Image LoadImage(string name)
		{
			return ImageHelper.LoadImageFromResurce(new BaseIconList().GetType(),name);
		}
	}
}
