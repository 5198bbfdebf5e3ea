/*
 * Tests drive the NORROTO.ActiveX2 control the way a page's script does, passing certificates and
 * attachment contents as base64 text. One test installs a root certificate from base64 once its
 * confirmation dialog is answered by the test. The other posts a message with two base64
 * attachments to a ServiceStandIn service, uploads them part by part, confirms the message and
 * reads the contents back. The class fixture supplies the page user's certificate to every test of
 * the class. Each test instance gets its own temp folder and user id, and Dispose removes both the
 * folder and the control's per-user folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO.ToJavascript;
using Tests.Client;
using Tests.Forms;
using Tests.Kernel;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>The script API's certificate install and base64 attachments under Mono.</summary>
    [Collection("WinForms")]
    public class Base64AttachmentTests : IDisposable, IClassFixture<ScriptApiTests.PageCertificate>
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own temp folder.
        /// </summary>
        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 cert;
        /// <summary>
        /// A random id per instance keeps the per-user folder unique, so Dispose can delete it
        /// without touching another test's data.
        /// </summary>
        readonly string id_User = "u-" + Guid.NewGuid().ToString("N");

        public Base64AttachmentTests(ScriptApiTests.PageCertificate page)
        {
            cert = page.Cert;
        }

        public void Dispose()
        {
            // The control keeps per-user data under Personal/NORROTOActiveX/usr plus the user id.
            // It exists only if the test got far enough to create it, hence the check.
            string userFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NORROTOActiveX", "usr" + id_User);
            if (Directory.Exists(userFolder))
                Directory.Delete(userFolder, true);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CertificateFromBase64IsInstalledAfterTheUserConfirms()
        {
            var ca = TestCertificates.Make(dir, "Root");
            var page = new NORROTO.ActiveX2();
            // The random query string makes the URL unique. Controls given one URL share one API,
            // so this keeps the control apart from other tests' controls.
            page.SetServiceApiUrl("http://127.0.0.1:1/NORROTO/Service.asmx?" + Guid.NewGuid().ToString("N"));
            // This is the current user's Root store, where the test checks for the certificate and
            // then removes it.
            var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            try
            {
                // NORROTO.ActiveX.Common's InstallCertConfirm, named as its type is hidden here (CS0434, see SettingsFormTests).
                string shown = null;
                // The handler is registered before the call because the install shows a modal form
                // that blocks until btnYes is clicked. The form's type name is recorded to check
                // which dialog appeared.
                Ui.WhenShown<Form>(f => { shown = f.GetType().Name; f.Find<Button>("btnYes").PerformClick(); });
                Assert.True(page.InstallCertificateFromBase64(Convert.ToBase64String(ca.RawData), "root"));
                Assert.Equal("InstallCertConfirm", shown);
                store.Open(OpenFlags.ReadWrite);
                Assert.Contains(store.Certificates.Cast<X509Certificate2>(), c => c.Thumbprint == ca.Thumbprint);
                // Taking the certificate out leaves the user's root store as it was before the
                // test.
                store.Remove(ca);
            }
            finally
            {
                store.Close();
                // Runs on failure too, so the shared API's worker thread does not outlive the
                // test.
                page.StopAsyncThread();
            }
        }

        [Fact]
        public void BinaryAttachmentsGivenAsBase64ArePostedAndReadBackEqual()
        {
            // The bytes include 0 and 0xFF, so the comparisons below show the bytes come back
            // unchanged.
            byte[] data = { 0, 1, 2, 0xFF, 0x3A };
            string base64 = Convert.ToBase64String(data);
            using (var service = new ServiceStandIn(dir))
            {
                // Registers the fixture certificate as user id_User. Authenticate by its
                // thumbprint then signs in as that user, who is also the message's recipient.
                service.Register("c-1", "a", id_User, "Иванов", cert);
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    // PrepMessage returns the prepared message text that PrepAttachment and
                    // PostMessage take next. Each PrepAttachment call names one of the FileName
                    // values listed here.
                    string prepared = page.PrepMessage(
                        "<MessageDetails xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Subject>Скан</Subject><State>u</State>" +
                        "<To><Users><RecipientUser><id_User>" + id_User + "</id_User></RecipientUser></Users></To><Body>Сканы</Body><Attachments>" +
                        "<Attachment xsi:type=\"AbsAttachment\"><Name>скан</Name><FileName>:скан.bin</FileName></Attachment>" +
                        "<Attachment xsi:type=\"AbsAttachment\"><Name>лист</Name><FileName>:лист.bin</FileName></Attachment></Attachments></MessageDetails>", true);
                    // The third argument is true for the first attachment and false for the
                    // second. The second is the unencrypted one checked below.
                    page.PrepAttachment(":скан.bin", base64, true, prepared);
                    page.PrepAttachment(":лист.bin", base64, false, prepared);
                    string id_Message = page.PostMessage(prepared);
                    // Each FileToPostInfo gives the Length the upload must reach and the FilePath
                    // of the prepared local file.
                    var files = page.GetAttachmentsToPostInfo(id_Message).Cast<FileToPostInfo>().ToArray();
                    // Posts each attachment, its index given as a string, one part per call. Each
                    // call returns NextPosition, and the inner loop ends when that equals the
                    // file's Length string.
                    for (int n = 0; n < files.Length; n++)
                        for (string position = "0"; position != files[n].Length; )
                            position = page.PostPartOfTheAttachment(id_Message, n.ToString(), position).NextPosition;
                    // Confirmation is expected to succeed only once every part has arrived.
                    // ScriptApiTests shows it returning false while an upload is paused.
                    Assert.True(page.TryToConfirmMessage(id_Message).Result);

                    // Attachment 0 is the encrypted one. Getting the original base64 text back
                    // shows that the upload's encryption and this read's decryption restore the
                    // bytes.
                    Assert.Equal(base64, page.LoadDecryptMessageAttachmentBase64(id_Message, 0));
                    // The unencrypted one is posted as the bytes sent.
                    Assert.Equal(data, File.ReadAllBytes(files[1].FilePath));
                    // The hash the service records for the second received attachment must equal
                    // the hash known for the prepared file.
                    Assert.Equal(files[1].Hash, page.GetReceivedAttachments(id_Message).Cast<ReceivedAttachmentsInfo>().ElementAt(1).Hash);
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }
    }
}
