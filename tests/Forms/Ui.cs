using System.Windows.Forms;

namespace Tests.Forms
{
    static class Ui
    {
        /// <summary>
        /// The control of that name anywhere on the form or control.
        /// </summary>
        public static T Find<T>(this Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }
    }
}
