/*
 * Drives the main window through its runner. Each private method appends what one part of the
 * window shows to a trace, and the test class calls window.Runner.Run with that method's name and
 * compares the trace with a fixed string. Covered: the letter grid and its CSV export, the
 * maximized main form, the section bar and the toolbox groups, two resource dialogs, and column
 * visibility and grouping. Parts are joined with "|", so each expected string reads in the order
 * the steps ran.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Correspondence.Views;
using GALRIRIX.Common.Controls;
using GALRIRIX.UIProcess;
using NORROTO;
using NORROTO.Controllers;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Group = Xceed.SmartUI.Controls.ExplorerTaskPane.Group;
using Xceed.SmartUI.Controls.ToolBar;
using Xunit;

namespace Tests.MainWindow
{
    /// <summary>What the main window's grids, bars and dialogs show, on the runner of MainWindowTests.</summary>
    public partial class MainWindowRunner
    {
        /// <summary>Lets the window lay out and paint.</summary>
        private static void Pump()
        {
            // Ten rounds of DoEvents, each followed by a 20 ms sleep, give the window about 200 ms
            // to lay out and paint.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Depth-first, each item before its subitems, so items nested inside menus are found too.
        /// </summary>
        private static IEnumerable<SmartItem> AllItems(IEnumerable<SmartItem> items)
        {
            foreach (SmartItem item in items)
            {
                yield return item;
                foreach (SmartItem sub in AllItems(item.Items.Cast<SmartItem>()))
                    yield return sub;
            }
        }

        /// <summary>Clicks the window's menu or toolbar item with this text, as Do answers its dialogs.</summary>
        private void Click(string text, Action<Form> dialog = null)
        {
            // The first item whose text matches is clicked; a text found nowhere makes First
            // throw.
            SmartItem item = AllItems(Descendants(Layout).OfType<SmartControl>().SelectMany(b => b.Items.Cast<SmartItem>())).First(i => i.Text == text);
            Answer(item.DoClick, dialog);
        }

        /// <summary>Visible columns (title:viewer), the group headers and the rows as the grid orders them.</summary>
        private string GridShows()
        {
            GridControl grid = Content.Grid;
            // Visible column titles in visible order, each followed by ":" and its viewer's type
            // when one is set, then "|" and the group-by names, then "|" and the rows. For example
            // ":MyCellViewer,Тема:MyCellViewer,…,Изменено" starts with an untitled column drawn by
            // MyCellViewer and ends with Изменено, which has no viewer.
            return string.Join(",", grid.Columns.Cast<Column>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex)
                .Select(c => c.Title + (c.CellViewer == null ? "" : ":" + c.CellViewer.GetType().Name)))
                + "|" + string.Join(",", grid.GroupTemplates.Cast<Xceed.Grid.Group>().Select(g => g.GroupBy))
                + "|" + Rows();
        }

        private void LetterCells(StringBuilder trace)
        {
            Open(NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE);
            Pump();
            trace.Append(GridShows());
            DataRow row = Content.Grid.DataRows.Cast<DataRow>().First();
            // True when the first data row is at least as tall as MyCellViewer.StaticHeight.
            trace.Append("|" + (row.Height >= MyCellViewer.StaticHeight));
            // "Экспорт текущей папки в CSV" after the file is chosen
            string file = Path.GetTempFileName();
            Content.WriteCSV(file);
            // Skip(1) drops the header line. Dates in slash or dot form become "date", so the
            // expected text depends neither on when the data was made nor on the culture.
            foreach (string line in File.ReadAllLines(file).Skip(1))
                trace.Append("|" + System.Text.RegularExpressions.Regex.Replace(line, "\\d\\d?/\\d\\d?/\\d{4} [\\d:]+|\\d\\d?\\.\\d\\d?\\.\\d{4} [\\d:]+", "date"));
            File.Delete(file);
        }

        private void MainFormState(StringBuilder trace)
        {
            // the form the task navigator makes for the "Main" layout
            using (FormView main = new FormView(new MainLayout()))
                trace.Append(main.WindowState);
        }

        private void Bars(StringBuilder trace)
        {
            Open(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            Pump();
            // The section bar is the first toolbar holding NamedCheckTool items. Its height and
            // the number of tools lying fully inside its client area give the "26:9" part of the
            // expected trace.
            SmartToolBar sections = Descendants(Layout).OfType<SmartToolBar>().First(b => b.Items.OfType<NamedCheckTool>().Any());
            trace.Append(sections.Height + ":" + sections.Items.OfType<NamedCheckTool>().Count(t => t.Bounds.Top >= 0 && t.Bounds.Bottom <= sections.ClientSize.Height));
            SmartExplorerTaskPane pane = Descendants(Layout).OfType<ContactToolboxView>().First().Controls.OfType<SmartExplorerTaskPane>().First();
            Group filter = pane.Items.OfType<Group>().First(g => g.Text == "Фильтрация");
            Group actions = pane.Items.OfType<Group>().First(g => g.Text == "Действия");
            // Before expanding, the filter group is collapsed and no toolbar is visible:
            // "False:0".
            trace.Append("|" + filter.Expanded + ":" + pane.Controls.OfType<SmartToolBar>().Count(b => b.Visible));
            filter.Expanded = true;
            Pump();
            IList<SmartToolBar> shown = pane.Controls.OfType<SmartToolBar>().Where(b => b.Visible).ToList();
            // Once expanded, every visible toolbar must lie below the top of the filter group and
            // below the bottom of the actions group; the expected part is "True:3:True".
            trace.Append("|" + filter.Expanded + ":" + shown.Count + ":" + shown.All(b => b.Top >= filter.Bounds.Top && b.Top >= actions.Bounds.Bottom));
            filter.Expanded = false;
            Pump();
            // Collapsing the group again hides all of its toolbars: "0".
            trace.Append("|" + pane.Controls.OfType<SmartToolBar>().Count(b => b.Visible));
        }

        private void ResourceDialogs(StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            // Адресная книга - Добавить: the contact lookup
            Do(c, "Add", f =>
            {
                // The dialog's type name is appended only if the trace does not already contain
                // it, so a repeated dialog is recorded once.
                trace.Append(trace.ToString().Contains(f.GetType().Name) ? "" : f.GetType().Name);
                f.DialogResult = DialogResult.Cancel;
            });
            // Вид - Настройка разбиения на страницы: the pager options
            Click("Настройка разбиения на страницы", f =>
            {
                // The pager options dialog is recorded by its title.
                trace.Append("|" + f.Text);
                f.DialogResult = DialogResult.Cancel;
            });
        }

        private void ColumnsAndGrouping(StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.INCOMING_PAGE);
            // From here on, the row parts of the expected traces list only these two letters, as
            // Уведомление* and Акт*.
            only = new[] { "Акт", "Уведомление" };
            trace.Append(GridShows());
            // Вид - Видимость колонок: "Статус" off, "Отправитель" one up
            Do(c, "ToolGrid", f =>
            {
                Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox list = Descendants(f).OfType<Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox>().First();
                foreach (Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem column in list.Items)
                {
                    // Статус is unchecked and Отправитель is selected, so buttonUp moves it above
                    // Тема; the second trace part shows that order without Статус.
                    if (column.Text == "Статус")
                        column.Checked = false;
                    if (column.Text == "Отправитель")
                        list.SelectedItem = column;
                }
                Descendants(f).OfType<Button>().First(b => b.Name == "buttonUp").PerformClick();
                Descendants(f).OfType<Button>().First(b => b.Name == "bOK").PerformClick();
            });
            trace.Append("|" + GridShows());
            // grouping is offered with the list on one page (Вид - Разбивать на страницы off)
            State.PagingEnabled = false;
            Do(c, "GroupingRow", f =>
            {
                ComboBox first = Descendants(f).OfType<ComboBox>().First(b => b.Name == "comboBoxG1");
                // Отправитель becomes the first grouping level. The trace then shows NameGroup
                // "Отправитель", the group-by "NameFromForGrid" and the rows in the order Акт*,
                // Уведомление*.
                first.SelectedItem = first.Items.Cast<object>().First(i => i.ToString() == "Отправитель");
                Descendants(f).OfType<Button>().First(b => b.Name == "bOK").PerformClick();
            });
            trace.Append("|" + State.NameGroup + ":" + GridShows());
            Do(c, "GroupingRow", f =>
            {
                // Clearing the grouping empties NameGroup and removes the group-by, and the rows
                // return to their earlier order.
                Descendants(f).OfType<Button>().First(b => b.Name == "buttonClear").PerformClick();
                Descendants(f).OfType<Button>().First(b => b.Name == "bOK").PerformClick();
            });
            trace.Append("|" + State.NameGroup + ":" + GridShows());
        }
    }

    [Collection("WinForms")]
    public class GridAndBarsTests : IClassFixture<MainWindowDomain>
    {
        /// <summary>
        /// One MainWindowDomain fixture is shared by every test in this class.
        /// </summary>
        private readonly MainWindowDomain window;

        public GridAndBarsTests(MainWindowDomain window)
        {
            this.window = window;
        }

        [Fact]
        public void LetterColumnsAreDrawnAndExportedAsTheirText()
        {
            // Expected: the letter columns with no grouping, the single row Старое*, the
            // row-height check True, then one CSV line with its date replaced.
            Assert.Equal(":MyCellViewer,Тема:MyCellViewer,Отправитель:MyCellViewer,Получатель:MyCellViewer,Статус:MyCellViewer,Изменено||Старое*|True" +
                "|\"\";\"Старое 0 вложений\";\"ООО «sender» Иванов\";\"ООО «me» Иванов\";\"\";\"date\"", window.Runner.Run("LetterCells"));
        }

        [Fact]
        public void TheMainWindowOpensMaximized()
        {
            Assert.Equal("Maximized", window.Runner.Run("MainFormState"));
        }

        [Fact]
        public void SectionBarAndToolboxKeepTheirToolsInPlace()
        {
            // Bar height and fully visible tools, toolbox before expanding, after expanding, and
            // after collapsing again.
            Assert.Equal("26:9|False:0|True:3:True|0", window.Runner.Run("Bars"));
        }

        [Fact]
        public void ContactLookupAndPagerOptionsOpen()
        {
            Assert.Equal("FormCntrLookup|Настройка страницы", window.Runner.Run("ResourceDialogs"));
        }

        [Fact]
        public void ChosenColumnsAndGroupingChangeTheList()
        {
            // Four parts, one per GridShows call: the initial grid, after the column editor, after
            // grouping by Отправитель, and after grouping is cleared.
            Assert.Equal(":MyCellViewer,Тема:MyCellViewer,Отправитель:MyCellViewer,Статус:MyCellViewer,Изменено||Уведомление*,Акт*" +
                "|:MyCellViewer,Отправитель:MyCellViewer,Тема:MyCellViewer,Изменено||Уведомление*,Акт*" +
                "|Отправитель::MyCellViewer,Отправитель:MyCellViewer,Тема:MyCellViewer,Изменено|NameFromForGrid|Акт*,Уведомление*" +
                "|::MyCellViewer,Отправитель:MyCellViewer,Тема:MyCellViewer,Изменено||Уведомление*,Акт*", window.Runner.Run("ColumnsAndGrouping"));
        }
    }
}
