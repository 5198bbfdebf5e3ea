/*
 * Drives the program's WinForms forms and the Client.Client facade against a ServiceStandIn
 * process. The tests cover the address book, a branch address on the own card, a service box with
 * its contract, a user group and a letter posted to Diadoc. Each test registers users on a new
 * process and signs in through SignIn, which also stores the certificate in SettingsHelper. It
 * then sets controls and raises their protected click handlers by reflection. Answers for dialogs
 * (AnswerYes, Ui.WhenShown) are queued before the click that opens them. Dispose removes the two
 * Diadoc organization files that the last test writes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using Tests.Forms;
using Xunit;
using IUser = NORROTO.IUser;

namespace Tests.Client
{
    /// <summary>
    /// The service stand-in's address book, contragent card, service boxes, contracts, user groups and letters,
    /// reached through the program's forms and facade.
    /// </summary>
    [Collection("Home")]
    public class ServiceOperationsTests : SignedInFormTests
    {
        public ServiceOperationsTests(Tests.NHiber.HomeDatabase db) : base(db)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            // The organization files live under LocalApplicationData, in a folder named after the
            // host of DiadocUrl, not under the test folder.
            foreach (string org in new[] { "svcops-a.json", "svcops-b.json" })
                System.IO.File.Delete(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Diadoc", new Uri(Diadoc.Api.DiadocConnectionAuthInfo.DiadocUrl).Host, "organizations", org));
        }

        static void Click(Control link)
        {
            // Control.OnClick is protected, so it is reached by reflection; invoking it raises the
            // control's Click handlers.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { EventArgs.Empty });
        }

        static void LinkClick(LinkLabel link)
        {
            // OnLinkClicked is protected as well. It is invoked with the label's first link, which
            // raises LinkClicked, so the label must have at least one link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        /// <summary>The next message box (a confirmation) is answered Yes.</summary>
        static void AnswerYes()
        {
            // A Windows Forms timer ticks on the thread's message loop, and a message box's modal
            // loop keeps pumping that loop. Every 50 ms the timer looks for the first visible form
            // whose type name contains "MessageBox".
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                if (box == null)
                    return;
                // The timer keeps polling until a box is found, and only then stops and is
                // disposed. Setting DialogResult closes the box and returns Yes to the code that
                // opened it.
                timer.Stop();
                timer.Dispose();
                box.DialogResult = DialogResult.Yes;
            };
            timer.Start();
        }

        /// <summary>Signs in as the program does at start, with the certificate chosen in its settings.</summary>
        new IUser SignIn(ServiceStandIn service, System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            // After base.SignIn, the certificate's ToString is stored as the settings'
            // certificate, as the program does at start.
            IUser user = base.SignIn(service, cert);
            SettingsHelper.Instance.Certificate = cert.ToString();
            return user;
        }

        [Fact]
        public void TheAddressBooksAddMakesTheContragentACorrespondentAndTheCardDeletesABranchAddress()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            var other = Tests.Kernel.TestCertificates.Make(dir, "other");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                // The trailing true registers u-book as an administrator. The three-word name is
                // split into last, first and middle names, which the asserts below check.
                service.Register("c-book", "o", "u-book", "Иванов Иван Иванович", me, true);
                service.Register("c-found", "o", "u-found", "Петров Пётр", other);
                IUser user = SignIn(service, me);
                Assert.Equal("Иванов", user.LastName);
                Assert.Equal("Иван", user.FirstName);
                Assert.Equal("Иванович", user.MiddleName);
                Assert.True(user.isAdministrator);

                NORROTO.Kernel.IGroupList groups;
                NORROTO.Kernel.IUserList users;
                int count;
                // Before the add, a correspondent search for "Петров" counts none: c-found exists
                // on the service but is not in the address book.
                global::Client.Client.connection.GetCorrespondentsCount(out groups, out users, "Петров", 0, 10, out count);
                Assert.Equal(0, count);

                // the contact lookup's search on the service (ContactSearchSpecifier.SearchRemote), then what
                // ContactController.PickNewClient does with the contragent chosen
                int found = 0;
                // GetClients searches the service by name with 0 and 10 as the range, and found is
                // passed by ref. Single requires exactly one hit.
                var hit = global::Client.Client.GetClients("Петров", "", "", 0, 10, ref found).Single();
                // The client's details are converted as PickNewClient does, and only the converted
                // member's id_Client is sent to AddClientToAddressBook.
                IEconomicMember contragent = global::Client.Converter.ConvertCorespondendToEconomicMember(global::Client.Client.connection.GetClientDetails(hit.id_Client), true);
                Assert.True(global::Client.Client.connection.AddClientToAddressBook(contragent.id_Client));
                // After the add, the same search counts one correspondent, and it returns
                // c-found's user u-found.
                global::Client.Client.connection.GetCorrespondentsCount(out groups, out users, "Петров", 0, 10, out count);
                Assert.Equal(1, count);
                Assert.Equal("u-found", users.Single().id_User);

                // the own card: a branch address is saved on the service, then deleted
                using (FormClient form = new FormClient())
                {
                    // DataLoad is given the signed-in user's client before Show, so the card opens
                    // on the own organization.
                    form.DataLoad(user.Client);
                    form.Show();
                    form.Find<TextBox>("txtFilial").Text = "Склад";
                    // Saving the branch adds it to lbFilials and also sends it to the service,
                    // which is checked by reading c-book's addresses back.
                    LinkClick(form.Find<LinkLabel>("lnkSaveFilial"));
                    ListBox filials = form.Find<ListBox>("lbFilials");
                    Assert.Equal(1, filials.Items.Count);
                    Assert.Single(global::Client.Client.connection.GetClientDetails("c-book").Addresses);

                    filials.SelectedIndex = 0;
                    // AnswerYes is armed before the delete link because the delete asks for
                    // confirmation first; without it, the click would stay on the message box.
                    AnswerYes();
                    LinkClick(form.Find<LinkLabel>("lnkDeleteFilial"));
                    Assert.Equal(0, filials.Items.Count);
                    // After the confirmation, both the list and the addresses on the service are
                    // empty.
                    Assert.Empty(global::Client.Client.connection.GetClientDetails("c-book").Addresses);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TheOperatorsCardAddsAServiceBoxItsFormChangesItAndAContractIsSetForIt()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "operator");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-op", "s", "u-op", "Сидоров Сидор", me, true);
                IUser user = SignIn(service, me);
                using (FormClient form = new FormClient())
                {
                    form.DataLoad(user.Client);
                    form.Show();
                    // The FormServiceBox handler is registered before the link that opens the
                    // form. It fills in the name and description and presses OK.
                    Ui.WhenShown<FormServiceBox>(f =>
                    {
                        f.Find<TextBox>("txtName").Text = "Отчетность";
                        f.Find<TextBox>("txtDescription").Text = "Квартальная";
                        f.Find<Button>("btnOK").PerformClick();
                    });
                    Click(form.Find<LinkLabel>("lnkAddServiceBox"));
                    // The new box is read from the service by client id, with null as the second
                    // argument. FindDuplicateServiceBox then finds the local object by its service
                    // id, and its Description shows that the description reached db.Home as well.
                    var listed = global::Client.Client.GetServiceBox("c-op", null).Single();
                    Assert.Equal("Отчетность", listed.Name);
                    IServiceBox box = db.Home.FindDuplicateServiceBox(listed.id_Service);
                    Assert.Equal("Квартальная", box.Description);

                    using (FormServiceBox edit = new FormServiceBox())
                    {
                        // The edit form gets Global.certificate before DataLoad, because it is
                        // opened directly and not from the card.
                        edit.certificate = Global.certificate;
                        edit.DataLoad(box);
                        edit.Show();
                        edit.Find<TextBox>("txtName").Text = "Отчетность за год";
                        edit.Find<Button>("btnOK").PerformClick();
                        edit.Close();
                    }
                    // Only the name was changed, and OK sent it to the service, where
                    // GetServiceDetails reads it back.
                    Assert.Equal("Отчетность за год", global::Client.Client.connection.GetServiceDetails(listed.id_Service).Name);

                    // the contracts' dialog lists the box; switched off, the contract is set on the service
                    Ui.WhenShown<FormActiveServiceContracts>(f =>
                    {
                        // The boxes are second-level nodes of the tree. Selecting the node whose
                        // text starts with the new name requires the rename to have reached this
                        // dialog, and Single fails if no node or several nodes match.
                        TreeView tree = f.Find<TreeView>("tree");
                        tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text.StartsWith("Отчетность за год"));
                        Ui.WhenShown<FormServiceContract>(c =>
                        {
                            Click(c.Find<CheckBox>("cbIsActive")); // off: finishes today
                            // The start date is typed as yesterday in StringUtil.FormatDate's
                            // format, and the contract's DateStart is compared with that date
                            // below.
                            c.Find<TextBox>("txtDateStart").Text = GALRIRIX.Common.StringUtil.FormatDate(DateTime.Today.AddDays(-1));
                            c.Find<Button>("btnOk").PerformClick();
                        });
                        // btnEdit opens FormServiceContract, which the handler above answers, and
                        // btnOk then closes the contracts dialog. Both run before the click on
                        // lnkEditContracts returns.
                        f.Find<Button>("btnEdit").PerformClick();
                        f.Find<Button>("btnOk").PerformClick();
                    });
                    Click(form.Find<LinkLabel>("lnkEditContracts"));
                    // Exactly one contract is expected for c-op. It belongs to the box, is blocked
                    // because it was switched off, and starts on the date typed above.
                    var contract = global::Client.Client.connection.GetContractsForClient("c-op").Single();
                    Assert.Equal(listed.id_Service, contract.id_Service);
                    Assert.True(contract.isBlocked);
                    Assert.Equal(DateTime.Today.AddDays(-1), contract.DateStart);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TheAdministratorsNewGroupTakesItsMemberOnTheServiceAndIsDeletedThere()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "admin");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-grp", "o", "u-grp", "Кузнецов Павел", me, true);
                IUser user = SignIn(service, me);
                var connection = global::Client.Client.connection;

                // what FormUserGroup's OK does for a new group with the user in it (the form is a WPF host,
                // which Mono can't load)
                GALRIRIX.BLL.ITransaction t = db.Home.StartTransaction();
                // The group is created in the local transaction t through Home.Instance and tied
                // to the signed-in user's client. It is named before SaveInServerUserGroup sends
                // it to the service.
                IGroup group = NORROTO.NHiber.Home.Instance.AddGroup(t);
                group.Client = db.Home.GetContactInSession(user.Client);
                group.GroupName = "Бухгалтерия";
                Assert.True(global::Client.Client.SaveInServerUserGroup(group, true));
                // The members are set on the service by client id, group id and user ids. t is
                // committed only after both service calls, so a failed assert leaves it
                // uncommitted.
                Assert.True(connection.SetGroupUsers("c-grp", group.id_Group, new[] { "u-grp" }));
                t.Commit();
                // The user's details list exactly the new group, so the service holds it under the
                // same id_Group as the local object.
                Assert.Equal(new[] { group.id_Group }, connection.GetUserDetails("u-grp").id_Groups);

                // what the card's Удалить does (FormClient.ButtonDeleteUserGroup_Click): the card of this session
                // doesn't list a group added after its client was loaded
                Assert.True(connection.DeleteUserGroup("c-grp", group.id_Group));
                Assert.False(connection.DeleteUserGroup("c-grp", group.id_Group));
                // A group search limited to id_Client "c-grp" finds nothing, and the user's
                // details list no groups.
                NORROTO.Kernel.IGroupConditions ofClient = connection.CreateGroupConditions();
                ofClient.id_Client = "c-grp";
                Assert.Empty(connection.GetGroups(ofClient).Cast<NORROTO.Kernel.IGroup>());
                Assert.Empty(connection.GetUserDetails("u-grp").id_Groups);
                // Deleting the group leaves the user's certificates: the active one is still the
                // certificate that was registered.
                Assert.Equal(me.RawData, connection.GetAllUserCertificates("c-grp", "u-grp").Cast<NORROTO.Kernel.ICertificateDetails>().Single(c => c.isActive).RawData);
            }
        }

        [Fact]
        public void TheInvoiceLetterPostedToDiadocLeavesItsDiadocIdsOnTheService()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            var other = Tests.Kernel.TestCertificates.Make(dir, "other");
            string source = System.IO.Path.Combine(dir, "счет.txt");
            System.IO.File.WriteAllText(source, "счет-фактура");
            // the Diadoc stand-in's organizations, where it keeps them for the program's Diadoc URL
            string organizations = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Diadoc", new Uri(Diadoc.Api.DiadocConnectionAuthInfo.DiadocUrl).Host, "organizations");
            System.IO.Directory.CreateDirectory(organizations);
            System.IO.File.WriteAllText(System.IO.Path.Combine(organizations, "svcops-a.json"), "{\"OrgId\":\"org-a\",\"Inn\":\"7700000011\",\"Boxes\":[{\"BoxId\":\"box-a\"}]}");
            System.IO.File.WriteAllText(System.IO.Path.Combine(organizations, "svcops-b.json"), "{\"OrgId\":\"org-b\",\"Inn\":\"7700000012\",\"Boxes\":[{\"BoxId\":\"box-b\"}]}");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-dd", "o", "u-dd", "Отправитель", me);
                service.Register("c-dd-to", "o", "u-dd-to", "Получатель", other);
                IUser user = SignIn(service, me);
                // SaveContact brings u-dd-to from the service into db.Home and returns it as an
                // IUser.
                IUser to = (IUser)global::Client.Client.SaveContact(db.Home, "u-dd-to", null);
                GALRIRIX.BLL.ITransaction t = db.Home.StartTransaction();
                user.Client.StartEdit(t);
                // Both INNs are committed in one transaction before the two
                // TryToGetDiadocClientInfo calls. Those calls share one error string, which stays
                // null only if neither lookup sets it.
                user.Client.INN = "7700000011";
                to.Client.StartEdit(t);
                to.Client.INN = "7700000012";
                t.Commit();
                string error = null;
                global::Client.Client.TryToGetDiadocClientInfo(db.Home, user, me.RawData, user.Client, ref error);
                global::Client.Client.TryToGetDiadocClientInfo(db.Home, user, me.RawData, to.Client, ref error);
                Assert.Null(error);

                t = db.Home.StartTransaction();
                // The outgoing letter is built in a new transaction with a sender, subject, text,
                // one recipient and one attachment pointing at the source file.
                IOutcoming letter = ((IAddObjectHome)db.Home).AddOutcoming(t);
                letter.From = user;
                letter.Subject = "Счет-фактура";
                letter.Content = "Текст письма";
                letter.AddRecipient(to, db.Home);
                IAttachment att = letter.AddAttachment(db.Home);
                att.Name = "счет";
                att.FileName = source;
                // exceptionClient is the assert message if the post fails, and t is committed only
                // after the post succeeds.
                Assert.True(global::Client.Client.PostOutcomingToDiadoc(letter, db.Folder, System.IO.Path.Combine(dir, "out"), me), global::Client.Client.exceptionClient);
                t.Commit();

                // the recipient reads the letter with its Diadoc message and attachment
                var got = (WEB.Client.API.MessageDetails)PostLetterTests.SignIn(service, other).GetMessageDetails(letter.id_Message);
                Assert.Equal(letter.id_Diadoc, got.id_Diadoc);
                Assert.Equal(letter.Attachments.Single().id_Diadoc, got.Attachments.Single().id_Diadoc);
                Assert.NotNull(got.id_Diadoc);
            }
        }
    }
}
