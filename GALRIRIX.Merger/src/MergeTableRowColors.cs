/*
 * Colours a row of field values by comparing its Old, New and Merged values, with red marking
 * disagreement and dark green marking agreement. A subclass keeps the same rules but shows key
 * fields in plain black and their pointer in grey.
 */
using System.Drawing;

namespace GALRIRIX.Merger
{	
	public class MergeTableRowColorer : IFieldsColorer
	{
		public Color NameColor(FieldValues row)
		{
			return Color.FromArgb(236, 233, 216);
		}

		public virtual Color OldColor(FieldValues row)
		{
			// The old and new columns both turn red whenever the two values differ.
			if (row.New != row.Old)
				return ConflictColor;
			return Color.FromArgb(0, 0, 0);
		}

		public virtual Color NewColor(FieldValues row)
		{
			if (row.New != row.Old)
				return ConflictColor;
			return Color.FromArgb(0, 0, 0);
		}

		public virtual Color MergedColor(FieldValues row)
		{
			// A null merged value counts as agreement. Old A, New B and Merged C is red, while
			// Merged B or null is green.
			if (row.Merged != row.New && row.Merged !=row.Old && row.Merged != null)
				return ConflictColor;
			return EqualsColor;
		}

		public virtual Color PointerColor(FieldValues row)
		{
			// Unlike MergedColor, a null merged value is not exempt, so it shows red whenever Old
			// and New are both non-null.
			if (row.Old !=  row.Merged && row.New != row.Merged)
				return ConflictColor;
			return EqualsColor;
		}

		protected Color EqualsColor = Color.DarkGreen;
		protected Color ConflictColor = Color.FromArgb(255, 0, 0);
		protected Color ReadOnlyColor = Color.FromArgb(125, 125, 125);
		protected Color DefaultColor = Color.FromArgb(255, 255, 255);

	}

	public class ColorForKeyFieldsWithoutEdit : MergeTableRowColorer
	{
		public override Color OldColor(FieldValues row)
		{
			if (row.IsKeyField())
				return Color.FromArgb(0, 0, 0);
			return base.OldColor (row);
		}
		public override Color NewColor(FieldValues row)
		{
			if (row.IsKeyField())
				return Color.FromArgb(0, 0, 0);
			return base.NewColor (row);
		}
		public override Color MergedColor(FieldValues row)
		{
			if (row.IsKeyField())
				return Color.FromArgb(0, 0, 0);
			return base.MergedColor (row);
		}
		public override Color PointerColor(FieldValues row)
		{
			// For key fields the pointer shows the ReadOnlyColor grey instead of the comparison
			// result.
			if (row.IsKeyField())
				return ReadOnlyColor;
			return base.PointerColor (row);
		}
	}
}
