/*
 * A borderless, screen-centred layout whose view keeps its own size; SimpleLayout sizes the form
 * to fit that view.
 */
using System.Windows.Forms;

using GALRIRIX.UIProcess.Config;

namespace GALRIRIX.UIProcess.Layouts
{
	[LayoutAttribute]
	public class FixedLayout : SimpleLayout
	{
		#region Constructors & Destructor

        public FixedLayout()
            : base()
		{
            fillPanelToForm = false;
		}

		#endregion

        public override void ConfigureForm(Form form)
        {
            base.ConfigureForm(form);
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
