/*
 * Checks the filter-driven queries of the home database: a subject filter with paging, each number
 * comparison variant, a copied contact filter on a name with brackets, and the subfolders under an
 * outgoing folder. Each test adds its own rows in a transaction, then commits and flushes before
 * querying. Names that differ per test keep rows from other tests in the shared database from
 * matching.
 */
using System.Collections;
using System.Linq;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using NORROTO;
using NORROTO.FO;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.NHiber
{
    [Collection("Home")]
    public class FilterHomeTests
    {
        private readonly IHome home;
        private readonly string folder;

        public FilterHomeTests(HomeDatabase db)
        {
            home = db.Home;
            folder = db.Folder;
        }

        [Fact]
        public void ListsAPageOfTheLettersAUserFilterSelects()
        {
            // An offline signed-in user acts as the letters' sender; the discarded out value is
            // not needed.
            IUser sender = HomeTests.SignInOffline(home, HomeTests.AddUser(home, "filter"), folder, out _);
            ITransaction t = home.StartTransaction();
            // Three of the five subjects contain the word, in either case; the other two do not.
            foreach (string subject in new[] { "Отчёт за 1 квартал", "Счёт", "Отчёт за 2 Квартал", "Акт", "квартальный отчёт" })
            {
                IOutcoming letter = home.AddOutcoming(t);
                letter.From = sender;
                letter.Subject = subject;
            }
            t.Commit();
            home.Flush();

            NamedCustomDBFilter filter = new NamedCustomDBFilter(AllLetterFO.F, "Отчёты за квартал");
            // Like with the word in capitals; the expected count of three shows the match ignores
            // case.
            filter.FieldFilters.Add(AllLetterFO.ff_subject.CreateField(CompareStringVariants.Like, "КВАРТАЛ", true));
            int count = 0;
            // maxSize 2 limits the returned page, while count still receives the full total of 3.
            IList page = ((IFilterHome)home).GetLetters(new QuerySpecificator(filter) { maxSize = 2 }, ref count);

            Assert.Equal(3, count);
            Assert.Equal(2, page.Count);
            Assert.All(page.Cast<ILetter>(), l => Assert.Contains("вартал", l.Subject));
        }

        [Theory]
        [InlineData(CompareNumberVariants.More, "2")]
        [InlineData(CompareNumberVariants.MoreOrEqual, "1 2")]
        [InlineData(CompareNumberVariants.Less, "0")]
        [InlineData(CompareNumberVariants.LessOrEqual, "0 1")]
        public void ComparesNumbersTheWayTheVariantSays(CompareNumberVariants compare, string expected)
        {
            // The user name includes the variant, so each theory case has its own letters.
            IUser sender = HomeTests.SignInOffline(home, HomeTests.AddUser(home, "numbers-" + compare), folder, out _);
            ITransaction t = home.StartTransaction();
            // Report types 0, 1 and 2. Compared with 1 they give More → 2, MoreOrEqual → 1 2, Less
            // → 0, and LessOrEqual → 0 1.
            for (int type = 0; type < 3; type++)
            {
                IOutcoming letter = home.AddOutcoming(t);
                letter.From = sender;
                letter.Subject = "numbers-" + compare;
                ((IReport)letter).ReportType = type;
            }
            t.Commit();
            home.Flush();

            NamedCustomDBFilter filter = new NamedCustomDBFilter(AllLetterFO.F, "");
            // The subject condition limits the query to this case's three letters.
            filter.FieldFilters.Add(AllLetterFO.ff_subject.CreateField(CompareStringVariants.Equal, "numbers-" + compare, true));
            filter.FieldFilters.Add(AllLetterFO.ff_reporttype.CreateField(compare, 1, true, ":"));
            IList found = ((IFilterHome)home).GetLetters(new QuerySpecificator(filter));

            Assert.Equal(expected, string.Join(" ", found.Cast<IReport>().Select(r => r.ReportType).OrderBy(n => n)));
        }

        [Fact]
        public void ACopiedContactFilterFindsANameWithABracket()
        {
            ITransaction t = home.StartTransaction();
            ILegalPerson contact = home.AddLegalPerson(t);
            contact.Name = "Ромашка [Юг]";
            contact.id_Client = "client-bracket";
            t.Commit();
            home.Flush();

            NamedCustomDBFilter stored = new NamedCustomDBFilter(ContragentFO.F, "");
            // The name contains square brackets, which have meaning in LIKE patterns; the copied
            // Equal filter must still find exactly this one contact.
            stored.FieldFilters.Add(ContragentFO.ff_namelp.CreateField(CompareStringVariants.Equal, "Ромашка [Юг]"));
            // As the list's controller applies a filter: a copy.
            IList found = ((IFilterHome)home).GetContragents(new QuerySpecificator(new NamedCustomDBFilter(stored)));

            Assert.Equal("client-bracket", ((IEconomicMember)Assert.Single(found)).id_Client);
        }

        [Fact]
        public void ListsTheFoldersUnderAnOutgoingFolderWhenNoLetterFolderIsGiven()
        {
            IUser user = HomeTests.SignInOffline(home, HomeTests.AddUser(home, "upper"), folder, out _);
            HomeTests.AddFolders(home, user);
            home.Flush();
            // The top outgoing folder is the user's one folder that has no parent.
            ILetterGroup outgoing = home.GetLetterGroupsByIdUser(((NORROTO.NHiber.IUserProxy)user).UserId).Cast<ILetterGroup>().Single(g => g.ParentGroup == null);

            // With null for the letter folder, the test expects exactly one subfolder under the
            // top folder.
            IList found = LetterGroupFO.GetUpperLevelOutcomingGroup(outgoing, null);

            Assert.Equal("Очень важное", ((ILetterGroup)Assert.Single(found)).GroupName);
        }
    }
}
