/*
 * Declares an empty class with only a public parameterless constructor.
 */
using System.Windows.Forms;
using GALRIRIX.Commons.Grid;
namespace GALRIRIX.Common.UI.Helpers
{
    public class ContextMenuHelper
	{
		public ContextMenuHelper()
		{
		}
	}
}
