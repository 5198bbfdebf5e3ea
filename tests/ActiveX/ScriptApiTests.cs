/*
 * Tests call the NORROTO.ActiveX2 control's script API as a page would. The PageCertificate
 * fixture makes a certificate with its key and keeps it in the personal store while the class's
 * tests run. Most tests start a ServiceStandIn service in their own temp folder, register that
 * certificate as a user and sign in by thumbprint. They then exercise one area of the API and stop
 * the control's worker thread in finally. Areas covered: setup and URL sharing, signing and
 * encryption, paused part-by-part uploads, signing in on the worker thread, and failures. Dispose
 * restores the static Attachment.BasePathOnClient and deletes the per-user folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using NORROTO.ToJavascript;
using Tests.Client;
using Tests.Crypto;
using Tests.Kernel;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>The script API as a page calls it: through the control NORROTO.ActiveX2 (AXBase : API_handler).</summary>
    public class ScriptApiTests : IDisposable, IClassFixture<ScriptApiTests.PageCertificate>
    {
        /// <summary>The page user's certificate with its key in the personal store, for all tests of the class.</summary>
        public sealed class PageCertificate : IDisposable
        {
            /// <summary>
            /// This folder lives until the fixture's Dispose, after every test of the class.
            /// </summary>
            readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 cert;
            public readonly X509Certificate2 Cert;
            readonly PersonalStore store;

            public PageCertificate()
            {
                Cert = TestCertificates.Make(dir, "Page");
                // PersonalStore is created with the certificate and disposed before the folder is
                // deleted.
                store = new PersonalStore(Cert);
            }

            public void Dispose()
            {
                store.Dispose();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The page's OnEvent function: the control calls its default member with the event's name and data.</summary>
        [DefaultMember("Call")]
        public class Events
        {
            /// <summary>
            /// Holds event names only, in the order they were fired; the data argument is dropped.
            /// </summary>
            public readonly List<string> Fired = new List<string>();
            /// <summary>
            /// Locked because the control can call this from its worker thread, as
            /// AuthenticateInThread does.
            /// </summary>
            public void Call(string name, object data) { lock (Fired) Fired.Add(name); }
        }

        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 cert;
        readonly string id_User = "u-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Attachment.BasePathOnClient is static, shared by the whole process. It is saved here so
        /// Dispose can put it back.
        /// </summary>
        readonly string basePathOnClient = NORROTO.Kernel.Attachment.BasePathOnClient;

        public ScriptApiTests(PageCertificate page)
        {
            cert = page.Cert;
        }

        public void Dispose()
        {
            NORROTO.Kernel.Attachment.BasePathOnClient = basePathOnClient;
            string userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NORROTOActiveX", "usr" + id_User);
            if (Directory.Exists(userFolder))
                Directory.Delete(userFolder, true);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ControlsGivenOneServiceUrlShareOneApiAndAnswerItsSetup()
        {
            // A unique URL, so the two controls share an API only with each other.
            string url = "http://127.0.0.1:1/NORROTO/Service.asmx?" + Guid.NewGuid().ToString("N");
            var first = new NORROTO.ActiveX2();
            var second = new NORROTO.ActiveX2();
            first.SetServiceApiUrl(url);
            second.SetServiceApiUrl(url);
            Assert.Equal(url, first.GetServiceApiUrl());
            // Asked through the second control while the first set the URL, so both answers come
            // from the shared API.
            Assert.Equal("2.4", second.GetVersion());
            Assert.Equal("1.5", second.GetMinorVersion());
            // A page outside the Trusted zone is told so.
            Assert.Contains("should be in zone |Trusted|", first.CheckPermissions(url));
            // As a page does when it leaves: the shared API's worker thread ends.
            first.StopAsyncThread();
            ((IDisposable)first).Dispose();
            ((IDisposable)second).Dispose();
        }

        [Fact]
        public void SignedInPageSignsEncryptsAndDecryptsWithItsCertificate()
        {
            // The sender certificate is never registered with the service. It serves as the
            // untrusted certificate and as the sender of the package below.
            var sender = TestCertificates.Make(dir, "Sender");
            using (var service = new ServiceStandIn(dir))
            {
                service.Register("c-1", "a", id_User, "Иванов", cert);
                var control = new NORROTO.ActiveX2();
                control.SetServiceApiUrl(service.Url);
                try
                {
                    Assert.Equal(id_User, control.Authenticate(cert.Thumbprint).id_User);
                    Assert.Equal("Иванов", control.WhoAmI());
                    Assert.Equal(cert.Thumbprint, control.GetCertificateForConnection().Thumbprint);
                    Assert.Equal("Page", control.GetSubjectNameByThumbprint(cert.Thumbprint));
                    // Takes base64 raw certificates separated by commas and returns one
                    // CheckedCertificate per entry, in order. Only the registered page certificate
                    // is expected to be trusted.
                    var trusted = control.CheckCertificatesByCommaSeparatedRawDataBase64Strings(Convert.ToBase64String(cert.RawData) + "," + Convert.ToBase64String(sender.RawData));
                    Assert.Equal(new[] { true, false }, trusted.Cast<CheckedCertificate>().Select(c => c.Trusted));

                    Assert.Equal("секрет", control.DecryptString(control.EncryptString("секрет")));

                    byte[] data = Encoding.UTF8.GetBytes("данные формы");
                    // The second argument true makes the SignedCms detached, so it is built with
                    // the data that the signature is checked against.
                    var signature = new SignedCms(new ContentInfo(data), true);
                    signature.Decode(Convert.FromBase64String(control.SignBase64DataByCertificateRawDataBase64Strings(Convert.ToBase64String(data), Convert.ToBase64String(cert.RawData))));
                    // With true, only the signature itself is verified; the certificate chain is
                    // not built.
                    signature.CheckSignature(true);
                    Assert.Equal(cert.Thumbprint, signature.SignerInfos[0].Certificate.Thumbprint);

                    var doc = new XmlDocument { PreserveWhitespace = true };
                    doc.LoadXml("<Отчёт><Сумма>1500</Сумма></Отчёт>");
                    var signatureElement = new XmlDocument { PreserveWhitespace = true };
                    // SignXml returns a Signature element. It is appended to the document and
                    // verified there with SignedXml.
                    signatureElement.LoadXml(control.SignXml(doc.OuterXml));
                    doc.DocumentElement.AppendChild(doc.ImportNode(signatureElement.DocumentElement, true));
                    var signedXml = new SignedXml(doc);
                    signedXml.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
                    // Verifies with the given certificate's key, and true skips certificate chain
                    // checks.
                    Assert.True(signedXml.CheckSignature(cert, true));

                    // A letter's package from another sender: its text, and the sender's certificate.
                    byte[] package = NORROTO.Cryptography.Instance.SignAndEncrypt(Encoding.UTF8.GetBytes("текст письма"), sender, new X509Certificate2Collection(cert));
                    Assert.Equal("текст письма", control.DecryptEncryptedUtf8String(Convert.ToBase64String(package)));
                    // The package yields exactly one certificate, the sender's.
                    Assert.Equal(sender.Thumbprint, control.GetCertificateByEncryptedBase64String(Convert.ToBase64String(package)).Cast<Certificate>().Single().Thumbprint);
                }
                finally
                {
                    control.StopAsyncThread();
                }
            }
        }

        [Fact]
        public void AttachmentIsUploadedByPartsWithAPauseConfirmedAndReadBack()
        {
            // 100000 Cyrillic letters, at two UTF-8 bytes each, span far more than one 65535-byte
            // portion.
            string text = new string('а', 100000);
            using (var service = new ServiceStandIn(dir))
            {
                service.Register("c-1", "a", id_User, "Иванов", cert);
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    string prepared = page.PrepMessage(
                        "<MessageDetails xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Subject>Акт</Subject><State>u</State>" +
                        "<To><Users><RecipientUser><id_User>" + id_User + "</id_User></RecipientUser></Users></To><Body>Акт во вложении</Body>" +
                        "<Attachments><Attachment xsi:type=\"AbsAttachment\"><Name>акт</Name><FileName>:акт.txt</FileName></Attachment></Attachments></MessageDetails>", true);
                    page.PrepAttachment("акт.txt", text, true, prepared);
                    string id_Message = page.PostMessage(prepared);
                    // Set after posting and before the first part. The first part's NextPosition
                    // of "65535" shows it took effect.
                    page.SetMaxLoadPortionSize(65535);
                    var file = page.GetAttachmentsToPostInfo(id_Message).Cast<FileToPostInfo>().Single();

                    // Positions are byte offsets written as decimal strings: a part from "0"
                    // returns "65535".
                    Assert.Equal("65535", page.PostPartOfTheAttachment(id_Message, "0", "0").NextPosition);
                    // While paused, a part request returns State "p" and leaves NextPosition where
                    // it was. Confirmation then fails because the attachment is incomplete.
                    page.PausePostPartOfTheAttachment(id_Message, "0");
                    var paused = page.PostPartOfTheAttachment(id_Message, "0", "65535");
                    Assert.Equal(new[] { "p", "65535" }, new[] { paused.State, paused.NextPosition });
                    Assert.False(page.TryToConfirmMessage(id_Message).Result);
                    page.ResumePostPartOfTheAttachment(id_Message, "0");
                    // Continues from the paused position, "65535" then "131070" and so on, until
                    // NextPosition equals file.Length.
                    for (var part = paused; part.NextPosition != file.Length; )
                        part = page.PostPartOfTheAttachment(id_Message, "0", part.NextPosition);
                    // The state query reports the final position without posting anything more.
                    Assert.Equal(file.Length, page.GetStatePostPartOfTheAttachment(id_Message, "0").NextPosition);
                    Assert.Equal(file.Hash, page.GetReceivedAttachments(id_Message).Cast<ReceivedAttachmentsInfo>().Single().Hash);
                    Assert.True(page.TryToConfirmMessage(id_Message).Result);

                    Assert.Equal(text, page.LoadDecryptMessageAttachment(id_Message, 0));
                    // The control keeps the posted message as $$message.xml beside the attachment
                    // file, and its EncryptedPackage holds the encrypted fields.
                    var posted = NORROTO.Kernel.MessageDetails.ReadFromXmlFile(Path.Combine(Path.GetDirectoryName(file.FilePath), "$$message.xml"));
                    // The first decrypted field is the body text.
                    Assert.Equal("Акт во вложении", page.DecryptEncryptedMessageFields(Convert.ToBase64String(posted.EncryptedPackage), cert.Thumbprint).Cast<string>().First());
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        [Fact]
        public void PageSignsInOnTheWorkerThreadAfterAnotherPageStoppedIt()
        {
            using (var service = new ServiceStandIn(dir))
            {
                service.Register("c-1", "a", id_User, "Иванов", cert);
                var left = new NORROTO.ActiveX2();
                // The page set up first, and stopped before the next page is created. The page
                // below must still sign in on the worker thread afterwards.
                left.SetServiceApiUrl(service.Url + "?left");
                left.StopAsyncThread();

                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                var events = new Events();
                // OnEvent takes any object; the DefaultMember attribute on Events lets the control
                // call it like the page's function.
                page.OnEvent = events;
                try
                {
                    page.AuthenticateInThread(cert.Thumbprint);
                    // Polls up to 200 times at 100 ms, about 20 seconds, for auth:done to appear.
                    for (int i = 0; i < 200 && !events.Fired.Contains("auth:done"); i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.Contains("auth:done", events.Fired);
                    // GetAuthInfo returns what the sign-in on the worker thread stored.
                    Assert.Equal(id_User, page.GetAuthInfo().id_User);
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        [Fact]
        public void FailuresReachThePageAsEventsResultsAndErrors()
        {
            using (var service = new ServiceStandIn(dir))
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                var events = new Events();
                page.OnEvent = events;
                try
                {
                    // No certificate with that thumbprint, and one the service does not know yet.
                    Assert.Null(page.Authenticate("nothing"));
                    // This certificate is in the personal store but is not yet registered with the
                    // service.
                    Assert.Null(page.Authenticate(cert.Thumbprint));
                    // Each failed sign-in fires one auth:fail. Only auth events are compared,
                    // since other events can fire too.
                    Assert.Equal(new[] { "auth:fail", "auth:fail" }, events.Fired.Where(e => e.StartsWith("auth")));

                    service.Register("c-1", "a", id_User, "Иванов", cert);
                    Assert.NotNull(page.Authenticate(cert.Thumbprint));
                    // Encrypted for a new certificate that is not in the personal store, so the
                    // control cannot decrypt it.
                    byte[] foreign = NORROTO.Cryptography.Instance.Encrypt(new byte[] { 1, 2, 3 }, TestCertificates.Make(dir, "Other"));
                    Assert.Equal("Ошибка при расшифровании данных!", Assert.Throws<NORROTO.NORROTOException>(() => page.DecryptString(Convert.ToBase64String(foreign))).Message);
                    // A non-numeric attachment number and an empty position come back in
                    // ErrorMessage rather than as exceptions.
                    Assert.Equal("bad attachment number:\"x\"", page.PostPartOfTheAttachment("m", "x", "0").ErrorMessage);
                    Assert.Equal("bad position:\"\"", page.PostPartOfTheAttachment("m", "0", "").ErrorMessage);
                    // An unknown message id gives false.
                    Assert.False(page.TryToConfirmMessage("m").Result);
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }
    }
}
