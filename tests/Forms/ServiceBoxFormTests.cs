using System.Windows.Forms;
using NORROTO;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.Forms
{
    [Collection("Home")]
    public class ServiceBoxFormTests
    {
        readonly Tests.NHiber.HomeDatabase db;

        public ServiceBoxFormTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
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
            t.Commit();

            using (FormServiceBox form = new FormServiceBox())
            {
                form.offlineMode = true;
                form.DataLoad(box);
                form.ReadOnly = true;
                form.CanEditLocalSettingsService = true;
                form.Show();
                Assert.True(form.Find<TextBox>("txtName").ReadOnly);
                form.Find<CheckBox>("chkAutoExtract").Checked = true;
                form.Find<TextBox>("txtPathForExtract").Text = "/tmp/отчеты";
                form.Find<Button>("btnOK").PerformClick();
                form.Close();
            }

            // read back through a session of its own, as the synchronisation reads the database
            using (NORROTO.NHiber.HomeShort other = new NORROTO.NHiber.HomeShort("JetDB", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db.File))
            {
                IServiceBox stored = other.FindDuplicateServiceBox("box-extract");
                Assert.True(stored.AutoExtract);
                Assert.Equal("/tmp/отчеты", stored.PathForExtract);
                Assert.Equal("Отчетность", stored.Name);
            }
        }
    }
}
