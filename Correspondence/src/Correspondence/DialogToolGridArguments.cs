/*
 * Holds a grid description, a page number and a page-group flag in one object; the flag defaults
 * to true, but the constructor always sets it from its argument.
 */
namespace Correspondence
{
    using NORROTO;
    using GridInfo = NORROTO.NHiber.GridInfo;
    using NORROTO.NHiber;

    public class DialogToolGridArguments
    {
        public GridInfo gridInfo;
        public int page;
        public bool PageGroupEnabled = true;

        public DialogToolGridArguments(GridInfo gridInfo, int page, bool pageGroupEnabled)
        {
            this.gridInfo = gridInfo;
            this.page = page;
            this.PageGroupEnabled = pageGroupEnabled;
        }
    }
}
