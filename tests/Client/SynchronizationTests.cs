/*
 * Tests the client's synchronisation with a ServiceStandIn, checking what reaches the shared local
 * database and what reaches the service. Each test registers two users whose certificates are made
 * in a temporary folder and signs in through Client.Authenticate. It then either runs a
 * Synchronization directly on its own Jet session or lets SynchronizationHelper run one on its
 * background thread. The tests overwrite process-wide statics: the connection url, the client
 * attachment base path, the database path, the current sender and Global.certificate. The field
 * initialisers record the first three, and Dispose writes them back and clears the other two, so
 * each test starts from the same settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using NORROTO;
using NORROTO.Kernel;
using NORROTO.NHiber;
using Xunit;
using IUser = NORROTO.IUser;
using IAttachment = NORROTO.IAttachment;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.Client
{
    /// <summary>The synchronisation of Client against the service stand-in, into the tests' local database.</summary>
    [Collection("Home")]
    public class SynchronizationTests : IDisposable
    {
        /// <summary>
        /// The local database handed in by xUnit; tests read results back through its Home and
        /// Folder.
        /// </summary>
        readonly Tests.NHiber.HomeDatabase db;
        /// <summary>
        /// A fresh temporary folder per test instance, holding the certificates, the test files and
        /// the synchronisation logs; Dispose deletes it.
        /// </summary>
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        /// <summary>
        /// Captured before any test changes these statics, so that Dispose can put them back.
        /// </summary>
        readonly string url = global::Client.Client.ConnectionUrl;
        readonly string basePathOnClient = NORROTO.Kernel.Attachment.BasePathOnClient;
        readonly string dbPath = SettingsHelper.Instance.DBPath;
        /// <summary>
        /// me is the signed-in user, whose certificate each test puts in the personal store; other
        /// is the correspondent.
        /// </summary>
        readonly X509Certificate2 me, other;

        /// <summary>
        /// xUnit builds the class anew for each test, so every test gets its own pair of
        /// certificates in its own folder.
        /// </summary>
        public SynchronizationTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
            me = Tests.Kernel.TestCertificates.Make(dir, "me");
            other = Tests.Kernel.TestCertificates.Make(dir, "other");
        }

        public void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            NORROTO.Kernel.Attachment.BasePathOnClient = basePathOnClient;
            SettingsHelper.Instance.DBPath = dbPath;
            // Cleared so that a sender or certificate set by one test is not seen by the next.
            CurrentSender.Sender = null;
            Global.certificate = null;
            // An IOException, such as one from a file still held open, leaves the folder behind
            // instead of failing a test whose asserts have passed.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Signs in through the facade as the program does at start: the user comes into the local base and is
        /// the current sender, the database's folder holds the files.
        /// </summary>
        internal static IUser SignIn(Tests.NHiber.HomeDatabase db, ServiceStandIn service, X509Certificate2 cert)
        {
            // The url must point at the service before Authenticate runs.
            global::Client.Client.ConnectionUrl = service.Url;
            IUser user;
            bool offline;
            // The offline flag is not checked; on failure the assert message is the client's last
            // exception text.
            Assert.True(global::Client.Client.Authenticate(db.Home, cert, null, out user, out offline), global::Client.Client.exceptionClient);
            SettingsHelper.Instance.DBPath = db.Folder;
            return user;
        }

        /// <summary>The service stand-in with me (u-ID) signed in and the other user (u-ID-to) saved as my contact.</summary>
        void SignedInWithContact(string id, Action<ServiceStandIn, IUser, IUser> test)
        {
            // For id "w" this registers account c-w with user u-w for me and c-w-to with user
            // u-w-to for other, then hands the test the signed-in u-w and the saved contact
            // u-w-to.
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-" + id, "o", "u-" + id, "Отправитель", me);
                service.Register("c-" + id + "-to", "o", "u-" + id + "-to", "Получатель", other);
                // Arguments are evaluated left to right, so the sign-in happens before the contact
                // is saved into db.Home.
                test(service, SignIn(db, service, me), (IUser)global::Client.Client.SaveContact(db.Home, "u-" + id + "-to", null));
            }
        }

        /// <summary>A full synchronisation on its own session, as the background thread runs it (its log in sync.log).</summary>
        global::Client.Synchronization Synchronize(IUser user, bool updateAll)
        {
            // Passes this test's own database and folder, so sync.log lands in this test's folder.
            return Synchronize(db, dir, user, updateAll);
        }

        /// <summary>
        /// Builds the synchronisation on a new HomeShort over the same Jet file as db, so it works
        /// in its own session apart from db.Home; callers flush db.Home before querying it for the
        /// results.
        /// </summary>
        internal static global::Client.Synchronization Synchronize(Tests.NHiber.HomeDatabase db, string dir, IUser user, bool updateAll)
        {
            var home = new HomeShort("JetDB", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db.File);
            var sync = new global::Client.Synchronization(home, updateAll, db.Folder, null, null);
            // The user object belongs to db.Home's session, so it is loaded again in the new
            // session before the synchronisation gets it.
            sync.em_whoAmI = home.GetUserInSession(user);
            sync.m_FilesFolderPath = SettingsHelper.Instance.FilesPath;
            sync.m_TmpFolderPath = SettingsHelper.Instance.TmpPath;
            string log = Path.Combine(dir, "sync.log");
            // The writer is disposed as soon as Do returns, so sync.log is closed and complete
            // when callers read it for an assert message.
            using (sync.m_Writer = new NORROTOProcessWriter(log, false, System.Text.Encoding.UTF8))
                sync.Do();
            return sync;
        }

        /// <summary>The local outgoing letter, kept for posting while offline (as FormOutcoming does).</summary>
        static IOutcoming SaveOffline(IHome home, IUser from, IUser to, X509Certificate2 cert, string file, string tmp)
        {
            // The transaction is committed only after SaveOutcomingInOffline succeeds; a failed
            // assert leaves it uncommitted.
            ITransaction t = home.StartTransaction();
            IOutcoming letter = ((IAddObjectHome)home).AddOutcoming(t);
            letter.From = from;
            letter.Subject = "Исходящее";
            letter.Content = "Текст исходящего";
            letter.AddRecipient(to, home);
            IAttachment att = letter.AddAttachment(home);
            att.Name = "счет";
            att.FileName = file;
            att.IsEncrypt = true;
            letter.SaveNameRecipients();
            // Prepares the encrypted letter with cert in a folder under tmp named by the letter's
            // id_SenderMessage, which a later synchronisation posts; on failure the message is the
            // letter's ErrorSynchronization.
            Assert.True(global::Client.Client.SaveOutcomingInOffline(letter, cert, tmp), letter.ErrorSynchronization);
            t.Commit();
            return letter;
        }

        [Fact]
        public void FullSynchronizationBringsInLettersContactsAndFoldersAndPostsTheWaitingLetter()
        {
            string source = Path.Combine(dir, "акт.txt");
            File.WriteAllText(source, "содержимое вложения");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                // Here me is the recipient u-me and other is the sender u-other.
                service.Register("c-1", "o", "u-me", "Получатель", me);
                service.Register("c-2", "o", "u-other", "Отправитель", other);
                var sender = PostLetterTests.SignIn(service, other);
                var msg = new MessageDetails("Входящее", "Текст входящего", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-me") });
                msg.Attachments = new AttachmentList { new AbsAttachment(new FileInfo(source)) { Name = "акт", IsEncrypt = true } };
                // The attachment base path points to a new out folder, which exists before the
                // message is prepared and posted.
                NORROTO.Kernel.Attachment.BasePathOnClient = Path.Combine(dir, "out");
                Directory.CreateDirectory(NORROTO.Kernel.Attachment.BasePathOnClient);
                sender.PrepMessage(msg, true);
                Assert.True(sender.Post(msg));

                IUser user = SignIn(db, service, me);
                // A group made on the service for u-me, which the synchronisation must bring into
                // the local base.
                Assert.True(PostLetterTests.SignIn(service, me).AddMessageGroup(new MessageGroup { id_User = "u-me", Name = "Договоры" }));
                // u-other may already be in the local base; otherwise it is saved as a contact.
                IUser to = db.Home.FindDuplicateUser("u-other") ?? (IUser)global::Client.Client.SaveContact(db.Home, "u-other", null);
                // The contact must carry a certificate, because the waiting letter's attachment is
                // encrypted.
                Assert.NotEmpty(db.Home.GetUserCertificates(to));
                // Saved offline before synchronising, so the run has a waiting letter to post.
                IOutcoming waiting = SaveOffline(db.Home, user, to, me, source, SettingsHelper.Instance.TmpPath);

                string log = Path.Combine(dir, "sync.log");
                // A full run (updateAll true), with the sync log as the failure message.
                Assert.False(Synchronize(user, true).ProcessFinishWithError, File.ReadAllText(log));

                db.Home.Flush();
                ILetter incoming = db.Home.FindDuplicateLetter(msg.id_Message, (string)null, NORROTO.NHiber.Letter.letterType_Incoming, user);
                Assert.NotNull(incoming);
                Assert.Equal("Входящее", incoming.Subject);
                Assert.Equal("u-other", incoming.From.id_User);
                // The incoming letter's signers are read with the recipient's certificate set.
                Global.certificate = me;
                Assert.Equal(other.Thumbprint, global::Client.Client.GetListSigner(incoming).Single().Thumbprint);
                Assert.Equal("акт", incoming.Attachments.Single().Name);
                // Exactly one file named акт.txt.p7s.p7m must lie under the database folder, on a
                // path that holds the message id.
                Assert.Single(Directory.GetFiles(db.Folder, "акт.txt.p7s.p7m", SearchOption.AllDirectories).Where(f => f.Contains(msg.id_Message)));
                ILetter posted = db.Home.GetLetterInSession(waiting);
                // An empty id_Message would mean the waiting letter never reached the service.
                Assert.False(string.IsNullOrEmpty(posted.id_Message), File.ReadAllText(log));
                // The sender's list of messages to synchronise holds the posted letter, so it
                // reached u-other.
                Assert.Contains(sender.GetMessagesToSynchronize(DateTime.MinValue, 10, 0).Cast<IMessage>(), m => m.id_Message == posted.id_Message);
                Assert.Contains(((HomeBase)db.Home).GetLetterGroupsByIdUser(((IUserProxy)user).UserId).Cast<ILetterGroup>(), g => g.GroupName == "Договоры");
            }
        }

        [Fact]
        public void IncomingLetterKeepsEachAttachmentWhenOneFileNameEndsAnother()
        {
            // The name a.txt ends the name data.txt, and both attachments must still come in.
            string data = Path.Combine(dir, "data.txt"), a = Path.Combine(dir, "a.txt");
            File.WriteAllText(data, "данные");
            File.WriteAllText(a, "другое");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-n1", "o", "u-names", "Получатель", me);
                service.Register("c-n2", "o", "u-names-other", "Отправитель", other);
                var msg = new MessageDetails("Два вложения", "Текст", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-names") });
                msg.Attachments = new AttachmentList {
                    new AbsAttachment(new FileInfo(data)) { Name = "data", IsEncrypt = true },
                    new AbsAttachment(new FileInfo(a)) { Name = "a", IsEncrypt = true } };
                NORROTO.Kernel.Attachment.BasePathOnClient = Path.Combine(dir, "out");
                Directory.CreateDirectory(NORROTO.Kernel.Attachment.BasePathOnClient);
                var sender = PostLetterTests.SignIn(service, other);
                sender.PrepMessage(msg, true);
                Assert.True(sender.Post(msg));

                IUser user = SignIn(db, service, me);
                Assert.False(Synchronize(user, false).ProcessFinishWithError, File.ReadAllText(Path.Combine(dir, "sync.log")));

                db.Home.Flush();
                ILetter incoming = db.Home.FindDuplicateLetter(msg.id_Message, (string)null, NORROTO.NHiber.Letter.letterType_Incoming, user);
                // Sorted, so the check does not depend on the order in which attachments come
                // back.
                Assert.Equal(new[] { "a", "data" }, incoming.Attachments.Select(x => x.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void BackgroundSynchronizationOfTheHelperBringsInTheLetterAndStops()
        {
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            using (var done = new System.Threading.ManualResetEvent(false))
            {
                service.Register("c-3", "o", "u-bg", "Получатель", me);
                service.Register("c-4", "o", "u-bg-other", "Отправитель", other);
                var msg = new MessageDetails("Фоновое", "Текст", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-bg") });
                // The message has no attachments, so the base path is just the test folder.
                NORROTO.Kernel.Attachment.BasePathOnClient = dir;
                PostLetterTests.SignIn(service, other).PrepMessage(msg, true);
                Assert.True(PostLetterTests.SignIn(service, other).Post(msg));
                IUser user = SignIn(db, service, me);

                // A shared instance, configured fully before its thread starts.
                SynchronizationHelper sync = SynchronizationHelper.Instance;
                try
                {
                    sync.WhoAmI = user;
                    sync.DBPath = db.Folder;
                    // Synchronization.log is written under this folder and read for the failure
                    // message.
                    sync.AppDataPath = dir;
                    sync.FilesFolderPath = SettingsHelper.Instance.FilesPath;
                    sync.TmpFolderPath = SettingsHelper.Instance.TmpPath;
                    sync.ChangedTimeout(60);
                    sync.AddHandlerAfterSynchronization(() => done.Set());
                    sync.DoAutoSynchronization = true;
                    // The thread works on the same database file as db.
                    sync.StartProcessSynchronization(db.File);
                    // Waits at most 120000 ms, two minutes, for a run to finish.
                    Assert.True(done.WaitOne(120000), "no synchronisation ran");
                    Assert.False(sync.LastProcessWithError, File.ReadAllText(Path.Combine(dir, "Synchronization.log")));
                }
                finally
                {
                    // Runs even when the wait or an assert fails, and before the using blocks
                    // dispose the service and the store.
                    SynchronizationHelper.Dispose();
                }
                db.Home.Flush();
                Assert.NotNull(db.Home.FindDuplicateLetter(msg.id_Message, (string)null, NORROTO.NHiber.Letter.letterType_Incoming, user));
            }
        }

        [Fact]
        public void HelperTakesAUserWithoutLastEditDates()
        {
            SignedInWithContact("nd", (service, user, to) =>
            {
                // With both dates null, setting WhoAmI must not throw; the finally disposes the
                // helper either way.
                user.DateLastEditedLetter = null;
                user.DateLastEditedDocument = null;
                try { SynchronizationHelper.Instance.WhoAmI = user; }
                finally { SynchronizationHelper.Dispose(); }
            });
        }

        [Fact]
        public void HelperStopsBeforeAnySynchronizationHasRun()
        {
            // Stopping a helper that never started must not throw.
            try { SynchronizationHelper.Instance.DoStopProcess(false); }
            finally { SynchronizationHelper.Dispose(); }
        }

        [Fact]
        public void WaitingLetterThatCannotBePostedKeepsItsReasonAndOneAlreadyOnTheServerIsNotPostedAgain()
        {
            string source = Path.Combine(dir, "акт.txt");
            File.WriteAllText(source, "содержимое");
            SignedInWithContact("w", (service, user, to) =>
            {
                string tmp = SettingsHelper.Instance.TmpPath;
                // lost has its prepared folder deleted, so the synchronisation cannot post it.
                IOutcoming lost = SaveOffline(db.Home, user, to, me, source, tmp);
                Directory.Delete(Path.Combine(tmp, lost.id_SenderMessage), true);
                // posted is prepared the same way and then posted directly, so it is already on
                // the service when the run starts.
                IOutcoming posted = SaveOffline(db.Home, user, to, me, source, tmp);
                NORROTO.Kernel.Attachment.BasePathOnClient = tmp;
                Assert.NotNull(global::Client.Client.PostPreparateMessage(Path.Combine(tmp, posted.id_SenderMessage), db.Home, db.Folder));

                // The run reports an error because of lost.
                Assert.True(Synchronize(user, false).ProcessFinishWithError);

                db.Home.Flush();
                ILetter notPosted = db.Home.GetLetterInSession(lost);
                // lost stays unsent, and its error text names its id_SenderMessage.
                Assert.Null(notPosted.DateOutcoming);
                Assert.Contains(lost.id_SenderMessage, notPosted.ErrorSynchronization);
                // other, as u-w-to, sees exactly one message: posted, not sent a second time.
                var onServer = PostLetterTests.SignIn(service, other).GetMessagesToSynchronize(DateTime.MinValue, 10, 0).Cast<IMessage>();
                Assert.Equal(new[] { posted.id_SenderMessage }, onServer.Select(m => m.id_SenderMessage).ToArray());
            });
        }

        [Fact]
        public void LetterPostedOnlineIsKeptWithItsSentFileAndReadByTheRecipient()
        {
            string source = Path.Combine(dir, "договор.txt");
            File.WriteAllText(source, "текст договора");
            SignedInWithContact("on", (service, user, to) =>
            {
                ITransaction t = db.Home.StartTransaction();
                IOutcoming letter = ((IAddObjectHome)db.Home).AddOutcoming(t);
                letter.From = user;
                letter.Subject = "Договор";
                letter.Content = "Текст письма";
                letter.AddRecipient(to, db.Home);
                IAttachment att = letter.AddAttachment(db.Home);
                att.Name = "договор";
                att.FileName = source;
                att.IsEncrypt = true;
                string files = Path.Combine(dir, "out");
                // Posts at once; the attachment's sent file is kept under files.
                Assert.True(global::Client.Client.PostOutcoming(letter, db.Folder, files), letter.ErrorSynchronization);
                t.Commit();

                // After posting, the letter has a send date and its attachment's FileName points
                // at an existing file under files.
                Assert.NotNull(letter.DateOutcoming);
                Assert.True(File.Exists(letter.Attachments.Single().FileName));
                Assert.StartsWith(files, letter.Attachments.Single().FileName);
                // The recipient reads the message from the service and decrypts it with other's
                // certificate.
                var recipient = PostLetterTests.SignIn(service, other);
                var got = recipient.GetMessageDetails(letter.id_Message);
                MessageDetails.DecryptMessageFields(got, other);
                Assert.Equal("Текст письма", got.Body);
                Assert.Equal("u-on", got.From.id_User);
            });
        }
    }
}
