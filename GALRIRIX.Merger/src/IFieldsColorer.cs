/*
 * Returns a color for each part of a FieldValues row: name, old, new, merged and pointer.
 */
using System.Drawing;

namespace GALRIRIX.Merger
{
	public interface IFieldsColorer
	{
		Color NameColor(FieldValues row);
		Color OldColor(FieldValues row);
		Color NewColor(FieldValues row);
		Color MergedColor(FieldValues row);
		Color PointerColor(FieldValues row);
	}
}
