/*
 * Names the state and panel views of one page; a null State makes LayoutBase use the default
 * state.
 */
namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for PageVO.
	/// </summary>
	public class PageVO 
	{
        public string State;
        public string Content;
        public string Toolbox;
        public string ToolBar;
        public string Detail;
        public string StatusBar;

		public PageVO()
		{
		}
	}
}
