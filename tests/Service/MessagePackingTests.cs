/*
 * Exercises Connection.CreatePKCS7FileForAttachment with self-signed certificates made by the
 * openssl command line in a temporary folder. The success test unwraps the produced file with
 * EnvelopedCms and SignedCms to check the content and the signer. The other test checks that an
 * absent attachment file raises NORROTOException. Each test instance gets its own folder, and
 * Dispose deletes it with its contents.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using NORROTO.API;
using Xunit;

namespace Tests.Service
{
    /// <summary>
    /// Preparing a letter: each attachment to encrypt is signed by the sender and encrypted to the
    /// recipients into a .p7s.p7m file beside the letter, which a recipient's key opens again.
    /// </summary>
    public class MessagePackingTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID-named folder for each test class instance keeps the generated keys and
        /// files of separate runs apart.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "pack-" + Guid.NewGuid().ToString("N"));

        public MessagePackingTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        void OpenSsl(string args)
        {
            // openssl runs in the test folder, so the relative key, certificate and PFX names in
            // the arguments are created there.
            var p = System.Diagnostics.Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true, WorkingDirectory = dir });
            // Standard error is drained before waiting so that a full pipe cannot block openssl;
            // neither its text nor the exit code is checked.
            p.StandardError.ReadToEnd();
            p.WaitForExit();
        }

        /// <summary>An RSA certificate signed with sha1RSA and its key, as a PFX Mono reads.</summary>
        X509Certificate2 MakeCertificate(string name)
        {
            // Makes a self-signed two-day certificate with an unencrypted key, then exports it as
            // a PFX with password 1 and SHA-1/3DES protection, and loads it with an exportable
            // private key.
            OpenSsl("req -x509 -sha1 -newkey rsa:2048 -nodes -days 2 -subj /CN=" + name + " -keyout " + name + ".key -out " + name + ".crt");
            OpenSsl("pkcs12 -export -in " + name + ".crt -inkey " + name + ".key -out " + name + ".pfx -passout pass:1 -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            return new X509Certificate2(Path.Combine(dir, name + ".pfx"), "1", X509KeyStorageFlags.Exportable);
        }

        [Fact]
        public void AttachmentIsSignedAndEncryptedToTheRecipients()
        {
            var sender = MakeCertificate("sender");
            var recipient = MakeCertificate("recipient");
            string src = Path.Combine(dir, "report.txt");
            byte[] content = System.Text.Encoding.UTF8.GetBytes("отчёт за квартал");
            File.WriteAllBytes(src, content);
            string outDir = Path.Combine(dir, "new1");
            Directory.CreateDirectory(outDir);
            var att = new NORROTO.Kernel.AbsAttachment { Name = "report", FileName = "report.txt", FullFileName = src, IsEncrypt = true };

            var conn = new Connection(new NORROTO.WEB.Kernel());
            // The recipient collection holds public-only copies made from RawData, so the private
            // keys stay with the test; the sender is among the recipients as well.
            conn.CreatePKCS7FileForAttachment(sender, new X509Certificate2Collection(new[] { new X509Certificate2(recipient.RawData), new X509Certificate2(sender.RawData) }), outDir, att);

            // The attachment is rewritten in place: its file name gains .p7s.p7m, its full path
            // moves into outDir, and its size becomes the packed file's length.
            Assert.Equal("report.txt.p7s.p7m", att.FileName);
            Assert.Equal(Path.Combine(outDir, "report.txt.p7s.p7m"), att.FullFileName);
            byte[] packed = File.ReadAllBytes(att.FullFileName);
            Assert.Equal(packed.Length, att.Size);

            var env = new EnvelopedCms();
            env.Decode(packed);
            // The recipient's certificate with its private key opens the envelope, and the content
            // inside is the signed message.
            env.Decrypt(new X509Certificate2Collection(recipient));
            var signed = new SignedCms();
            signed.Decode(env.ContentInfo.Content);
            // Passing true verifies the signature alone, without building a chain for the
            // self-signed sender certificate.
            signed.CheckSignature(true);
            Assert.Equal(content, signed.ContentInfo.Content);
            Assert.Equal(sender.Thumbprint, signed.SignerInfos[0].Certificate.Thumbprint);
        }

        [Fact]
        public void MissingAttachmentFileIsReported()
        {
            var att = new NORROTO.Kernel.AbsAttachment { Name = "x", FileName = "x.txt", FullFileName = Path.Combine(dir, "x.txt"), IsEncrypt = true };
            var conn = new Connection(new NORROTO.WEB.Kernel());
            // The file does not exist in the folder, so the call throws even with no signer and no
            // recipients.
            Assert.Throws<NORROTO.NORROTOException>(() => conn.CreatePKCS7FileForAttachment(null, new X509Certificate2Collection(), dir, att));
        }
    }
}
