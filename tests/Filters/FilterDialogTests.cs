/*
 * WinForms tests of the filter dialogs over PersonModel's name-and-age filter. Each test builds a
 * dialog from a filter, finds child controls by name, types values and clicks Apply, then reads
 * the filter's conditions back.
 */
using System.Linq;
using System.Windows.Forms;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Dialogs;
using GALRIRIX.Filters.Interface;
using Xunit;

namespace Tests.Filters
{
    public class FilterDialogTests
    {
        /// <summary>
        /// Searches all nested controls; First throws if no control has the name.
        /// </summary>
        static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// The template dialog offers an editor for each unfilled condition only, and Apply puts the
        /// entered values into the filter.
        /// </summary>
        [Fact]
        public void TemplateDialogAsksForTheUnfilledValues()
        {
            PersonModel m = new PersonModel();
            // Name stays filled; Age is marked unfilled and City is added unfilled, so the dialog
            // must ask for exactly these two.
            NamedCustomDBFilter f = m.NameAndAge();
            ((CustomFilterItem)f.FieldFilters[1]).IsFilled = false;
            f.FieldFilters.Add(m.City.CreateField(CompareStringVariants.StartWith, "", false));

            using (FilterTemplateDialog dialog = new FilterTemplateDialog(new FilterTemplateDialogArguments(f, null)))
            {
                FilterConditionControl[] asked = dialog.Controls.OfType<FilterConditionControl>().ToArray();
                // Only the unfilled conditions get a panel, in the filter's order.
                Assert.Equal(new[] { "Возраст", "Город" }, asked.Select(c => c.FilterItem.Title).ToArray());

                // PerformClick does nothing on a control that cannot be selected, so the dialog is
                // shown first.
                dialog.Show();
                // Age gets 40; City's compare box is set by an index taken to match the enum value
                // of Equal, and its value becomes Тверь.
                Find(asked[0], "txtValue").Text = "40";
                ((ComboBox)Find(asked[1], "comboBoxCompareVariants")).SelectedIndex = (int)CompareStringVariants.Equal;
                Find(asked[1], "txtValue").Text = "Тверь";
                ((Button)Find(dialog, "buttonApplyFilter")).PerformClick();
                dialog.Close();
            }

            NumberFieldFilter age = (NumberFieldFilter)f.FieldFilters[1];
            StringFieldFilter city = (StringFieldFilter)f.FieldFilters[2];
            // Age keeps the More comparison from NameAndAge and holds 40 as a decimal; City
            // switches from StartWith to Equal.
            Assert.Equal(new object[] { CompareNumberVariants.More, 40m, CompareStringVariants.Equal, "Тверь" },
                new object[] { age.CompareNumberVariant, age.ValueToCompareWith, city.CompareStringVariant, city.ValueToCompareWith });
        }

        /// <summary>
        /// An unfilled condition whose specification offers no value editor still gets its panel,
        /// and Apply keeps the condition as it was.
        /// </summary>
        [Fact]
        public void TemplateDialogTakesAnUnfilledConditionWithoutEditor()
        {
            PersonModel m = new PersonModel();
            NamedCustomDBFilter f = m.NameAndAge();
            // A condition whose spec offers no value editor, marked unfilled.
            CustomFilterItem synchError = (CustomFilterItem)new NORROTO.FO.LetterWithErrorSynchSpec(m.Specs, "С ошибкой").CreateField();
            synchError.IsFilled = false;
            f.FieldFilters.Add(synchError);

            using (FilterTemplateDialog dialog = new FilterTemplateDialog(new FilterTemplateDialogArguments(f, null)))
            {
                // It still gets exactly one panel.
                Assert.Single(dialog.Controls.OfType<FilterConditionControl>());
                dialog.Show();
                ((Button)Find(dialog, "buttonApplyFilter")).PerformClick();
                dialog.Close();
            }

            // Apply leaves the very same object at position 2.
            Assert.Same(synchError, f.FieldFilters[2]);
        }

        /// <summary>
        /// The condition dialog opens a condition whose specification offers no value editor, with an empty panel.
        /// </summary>
        [Fact]
        public void ConditionDialogOpensAConditionWithoutEditor()
        {
            PersonModel m = new PersonModel();
            NamedCustomDBFilter f = m.NameAndAge();
            f.FieldFilters.Add(new NORROTO.FO.LetterWithErrorSynchSpec(m.Specs, "С ошибкой").CreateField());

            // Index 2 opens the condition just added.
            using (FilterConditionDialog dialog = new FilterConditionDialog(f, 2, null, true))
                Assert.Empty(Find(dialog, "pnlFilterValueEditor").Controls);
        }
    }
}
