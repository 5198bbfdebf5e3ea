/*
 * Builds a sub-folder naming rule from three parts: the sending date with its format, a "_"
 * separator, and the sender with its ИНН format. The first part is then edited, the rule is saved,
 * and it is loaded into a second form. Pick selects a combo item by its text.
 */
using System.Windows.Forms;
using NORROTO;
using Xunit;

namespace Tests.Forms
{
    [Collection("WinForms")]
    public class SettingsNameFolderTests
    {
        /// <summary>
        /// Selects the item whose text matches. When nothing matches, the selection is left as it
        /// was; when several match, the last one is chosen.
        /// </summary>
        static void Pick(ComboBox combo, string text)
        {
            foreach (object item in combo.Items)
            {
                if (item.ToString() == text)
                    combo.SelectedItem = item;
            }
        }

        [Fact]
        public void TheSubFolderNameIsBuiltFromFieldsWithFormatsAndSeparatorsAndEdited()
        {
            using (FormSettingsNameFolder form = new FormSettingsNameFolder())
            {
                form.Show();
                ComboBox fields = form.Find<ComboBox>("cbFields"), formats = form.Find<ComboBox>("cbFormatVariants");
                Button add = form.Find<Button>("btnAddField");
                ListView list = form.Find<ListView>("lvFields");
                // Saving is disabled while the list is empty.
                Assert.False(form.Find<Button>("btnSave").Enabled);

                Pick(fields, "Дата отправки");
                Assert.False(add.Enabled); // a "v" field needs its format first
                Pick(formats, "год-месяц");
                add.PerformClick();
                Pick(fields, "Разделитель");
                // A separator takes its value from the format text box instead of a format list.
                form.Find<TextBox>("txtFormatVariant").Text = "_";
                add.PerformClick();
                Pick(fields, "Абонент-отправитель");
                Pick(formats, "ИНН");
                add.PerformClick();
                Assert.True(form.Find<Button>("btnSave").Enabled);

                // the first row is loaded back into the editors and changed
                list.Items[0].Selected = true;
                // Selecting a row loads its format back into the editor.
                Assert.Equal("год-месяц", formats.SelectedItem.ToString());
                Pick(formats, "год");
                form.Find<Button>("btnEditField").PerformClick();

                OrdersSubFolder orders = new OrdersSubFolder();
                form.DataSave(orders);
                Assert.Equal(3, orders.Orders.Count);
                Assert.Equal("_", orders.Orders[1].Value);
                // The separator does not appear in the description, only the two fields with their
                // new formats.
                Assert.Equal("Дата отправки (год), Абонент-отправитель (ИНН)", orders.ToString());

                using (FormSettingsNameFolder again = new FormSettingsNameFolder())
                {
                    again.DataLoad(orders);
                    // On reload the separator's value is shown in quotes.
                    Assert.Equal("\"_\"", again.Find<ListView>("lvFields").Items[1].SubItems[1].Text);
                }
                form.Close();
            }
        }
    }
}
