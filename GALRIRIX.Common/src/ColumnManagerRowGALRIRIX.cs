/*
 * Swaps the grid's column header cells for a subclass, built in CreateCell, whose
 * IsMouseStateColumnPressed tells whether that header cell's mouse state is Pressed.
 */
using Xceed.Grid;

namespace GALRIRIX.Common
{
	public class ColumnManagerRowGALRIRIX : ColumnManagerRow
	{
		protected override Cell CreateCell(Column parentColumn)
		{
			ColumnManagerCellGALRIRIX cell = new ColumnManagerCellGALRIRIX(parentColumn);
			return cell;
		}
	}

    public class ColumnManagerCellGALRIRIX : ColumnManagerCell
    {
        public ColumnManagerCellGALRIRIX(Column parentColumn) : base(parentColumn) { }

        public bool IsMouseStateColumnPressed
        {
            get
            {
                return base.MouseState == ColumnManagerCellMouseState.Pressed;
            }
        }
    }
}
