/*
 * Covers a letter round trip over NORROTO.API connections to a ServiceStandIn process. The sender
 * prepares and posts a letter with an encrypted attachment. The recipient lists the letter,
 * decrypts its fields and saves the attachment, while a third registered user sees nothing. SignIn
 * and WithSenderAndRecipient are shared with the other client tests: SignIn turns a certificate
 * into a ready connection, and WithSenderAndRecipient registers two users and passes both
 * connections and the recipient's certificate to a test body.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Client
{
    /// <summary>A letter with an attachment, prepared and posted through NORROTO.API's connection to the service stand-in, read by its recipient.</summary>
    public class PostLetterTests : IDisposable
    {
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        /// <summary>
        /// Attachment.BasePathOnClient is static, so its value is kept here for Dispose to restore
        /// after the test points it at its own folder.
        /// </summary>
        readonly string basePathOnClient = Attachment.BasePathOnClient;

        public void Dispose()
        {
            Attachment.BasePathOnClient = basePathOnClient;
            Directory.Delete(dir, true);
        }

        /// <summary>Signs in as the program does, with the token opened by the certificate's key (crypt32's part).</summary>
        internal static NORROTO.API.Connection SignIn(ServiceStandIn service, X509Certificate2 cert)
        {
            // A new kernel is aimed at the given process's Url, so every connection built here
            // talks to that port.
            var kernel = new NORROTO.WEB.Kernel();
            kernel.service.Url = service.Url;
            var connection = new NORROTO.API.Connection(kernel);
            var env = new EnvelopedCms();
            // Authenticate returns a CMS enveloped blob for cert, and decrypting it needs the
            // certificate's private key; the inner content is the token.
            env.Decode(kernel.Authenticate(cert));
            env.Decrypt(new X509Certificate2Collection(cert));
            // The token, the permissions and the certificate are set straight on the connection's
            // fields. Authorize can only run once the token is known, and every later call on the
            // connection relies on this state.
            connection.m_AuthorizedToken = env.ContentInfo.Content;
            connection.m_Permissions = kernel.Authorize(connection.m_AuthorizedToken);
            connection.m_Certificate = cert;
            return connection;
        }

        /// <summary>The service stand-in with a sender (c-1, u-s) and a recipient (c-2, u-r), both signed in.</summary>
        internal static void WithSenderAndRecipient(Action<NORROTO.API.Connection, NORROTO.API.Connection, X509Certificate2> test)
        {
            var dir = Tests.Kernel.TestCertificates.TempDir();
            var sender = Tests.Kernel.TestCertificates.Make(dir, "sender");
            var recipient = Tests.Kernel.TestCertificates.Make(dir, "recipient");
            using (var service = new ServiceStandIn(dir))
            {
                service.Register("c-1", "a", "u-s", "Отправитель", sender);
                service.Register("c-2", "a", "u-r", "Получатель", recipient);
                // Both connections are built before the body runs, and the service process is
                // stopped when the body returns or throws.
                test(SignIn(service, sender), SignIn(service, recipient), recipient);
            }
        }

        [Fact]
        public void PostedLetterIsReadByItsRecipientOnly()
        {
            var sender = Tests.Kernel.TestCertificates.Make(dir, "sender");
            var recipient = Tests.Kernel.TestCertificates.Make(dir, "recipient");
            var stranger = Tests.Kernel.TestCertificates.Make(dir, "stranger");
            string source = Path.Combine(dir, "акт.txt");
            File.WriteAllText(source, "содержимое вложения");
            using (var service = new ServiceStandIn(dir))
            {
                service.Register("c-1", "a", "u-s", "Отправитель", sender);
                service.Register("c-2", "a", "u-r", "Получатель", recipient);
                service.Register("c-3", "a", "u-x", "Посторонний", stranger);
                var from = SignIn(service, sender);

                var msg = new MessageDetails("Тема", "Текст письма", null, null);
                msg.To = new RecipientsInfo(new RecipientUserList { new RecipientUser("u-r") });
                // IsEncrypt marks the attachment for encryption. BasePathOnClient is set and
                // created before PrepMessage, which runs with that folder in place.
                msg.Attachments = new AttachmentList { new AbsAttachment(new FileInfo(source)) { Name = "акт", IsEncrypt = true } };
                Attachment.BasePathOnClient = Path.Combine(dir, "out");
                Directory.CreateDirectory(Attachment.BasePathOnClient);
                // The letter is prepared before Post. The saved attachment below is signed and
                // then encrypted, as its .p7s.p7m name and the order of decoding show.
                from.PrepMessage(msg, true);
                Assert.True(from.Post(msg));
                Assert.False(string.IsNullOrEmpty(msg.id_Message));

                var to = SignIn(service, recipient);
                var list = to.GetMessagesToSynchronize(DateTime.MinValue, 10, 0);
                Assert.Equal(new[] { msg.id_Message }, list.Select(m => m.id_Message).ToArray());
                var got = to.GetMessageDetails(msg.id_Message);
                // Body comes back null until DecryptMessageFields runs with the recipient's
                // certificate and its key.
                Assert.Null(got.Body);
                MessageDetails.DecryptMessageFields(got, recipient);
                Assert.Equal("Текст письма", got.Body);
                Assert.Equal("u-s", got.From.id_User);

                string inbox = Path.Combine(dir, "in");
                Directory.CreateDirectory(inbox);
                // Index 0 is the letter's only attachment. The file is written under its original
                // name with .p7s.p7m added.
                to.SaveAttachment(msg.id_Message, 0, inbox);
                var env = new EnvelopedCms();
                // The layers are unwrapped from the outside in. The enveloped layer is decrypted
                // with the recipient's key, and its content is decoded as SignedCms. The signature
                // is checked with verifySignatureOnly true, so the test certificate's chain is not
                // validated. Finally the signer is compared with the sender.
                env.Decode(File.ReadAllBytes(Path.Combine(inbox, "акт.txt.p7s.p7m")));
                env.Decrypt(new X509Certificate2Collection(recipient));
                var signed = new SignedCms();
                signed.Decode(env.ContentInfo.Content);
                signed.CheckSignature(true);
                Assert.Equal(sender.Thumbprint, signed.SignerInfos[0].Certificate.Thumbprint);
                Assert.Equal("содержимое вложения", Encoding.UTF8.GetString(signed.ContentInfo.Content));

                var other = SignIn(service, stranger);
                // The stranger is registered but is not a recipient: there is nothing to
                // synchronise, and asking for the letter by its id throws.
                Assert.Equal(0, other.GetMessagesToSynchronize(DateTime.MinValue, 10, 0).Count);
                Assert.ThrowsAny<Exception>(() => other.GetMessageDetails(msg.id_Message));
            }
        }
    }
}
