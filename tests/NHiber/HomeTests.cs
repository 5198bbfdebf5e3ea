/*
 * Tests that the home saves entities and reads them back through its own lookups. xunit hands
 * every test in the Home collection the same HomeDatabase, so all of them share one home and
 * folder and use distinct ids. Each test builds entities in one transaction, commits, flushes,
 * then finds them by id or by user and checks the loaded values. The static helpers AddUser,
 * SignInOffline and AddFolders build the common pieces.
 */
using System;
using System.Collections;
using System.Linq;
using NORROTO;
using NORROTO.NHiber;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.NHiber
{
    [Collection("Home")]
    public class HomeTests
    {
        private readonly IHome home;
        private readonly string folder;

        public HomeTests(HomeDatabase db)
        {
            // The fixture's home and folder, the same for each test of the collection.
            home = db.Home;
            folder = db.Folder;
        }

        /// <summary>A contragent with a user, in the home's session.</summary>
        internal static IUser AddUser(IHome home, string id)
        {
            // Both objects go into one transaction. The ids are built from id, so AddUser(home,
            // "sender") gives "client-sender" and "user-sender".
            ITransaction t = home.StartTransaction();
            ILegalPerson lp = home.AddLegalPerson(t);
            lp.Name = "ООО «" + id + "»";
            lp.id_Client = "client-" + id;
            IUser user = home.AddUser(t);
            user.id_User = "user-" + id;
            user.LastName = "Иванов";
            user.Client = lp;
            t.Commit();
            return user;
        }

        /// <summary>
        /// The user signed in through the facade as the program signs in, offline: the database holds a test
        /// certificate of his, and nothing listens at the service's address (left so for the caller to restore).
        /// </summary>
        internal static IUser SignInOffline(IHome home, IUser user, string folder, out bool offlineMode)
        {
            var certificate = Tests.Kernel.TestCertificates.Make(folder, user.id_User);
            // Stores the made certificate in the database for the user before Authenticate uses
            // it.
            global::Client.Converter.ConvertAndSaveCertificate(home, certificate, user, false, null);
            global::Client.Client.ConnectionUrl = "http://127.0.0.1:1/NORROTO/Service.asmx";
            IUser signedIn;
            // The assertion message is the client's last exception text, and offlineMode is handed
            // back to the caller.
            Assert.True(global::Client.Client.Authenticate(home, certificate, null, out signedIn, out offlineMode), global::Client.Client.exceptionClient);
            return signedIn;
        }

        [Fact]
        public void SavesAndReadsBackAContragentWithAddressUsersAndGroup()
        {
            ITransaction t = home.StartTransaction();
            ILegalPerson lp = home.AddLegalPerson(t);
            lp.Name = "ООО «Ромашка»";
            lp.ShortName = "Ромашка";
            lp.id_Client = "client-1";
            lp.INN = "7701234567";
            lp.LegalAddress.City = "Москва";
            lp.LegalAddress.Street = "Тверская";
            IUser user = home.AddUser(t);
            user.id_User = "user-1";
            user.LastName = "Иванов";
            user.Client = lp;
            IGroup group = home.AddGroup(t);
            group.id_Group = "group-1";
            group.GroupName = "Бухгалтерия";
            group.Client = lp;
            lp.AddUserGroup(home, user, group);
            t.Commit();
            // Flush writes the committed objects before the lookups below read them.
            home.Flush();

            // NotSame checks that the lookup returns another object than the one saved.
            ILegalPerson read = (ILegalPerson)home.FindDuplicate(null, "client-1");
            Assert.NotSame(lp, read);
            Assert.Equal("ООО «Ромашка»", read.Name);
            Assert.Equal("Тверская", read.LegalAddress.Street);
            IUser readUser = home.FindDuplicateUser("user-1");
            Assert.Equal("client-1", readUser.Client.id_Client);
            Assert.Equal("Бухгалтерия", home.FindDuplicateGroup("group-1", null).GroupName);
            // AddUserGroup above links the user and group once, so exactly one link comes back.
            Assert.Single(home.GetUserGroupUser(group, user));
        }

        [Fact]
        public void SavesAndReadsBackALetterWithRecipientsAndAttachments()
        {
            // The sender signs in first, and the offline flag is discarded.
            IUser sender = SignInOffline(home, AddUser(home, "sender"), folder, out _);
            IUser recipient = AddUser(home, "recipient");
            ITransaction t = home.StartTransaction();
            IOutcoming letter = home.AddOutcoming(t);
            letter.From = sender;
            letter.Subject = "Отчёт за квартал";
            letter.id_Message = "message-1";
            letter.ToSign = true;
            letter.AddRecipient(recipient, home);
            IAttachment attachment = letter.AddAttachment(home);
            attachment.Name = "отчёт.xml";
            t.Commit();
            home.Flush();

            // The letter is found by its message id, workflow-owner flag, outcoming type and
            // sender.
            ILetter read = home.FindDuplicateLetter("message-1", letter.IsWorkflowOwner, Letter.letterType_Outcoming, sender);
            Assert.IsAssignableFrom<IOutcoming>(read);
            Assert.Equal("Отчёт за квартал", read.Subject);
            Assert.Equal("user-sender", read.From.id_User);
            Assert.Equal("user-recipient", read.Recipients.Single().Recipient.id_User);
            Assert.Equal("отчёт.xml", read.Attachments.Single().Name);
            // The sender's letters for posting must include this one exactly once.
            Assert.Single(home.GetLetterForPost(sender).Cast<ILetter>().Where(l => l.id_Message == "message-1"));
        }

        /// <summary>The user's client folder with his contragent, and a letter folder with a subfolder.</summary>
        internal static void AddFolders(IHome home, IUser user)
        {
            ITransaction t = home.StartTransaction();
            IClientGroup clients = home.AddClientGroup(t);
            clients.GroupName = "Партнёры";
            clients.User = user;
            clients.isLocalGroup = true;
            clients.AddClient(user.Client, home);
            ILetterGroup letters = home.AddLetterGroup(t);
            letters.GroupName = "Важное";
            letters.User = user;
            letters.isLocalGroup = true;
            letters.TypeGroup = "b";
            ILetterGroup child = home.AddLetterGroup(t);
            child.GroupName = "Очень важное";
            child.User = user;
            child.isLocalGroup = true;
            // The child names the first folder as its parent, and the test finds the child as the
            // only folder with a parent.
            child.ParentGroup = letters;
            t.Commit();
        }

        [Fact]
        public void SavesAndReadsBackFoldersCertificatesAndSettings()
        {
            IUser user = AddUser(home, "folders");
            AddFolders(home, user);
            ITransaction t = home.StartTransaction();
            ICertificate certificate = home.AddCertificate(t);
            certificate.User = user;
            certificate.Thumbprint = "AB12";
            // Changed inside the transaction and read back at the end, after the flush.
            home.LastSettings.PathForScanning = "/tmp/scan";
            t.Commit();
            home.Flush();

            // The user's Guid key is read through IUserProxy for the by-user lookups.
            Guid userId = ((IUserProxy)user).UserId;
            IClientGroup readClients = (IClientGroup)home.GetClientGroupsByIdUser(userId)[0];
            Assert.Equal("client-folders", readClients.Clients.Single().id_Client);
            ILetterGroup readChild = home.GetLetterGroupsByIdUser(userId).Cast<ILetterGroup>().Single(g => g.ParentGroup != null);
            Assert.Equal("Важное", readChild.ParentGroup.GroupName);
            // The parent folder is expected to have exactly one child folder.
            Assert.Single(home.GetLetterGroupsByParentGroup(readChild.ParentGroup));
            Assert.Equal("AB12", ((ICertificate)home.GetUserCertificates(user)[0]).Thumbprint);
            Assert.Equal("/tmp/scan", home.LastSettings.PathForScanning);
        }

        [Fact]
        public void SubjectSearchAfterASearchWithAnotherClientIdFindsTheSubject()
        {
            ITransaction t = home.StartTransaction();
            ILegalPerson lp = home.AddLegalPerson(t);
            lp.Name = "ООО «Вектор»";
            lp.ShortName = "Вектор";
            lp.id_Client = "client-vector";
            t.Commit();
            home.Flush();

            // The result is dropped, because this search with another client id only has to come
            // before the next one.
            home.FindDuplicate(lp, "client-other");
            // The same home, used as the subject home, must still find lp from its own data.
            Assert.NotNull(((GALRIRIX.Economic.Subjects.IHome)home).FindDuplicate(lp));
        }

        [Fact]
        public void PersonWithoutMiddleNameIsCheckedByInitials()
        {
            var person = new GALRIRIX.Economic.Subjects.Mock.NaturalPerson("Павел", null, "Петров");
            home.UseInitialForDuplicates = true;
            try
            {
                // With initials switched on, no duplicate is expected, and the check must not
                // throw on the missing middle name.
                Assert.Null(((GALRIRIX.Economic.Subjects.IHome)home).FindDuplicate(person));
            }
            finally
            {
                // The home is shared, so the flag is set back even when the assertion fails.
                home.UseInitialForDuplicates = false;
            }
        }
    }
}
