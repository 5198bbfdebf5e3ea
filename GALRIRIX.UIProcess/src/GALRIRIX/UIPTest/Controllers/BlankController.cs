/*
 * An empty controller that the metadata reader registers under the name Blank.
 */
using GALRIRIX.UIProcess.Config;

namespace GALRIRIX.UIPTest.Controllers
{
	/// <summary>
	/// Заготовка для класса-контроллера. 
	/// </summary>
	[ControllerAttribute]
	public class BlankController : GALRIRIX.UIProcess.ControllerBase
	{
		public BlankController()
		{
		}
	}
}
