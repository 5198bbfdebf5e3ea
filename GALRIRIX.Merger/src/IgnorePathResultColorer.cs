/*
 * Gives the name column beige and every other column black, whatever the row holds, so no value is
 * highlighted as differing or merged.
 */
using System.Drawing;


namespace GALRIRIX.Merger
{
	public class IgnorePathResultColorer: IFieldsColorer
	{
		public Color NameColor(FieldValues row)
		{
			return Color.FromArgb(236, 233, 216);
		}
		public Color OldColor(FieldValues row)
		{
			return Color.FromArgb(0, 0, 0);
		}

		public Color NewColor(FieldValues row)
		{
			return Color.FromArgb(0, 0, 0);
		}

		public Color MergedColor(FieldValues row)
		{
			return Color.FromArgb(0, 0, 0);
		}

		public Color PointerColor(FieldValues row)
		{
			return Color.FromArgb(0, 0, 0);
		}

		private Color ReadOnlyColor = Color.FromArgb(200, 200, 200);
		private Color DefaultColor = Color.FromArgb(255, 255, 255);
	}
}
