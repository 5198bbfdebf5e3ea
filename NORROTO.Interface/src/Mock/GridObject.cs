using System.Drawing;

namespace NORROTO.Mock
{
	/// <summary>
	/// One grid row: two text lines and an optional picture, all freely settable.
	/// </summary>
	public class GridObject
	{
		public string LineFirst
		{ set; get; }
		public string LineSecond
		{ set; get; }
		public Image Image
		{ set; get; }

		/// <summary>The text of the row: both lines.</summary>
		public override string ToString()
		{
			return (LineFirst + " " + LineSecond).Trim();
		}
	}
}
