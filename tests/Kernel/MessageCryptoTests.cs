/*
 * Builds a message as it would be sent and reads it back as the recipient would: fields encrypted
 * into the XML, and an attachment signed and then enveloped. Also covers the algorithm-mismatch
 * and detached-signature paths of Cryptography. Attachment.BasePathOnClient is static, so the test
 * points it at its temp folder and Dispose restores it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using NORROTO;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Kernel
{
    /// <summary>
    /// The message preparation that Connection.PrepMessage (NORROTO.API) joins from these parts: fields
    /// signed and encrypted into EncryptedPackage, attachments into *.p7s.p7m, $$message.xml
    /// written; then read back with the recipient's key.
    /// </summary>
    public class MessageCryptoTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();
        /// <summary>
        /// Saved so that Dispose can put the static back after the test changes it.
        /// </summary>
        readonly string basePathOnClient = Attachment.BasePathOnClient;
        readonly X509Certificate2 sender, recipient, stranger;

        public MessageCryptoTests()
        {
            sender = TestCertificates.Make(dir, "Sender");
            recipient = TestCertificates.Make(dir, "Recipient");
            stranger = TestCertificates.Make(dir, "Stranger");
        }

        public void Dispose()
        {
            Attachment.BasePathOnClient = basePathOnClient;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PreparedMessageIsReadBackWithTheRecipientKey()
        {
            string source = Path.Combine(dir, "акт.txt");
            File.WriteAllText(source, "содержимое вложения");
            var msg = new MessageDetails("Тема", "Текст письма", null, null);
            msg.Attachments = new AttachmentList { new Attachment { Name = "акт", FileName = "акт.txt", Note = "примечание к акту" } };
            var certsTo = new X509Certificate2Collection(recipient);
            // Adding the sender's certificate encrypts the message to the sender as well as to the
            // recipient.
            certsTo.Add(sender);

            Attachment.BasePathOnClient = dir;
            string folder = Attachment.CreateDirectoryForNewMessage();
            // The first folder made under a new, empty base is new0.
            Assert.Equal(Path.Combine(dir, "new0"), folder);

            msg.EncryptMessageFields(sender, certsTo);
            // Clearing the plain fields before writing leaves only the encrypted package in the
            // XML, which the DoesNotContain check relies on.
            msg.ClearDecryptedFields();
            string packed = Path.Combine(folder, "акт.txt" + Attachment.EncryptedFileExtension);
            int size = Cryptography.Instance.SignAndEncryptFile(source, packed, sender, certsTo);
            string xml = Path.Combine(folder, "$$message.xml");
            msg.WriteToXmlFile(xml);

            // SignAndEncryptFile returns the size of the file it wrote.
            Assert.Equal(new FileInfo(packed).Length, size);
            Assert.DoesNotContain("Текст письма", File.ReadAllText(xml));

            var read = MessageDetails.ReadFromXmlFile(xml);
            // After reading, the body stays empty until DecryptMessageFields opens the package
            // with the recipient's key.
            Assert.Null(read.Body);
            MessageDetails.DecryptMessageFields(read, recipient);
            Assert.Equal("Текст письма", read.Body);
            Assert.Equal("примечание к акту", read.Attachments[0].Note);

            // The attachment: enveloped to the recipient, signed by the sender.
            var env = new EnvelopedCms();
            // The outer layer is enveloped to the recipient and holds a SignedCms;
            // CheckSignature(true) verifies the signature without building the certificate chain.
            env.Decode(File.ReadAllBytes(packed));
            env.Decrypt(new X509Certificate2Collection(recipient));
            var signed = new SignedCms();
            signed.Decode(env.ContentInfo.Content);
            signed.CheckSignature(true);
            Assert.Equal(sender.Thumbprint, signed.SignerInfos[0].Certificate.Thumbprint);
            Assert.Equal("содержимое вложения", Encoding.UTF8.GetString(signed.ContentInfo.Content));
        }

        [Fact]
        public void RecipientsOfOtherAlgorithmsAreRefused()
        {
            // A sha1RSA signer may only encrypt to sha1RSA recipients.
            var other = TestCertificates.Make(dir, "Other", "sha256");
            // Cryptography throws a plain Exception whose message names the different algorithms.
            var ex = Assert.Throws<Exception>(() => Cryptography.Instance.SignAndEncrypt(new byte[] { 1 }, sender, new X509Certificate2Collection(other)));
            Assert.Contains("разными алгоритмами", ex.Message);
        }

        [Fact]
        public void DetachedSignatureNamesTheSignerAndFailsOnOtherContent()
        {
            byte[] content = Encoding.UTF8.GetBytes("текст для подписи");
            // The signature is detached: the content is passed separately to VerifySignatureCMS,
            // which returns the signers' certificates.
            byte[] signature = Cryptography.Instance.Sign(content, sender);

            Assert.Equal(sender.Thumbprint, Cryptography.Instance.VerifySignatureCMS(content, signature).Single().Thumbprint);
            // The same signature over different bytes must fail with a CryptographicException
            // rather than return no signer.
            Assert.ThrowsAny<CryptographicException>(() => Cryptography.Instance.VerifySignatureCMS(Encoding.UTF8.GetBytes("другой текст"), signature));
        }
    }
}
