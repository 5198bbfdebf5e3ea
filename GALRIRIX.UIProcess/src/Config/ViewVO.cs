/*
 * Type, assembly and controller name of a registered view; LayoutBase creates the view from it and
 * attaches that controller.
 */
namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for ViewVO.
	/// </summary>
	public class ViewVO 
	{
		public string Class;
		public string Assembly;
		public string Controller;

		public ViewVO()
		{
		}

        public ViewVO(string viewClass, string viewAssembly)
		{
            Class = viewClass;
            Assembly = viewAssembly;
		}

	}
}
