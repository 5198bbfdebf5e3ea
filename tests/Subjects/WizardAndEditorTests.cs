/*
 * Drives the program's subject UI directly through WinForms: the import wizard from choosing a
 * file through conflict resolution to applying, the tax-code picker, the minimal subject editor,
 * and the numbering settings validation. Data comes from ImportExportTests and from the Mock
 * subject classes. The wizard test pumps the message loop itself, so the wizard's later work and
 * the test's timer can run on the test thread.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Merger;
using GALRIRIX.Economic.Subjects.UI;
using GALRIRIX.Merger;
using Mock = GALRIRIX.Economic.Subjects.Mock;
using Smart = GALRIRIX.Economic.Subjects.Smart;
using Xunit;

namespace Tests.Subjects
{
    public class WizardAndEditorTests
    {
        /// <summary>
        /// Runs the WinForms message loop in 10 ms steps for up to 20 seconds until done holds,
        /// then asserts done, so work that completes through posted messages or timers can finish
        /// while the test waits.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Fact]
        public void ImportWizardChoosesFileImportsResolvesConflictsAndApplies()
        {
            var home = ImportExportTests.HomeWithRomashka();
            var file = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, ImportExportTests.Xml, Encoding.Default);
            // The try ensures the temporary XML file is deleted even when an assert fails.
            try
            {
                using (var form = new WizardForm(home, new Smart.LengthFieldsChecker(LengthFieldsChecker.CreateForPePro())))
                {
                    // The file chooser opens its file dialog when it gets the focus: cancel it.
                    var closer = new Timer { Interval = 100 };
                    closer.Tick += (o, e) => { foreach (Form f in Application.OpenForms) if (f != form) { f.DialogResult = DialogResult.Cancel; f.Close(); break; } };
                    closer.Start();
                    form.Show();
                    closer.Stop();
                    var wizard = (ImportWizardUC)form.Controls[0];
                    wizard.Controls.Find("txtFilePath", true)[0].Text = file; // typed into the chooser

                    wizard.m_ButtonNext.PerformClick();                 // step 1 -> import
                    // The import is done once home holds three subjects and Next is enabled again.
                    PumpUntil(() => home.Subjects.Count == 3 && wizard.m_ButtonNext.Enabled);

                    wizard.m_ButtonNext.PerformClick();                 // import -> conflicts
                    var conflicts = (ConflictsUC)wizard.Controls.Find("ucConflicts", true)[0];
                    // Exactly one conflict is expected; resolving the selected one with
                    // sMergeBasedOnNew must set its decision to Merge.
                    var conflict = (GALRIRIX.Economic.Subjects.Merger.Conflict)Assert.Single(conflicts.Conflicts);
                    conflicts.ResolveSelected(GALRIRIX.Merger.Conflict.sMergeBasedOnNew);
                    Assert.Equal(ConflictDecision.Merge, conflict.Decision);

                    wizard.m_ButtonNext.PerformClick();                 // "Сохранить": apply
                    // Applying the merge keeps three subjects, and the first one takes the
                    // imported e-mail.
                    Assert.Equal(3, home.Subjects.Count);
                    Assert.Equal("info@romashka.ru", ((ISubject)home.Subjects[0]).Email);
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void TaxInfoPickerKeepsACodeThatIsNotInItsList()
        {
            var lp = new Mock.LegalPerson("ООО Ромашка", "Ромашка");
            // Codes 99 and 98 are in neither list given below, which hold only 16 and 65, yet
            // DataSave must write them back unchanged.
            lp.OKFS = "99";
            lp.OKOPF = "98";
            using (var picker = new RussianTaxInfoPicker())
            {
                picker.Init_OKFS_OKOPF_lists(new[] { new Mock.OwnershipForm("16", "Частная") }, new[] { new Mock.OrganizationalForm("65", "ООО") });
                picker.DataLoad(lp);

                var saved = new Mock.LegalPerson();
                picker.DataSave(saved);
                Assert.Equal("99", saved.OKFS);
                Assert.Equal("98", saved.OKOPF);
            }
        }

        [Fact]
        public void SubjectEditorLoadsAndSavesASubject()
        {
            var lp = new Mock.LegalPerson("ООО Ромашка", "Ромашка");
            lp.INN = "7701234567";
            lp.LegalAddress.City = "Москва";
            lp.Email = "r@r.ru";
            using (var editor = new MinimumEditorPePro())
            {
                // Field lengths come from the same LengthFieldsChecker.CreateForPePro factory that
                // the wizard test uses.
                editor.InitMaxLengthForControlsByChecker(LengthFieldsChecker.CreateForPePro());
                editor.DataLoad(lp);
                Assert.Equal("Юридическое лицо", editor.Text);

                // Saving into a fresh LegalPerson must copy back every field that was loaded, and
                // leave exactly one bank account.
                var saved = new Mock.LegalPerson();
                editor.DataSave(saved);
                Assert.Equal("ООО Ромашка", saved.Name);
                Assert.Equal("Ромашка", saved.ShortName);
                Assert.Equal("7701234567", saved.INN);
                Assert.Equal("Москва", saved.LegalAddress.City);
                Assert.Equal("r@r.ru", saved.Email);
                Assert.Single(saved.BankAccounts);
            }
        }

        [Fact]
        public void NumberingSettingsRejectsALastNumberThatIsNotANumber()
        {
            using (var settings = new NumberingSettings())
            {
                // 12а ends in a letter, so it is not a number. Validation runs on a fresh context
                // that is initialized and started before ValidateControls.
                settings.Controls.Find("txtLastNumber", true)[0].Text = "12а";
                var validator = new GALRIRIX.Common.ValidationContext();
                validator.Initialize();
                validator.StartValidation();
                settings.ValidateControls(validator);
                Assert.False(validator.Validated);
            }
        }
    }
}
