/*
 * Full type name and assembly display name from which LayoutBase creates controllers and states
 * through Activator.
 */
namespace GALRIRIX.UIProcess.Config
{
	/// <summary>
	/// Summary description for ObjectTypeVO.
	/// </summary>
	public class ObjectTypeVO
	{
		public string Class;
		public string Assembly;

		public ObjectTypeVO()
		{
		}

		public ObjectTypeVO(string controllerClass, string controllerAssembly)
		{
			Class = controllerClass;
			Assembly = controllerAssembly;
		}
	}
}
