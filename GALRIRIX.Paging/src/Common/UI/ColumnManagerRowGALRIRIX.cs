/*
 * Column manager row that builds ColumnManagerCellGALRIRIX cells, so its header cells expose
 * IsMouseStateColumnPressed.
 */
using Xceed.Grid;

namespace GALRIRIX.Common.UI
{
    public class ColumnManagerRowGALRIRIX : ColumnManagerRow
    {
        protected override Cell CreateCell(Column parentColumn)
        {
            ColumnManagerCellGALRIRIX cell = new ColumnManagerCellGALRIRIX(parentColumn);
            return cell;
        }
    }
}
