/*
 * Scenarios that drive the main window's letter pages through their folder commands, plus the
 * tests that compare the traces they write. UseLetterFolder makes a folder on a page and copies
 * one letter into it through the copy dialog's tree, then opens the folder and takes the letter
 * out again; five one-line wrappers bind it to each page and letter. ArchiveSubFolderDeleted nests
 * one folder inside another and deletes the inner one while the outer is open. The scenarios set
 * the runner's folder, only and marks fields, which decide what Rows reports, and each one is
 * invoked by name through Run inside the runner's application domain.
 */
using System.Linq;
using System.Windows.Forms;
using NORROTO.Controllers;
using Xunit;

namespace Tests.MainWindow
{
    public partial class MainWindowRunner
    {
        /// <summary>
        /// On a letter page, with the user's system folders as the synchronisation makes them: creates a folder
        /// there, lists it, copies the letter into it through the folder tree, opens it and removes the letter.
        /// </summary>
        private void UseLetterFolder(System.Text.StringBuilder trace, string page, string letter)
        {
            // The system folders are brought up to date for this user before the page opens, so
            // the copy dialog's tree is built from the current set.
            global::Client.Client.UpdateSystemFoldersByClientType(home, me);
            NORROTOListController c = Open(page);
            // The folder name embeds the page constant, e.g. "Папка IncomingPage" in the expected
            // traces, so each page gets its own folder even though all scenarios share one
            // database.
            folder = "Папка " + page;
            // Rows keeps only the letter and the new folder's row, so letters that other scenarios
            // change do not alter this trace.
            only = new[] { letter, "[" + folder + "]" };
            marks = false;
            // The dialog that AddGroup opens is filled by this step; any confirmation message box
            // is answered Yes by Do.
            Do(c, "AddGroup", f =>
            {
                Descendants(f).OfType<TextBox>().First(t => t.Name == "txtName").Text = folder;
                Descendants(f).OfType<Button>().First(b => b.Name == "btnOk").PerformClick();
            });
            c.DoCommand("Refresh");
            trace.Append(State.Title + ":" + Rows());
            Select(letter);
            Do(c, "CopyToGroup", f =>
            {
                TreeView tree = Descendants(f).OfType<TreeView>().First();
                // The copy dialog's top-level node names go into the trace, e.g.
                // "Письма,Отчеты,Папка AllLetterPage" on the all-letters page and only the new
                // folder elsewhere.
                trace.Append("|" + string.Join(",", tree.Nodes.Cast<TreeNode>().Select(n => n.Text)));
                // FirstOrDefault leaves no node selected when the folder is missing from the tree;
                // the OK button's state then shows this in the trace.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == folder);
                Button ok = Descendants(f).OfType<Button>().First(b => b.Name == "btnOK");
                // If OK is disabled, the dialog is cancelled rather than left open, because the
                // answering timer would otherwise keep calling this step.
                trace.Append(":" + ok.Enabled);
                if (ok.Enabled)
                    ok.PerformClick();
                else
                    f.DialogResult = DialogResult.Cancel;
            });
            // Opening the folder traces its name and contents, e.g. "Папка IncomingPage:Счёт", and
            // the empty list after the removal ends the trace with "|".
            OpenFolderAndRemove(c, trace, letter);
        }

        /// <summary>
        /// Run finds these wrappers by their names; each one pairs a page constant with a seeded
        /// letter that the page lists.
        /// </summary>
        private void IncomingFolder(System.Text.StringBuilder trace) { UseLetterFolder(trace, NORROTO.UIBase.Tasks.INCOMING_PAGE, "Счёт"); }
        private void LetterFolder(System.Text.StringBuilder trace) { UseLetterFolder(trace, NORROTO.UIBase.Tasks.LETTER_PAGE, "Письмо 1"); }
        private void AllLetterFolder(System.Text.StringBuilder trace) { UseLetterFolder(trace, NORROTO.UIBase.Tasks.ALLLETTER_PAGE, "Договор"); }
        private void ArchiveLetterFolder(System.Text.StringBuilder trace) { UseLetterFolder(trace, NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE, "Старое"); }
        private void ReportFolder(System.Text.StringBuilder trace) { UseLetterFolder(trace, NORROTO.UIBase.Tasks.REPORT_PAGE, "Отчёт"); }

        /// <summary>
        /// On the archive page, with the folder tree shown: inside an open folder a subfolder is made, its row
        /// is chosen and "Удалить папку" run: the subfolder goes, the folder that was open stays.
        /// </summary>
        private void ArchiveSubFolderDeleted(System.Text.StringBuilder trace)
        {
            global::Client.Client.UpdateSystemFoldersByClientType(home, me);
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE);
            // Clearing the current group and raising GotoFolder puts the view at the top level,
            // where NameGroup is empty, as the leading ":" of the expected trace shows.
            State.CurrentGroup = null;
            State.RaiseViewCommand("GotoFolder");
            marks = false;
            only = new[] { "[Внешняя]", "[Внутренняя]" };
            // The first pass creates Внешняя at the top level and opens it; the second pass
            // creates Внутренняя inside it and leaves that row selected.
            foreach (string name in new[] { "Внешняя", "Внутренняя" })
            {
                // Rows shows only the folder row named by the folder field, so the field is set to
                // the folder that is about to be made.
                folder = name;
                Do(c, "AddGroup", f =>
                {
                    Descendants(f).OfType<TextBox>().First(t => t.Name == "txtName").Text = name;
                    Descendants(f).OfType<Button>().First(b => b.Name == "btnOk").PerformClick();
                });
                c.DoCommand("Refresh");
                trace.Append(State.NameGroup + ":" + Rows() + "|");
                Select("[" + name + "]");
                if (name == "Внешняя")
                    c.DoDefaultCommand(NORROTO.UIBase.DefaultCommand.Open);
            }
            // DeleteGroup acts on the selected [Внутренняя] row, with its confirmation answered
            // Yes, while Внешняя is still the open folder.
            Do(c, "DeleteGroup");
            // After the deletion the trace expects the top level with Внешняя still listed, so the
            // field is switched to let that row through Rows.
            folder = "Внешняя";
            trace.Append(State.NameGroup + ":" + Rows());
            Select("[" + folder + "]");
            c.DoDefaultCommand(NORROTO.UIBase.DefaultCommand.Open);
            // Inside Внешняя, the trace would show the [Внутренняя] row if it were still there;
            // the expected "Внешняя:" shows it gone.
            folder = "Внутренняя";
            trace.Append("|" + State.NameGroup + ":" + Rows());
        }
    }

    /// <summary>Each letter page that offers folders: the folder made there is listed, takes a letter and gives it back.</summary>
    [Collection("WinForms")]
    public class LetterFolderTests : IClassFixture<MainWindowDomain>
    {
        private readonly MainWindowDomain window;

        public LetterFolderTests(MainWindowDomain window)
        {
            this.window = window;
        }

        /// <summary>
        /// Each case's first argument is the name of the scenario method that Run invokes, not the
        /// page constant itself.
        /// </summary>
        [Theory]
        [InlineData("IncomingFolder", "Входящие:[Папка IncomingPage],Счёт|Папка IncomingPage:True|Папка IncomingPage:Счёт|")]
        [InlineData("LetterFolder", "Отправленные:[Папка LetterPage],Письмо 1|Папка LetterPage:True|Папка LetterPage:Письмо 1|")]
        [InlineData("AllLetterFolder", "Все письма:[Папка AllLetterPage],Договор|Письма,Отчеты,Папка AllLetterPage:True|Папка AllLetterPage:Договор|")]
        [InlineData("ArchiveLetterFolder", "Архив писем:[Папка ArchiveLetterPage],Старое|Папка ArchiveLetterPage:True|Папка ArchiveLetterPage:Старое|")]
        [InlineData("ReportFolder", "Отчеты:[Папка ReportPage],Отчёт|Папка ReportPage:True|Папка ReportPage:Отчёт|")]
        public void LetterPageCreatesListsAndFillsAFolder(string page, string trace)
        {
            Assert.Equal(trace, window.Runner.Run(page));
        }

        [Fact]
        public void TheChosenFolderRowIsDeletedNotTheOpenFolder()
        {
            Assert.Equal(":[Внешняя]|Внешняя:[Внутренняя]|:[Внешняя]|Внешняя:", window.Runner.Run("ArchiveSubFolderDeleted"));
        }
    }
}
