/*
 * Tests how attachment files reach disk on the client. One test posts an encrypted attachment from
 * one user to another through a ServiceStandIn service and synchronises the recipient's home
 * database. It then saves the incoming letter's attachments using the user's settings and compares
 * the bytes. The other test saves an attachment's signature and checks its file name and content.
 * Static settings the tests change are saved at construction and restored in Dispose; the shared
 * HomeDatabase comes from the "Home" collection.
 */
using System.Collections;
using System.IO;
using NORROTO;
using NORROTO.Kernel;
using Xunit;
using IUser = NORROTO.IUser;

namespace Tests.Client
{
    /// <summary>The attachment folders of Client and NORROTO.NHiber built for the platform they run on.</summary>
    [Collection("Home")]
    public class AttachmentPathTests : System.IDisposable
    {
        readonly Tests.NHiber.HomeDatabase db;
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        readonly string url = global::Client.Client.ConnectionUrl;
        readonly string basePathOnClient = NORROTO.Kernel.Attachment.BasePathOnClient;
        readonly string dbPath = SettingsHelper.Instance.DBPath;

        public AttachmentPathTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
        }

        public void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            NORROTO.Kernel.Attachment.BasePathOnClient = basePathOnClient;
            SettingsHelper.Instance.DBPath = dbPath;
            // The current sender is cleared rather than restored.
            CurrentSender.Sender = null;
            // An IOException while deleting is ignored, so cleanup cannot fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void AttachmentOfASynchronisedLetterIsSavedDecryptedByTheSaveCommand()
        {
            var me = Tests.Kernel.TestCertificates.Make(dir, "me");
            var other = Tests.Kernel.TestCertificates.Make(dir, "other");
            // The bytes include 0 and 0xFF, so the comparison shows they pass through encryption
            // and saving unchanged.
            byte[] sent = { 0, 1, 2, 0xFF, 0x5C, 0x2F };
            string source = Path.Combine(dir, "b1.bin");
            File.WriteAllBytes(source, sent);
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(me))
            {
                service.Register("c-p1", "o", "u-path", "Получатель", me);
                service.Register("c-p2", "o", "u-path-other", "Отправитель", other);
                var msg = new MessageDetails("Со вложением", "Текст", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-path") });
                msg.Attachments = new AttachmentList { new AbsAttachment(new FileInfo(source)) { Name = "b1", IsEncrypt = true } };
                // Outgoing attachments are prepared under dir/out. The path is static and restored
                // in Dispose.
                NORROTO.Kernel.Attachment.BasePathOnClient = Path.Combine(dir, "out");
                Directory.CreateDirectory(NORROTO.Kernel.Attachment.BasePathOnClient);
                // The letter is sent by "other" to "me", registered as u-path.
                var sender = PostLetterTests.SignIn(service, other);
                sender.PrepMessage(msg, true);
                Assert.True(sender.Post(msg));

                IUser user = SynchronizationTests.SignIn(db, service, me);
                // Synchronisation must finish without error, and the sync log becomes the failure
                // message if it does not.
                Assert.False(SynchronizationTests.Synchronize(db, dir, user, false).ProcessFinishWithError, File.ReadAllText(Path.Combine(dir, "sync.log")));

                // Flushed so that the lookup below sees the letters the sync wrote.
                db.Home.Flush();
                // Looks up the synchronised letter by message id as an incoming letter of this
                // user.
                ILetter incoming = db.Home.FindDuplicateLetter(msg.id_Message, (string)null, NORROTO.NHiber.Letter.letterType_Incoming, user);
                // The user's settings: save the attachments only, into this folder.
                ISettings settings = ((ISettingHome)db.Home).LastSettings;
                settings.PathForAttachments = Path.Combine(dir, "saved");
                settings.SaveOnlyAttachments = true;
                Directory.CreateDirectory(settings.PathForAttachments);
                // The saved file is the decrypted original, named after the source file b1.bin.
                LoadDataLetter.SaveInfoLettersToFolder(db.Home, new ArrayList { incoming }, null);
                Assert.Equal(sent, File.ReadAllBytes(Path.Combine(settings.PathForAttachments, "b1.bin")));
            }
        }

        [Fact]
        public void SignatureOfAnAttachmentIsSavedUnderTheInitialsTheSignerHas()
        {
            // The signer has a last name only, no first or middle name.
            IUser signer = Tests.NHiber.HomeTests.AddUser(db.Home, "sig-no-initials");
            // The signature's UserId ties it to the user just added.
            var signature = new NORROTO.Mock.Signature { UserId = ((NORROTO.NHiber.IUserProxy)signer).UserId, RawData = new byte[] { 1, 2, 3 } };
            string file = LoadDataLetter.LoadSignature(signature, dir, new NORROTO.NHiber.Attachment { Name = "акт сверки" }, null);
            // Spaces in the attachment name become underscores. Then come the signer's last name,
            // two underscores where the initials would be, and .txt.sig.
            Assert.Equal(Path.Combine(dir, "акт_сверки_Иванов__.txt.sig"), file);
            // RawData 1, 2, 3 is written as its base64 text, "AQID".
            Assert.Equal("AQID", File.ReadAllText(file));
        }
    }
}
