/*
 * Runs the example page program under mono with a private HOME and temp folder. certmgr first puts
 * the test certificate into that HOME's personal store. The console output must then show that the
 * page signed in, posted and confirmed a letter, and read the attachment text back.
 */
using System;
using System.IO;
using Tests.Client;
using Tests.Crypto;
using Tests.Kernel;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>
    /// The example page (examples/ActiveXPage) run as its own program against the service stand-in,
    /// with its own HOME: the personal store holds the test certificate, the control's folders and settings.
    /// </summary>
    public class ExamplePageTests : IDisposable
    {
        /// <summary>
        /// Climbs four folders up from the test assembly's folder to reach examples/ActiveXPage.
        /// The example's net48 build must exist before this test runs.
        /// </summary>
        static readonly string Exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ExamplePageTests).Assembly.Location), "..", "..", "..", "..", "examples", "ActiveXPage", "bin", "net48", "ActiveXPage.exe"));
        readonly string dir = TestCertificates.TempDir();

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void PageSignsInPostsALetterByPartsAndReadsItsAttachmentBack()
        {
            // Both folders lie under dir, so Dispose removes everything the child processes write.
            string home = Directory.CreateDirectory(Path.Combine(dir, "home")).FullName, tmp = Directory.CreateDirectory(Path.Combine(dir, "tmp")).FullName;
            var cert = TestCertificates.Make(dir, "Page");
            // Adds Page.pfx, key included, with an empty password to the My store of the given
            // HOME, where the example program looks for it.
            DecryptionToolTests.Run(home, tmp, tmp, "certmgr", "-add -c -p \"\" My \"" + Path.Combine(dir, "Page.pfx") + "\"");
            using (var service = new ServiceStandIn(dir))
            {
                // The certificate is registered as u-1, the id the auth:done output check expects.
                service.Register("c-1", "a", "u-1", "Иванов", cert);

                string output = DecryptionToolTests.Run(home, tmp, tmp, "mono", "\"" + Exe + "\" " + service.Url);

                Assert.Contains("certificate " + cert.Thumbprint, output);
                Assert.Contains("event auth:done: id_User=u-1", output);
                Assert.Contains("confirmed True", output);
                Assert.Contains("attachment: Сверка на 1 декабря: долгов нет.", output);
            }
        }
    }
}
