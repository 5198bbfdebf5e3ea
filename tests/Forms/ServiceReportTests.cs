using System;
using System.Linq;
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using Tests.Client;
using Xunit;

namespace Tests.Forms
{
    /// <summary>A report to a supervisory body (Correspondence FormServiceReport, "Новый отчет"), posted to the service stand-in.</summary>
    [Collection("Home")]
    public class ServiceReportTests : SignedInFormTests
    {
        public ServiceReportTests(Tests.NHiber.HomeDatabase db) : base(db)
        {
        }

        [Fact]
        public void TheReportOfTheContractedFormIsPostedToTheReceivingGroupOfTheSupervisoryBody()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            var inspector = Tests.Kernel.TestCertificates.Make(dir, "inspector");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            using (var boxes = new MessageBoxes())
            {
                service.Register("c-org", "o", "u-org", "Ромашка", me);
                service.Register("c-sa", "a", "u-sa", "Инспекция", inspector);
                // The supervisory body's side, as its own program does it: its report service, the group
                // receiving the reports, and the organisation's contract with the service.
                var sa = PostLetterTests.SignIn(service, inspector);
                var box = new NORROTO.Kernel.ServiceDetails { id_Client = "c-sa", Name = "Баланс", FormName = "ф. 0710001" };
                Assert.True(sa.AddService(box));
                var group = new NORROTO.Kernel.Group { Name = "Приём отчётов", id_ServiceBoxIn = box.id_Service, Client = new NORROTO.Kernel.Client { id_Client = "c-sa" } };
                Assert.True(sa.AddUserGroup(group));
                Assert.True(sa.SetUserGroups("c-sa", "u-sa", new[] { group.id_Group }));
                Assert.True(sa.SetContractsForClient("c-org", "u-sa", new NORROTO.Kernel.ServiceContractList { new NORROTO.Kernel.ServiceContract(box.id_Service) }, null));

                SignIn(service, me);
                // The supervisory body as the contact lookup brings it from the service.
                IEconomicMember body = global::Client.Converter.ConvertAndSaveEconomicMember(db.Home, global::Client.Client.connection.GetClientDetails("c-sa"), null);

                string offered = null;
                Ui.WhenShown<FormServiceReport>(f =>
                {
                    f.lookupToSubject.SelectedObject = body;
                    ComboBox forms = f.Find<ComboBox>("cbServiceReport");
                    offered = string.Join(",", forms.Items.Cast<string>());
                    forms.SelectedIndex = 0;
                    f.Find<TextBox>("txtContent").Text = "Баланс за год";
                    f.Find<Button>("btnOk").PerformClick();
                });
                // As the main window's "Новый отчет" opens it (ReportController.DoAdd).
                using (FormServiceReport form = new FormServiceReport())
                {
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                    Assert.True(((IOutcoming)form.letter).IsPosted);
                }
                Assert.Equal("Баланс", offered);
                Assert.Empty(boxes.Texts);

                // The report as the body's inspector receives it: from the organisation to the receiving group, under the service.
                var posted = sa.GetMessageDetails(sa.GetMessagesToSynchronize(DateTime.MinValue, 10, 0).Cast<NORROTO.Kernel.IMessage>().Single().id_Message);
                Assert.Equal(new object[] { "Баланс", box.id_Service, group.id_Group }, new object[] { posted.Subject, posted.id_ServiceBox, posted.To.Groups.Single().id_Group });
            }
        }
    }
}
