/*
 * Drives the country reference dialog against the shared home database, clicking its link labels
 * by reflection and reading the database's country list after each step. Answer opens the dialog
 * and hands the shown form to the script, while Find and AnswerMessage come in from the filters
 * dialog tests through the static using.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KLADR;
using NORROTO;
using Xunit;
using static Tests.Filters.EditFiltersDialogTests;

namespace Tests.NHiber
{
    [Collection("Home")]
    public class CountryReferenceTests
    {
        private readonly HomeDatabase db;

        public CountryReferenceTests(HomeDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// LinkLabel has no PerformClick, so its protected OnLinkClicked is invoked with the first
        /// link, the same path a mouse click takes.
        /// </summary>
        static void Click(Control parent, string link)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Find<LinkLabel>(parent, link), new object[] { new LinkLabelLinkClickedEventArgs(Find<LinkLabel>(parent, link).Links[0]) });
        }

        static void Edit(Form form, string code, string name)
        {
            Find<TextBox>(form, "txtCode").Text = code;
            Find<TextBox>(form, "txtName").Text = name;
        }

        /// <summary>
        /// Marks the first grid row both selected and current before edit or delete; it throws if
        /// the grid has no rows.
        /// </summary>
        static void SelectFirstRow(Form form)
        {
            Xceed.Grid.GridControl grid = Find<Xceed.Grid.GridControl>(form, "grid");
            grid.DataRows[0].IsSelected = true;
            grid.CurrentRow = grid.DataRows[0];
        }

        /// <summary>
        /// The countries read from the database as "code name", sorted and joined with commas. An
        /// empty table gives the empty string.
        /// </summary>
        string Countries()
        {
            return string.Join(",", ((IFilterHome)db.Home).GetCountries().Cast<ICountry>()
                .Select(c => c.CountryCodeName.Code + " " + c.CountryCodeName.Name).OrderBy(s => s));
        }

        /// <summary>
        /// The "Справочник стран" dialog: add, cancel an add, edit and delete a country; each step is in the database.
        /// </summary>
        [Fact]
        public void AddsEditsAndDeletesACountry()
        {
            string[] seen = new string[4];
            Exception error = null;
            // Exceptions are caught inside the script and asserted afterwards, so the dialog is
            // still closed with OK and the call returns.
            Answer<frmReference>(() => frmReference.DoReference(ReferenceType.Country, null), form =>
            {
                try
                {
                    Click(form, "lnkAdd");
                    Edit(form, "643", "РОССИЯ");
                    Click(form, "lnkSave");
                    seen[0] = Countries();

                    Click(form, "lnkAdd");
                    Click(form, "lnkCancel");
                    seen[1] = Countries();

                    SelectFirstRow(form);
                    Click(form, "lnkEdit");
                    Edit(form, "643", "РОССИЙСКАЯ ФЕДЕРАЦИЯ");
                    Click(form, "lnkSave");
                    seen[2] = Countries();

                    SelectFirstRow(form);
                    // The delete asks for confirmation, which is answered with Yes.
                    AnswerMessage(() => Click(form, "lnkDelete"), DialogResult.Yes);
                    seen[3] = Countries();
                }
                catch (Exception e) { error = e; }
                Find<Button>(form, "bOK").PerformClick();
            });
            Assert.Null(error);
            // Cancelling an add leaves the list unchanged, and the edit keeps the code while
            // replacing the name.
            Assert.Equal(new[] { "643 РОССИЯ", "643 РОССИЯ", "643 РОССИЙСКАЯ ФЕДЕРАЦИЯ", "" }, seen);
            Assert.Equal("", Countries());
        }
    }
}
