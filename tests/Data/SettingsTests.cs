/*
 * Tests three parts of SettingsHelper: the saved config, the tmp folder clean-up on load, and the
 * saved grid layout. Each test runs in a fresh temp folder set as XDG_CONFIG_HOME. SettingsHelper
 * keeps its instance and layout in static fields, so Reset clears them by reflection to act like a
 * new process. Reset runs before and after each test, so a load after Reset reads only what was
 * saved to disk. Dispose restores the environment variable and working directory captured when the
 * instance was built.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NORROTO;
using NORROTO.GridSettings;
using ColumnInfo = NORROTO.GridSettings.ColumnInfo;
using Xunit;

namespace Tests.Data
{
    [CollectionDefinition("Application data folder", DisableParallelization = true)]
    public class ApplicationDataFolder
    {
    }

    /// <summary>
    /// The per-user settings live under the application data folder, pointed here at a temp folder
    /// (with the working directory, process-wide: so these run alone).
    /// </summary>
    [Collection("Application data folder")]
    public class SettingsTests : IDisposable
    {
        readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "st" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the values from before
        /// the test changed them.
        /// </summary>
        readonly string xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string cwd = Environment.CurrentDirectory;

        public SettingsTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            Reset();
        }

        public void Dispose()
        {
            Reset();
            Environment.CurrentDirectory = cwd;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A new process: no settings instance and no grid layout read yet.
        /// </summary>
        static void Reset()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(SettingsHelper).GetField("_instance", flags).SetValue(null, null);
            typeof(SettingsHelper).GetField("_settingsGridColumns", flags).SetValue(null, null);
            // The toolbox flags are static too; they are set to fixed values (visible, docked
            // right) so one test's values aren't still in memory for the next.
            SettingsHelper.IsVisibleGroupView = SettingsHelper.IsVisibleToolbox = true;
            SettingsHelper.DockToolbox = DockStyle.Right;
        }

        string MakeDatabaseFile(string folder)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(root, folder)).FullName, "NORROTO.mdb");
            // An empty file is enough here, since the tests only use its path and folder.
            File.WriteAllBytes(file, new byte[0]);
            return file;
        }

        [Fact]
        public void ASavedConfigLoadsBackWithSpecialCharacters()
        {
            SettingsHelper settings = SettingsHelper.Instance;
            // With no config file yet, the instance starts with an empty database name and no
            // certificate.
            Assert.Equal("", settings.DBFileName);
            Assert.False(settings.WithCertificate);
            Assert.StartsWith(root, SettingsHelper.absolute_CONFIG_FILE_NAME);

            // The & in the folder name and in the URL's query must survive being written to the
            // config file and read back.
            string db = MakeDatabaseFile("R&D");
            settings.DBFileName = db;
            settings.UrlNORROTOService = "http://127.0.0.1:8080/Service.asmx?a=1&b=2";
            settings.AutoAuthenticate = true;
            Assert.True(settings.Save());

            // Drops the in-memory instance, so the next Instance reads the saved file.
            Reset();
            settings = SettingsHelper.Instance;
            Assert.Equal(db, settings.DBFileName);
            Assert.Equal(Path.GetDirectoryName(db), settings.DBPath);
            Assert.Equal("http://127.0.0.1:8080/Service.asmx?a=1&b=2", settings.UrlNORROTOService);
            Assert.True(settings.AutoAuthenticate);
            Assert.False(settings.WithCertificate);
        }

        [Fact]
        public void LoadClearsTheDatabaseTmpFolderButNeverTheWorkingDirectory()
        {
            // The working directory gets its own empty folder, so the test can see whether a tmp
            // folder appears there.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(root, "cwd")).FullName;
            Assert.Equal("", SettingsHelper.Instance.DBFileName);
            // With no database set, loading makes no tmp folder in the working directory.
            Assert.False(Directory.Exists(Path.Combine(root, "cwd", "tmp")));

            SettingsHelper.CreateSettingsAndSetDBPath(MakeDatabaseFile("db"));
            string tmp = Directory.CreateDirectory(Path.Combine(root, "db", "tmp")).FullName;
            File.WriteAllText(Path.Combine(tmp, "letter.p7m"), "x");
            File.WriteAllText(Path.Combine(tmp, "keep.xml"), "<x/>");

            Reset();
            // The reload sets TmpPath to the tmp folder beside the database, deletes letter.p7m
            // and keeps keep.xml.
            Assert.Equal(tmp, SettingsHelper.Instance.TmpPath);
            Assert.Equal(new[] { Path.Combine(tmp, "keep.xml") }, Directory.GetFiles(tmp));
        }

        [Fact]
        public void TheGridLayoutIsSavedAndReadBack()
        {
            // The program loads the settings at start (which makes their folder) before it saves a layout.
            _ = SettingsHelper.Instance;
            var column = new ColumnInfo { FieldName = "Subject", Title = "Тема", Width = 120, Visible = true, VisibleIndex = 2 };
            // Sets the columns and the two panel sizes for the Письма page;
            // SaveSettingsGridColumns then writes them together with the toolbox flags.
            SettingsHelper.SetSettingsGridColumns("Письма", new ArrayList { column }, new PanelInfo { Visible = true, Width = 200 }, new PanelInfo { Width = 150 });
            SettingsHelper.IsVisibleToolbox = false;
            SettingsHelper.DockToolbox = DockStyle.Left;
            SettingsHelper.SaveSettingsGridColumns();

            Reset();
            IPageColumnInfo page = SettingsHelper.GetSettingsGridColumns("Письма");
            // A page that was never saved gives null rather than an empty layout.
            Assert.Null(SettingsHelper.GetSettingsGridColumns("Контакты"));
            Assert.False(SettingsHelper.IsVisibleToolbox);
            Assert.Equal(DockStyle.Left, SettingsHelper.DockToolbox);
            var read = (ColumnInfo)Assert.Single(page.ColumnInfo);
            Assert.Equal(new object[] { "Subject", "Тема", 120, true, 2 }, new object[] { read.FieldName, read.Title, read.Width, read.Visible, read.VisibleIndex });
            Assert.Equal(new object[] { true, 200, 150 }, new object[] { page.PanelFolders.Visible, page.PanelFolders.Width, page.PanelToolbox.Width });
        }
    }
}
