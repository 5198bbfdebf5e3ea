/*
 * A sizable dialog layout whose view docks to fill the panel, so resizing the form resizes the
 * view; the form's position is left to the caller.
 */
using System.Windows.Forms;

using GALRIRIX.UIProcess.Config;

namespace GALRIRIX.UIProcess.Layouts
{
	[LayoutAttribute]
	public class ResizableDialogLayout : SimpleLayout
	{
		#region Constructors & Destructor

		public ResizableDialogLayout()
		{
            fillPanelToForm = true;
		}

		#endregion

        public override void ConfigureForm(Form form)
        {
            base.ConfigureForm(form);
            // Pads the layout control itself, not the form.
            DockPadding.All = 4;
            form.StartPosition = FormStartPosition.Manual;
            form.FormBorderStyle = FormBorderStyle.Sizable;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
        }
	}
}
