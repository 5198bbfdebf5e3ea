/*
 * Drives two forms that store into the shared local database fixture. The stored values are then
 * read through a separate session opened over the same database file. The service box test commits
 * its box before the form loads it. The card test signs in offline and restores the global offline
 * flag, the connection URL and the current sender in finally, so that later tests in the
 * collection are not affected.
 */
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.Forms
{
    /// <summary>
    /// Forms that store into the local database, read back through a session of their own (as
    /// the synchronisation reads it); offline, so that no server is asked.
    /// </summary>
    [Collection("Home")]
    public class LocalSaveFormTests
    {
        readonly Tests.NHiber.HomeDatabase db;

        public LocalSaveFormTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// This is a second session over the same Jet file, so the checks read what was written to
        /// disk and not objects held by db.Home.
        /// </summary>
        NORROTO.NHiber.HomeShort OtherSession()
        {
            return new NORROTO.NHiber.HomeShort("JetDB", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db.File);
        }

        [Fact]
        public void TheLocalExtractionSettingsOfAReadOnlyBoxAreStoredOnOk()
        {
            IUser owner = Tests.NHiber.HomeTests.AddUser(db.Home, "service-box");
            ITransaction t = db.Home.StartTransaction();
            IServiceBox box = ((IAddObjectHome)db.Home).AddServiceBox(t);
            box.id_ServiceBox = "box-extract";
            box.Name = "Отчетность";
            box.Client = owner.Client;
            // The box is committed before the form loads it, so the later lookup by id finds the
            // stored row.
            t.Commit();

            using (FormServiceBox form = new FormServiceBox())
            {
                // Offline mode is set before DataLoad so that loading does not go to a server.
                form.offlineMode = true;
                form.DataLoad(box);
                form.ReadOnly = true;
                // The box is read-only, but its local extraction settings stay editable; the name
                // field is read-only while the extraction fields are still saved.
                form.CanEditLocalSettingsService = true;
                form.Show();
                Assert.True(form.Find<TextBox>("txtName").ReadOnly);
                form.Find<CheckBox>("chkAutoExtract").Checked = true;
                form.Find<TextBox>("txtPathForExtract").Text = "/tmp/отчеты";
                form.Find<Button>("btnOK").PerformClick();
                form.Close();
            }

            using (NORROTO.NHiber.HomeShort other = OtherSession())
            {
                IServiceBox stored = other.FindDuplicateServiceBox("box-extract");
                Assert.True(stored.AutoExtract);
                Assert.Equal("/tmp/отчеты", stored.PathForExtract);
                Assert.Equal("Отчетность", stored.Name);
            }
        }

        [Fact]
        public void TheCardSavesTheRequisitesAndTheNoteOfTheSubscriber()
        {
            bool offline = Global.OfflineMode;
            string url = global::Client.Client.ConnectionUrl;
            // SignInOffline writes Global.OfflineMode through out, which is why the previous value
            // is saved first.
            IUser user = Tests.NHiber.HomeTests.SignInOffline(db.Home, Tests.NHiber.HomeTests.AddUser(db.Home, "card"), db.Folder, out Global.OfflineMode);
            try
            {
                using (FormClient form = new FormClient())
                {
                    form.DataLoad(user.Client);
                    form.Show();
                    Assert.False(form.Find<Button>("btnUpdate").Enabled); // offline
                    form.Find<TextBox>("txtPhone").Text = "+7 495 000-00-00";
                    form.Find<TextBox>("txtNote").Text = "Поставщик бумаги";
                    form.Find<Button>("btnOK").PerformClick();
                    form.Close();
                }
            }
            finally
            {
                Global.OfflineMode = offline;
                global::Client.Client.ConnectionUrl = url;
                CurrentSender.Sender = null;
            }

            using (NORROTO.NHiber.HomeShort other = OtherSession())
            {
                IEconomicMember stored = (IEconomicMember)other.FindDuplicate(user.Client, "client-card");
                Assert.Equal("+7 495 000-00-00", stored.Phone);
                Assert.Equal("Поставщик бумаги", stored.Note);
                // Saving the note also stamps the date of its last edit.
                Assert.NotNull(stored.DateLastEditNote);
            }
        }
    }
}
