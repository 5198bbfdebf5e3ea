/*
 * Checks that archive marks and sign-ins through Client.Client answer quickly after the
 * SynchronizationHelper's first automatic synchronisation and a manual one. One user posts a
 * letter to the other through a NORROTO.API connection, and the other signs in with
 * Client.Client.Authenticate. Two synchronisations are awaited through an event set after each
 * one, and then three archive-and-sign-in rounds follow. All of this must fit into 60 seconds of
 * the stopwatch.
 */
using System;
using System.Diagnostics;
using System.IO;
using NORROTO;
using NORROTO.Kernel;
using Xunit;
using IUser = NORROTO.IUser;

namespace Tests.Client
{
    /// <summary>The program's calls to the service stand-in after background synchronisations.</summary>
    [Collection("Home")]
    public class ServiceTimeoutTests : IDisposable
    {
        readonly Tests.NHiber.HomeDatabase db;
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        readonly string url = global::Client.Client.ConnectionUrl;
        /// <summary>
        /// BasePathOnClient is static and the test changes it, so its value is kept for Dispose.
        /// </summary>
        readonly string basePathOnClient = NORROTO.Kernel.Attachment.BasePathOnClient;

        public ServiceTimeoutTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
        }

        public void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            NORROTO.Kernel.Attachment.BasePathOnClient = basePathOnClient;
            CurrentSender.Sender = null;
            // An IOException while deleting the folder is ignored, so it does not fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Two synchronisations of the background helper (the one at start and "Доставить"), then the archive
        /// mark and the sign-in again as a letter page calls them: each answers at once (the service's
        /// time-out is 100 s).
        /// </summary>
        [Fact]
        public void ArchiveAndSignInAnswerAtOnceAfterTwoSynchronisations()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            var other = Tests.Kernel.TestCertificates.Make(dir, "other");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            using (var done = new System.Threading.AutoResetEvent(false))
            {
                service.Register("c-t1", "o", "u-t-me", "Получатель", me);
                service.Register("c-t2", "o", "u-t-other", "Отправитель", other);
                var msg = new MessageDetails("Письмо", "Текст", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-t-me") });
                // The path is set to the test folder before PrepMessage, as in PostLetterTests.
                NORROTO.Kernel.Attachment.BasePathOnClient = dir;
                var sender = PostLetterTests.SignIn(service, other);
                sender.PrepMessage(msg, true);
                Assert.True(sender.Post(msg));
                global::Client.Client.ConnectionUrl = service.Url;
                IUser user;
                bool offline;
                // Client.Client is aimed at this process just before this sign-in, and
                // exceptionClient is the assert message if it fails.
                Assert.True(global::Client.Client.Authenticate(db.Home, me, null, out user, out offline), global::Client.Client.exceptionClient);

                SynchronizationHelper sync = SynchronizationHelper.Instance;
                // The stopwatch starts before the synchronisations, so the 60 s limit covers them
                // as well as the later calls.
                var watch = Stopwatch.StartNew();
                try
                {
                    sync.WhoAmI = user;
                    sync.DBPath = db.Folder;
                    sync.AppDataPath = dir;
                    // The timeout and the after-synchronization handler are set before automatic
                    // synchronisation is turned on and started, so the end of the first run sets
                    // done.
                    sync.ChangedTimeout(60);
                    sync.AddHandlerAfterSynchronization(() => done.Set());
                    sync.DoAutoSynchronization = true;
                    sync.StartProcessSynchronization(db.File);
                    // Each wait lasts up to 120 s. AutoResetEvent resets when a wait returns, so
                    // the second wait needs the signal of a second run.
                    Assert.True(done.WaitOne(120000), "no synchronisation ran");
                    sync.DoSynchronization(true);
                    Assert.True(done.WaitOne(120000), "no second synchronisation ran");
                    // The message shown if the last run had an error is the synchronisation log's
                    // text.
                    Assert.False(sync.LastProcessWithError, File.ReadAllText(Path.Combine(dir, "Synchronization.log")));
                }
                finally
                {
                    // The static Dispose runs in finally so that the helper does not outlive the
                    // test.
                    SynchronizationHelper.Dispose();
                }
                for (int i = 0; i < 3; i++)
                {
                    // For i = 0, 1 and 2 the archive flag is true, false and true, and each mark
                    // is followed by a sign-in.
                    global::Client.Client.connection.ArchiveMessage(msg.id_Message, i % 2 == 0);
                    Assert.True(global::Client.Client.AuthenticateOnline(me, null, ref offline), global::Client.Client.exceptionClient);
                }
                // The whole elapsed time is checked at once, and it is shown as the message if the
                // limit is passed.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), watch.Elapsed.ToString());
            }
        }
    }
}
