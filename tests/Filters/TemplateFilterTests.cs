/*
 * Stores four outgoing letters from a fresh offline user. It then applies a subject filter whose
 * value is left to be filled at use, once with Cyrillic Акт and once with Latin Akt. Each pass
 * copies the stored filter, fills it through FilterTemplateDialog and queries the letters through
 * IFilterHome. Only letters from this test's sender are counted, since the shared Home database
 * may hold letters from other tests.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using GALRIRIX.Filters.Dialogs;
using GALRIRIX.Filters.Interface;
using NORROTO;
using NORROTO.FO;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.Filters
{
    /// <summary>A user filter whose value is asked at use (a template), applied to the letters.</summary>
    [Collection("Home")]
    public class TemplateFilterTests
    {
        private readonly IHome home;
        private readonly string folder;

        public TemplateFilterTests(Tests.NHiber.HomeDatabase db)
        {
            home = db.Home;
            folder = db.Folder;
        }

        [Fact]
        public void TheSubjectAskedAtUseListsTheLettersItBeginsWith()
        {
            IUser sender = Tests.NHiber.HomeTests.SignInOffline(home, Tests.NHiber.HomeTests.AddUser(home, "template"), folder, out _);
            ITransaction t = home.StartTransaction();
            foreach (string s in new[] { "Акт сверки", "Счёт", "Подписан акт", "Akt latin" })
            {
                IOutcoming letter = home.AddOutcoming(t);
                letter.From = sender;
                letter.Subject = s;
            }
            // Committed and flushed, so the query below finds the letters in the database.
            t.Commit();
            home.Flush();

            // "Тема", "Указать при вызове фильтра", as the condition dialog of the filter manager keeps it.
            NamedCustomDBFilter stored = new NamedCustomDBFilter(AllLetterFO.F, "Тема по запросу");
            CustomFilterItem subject = (CustomFilterItem)AllLetterFO.ff_subject.CreateField();
            // Left unfilled, so the filter has no value until one is given when it is applied.
            subject.IsFilled = false;
            stored.FieldFilters.Add(subject);

            string found = "";
            foreach (string value in new[] { "Акт", "Akt" })
            {
                // As the list's controller applies it (NORROTOListController.DoFilter, EditFilter): a copy, the prompt.
                NamedCustomDBFilter f = new NamedCustomDBFilter(stored);
                // Each pass works on a new copy of stored, and the value typed into the prompt
                // goes into that copy.
                using (FilterTemplateDialog dialog = new FilterTemplateDialog(new FilterTemplateDialogArguments(f, home)))
                {
                    dialog.Show();
                    dialog.Controls.Find("txtValue", true).Single().Text = value;
                    ((Button)dialog.Controls.Find("buttonApplyFilter", true).Single()).PerformClick();
                    dialog.Close();
                }
                IList letters = ((IFilterHome)home).GetLetters(new QuerySpecificator(f));
                found += "|" + string.Join(",", letters.Cast<ILetter>().Where(l => l.From != null && l.From.IsTheSameAs(sender)).Select(l => l.Subject));
            }
            // Подписан акт is not listed because it contains акт but does not start with it; Счёт
            // matches neither value.
            Assert.Equal("|Акт сверки|Akt latin", found);
        }
    }
}
