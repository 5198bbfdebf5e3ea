/*
 * The default layout, flagged Default=true: a fixed-size dialog centred on its parent, with no
 * maximize or minimize box and no taskbar entry.
 */
using System.Windows.Forms;

using GALRIRIX.UIProcess.Config;

namespace GALRIRIX.UIProcess.Layouts
{
	[LayoutAttribute(Default=true)]
	public class DialogLayout : SimpleLayout
	{
		#region Constructors & Destructor

		public DialogLayout()
		{
            // The view keeps its designed size instead of docking Fill; SimpleLayout then sizes
            // the form around it, adding twice the 4-pixel form padding.
            fillPanelToForm = false;
		}

		#endregion

        public override void ConfigureForm(Form form)
        {
            base.ConfigureForm(form);
            form.DockPadding.All = 4;
            form.StartPosition = FormStartPosition.CenterParent;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
        }
	}
}
