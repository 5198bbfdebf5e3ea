/*
 * Exercises the Diadoc connection against a local DiadocApi that reads organization JSON files
 * from a storage folder, and checks the rules that stop message preparation. Each test gets its
 * own temporary folder, which Dispose deletes, and a throwaway self-signed certificate made by
 * openssl. The main test calls the connection in this order: set the certificate, authenticate,
 * look up an organization, prepare a message from attachments and signatures, post it, then read
 * back the content, the call log and the document state.
 */
using System;
using System.Diagnostics;
using System.IO;
using Diadoc.Api;
using Diadoc.Api.Proto.Events;
using NORROTO.Kernel;
using Xunit;

namespace Tests.Service
{
    /// <summary>The Diadoc connection prepares a message from signed attachments and posts it to the SDK stand-in.</summary>
    public class DiadocConnectionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder name; each
        /// test creates the folder itself before using it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "diadoc-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Makes a self-signed RSA certificate valid for two days and returns it in DER form,
        /// writing the private key next to it as key.pem. Standard error is redirected and read to
        /// the end before the wait, so openssl's progress output cannot fill the pipe and hold up
        /// WaitForExit. This needs openssl on the PATH and an existing dir.
        /// </summary>
        static byte[] MakeCertificate(string dir)
        {
            string der = Path.Combine(dir, "cert.der");
            var p = Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=diadoc-test -outform DER -keyout \"" + Path.Combine(dir, "key.pem") + "\" -out \"" + der + "\"") { UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            return File.ReadAllBytes(der);
        }

        [Fact]
        public void PrepMessageAndPostIt()
        {
            string storage = Path.Combine(dir, "storage");
            Directory.CreateDirectory(Path.Combine(storage, "organizations"));
            // Two organizations with one box each; the second one's INN is used below to look up
            // box-b.
            File.WriteAllText(Path.Combine(storage, "organizations", "a.json"), "{\"Inn\":\"7700000001\",\"Boxes\":[{\"BoxId\":\"box-a\"}]}");
            File.WriteAllText(Path.Combine(storage, "organizations", "b.json"), "{\"Inn\":\"7700000002\",\"Boxes\":[{\"BoxId\":\"box-b\"}]}");
            string files = Path.Combine(dir, "files");
            Directory.CreateDirectory(files);
            byte[] content = System.Text.Encoding.UTF8.GetBytes("contract text");
            File.WriteAllBytes(Path.Combine(files, "contract.txt"), content);

            // The connection works on a DiadocApi that reads the storage folder; the certificate
            // is set before Authenticate is called.
            var conn = new DiadocConnection(new DiadocApi(DiadocConnectionAuthInfo.ApiClientId, storage, null), null);
            conn.CurrentCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(MakeCertificate(dir));
            Assert.True(conn.Authenticate());
            Assert.Equal("box-b", conn.GetOrganizationByInn("7700000002").Boxes[0].BoxId);

            // The single attachment is marked IsSign, and the one signature belongs to u-1, the
            // same user PrepMessage is given, and points at it through AttachmentNumber 0. The
            // asserts below expect one nonformalized document that asks for the recipient's
            // signature.
            var atts = new AttachmentList { new NORROTO.Kernel.Attachment { Name = "contract", FileName = "contract.txt", AttachmentType = "n", IsSign = true, Note = "note" } };
            var sigs = new SignatureList { new MessageSignature { Signer = new Signer { id_User = "u-1" }, AttachmentNumber = 0, RawData = new byte[] { 5, 6, 7 } } };
            var msg = conn.PrepMessage("box-a", "box-b", atts, sigs, files, "u-1");
            Assert.Single(msg.NonformalizedDocuments);
            Assert.True(msg.NonformalizedDocuments[0].NeedRecipientSignature);

            var info = new DiadocPostedMessageInfo();
            // info is filled through ref with the message id and one attachment id per document;
            // those ids then read the stored bytes back from the recipient's box.
            Assert.True(conn.PostMessageToDiadoc(msg, ref info));
            Assert.Single(info.id_Diadoc_Attachments);
            Assert.Equal(content, conn.GetEntityContent("box-b", info.id_Diadoc, info.id_Diadoc_Attachments[0]));
            // the call log keeps the content only as its length and hash
            Assert.DoesNotContain(Convert.ToBase64String(content), conn.logInfo[0].InData[1]);

            string state = null;
            // The state is read from the sender's box, box-a. The document still waits for the
            // recipient's signature, so it is not finished and the ref state names that wait.
            var doc = conn.GetMessageInfo("box-a", info.id_Diadoc, info.id_Diadoc_Attachments[0]).DocumentInfo;
            Assert.False(conn.MessageStateIsFinished(doc, true, "m-1", ref state));
            Assert.Equal("OutboundWaitingForRecipientSignature", state);
        }

        [Fact]
        public void FailedCounteragentPageIsLogged()
        {
            Directory.CreateDirectory(dir); // a storage without organizations: the service fails the page request
            var conn = new DiadocConnection(new DiadocApi(DiadocConnectionAuthInfo.ApiClientId, dir, null), null);
            conn.CurrentCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(MakeCertificate(dir));
            Assert.True(conn.Authenticate());
            // A failed counteragent page gives null rather than an exception, and leaves exactly
            // one log entry, which has its Error set.
            Assert.Null(conn.GetCounteragents("box-a"));
            Assert.NotNull(Assert.Single(conn.logInfo).Error);
        }

        [Fact]
        public void MissingAttachmentFileStopsThePreparation()
        {
            Directory.CreateDirectory(dir);
            // No API is given, so the failure has to come from PrepMessage's own checks before any
            // service call; contract.txt was never written to dir.
            var conn = new DiadocConnection(null, null);
            var atts = new AttachmentList { new NORROTO.Kernel.Attachment { Name = "contract", FileName = "contract.txt", AttachmentType = "n" } };
            var sigs = new SignatureList { new MessageSignature { Signer = new Signer { id_User = "u-1" }, AttachmentNumber = 0, RawData = new byte[] { 5, 6, 7 } } };
            Assert.Throws<NORROTO.NORROTOException>(() => conn.PrepMessage("box-a", "box-b", atts, sigs, dir, "u-1"));
        }

        [Fact]
        public void MissingSignatureStopsThePreparation()
        {
            Directory.CreateDirectory(dir);
            var conn = new DiadocConnection(null, null);
            // The only signature belongs to u-2 and has no RawData, while the user passed in is
            // u-1; PrepMessage is expected to throw the program's exception.
            var atts = new AttachmentList { new NORROTO.Kernel.Attachment { Name = "contract", FileName = "contract.txt", AttachmentType = "i" } };
            var sigs = new SignatureList { new MessageSignature { Signer = new Signer { id_User = "u-2" }, AttachmentNumber = 0 } };
            Assert.Throws<NORROTO.NORROTOException>(() => conn.PrepMessage("box-a", "box-b", atts, sigs, dir, "u-1"));
        }
    }
}
