/*
 * Tests HomeUpdate's reading of a database file's schema version and its verdict on whether the
 * database or the program must be updated. Each test works on files in its own temporary folder,
 * built by MakeDatabase with a chosen DB_scheme version or with none.
 */
using System;
using System.IO;
using NORROTO;
using Xunit;

namespace Tests.Data
{
    public class HomeUpdateTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, named "hu" plus a GUID without dashes; Dispose deletes it
        /// with all its files.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hu" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// An empty file is an empty database; the tables are made through HomeUpdate's own SQL command.
        /// </summary>
        string MakeDatabase(int? version)
        {
            string file = Path.Combine(dir, "NORROTO.mdb");
            File.WriteAllBytes(file, new byte[0]);
            var hu = new HomeUpdate(file);
            // With a null version no DB_scheme table exists, and NeedUpdate reports that as
            // NeedUpdateDB.
            if (version.HasValue)
            {
                hu.DoSQLCommand("CREATE TABLE DB_scheme (Version INT)");
                hu.DoSQLCommand("INSERT INTO DB_scheme (Version) VALUES (" + version + ")");
            }
            return file;
        }

        [Fact]
        public void OpensAndValidatesADatabaseAtTheProgramVersion()
        {
            var hu = new HomeUpdate(MakeDatabase(HomeUpdate.CurrentVersionProgram));

            // Pins CurrentVersionProgram at 63.
            Assert.Equal(63, hu.VersionDB());
            Assert.Equal(HomeUpdate.Update.NotNeedUpdate, hu.NeedUpdate("NORROTO.exe"));
            Assert.True(hu.CheckScheme());
        }

        /// <summary>
        /// 64 is above the program's 63, so the program needs updating; 41 is below it, so the
        /// database does.
        /// </summary>
        [Theory]
        [InlineData(64, HomeUpdate.Update.NeedUpdateProgram)]
        [InlineData(41, HomeUpdate.Update.NeedUpdateDB)]
        [InlineData(null, HomeUpdate.Update.NeedUpdateDB)]
        public void TellsAnOlderOrNewerDatabaseApart(int? version, HomeUpdate.Update expected)
        {
            Assert.Equal(expected, new HomeUpdate(MakeDatabase(version)).NeedUpdate("NORROTO.exe"));
        }

        [Fact]
        public void AFileThatIsNoDatabaseOrIsMissingReadsAsVersionZero()
        {
            string text = Path.Combine(dir, "text.mdb");
            File.WriteAllText(text, "not a database, not a database, not a database, not a database, not a database");

            // Neither a text file nor a missing file throws; both read as 0, and reading does not
            // create the missing file.
            Assert.Equal(0, new HomeUpdate(text).VersionDB());
            Assert.Equal(0, new HomeUpdate(Path.Combine(dir, "missing.mdb")).VersionDB());
            Assert.False(File.Exists(Path.Combine(dir, "missing.mdb")));
        }

        [Fact]
        public void AFailedUpgradePutsTheDatabaseBackAndLeavesNoBackup()
        {
            // The upgrade scripts are not in the repository, so the step 62 -> 63 fails.
            string file = MakeDatabase(62);
            var hu = new HomeUpdate(file);

            // The upgrade returns false, the version is still 62, and no .bak copy is left beside
            // the file.
            Assert.False(hu.UpdateDatabase("NORROTO.exe"));
            Assert.Equal(62, hu.VersionDB());
            Assert.False(File.Exists(file + ".bak"));
        }

        [Fact]
        public void TheFixBeforeStep59EndsWhenALocalGroupAndItsParentHaveAnEmptyType()
        {
            string file = MakeDatabase(58);
            var hu = new HomeUpdate(file);
            hu.DoSQLCommand("CREATE TABLE LetterGroup (LetterGroupId TEXT, ParentGroup TEXT, TypeGroup TEXT, isLocalGroup INT)");
            // child's parent is parent, and both rows have an empty TypeGroup.
            hu.DoSQLCommand("INSERT INTO LetterGroup VALUES ('parent', NULL, '', -1), ('child', 'parent', '', -1)");

            // Run on a task, so an upgrade that never ends fails the test after 60 seconds instead
            // of hanging; its result is not checked.
            var upgrade = System.Threading.Tasks.Task.Run(() => hu.UpdateDatabase("NORROTO.exe"));

            Assert.True(upgrade.Wait(TimeSpan.FromSeconds(60)));
        }

        [Fact]
        public void TheShippedWorkingDatabaseIsAtTheProgramVersion()
        {
            string file = Path.Combine(dir, "NORROTO.mdb");
            // The NORROTO.mdb beside the assembly is copied, so the test does not touch it.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(HomeUpdate).Assembly.Location), "NORROTO.mdb"), file);

            Assert.Equal(HomeUpdate.Update.NotNeedUpdate, new HomeUpdate(file).NeedUpdate("NORROTO.exe"));
        }
    }
}
