/*
 * Drives the filter manager dialog through its named controls, as a user would, with user filters
 * kept in a throwaway application folder. EmptyStore points UserFilter at a fresh user folder and
 * loads it. Reset empties the stream, deletes that folder and restores the static settings, so
 * each test pairs the two in try/finally. Modal dialogs and message boxes are answered by Answer,
 * which polls with a WinForms timer while the click that opens them is blocked; Condition and
 * AnswerMessage build on it. The class itself serves as the dialog's IUserFilterState, giving it
 * the shared UserFilter, the Letters type and the person model's specs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Dialogs;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;
using Xunit;

namespace Tests.Filters
{
    /// <summary>
    /// The filter manager: add, change, clone and delete user filters and their conditions.
    /// </summary>
    [Collection("UserFilter")]
    public class EditFiltersDialogTests : IUserFilterState
    {
        /// <summary>
        /// Its Specs supply the fields offered in the condition dialog, and its Where turns a
        /// filter into the SQL text checked below.
        /// </summary>
        readonly PersonModel model = new PersonModel();
        public UserFilter UserFilterInstance { get { return UserFilter.Instance; } }
        public string UserFilterType { get { return "Letters"; } }
        public FilterItemsSpecs FilterSpecifications { get { return model.Specs; } }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches the whole control tree; First throws if no control has that name, so a
            // renamed control fails the test at once.
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Runs act on the latest modal form of type T that opens while click runs.
        /// </summary>
        internal static void Answer<T>(Action click, Action<T> act) where T : Form
        {
            // A WinForms timer ticks through the UI thread's message loop, which the modal
            // dialog's own loop keeps running while click is blocked.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Until the form shows, the tick returns and the timer keeps polling every 50 ms.
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                // Stopped before act, so a further dialog opened by act is not answered by this
                // timer.
                timer.Stop();
                act(form);
            };
            timer.Start();
            try { click(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// In the condition dialog: picks the parameter, types the value and adds the condition.
        /// </summary>
        static void Condition(Action click, string parameter, string value)
        {
            Answer<FilterConditionDialog>(click, d =>
            {
                ComboBox specs = Find<ComboBox>(d, "cmbConditionSpecificator");
                // If the parameter is not listed, IndexOf gives -1, which clears the selection
                // instead of failing here.
                specs.SelectedIndex = specs.Items.IndexOf(parameter);
                Find<TextBox>(d, "txtValue").Text = value;
                Find<Button>(d, "buttonAddCondition").PerformClick();
            });
        }

        internal static void AnswerMessage(Action click, DialogResult answer)
        {
            Answer<Form>(click, f =>
            {
                // The first button whose DialogResult matches the answer is clicked; with no such
                // button, the result is set on the form itself, which closes a modal form.
                foreach (Button b in f.Controls.OfType<Button>())
                    if (b.DialogResult == answer) { b.PerformClick(); return; }
                f.DialogResult = answer;
            });
        }

        static string Conditions(NamedCustomDBFilter f)
        {
            return PersonModel.Where(f);
        }

        static UserFilter EmptyStore()
        {
            // A unique application name in the user directory gives each test an empty filter
            // folder.
            UserFilter.IsUserDirectory = true;
            UserFilter.ApplicationName = "FiltersTest" + Guid.NewGuid().ToString("N");
            UserFilter.UserFilterTypeEnum = typeof(ListKinds);
            UserFilter.Instance.FillStreamFromUserFilterFile();
            return UserFilter.Instance;
        }

        static void Reset(UserFilter store)
        {
            store.FillStreamFromBytes(null);
            Directory.Delete(UserFilter.ApplicationDirectoryName, true);
            // Restores the static name and folder mode that EmptyStore changed.
            UserFilter.ApplicationName = "EvvoTo";
            UserFilter.IsUserDirectory = false;
        }

        /// <summary>
        /// With no filters at all the list stays empty and nothing can be changed or deleted.
        /// </summary>
        [Fact]
        public void OpensWithNoFilters()
        {
            UserFilter store = EmptyStore();
            try
            {
                using (EditFiltersDialog dialog = new EditFiltersDialog(new EditFiltersDialogArguments(new NamedCustomDBFilter[0], 0, this, null)))
                {
                    Assert.Empty(Find<ListBox>(dialog, "listBoxFilters").Items);
                    Assert.False(Find<Button>(dialog, "DeleteFilterButton").Enabled);
                }
            }
            finally { Reset(store); }
        }

        [Fact]
        public void AddsClonesChangesAndDeletesFiltersAndConditions()
        {
            UserFilter store = EmptyStore();
            // Passed to the dialog but never added to the store: it shows in the list as *Все, and
            // the store later holds only user filters.
            NamedCustomDBFilter all = new NamedCustomDBFilter(model.Specs, "Все");
            try
            {
                using (EditFiltersDialog dialog = new EditFiltersDialog(new EditFiltersDialogArguments(new[] { all }, 1, this, null)))
                {
                    // Show rather than ShowDialog keeps the test in control; the modal dialogs the
                    // buttons open are handled by Answer.
                    dialog.Show();
                    ListBox list = Find<ListBox>(dialog, "listBoxFilters");
                    FilterConditionsControl conditions = dialog.Controls.OfType<FilterConditionsControl>().Single();
                    Xceed.Grid.GridControl grid = Find<Xceed.Grid.GridControl>(conditions, "gridFilterValues");
                    Action save = () => Find<Button>(conditions, "buttonSaveFilter").PerformClick();
                    Func<string, NamedCustomDBFilter> stored = name =>
                        store.GetNamedCustomDBFilters("Letters").Cast<NamedCustomDBFilter>().Single(f => f.Name == name);

                    // Add a filter with two conditions.
                    Find<Button>(dialog, "AddFilterButton").PerformClick();
                    Assert.True(conditions.Visible);
                    Condition(() => Find<Button>(conditions, "buttonNewFilterCondition").PerformClick(), "Фамилия", "Ив");
                    Condition(() => Find<Button>(conditions, "buttonNewFilterCondition").PerformClick(), "Возраст", "30");
                    // Each accepted condition dialog adds one grid row.
                    Assert.Equal(2, grid.DataRows.Count);
                    save();
                    // The SQL text includes the generated parameter names, so any change in how
                    // they are numbered breaks this check.
                    Assert.Equal("(Person.Name LIKE @Name0) AND (Person.Age = @Age11)", Conditions(stored("Новый фильтр 1")));
                    Assert.Equal(new[] { "*Все", "Новый фильтр 1" }, list.Items.Cast<string>().ToArray());

                    // Change its first condition.
                    list.SelectedItem = "Новый фильтр 1";
                    Find<Button>(dialog, "ChangeFilterButton").PerformClick();
                    // The change button edits the grid's current row, so the first row is made
                    // current beforehand.
                    grid.CurrentRow = grid.DataRows[0];
                    Condition(() => Find<Button>(conditions, "buttonChangeFilterCondition").PerformClick(), "Фамилия", "Пе");
                    save();
                    // The first field filter is the surname condition, now with the value Пе.
                    Assert.Equal("Пе", ((StringFieldFilter)stored("Новый фильтр 1").FieldFilters[0]).ValueToCompareWith);

                    // Clone it, drop the first condition of the clone.
                    Find<Button>(dialog, "CloneFilterButton").PerformClick();
                    grid.CurrentRow = grid.DataRows[0];
                    Find<Button>(conditions, "buttonDeleteFilterCondition").PerformClick();
                    save();
                    // The clone is saved under the next name with only the age condition, and its
                    // parameter name differs from the original's.
                    Assert.Equal("(Person.Age = @Age01)", Conditions(stored("Новый фильтр 2")));
                    // The original keeps both conditions, so deleting a condition from the clone
                    // did not touch the original's list.
                    Assert.Equal(2, ((IList)stored("Новый фильтр 1").FieldFilters).Count);

                    // Delete the first one.
                    list.SelectedItem = "Новый фильтр 1";
                    // Delete asks for confirmation; answering Yes removes the filter from the
                    // store.
                    AnswerMessage(() => Find<Button>(dialog, "DeleteFilterButton").PerformClick(), DialogResult.Yes);
                    Assert.Equal(new[] { "Новый фильтр 2" }, store.GetNamedCustomDBFilters("Letters").Cast<NamedCustomDBFilter>().Select(f => f.Name).ToArray());

                    // At most 20 user filters.
                    for (int i = 3; i <= 21; i++) store.AddFilter("Letters", new NamedCustomDBFilter(model.Specs, "Новый фильтр " + i));
                    // One filter remains and 19 are added (3 to 21), making 20; the add button
                    // then shows a message and the conditions panel stays hidden.
                    AnswerMessage(() => Find<Button>(dialog, "AddFilterButton").PerformClick(), DialogResult.OK);
                    Assert.Equal(20, store.FilterCount("Letters"));
                    Assert.False(conditions.Visible);
                    dialog.Close();
                }
            }
            finally { Reset(store); }
        }
    }
}
