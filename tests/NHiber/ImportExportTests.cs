/*
 * Tests export and import of a user's folder system, and CSV export of letters, on the shared home
 * database. The folder tests build a user with folders through the HomeTests helpers and export
 * them to XML in the database folder. The file is then read back directly, or imported into a
 * second, fresh HomeDatabase opened while the shared one is still in use. The CSV test writes two
 * letters, one without a sender, and checks the number of lines and columns.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using GALRIRIX.Common;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using ImportExport;
using NORROTO;
using NORROTO.NHiber;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.NHiber
{
    [Collection("Home")]
    public class ImportExportTests
    {
        private readonly HomeDatabase db;

        public ImportExportTests(HomeDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Any progress message sets the stop flag, so the process halts at its first report.
        /// </summary>
        private static void StopAtFirstMessage(LongProcess process)
        {
            process.ProgressEvent += e => e.m_Stop = true;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportsTheFolderSystemOrStopsWhenAsked(bool stop)
        {
            IHome home = db.Home;
            // The user name includes the theory value so the two runs do not share rows. The
            // expected client id below follows the same naming.
            IUser user = HomeTests.AddUser(home, "export-" + stop);
            HomeTests.AddFolders(home, user);
            home.Flush();
            string file = Path.Combine(db.Folder, "folders-" + stop + ".xml");

            ExportGroups export = new ExportGroups(home, user, file);
            if (stop)
                StopAtFirstMessage(export);
            export.Do();

            if (stop)
            {
                // A stopped export writes no file.
                Assert.False(File.Exists(file));
                return;
            }
            FoldersData folders = FoldersData.ReadFromXmlFile(file);
            // Client folders are the ones with type "c".
            FolderData readClients = folders.ToArray().Single(f => f.TypeGroup == "c" && f.GroupName == "Партнёры");
            Assert.Equal("client-export-" + stop, readClients.Objects.Single().id_Object);
            FolderData readLetters = folders.ToArray().Single(f => f.GroupName == "Важное");
            Assert.Equal("Очень важное", readLetters.ChildFolders.ToArray().Single().GroupName);
        }

        [Fact]
        public void ImportsTheExportedFolderSystemWithItsFiltersIntoAFreshDatabase()
        {
            IUser user = HomeTests.AddUser(db.Home, "import");
            HomeTests.AddFolders(db.Home, user);
            // A filter on subjects ending with отчёт, serialised to XML and stored on the top
            // letter folder so the import has a filter to carry over.
            CustomDBFilter filter = new CustomDBFilter(NORROTO.FO.AllLetterFO.F);
            filter.FieldFilters.Add(NORROTO.FO.AllLetterFO.ff_subject.CreateField(CompareStringVariants.EndWith, "отчёт", true, ":"));
            string filterXml = NORROTO.NHiber.FO.CustomFieldFilters.ToXmlString(filter);
            ILetterGroup important = db.Home.GetLetterGroupsByIdUser(((IUserProxy)user).UserId).Cast<ILetterGroup>().Single(g => g.ParentGroup == null);
            ITransaction t = db.Home.StartTransaction();
            important.StartEdit(t);
            important.FilterXml = filterXml;
            t.Commit();
            db.Home.Flush();
            string file = Path.Combine(db.Folder, "import.xml");
            new ExportGroups(db.Home, user, file).Do();

            // While open, the fresh database replaces the shared Home's statics, and its Dispose
            // puts them back.
            using (HomeDatabase fresh = new HomeDatabase())
            {
                // The same user name as the exporting user, created in the new database.
                IUser freshUser = HomeTests.AddUser(fresh.Home, "import");
                new ImportGroups(fresh.Home, freshUser, file).Do();
                fresh.Home.Flush();

                Guid id = ((IUserProxy)freshUser).UserId;
                IClientGroup clients = (IClientGroup)Assert.Single(fresh.Home.GetClientGroupsByIdUser(id));
                Assert.Equal("Партнёры", clients.GroupName);
                Assert.Equal("client-import", clients.Clients.Single().id_Client);
                ILetterGroup child = fresh.Home.GetLetterGroupsByIdUser(id).Cast<ILetterGroup>().Single(g => g.ParentGroup != null);
                Assert.Equal("Очень важное", child.GroupName);
                // The filter XML must come back unchanged and must also parse back to a single
                // EndWith field with the same value.
                Assert.Equal(filterXml, child.ParentGroup.FilterXml);
                IStringFilter subject = (IStringFilter)Assert.Single(child.ParentGroup.Filter.FieldFilters);
                Assert.Equal(CompareStringVariants.EndWith + " отчёт", subject.CompareStringVariant + " " + subject.ValueToCompareWith);
            }
        }

        [Fact]
        public void ExportsLettersToCsvKeepingTheColumnsOfALetterWithoutSender()
        {
            IHome home = db.Home;
            IUser sender = HomeTests.SignInOffline(home, HomeTests.AddUser(home, "csv"), db.Folder, out _);
            ITransaction t = home.StartTransaction();
            IOutcoming signed = home.AddOutcoming(t);
            signed.From = sender;
            signed.Subject = "Счёт";
            IOutcoming anonymous = home.AddOutcoming(t);
            anonymous.Subject = "Без отправителя";
            t.Commit();
            string file = Path.Combine(db.Folder, "letters.csv");

            new ExportLettersToCSV(new[] { signed, anonymous }, file).Do();

            // Read in the system's default code page.
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            // A header and one line per letter; every line has six semicolons, so seven columns,
            // including the line for the letter without a sender.
            Assert.Equal(3, lines.Length);
            Assert.All(lines, line => Assert.Equal(6, line.Count(c => c == ';')));
            // Column index 3 holds the subject.
            Assert.Equal("Счёт", lines[1].Split(';')[3]);
            Assert.Equal("Без отправителя", lines[2].Split(';')[3]);
        }
    }
}
