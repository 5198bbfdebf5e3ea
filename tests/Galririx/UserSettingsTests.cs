/*
 * Tests how UserSettings stores grid templates in its settings file. Each test points the static
 * DefPath at a new temporary folder and reloads the single instance from it. In finally it sets
 * DefPath back and deletes the folder. The cases cover a template edited in FormEditGridInfo, a
 * template edited after a save, and a broken file whose warning box a timer answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALRIRIX.Common.USettings;
using GALRIRIX.Commons.Grid;
using Xceed.SmartUI.Controls.CheckedListBox;
using Xunit;

namespace Tests.Galririx
{
    /// <summary>
    /// Shares the WinForms collection with the UI process tests, so these form-showing tests run
    /// one at a time.
    /// </summary>
    [Collection("WinForms")]
    public class UserSettingsTests
    {
        [Fact]
        public void GridTemplateEditedInTheFormIsStoredInSettingsFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "us-" + Guid.NewGuid().ToString("N"));
            string oldPath = UserSettings.DefPath;
            UserSettings.DefPath = dir;
            try
            {
                UserSettings.Instance.Reload();
                GridSettings def = new GridSettings("Letters", "user", "default", true);
                string[] fields = { "Subject", "Date", "From" };
                for (int i = 0; i < fields.Length; i++)
                {
                    ColumnSettings cs = def.AddColumnSettings(fields[i]);
                    cs.Title = fields[i] + " title";
                    cs.Visible = true;
                    cs.VisibleIndex = i;
                }
                // The template is its own default, so the editor has all three columns to fill the
                // user template with.
                def.DefaultSettings = def;
                // a user template that knows only one column; the editor completes it from the default
                UserSettings.Instance.NewGridSettings("Letters", "user", "Мой", false).AddColumnSettings("Subject").Visible = true;
                UserSettings.Instance.Save();

                using (FormEditGridInfo form = new FormEditGridInfo(def))
                {
                    form.Show();
                    SmartCheckedListBox list = (SmartCheckedListBox)form.Controls.Find("list", true)[0];
                    Assert.Equal(3, list.Items.Count);
                    foreach (CheckedListBoxItem item in list.Items)
                        if (((ColumnSettings)item.Tag).Name == "Date")
                            item.Checked = false;
                    // Closing the form writes the edit, and the checks below read the file back
                    // rather than the in-memory template.
                    form.Close();
                }

                // settings.xml already exists from the Save above, and the test expects its backup
                // beside it after the form's save.
                Assert.True(File.Exists(Path.Combine(dir, "settings.xml.bak")));
                UserSettings.Instance.Reload();
                GridSettings stored = UserSettings.Instance.GetGridSettings("Letters", "user", "Мой");
                Assert.Equal(3, stored.Columns.Count);
                Assert.False(stored.GetColumnSettings("Date").Visible);
                Assert.True(stored.GetColumnSettings("From").Visible);
            }
            finally
            {
                UserSettings.DefPath = oldPath;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A template kept over a save and edited after it is written by the next save.
        /// </summary>
        [Fact]
        public void TemplateEditedAfterASaveIsWrittenByTheNextSave()
        {
            string dir = Path.Combine(Path.GetTempPath(), "us-" + Guid.NewGuid().ToString("N"));
            string oldPath = UserSettings.DefPath;
            UserSettings.DefPath = dir;
            try
            {
                UserSettings.Instance.Reload();
                // The same object is kept after the first Save and changed afterwards.
                GridSettings template = UserSettings.Instance.NewGridSettings("Letters", "user", "Мой", false);
                UserSettings.Instance.Save();
                template.AddColumnSettings("Subject").Visible = true;
                UserSettings.Instance.Save();

                UserSettings.Instance.Reload();
                // One column means the second Save wrote the change made to the kept object.
                Assert.Equal(1, UserSettings.Instance.GetGridSettings("Letters", "user", "Мой").Columns.Count);
            }
            finally
            {
                UserSettings.DefPath = oldPath;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A settings file that fails to load after its rows are read (two templates with one key) is
        /// kept as .err and replaced, once, by an empty one.
        /// </summary>
        [Fact]
        public void BrokenSettingsFileIsReplacedOnceByAnEmptyOne()
        {
            string dir = Path.Combine(Path.GetTempPath(), "us-" + Guid.NewGuid().ToString("N"));
            string oldPath = UserSettings.DefPath;
            UserSettings.DefPath = dir;
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "settings.xml");
            // The key is grid, user and name joined by dots, so writing the identical row twice
            // gives two rows with one key.
            string row = "<DGridSettings><key>Letters.user.Мой</key><grid>Letters</grid><user>user</user><name>Мой</name><isDefault>false</isDefault></DGridSettings>";
            File.WriteAllText(file, "<DSSettings xmlns=\"http://tempuri.org/DSSettings.xsd\">" + row + row + "</DSSettings>", Encoding.Default);
            int warnings = 0;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The Windows Forms timer ticks while the box's modal loop pumps messages, and the
                // last visible modal form is the warning.
                Form box = Application.OpenForms.OfType<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (box == null) return;
                // a second warning means the same file is read again: a folder in its place ends the loop
                if (++warnings > 1) Directory.CreateDirectory(file);
                // Setting DialogResult on a modal form closes it and lets Reload go on.
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            try
            {
                UserSettings.Instance.Reload();
                Assert.Equal(1, warnings);
                // The broken file is kept with .err appended, and the template it held is gone
                // from the settings.
                Assert.True(File.Exists(file + ".err"));
                Assert.Null(UserSettings.Instance.GetGridSettings("Letters", "user", "Мой"));
            }
            finally
            {
                // The timer has no using block here, so it is disposed in finally.
                timer.Dispose();
                UserSettings.DefPath = oldPath;
                Directory.Delete(dir, true);
            }
        }
    }
}
