using System;
using System.IO;
using System.Reflection;
using NORROTO;
using NORROTO.NHiber;
using Xunit;

namespace Tests.NHiber
{
    /// <summary>
    /// A database file made for the tests and opened through Home, as the program opens it; the tests that use
    /// the one Home of the process share it and run one after another.
    /// </summary>
    public sealed class HomeDatabase : IDisposable
    {
        public readonly string Folder;
        public readonly string File;
        public readonly IHome Home;

        public HomeDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "nhiber-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File = Path.Combine(Folder, "NORROTO.mdb");
            NORROTO.NHiber.Home.CreateDatabase("JetDB", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + File);
            NORROTO.NHiber.Home.Initialize(File);
            Home = NORROTO.NHiber.Home.Instance;
        }

        public void Dispose()
        {
            Home.Dispose();
            const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            foreach (string field in new[] { "_instance", "_session", "_sessionFactory" })
                typeof(NORROTO.NHiber.Home).GetField(field, statics).SetValue(null, null);
            NORROTO.NHiber.Home.Initialize("");
            CurrentSender.Sender = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Home")]
    public class HomeCollection : ICollectionFixture<HomeDatabase>
    {
    }
}
