/*
 * Grid column header cell that reports whether its base MouseState is ColumnPressed.
 */
using Xceed.Grid;

namespace GALRIRIX.Common.UI
{
	public class ColumnManagerCellGALRIRIX : Xceed.Grid.ColumnManagerCell
	{
        public ColumnManagerCellGALRIRIX(Column parentColumn) : base(parentColumn)
        {
        }

        public bool IsMouseStateColumnPressed
        {
            get
            {
                return (base.MouseState == ColumnManagerCellMouseState.ColumnPressed);
            }
        }
	}
}
