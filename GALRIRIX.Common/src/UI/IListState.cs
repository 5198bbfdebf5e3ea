/*
 * Lets a selected row notify the list state while it paints.
 */
namespace GALRIRIX.Common.UI
{
    public interface IListState
    {
        void RaiseCurrentRowsChangedonPaint();
    }
}
