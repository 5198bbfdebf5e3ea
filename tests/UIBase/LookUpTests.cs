/*
 * Tests the lookup picker, its pager controls, the grid quick search and the search options
 * dialog, using real WinForms controls and an Xceed grid. A small in-memory PersonSpecifier
 * answers the picker's paged searches over 40 generated people. ShowSearch returns only after the
 * form has closed, so the picker tests act from the form's Shown handler and read the results
 * afterwards. The WinForms collection keeps these tests from running in parallel with the others
 * in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALRIRIX.BLL;
using GALRIRIX.Common.UI;
using GALRIRIX.Common.UI.Grids;
using Xceed.Grid;
using Xunit;

namespace Tests.UIBase
{
    [Collection("WinForms")]
    public class LookUpTests
    {
        public class Person
        {
            public string Name { get; set; }
            public string Inn { get; set; }
        }

        /// <summary>
        /// A specifier as Correspondence's ContactSearchSpecifier is: pages of a list found by the mask in the chosen column.
        /// </summary>
        class PersonSpecifier : ILookUpSpecifier
        {
            public readonly List<Person> People = new List<Person>();
            readonly ISearchControl search = new SearchCtl();
            string mask = "", column;

            /// <summary>
            /// Keeps the people whose chosen column, Inn or else Name, starts with the mask; a null
            /// mask matches everyone. It reports the full match count through count and returns one
            /// page of portionSize rows from position. For example, with 20 matches, position 5 and
            /// portionSize 5, it returns matches 6 to 10 and sets count to 20.
            /// </summary>
            public IList Search(int portionSize, int position, ref int count)
            {
                List<Person> found = People.Where(p => (column == "Inn" ? p.Inn : p.Name).StartsWith(mask ?? "")).ToList();
                count = found.Count;
                return found.Skip(position).Take(portionSize).ToList();
            }
            public object RowObjectToSelected(object row) { return row; }
            /// <summary>
            /// Only Name and Inn get a title, width and column order; any other property keeps the
            /// values passed in.
            /// </summary>
            public void GetColumnParameters(string name, ref string title, ref int width, ref int index)
            {
                if (name == "Name") { title = "Наименование"; width = 200; index = 1; }
                if (name == "Inn") { title = "ИНН"; width = 100; index = 2; }
            }
            /// <summary>
            /// Reference equality: the picker recognizes the object passed in only if it is the
            /// very same instance from People.
            /// </summary>
            public bool IsTheSame(object o1, object o2) { return o1 == o2; }
            public bool AllowCreate { get; set; }
            public object AddNewObject(IWin32Window owner, string searchMask, ITransaction root, ref ITransaction nested) { return null; }
            public string TitleText { get { return "Выбор лица"; } }
            public string NewObjectButtonText { get { return "Новое лицо"; } }
            public bool AllowView { get { return false; } }
            public string SearchMask { set { mask = value; } }
            public string SearchColumn { set { column = value; } }
            public string DefaultSearchColumn { get { return "Name"; } }
            public string[][] AdditionalSearchColumn { get { return new string[0][]; } }
            public string[] ExcludeSearchColumn { get { return new string[0]; } }
            public Type ResultType { get { return typeof(Person); } }
            public string SearchConditionDescription { get { return ""; } }
            public int AutoSearchPause { get; set; }
            public System.Drawing.Icon Icon { get; set; }
            public void ViewProperties(IWin32Window owner, object result) { }
            public ISearchControl SearchControl { get { return search; } }
        }

        /// <summary>
        /// Builds 40 people: even i gets one surname prefix and odd i the other, each followed by
        /// the two-digit number, with INNs 7700000001 to 7700000040. This gives 20 people per
        /// prefix, and the even ones come in list order 2, 4, ..., 40.
        /// </summary>
        static PersonSpecifier Specifier()
        {
            PersonSpecifier spec = new PersonSpecifier();
            for (int i = 1; i <= 40; i++)
            {
                spec.People.Add(new Person { Name = (i % 2 == 0 ? "Иванов " : "Петров ") + i.ToString("00"), Inn = (7700000000 + i).ToString() });
            }
            return spec;
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants and throws if no control has that name.
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// The picker shows the first page, searches by the mask typed in its search control, goes to the
        /// next page of the found rows and returns the row chosen there.
        /// </summary>
        [Fact]
        public void PickerSearchesPagesAndReturnsTheChosenRow()
        {
            PersonSpecifier spec = Specifier();
            LookUp form = new LookUp();
            int firstPage = 0, found = 0, pageRows = 0, numberOnPage2 = 0;
            form.Shown += delegate
            {
                GridControl grid = Find<GridControl>(form, "grid");
                PagerControlSpecifier pager = Find<PagerCtl>(form, "ctlPager").PagerSpecifier;
                firstPage = grid.DataRows.Count;

                // The mask is set on the search control and applied by the search button; it
                // matches the 20 even-numbered people.
                spec.SearchControl.SearchedText = "Иванов";
                Find<Button>(form, "bSearch").PerformClick();
                found = pager.ItemsCount;

                pager.GoToNextPage();
                pageRows = grid.DataRows.Count;
                // Cell 0 is read as an int row number; the first row on page 2 is the one right
                // after the first page, numbered portion + 1.
                numberOnPage2 = (int)grid.DataRows[0].Cells[0].Value;

                // The second row of page 2 is made current, so OK returns the match at index
                // portion + 1.
                grid.CurrentRow = grid.DataRows[1];
                Find<Button>(form, "btnOk").PerformClick();
            };

            object result = null;
            ITransaction nested = null;
            bool ok = LookUp.ShowSearch(form, null, spec, "", null, ref result, ref nested);

            int portion = Find<PagerCtl>(form, "ctlPager").PagerSpecifier.PortionSize;
            Assert.True(ok);
            // The page size is not fixed, only bounded to 1 to 19, so each expected count is
            // worked out from it. With portion 5, the first page shows 5 rows, page 2 of the
            // matches shows min(5, 15) = 5 rows starting with row 6, and the result is ivanovs[6],
            // the seventh match.
            Assert.InRange(portion, 1, 19);
            Assert.Equal(portion, firstPage);
            Assert.Equal(20, found);
            Assert.Equal(Math.Min(portion, 20 - portion), pageRows);
            Assert.Equal(portion + 1, numberOnPage2);
            List<Person> ivanovs = spec.People.Where(p => p.Name.StartsWith("Иванов")).ToList();
            Assert.Same(ivanovs[portion + 1], result);
            form.Dispose();
        }

        /// <summary>
        /// A pager at its default sizes (20 records a page, portion 50) goes to page 2 and reports the
        /// change once.
        /// </summary>
        [Fact]
        public void PagerAtItsDefaultSizesGoesToTheNextPage()
        {
            PagerCtl ctl = new PagerCtl();
            PagerControlSpecifier pager = ctl.PagerSpecifier;
            int changes = 0;
            pager.OnPageChange += delegate { changes++; };
            // 45 items at 20 a page make three pages; one step forward reaches page 2, whose first
            // item has index 20, and fires OnPageChange once.
            pager.ItemsCount = 45;
            pager.RefreshPages();

            pager.GoToNextPage();
            Assert.Equal(2, pager.CurrentPage);
            Assert.Equal(20, pager.Position);
            Assert.Equal(1, changes);
            ctl.Dispose();
        }

        /// <summary>
        /// The page links control set to show a single page still lays out its arrows and pages.
        /// </summary>
        [Fact]
        public void PageLinksSetToOneVisiblePageStillShowTheirLinks()
        {
            using (GALRIRIX.Paging.Controls.PagerControl pager = new GALRIRIX.Paging.Controls.PagerControl())
            {
                pager.ItemsCount = 200;
                pager.VisiblePagesCount = 1;
                // The links are ordered by TabIndex and trimmed so the row can be compared as one
                // string; 200 items make the last page 10.
                Assert.Equal("← 1 2 3 ... 10 →", string.Join(" ", pager.Controls.OfType<LinkLabel>().OrderBy(l => l.TabIndex).Select(l => l.Text.Trim())));
            }
        }

        /// <summary>
        /// The object the caller passes in is the row current once the list is loaded, so OK at once
        /// returns it.
        /// </summary>
        [Fact]
        public void PickerPreselectsTheObjectPassedIn()
        {
            PersonSpecifier spec = Specifier();
            LookUp form = new LookUp();
            // OK is clicked as soon as the picker shows, with no row chosen by hand.
            form.Shown += delegate { Find<Button>(form, "btnOk").PerformClick(); };

            // Passed in through ref as the current choice; IsTheSame compares references, so the
            // same instance has to come back.
            object result = spec.People[3];
            ITransaction nested = null;
            Assert.True(LookUp.ShowSearch(form, null, spec, "", null, ref result, ref nested));
            Assert.Same(spec.People[3], result);
            form.Dispose();
        }

        /// <summary>The quick search of a grid (GALRIRIX QuickSearchHelper) marks the rows with the text in a cell and selects the first of them.</summary>
        [Fact]
        public void QuickSearchSelectsTheFirstBoundRowThatMatches()
        {
            using (Form form = new Form())
            {
                GridControl grid = new GridControl();
                grid.Dock = DockStyle.Fill;
                grid.FixedHeaderRows.Add(new ColumnManagerRow());
                form.Controls.Add(grid);
                // Bound to the first four people, which alternate odd then even, so rows 1 and 3
                // hold the even-numbered prefix.
                grid.DataSource = Specifier().People.Take(4).ToList();
                form.Show();
                Application.DoEvents();

                // The search text is lower-case while the names are capitalized, so a match here
                // depends on the search ignoring case.
                QuickSearchHelper.QuickSearch(grid, "иванов", Color.White, Color.Yellow);

                Assert.Same(grid.DataRows[1], grid.CurrentRow);
                Assert.Equal(new object[] { grid.DataRows[1] }, new ArrayList(grid.SelectedRows).ToArray());
                Assert.Equal(Color.Yellow, grid.DataRows[3].BackColor);
                Assert.Equal(Color.White, grid.DataRows[2].BackColor);
                form.Close();
            }
        }

        /// <summary>OK in the search options with a pause that is not a number keeps the dialog open.</summary>
        [Fact]
        public void OptionsStayOpenOnAPauseThatIsNotANumber()
        {
            using (LookUpOptions form = new LookUpOptions())
            {
                // Set before showing, so the final assert can confirm that the rejected text left
                // the value at 500.
                form.AutoSearchPause = 500;
                // Shown modelessly, so PerformClick returns and the form's state can still be
                // read.
                form.Show();
                Find<TextBox>(form, "txtPause").Text = "пол секунды";
                Find<Button>(form, "btnOk").PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(500, form.AutoSearchPause);
            }
        }
    }
}
