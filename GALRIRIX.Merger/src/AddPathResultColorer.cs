/*
 * Gives every column a fixed colour whatever the row holds: beige for names, black for old values
 * and the pointer, dark green for new values and bright green for merged ones.
 */
using System.Drawing;

namespace GALRIRIX.Merger
{
	public class AddPathResultColorer: IFieldsColorer
	{
		public Color NameColor(FieldValues row)
		{
			return Color.FromArgb(236, 233, 216);
		}

		public Color OldColor(FieldValues row)
		{
			return DefaultColor;
		}

		public Color NewColor(FieldValues row)
		{
			return FieldNewColor;
		}

		public Color MergedColor(FieldValues row)
		{
			// Pure green, brighter than the DarkGreen used for the new-value column.
			return Color.FromArgb(0, 255, 0);
		}

		public Color PointerColor(FieldValues row)
		{
			return Color.FromArgb(0, 0, 0);
		}

		private Color FieldNewColor = Color.DarkGreen;
		private Color ReadOnlyColor = Color.FromArgb(200, 200, 200);
		private Color DefaultColor = Color.FromArgb(0, 0, 0);
	}
}
