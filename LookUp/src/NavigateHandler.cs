/*
 * Declares the parameterless delegate type behind the navigation bar's NavigateEvent.
 */
using System.Drawing.Drawing2D;


using System.Windows.Forms;
using Xceed.SmartUI.Controls.SpinEdit;

namespace GALRIRIX.Common.UI
{
	public delegate void NavigateHandler();
}
