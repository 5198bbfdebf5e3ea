/*
 * Gives a form the icon of the process main window, if that window is a WinForms Form.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace NORROTO
{
    public class FormHelper
    {
        public static void FixFormIcon(Form frm)
        {
            Form owner = Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle) as Form;
            if (owner != null)
                frm.Icon = owner.Icon;
        }
    }
}
