using System;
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

        /// <summary>
        /// Runs action on the first modal form of type T once it is open; a form the action did
        /// not answer is closed after it.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        action((T)f);
                        if (f.DialogResult == DialogResult.None)
                            f.Close();
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
