/*
 * Drives ToolbarView.OpenSettingsConnect against the shared home database, answers its modal
 * FormSettingsConnect from a timer, and then reads the user settings file it writes. Each test
 * points XDG_CONFIG_HOME at its own temporary folder and clears the SettingsHelper singleton
 * through reflection, so the settings path is computed afresh there. Dispose undoes both and
 * resets the Global certificate and offline flag. The database gets its settings rows once, if it
 * has none.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Correspondence;
using Correspondence.Views;
using NORROTO;
using Tests.NHiber;
using Xunit;

namespace Tests.Start
{
    /// <summary>
    /// The main menu's commands that need no signed-in user: Сервис - Настройка соединения, the one
    /// the start-up and -open_settings_connect open too (ToolbarView.OpenSettingsConnect). The user's
    /// settings file is under a temp application data folder.
    /// </summary>
    [Collection("Home")]
    public class ToolbarCommandTests : IDisposable
    {
        readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tb" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Holds the previous value, which Dispose restores.
        /// </summary>
        readonly string xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly HomeDatabase db;

        public ToolbarCommandTests(HomeDatabase db)
        {
            this.db = db;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            // A cached instance would keep the path from the previous folder; clearing it makes
            // the next access build one under the new XDG_CONFIG_HOME.
            typeof(SettingsHelper).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Settings rows are added only when the table is empty, so repeated test instances on
            // the shared database do not duplicate them.
            if (((ISettingHome)db.Home).Settings.Count == 0)
            {
                var t = db.Home.StartTransaction();
                ((ISettingHome)db.Home).AddSettings(t);
                t.Commit();
            }
        }

        public void Dispose()
        {
            typeof(SettingsHelper).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            Global.certificate = null;
            Global.OfflineMode = false;
            Directory.Delete(root, true);
        }

        /// <summary>Answers the dialog that the command shows modally: types into it, then OK or Cancel.</summary>
        static void Answer(Action<Form> answer)
        {
            // A WinForms timer ticks through the message loop, which the modal dialog keeps
            // running, so the callback runs on the UI thread while the command waits on the
            // dialog.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.OfType<FormSettingsConnect>().FirstOrDefault();
                // Until the dialog exists and is visible, a tick does nothing; the timer is
                // disposed before answering, so the answer is given only once.
                if (form == null || !form.Visible)
                    return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Searches nested controls depth-first and returns the first match, or null.
        /// </summary>
        static Control Find(Control root, Func<Control, bool> match)
        {
            foreach (Control c in root.Controls)
            {
                if (match(c))
                    return c;
                Control found = Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Theory]
        [InlineData("OK", "http://127.0.0.1:8080/NORROTO/Service.asmx")]
        [InlineData("Отмена", "http://127.0.0.1:1/old")]
        public void Connection_settings_are_stored_only_when_confirmed(string button, string stored)
        {
            string config = SettingsHelper.absolute_CONFIG_FILE_NAME; // read first, as the start-up does
            // The settings and database path are set up before the dialog opens; the file is read
            // afterwards in both cases.
            SettingsHelper.CreateSettingsAndSetDBPath(db.File);
            string url = "http://127.0.0.1:1/old";
            X509Certificate2 certificate = null;
            Answer(form =>
            {
                // The URL box is found by the old value passed in and then replaced; the check box
                // and the button are found by their captions.
                Find(form, c => c is TextBox && c.Text == "http://127.0.0.1:1/old").Text = "http://127.0.0.1:8080/NORROTO/Service.asmx";
                ((CheckBox)Find(form, c => c.Text == "Входить автоматически")).Checked = true;
                ((Button)Find(form, c => c.Text == button)).PerformClick();
            });

            // Blocks while the dialog is shown, and the timer answers it; no owner window is
            // given.
            ToolbarView.OpenSettingsConnect(ref url, ref certificate, IntPtr.Zero);

            // OK returns the edited URL through the ref argument, while Отмена leaves the old one.
            Assert.Equal(stored, url);
            string file = File.ReadAllText(config);
            // Only the confirmed dialog writes both the new service URL and the automatic sign-in
            // flag to the file.
            Assert.Equal(button == "OK", file.Contains("<SERVICE>http://127.0.0.1:8080/NORROTO/Service.asmx</SERVICE>"));
            Assert.Equal(button == "OK", file.Contains("<AUTO_AUTHENTICATE>True</AUTO_AUTHENTICATE>"));
        }
    }
}
