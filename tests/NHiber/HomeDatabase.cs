using System;
using System.IO;
using System.Linq;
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

        /// <summary>The shared Home's statics; a database made while another is open puts them back on Dispose.</summary>
        private static readonly FieldInfo[] statics = new[] { "_instance", "_session", "_sessionFactory", "_dbName" }
            .Select(name => typeof(NORROTO.NHiber.Home).GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)).ToArray();
        private readonly object[] before = statics.Select(field => field.GetValue(null)).ToArray();

        public HomeDatabase()
        {
            foreach (FieldInfo field in statics)
                field.SetValue(null, null);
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
            for (int i = 0; i < statics.Length; i++)
                statics[i].SetValue(null, before[i]);
            CurrentSender.Sender = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Home")]
    public class HomeCollection : ICollectionFixture<HomeDatabase>
    {
    }
}
