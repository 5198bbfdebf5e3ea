/*
 * Checks that a legal person's edited name, INN and legal address come back from the service into
 * the local base. The card is edited and committed locally, pushed to a ServiceStandIn process
 * through Client.Client's SaveInServerClient and SaveInServerAddressContact, and then read back
 * with UpdateContact.
 */
using NORROTO;
using Xunit;
using IUser = NORROTO.IUser;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.Client
{
    /// <summary>Contact cards saved on the service stand-in through the facade, and read back into the local base.</summary>
    [Collection("Home")]
    public class ContactTests : System.IDisposable
    {
        readonly Tests.NHiber.HomeDatabase db;
        /// <summary>
        /// Each test instance gets its own temp folder for certificates and the service's storage,
        /// and Dispose deletes it recursively.
        /// </summary>
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        /// <summary>
        /// ConnectionUrl is static and shared by the whole "Home" collection, so its value at
        /// construction is kept here for Dispose to put back.
        /// </summary>
        readonly string url = global::Client.Client.ConnectionUrl;

        public ContactTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
        }

        public void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            // The shared sender is reset to null so that later tests in the collection start
            // without it.
            CurrentSender.Sender = null;
            System.IO.Directory.Delete(dir, true);
        }

        [Fact]
        public void ContragentCardAndAddressSavedOnTheServerComeBackByUpdateContact()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-7", "o", "u-card", "Иванов", me);
                // SignIn uses the same certificate that was registered for u-card, and the
                // PersonalStore opened above holds that certificate.
                IUser user = SynchronizationTests.SignIn(db, service, me);
                var client = (ILegalPerson)db.Home.GetContactInSession(user.Client);
                // StartEdit binds the card to t, so the name, INN and address changes reach the
                // local base only when t.Commit runs.
                ITransaction t = db.Home.StartTransaction();
                client.StartEdit(t);
                client.Name = "ООО «Новое имя»";
                client.INN = "7701000001";
                client.LegalAddress.City = "Москва";
                client.LegalAddress.Street = "Тверская";
                t.Commit();

                Assert.True(global::Client.Client.SaveInServerClient(client, client.id_Client, null));
                Assert.True(global::Client.Client.SaveInServerAddressContact(client.id_Client, client.LegalAddress, null));
                // UpdateContact reads the card from the service into db.Home, so the asserts cover
                // the client fields and the address, which was saved by its own call.
                var read = (ILegalPerson)global::Client.Client.UpdateContact(db.Home, client);
                Assert.Equal("ООО «Новое имя»", read.Name);
                Assert.Equal("7701000001", read.INN);
                Assert.Equal("Тверская", read.LegalAddress.Street);
            }
        }
    }
}
