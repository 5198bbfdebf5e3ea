using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using NORROTO;
using Tests.Kernel;
using Xunit;

namespace Tests.Crypto
{
    /// <summary>
    /// The decryption tool (005, NORROTOConsole.exe) run as a program: its own HOME (personal store,
    /// documents, settings), TMPDIR and PATH, no display (an error box fails at once instead of
    /// waiting) and a time limit. Mono 6.8 does not hand documents, folders or URLs to xdg-open
    /// (Process.Start fails on them), so the opening after the decryption fails here; programs
    /// started by name (iexplore.exe) are found in PATH.
    /// </summary>
    public class DecryptionToolTests : IDisposable
    {
        readonly string dir = TestCertificates.TempDir();
        readonly string home, tmp, bin;

        public DecryptionToolTests()
        {
            home = Directory.CreateDirectory(Path.Combine(dir, "home")).FullName;
            tmp = Directory.CreateDirectory(Path.Combine(dir, "tmp")).FullName;
            bin = Directory.CreateDirectory(Path.Combine(dir, "bin")).FullName;
        }

        public void Dispose() { Directory.Delete(dir, true); }

        string Run(string program, params string[] args)
        {
            return Run(home, tmp, bin, program, string.Join(" ", args.Select(a => "\"" + a + "\"")));
        }

        /// <summary>Runs a program with the given HOME, TMPDIR and PATH folder, no display, and a time limit; returns its output.</summary>
        internal static string Run(string home, string tmp, string bin, string program, string args)
        {
            var psi = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["TMPDIR"] = tmp;
            psi.EnvironmentVariables["PATH"] = bin + ":" + Environment.GetEnvironmentVariable("PATH");
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            psi.EnvironmentVariables.Remove("DISPLAY");
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Close();
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEndAsync().Result;
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    throw new TimeoutException(program + " " + psi.Arguments);
                }
                return output + err.Result;
            }
        }

        string Tool(string arg)
        {
            return Run("mono", Path.Combine(Path.GetDirectoryName(typeof(DecryptionToolTests).Assembly.Location), "NORROTOConsole.exe"), arg);
        }

        [Fact]
        public void DecryptsAndVerifiesTheFileIntoTheTempFolder()
        {
            var sender = TestCertificates.Make(dir, "Sender");
            var reader = TestCertificates.Make(dir, "Reader");
            Run("certmgr", "-add", "-c", "-p", "", "My", Path.Combine(dir, "Reader.pfx"));
            string plain = Path.Combine(dir, "акт.pdf"), mine = Path.Combine(dir, "акт.pdf.p7s.p7m"), foreign = Path.Combine(dir, "чужой.pdf.p7s.p7m");
            File.WriteAllText(plain, "содержимое акта");
            Cryptography.Instance.SignAndEncryptFile(plain, mine, sender, new X509Certificate2Collection(reader));
            Cryptography.Instance.SignAndEncryptFile(plain, foreign, reader, new X509Certificate2Collection(sender));

            string output = Tool(mine);
            Assert.Equal("содержимое акта", File.ReadAllText(Path.Combine(tmp, "акт.pdf")));
            Assert.Contains("открываю расшифрованный файл", output);

            // Only the encryption extension after the document's own: the document keeps its extension.
            string single = Path.Combine(dir, "счёт.pdf.p7m");
            Cryptography.Instance.SignAndEncryptFile(plain, single, sender, new X509Certificate2Collection(reader));
            Tool(single);
            Assert.Equal("содержимое акта", File.ReadAllText(Path.Combine(tmp, "счёт.pdf")));

            // Not encrypted to a key of the store: CRYPT_E_NO_DECRYPT_CERT, nothing written.
            output = Tool(foreign);
            Assert.False(File.Exists(Path.Combine(tmp, "чужой.pdf")));
            Assert.Contains((unchecked((int)0x8009200C)).ToString(), output);
        }

        [Fact]
        public void ClearMessagesDeletesTheMessagesFolder()
        {
            string messages = Directory.CreateDirectory(Path.Combine(home, "NORROTOActiveX", "new0")).FullName;
            File.WriteAllText(Path.Combine(messages, "$$message.xml"), "<x/>");

            Tool("ClearMessages");

            Assert.False(Directory.Exists(Path.Combine(home, "NORROTOActiveX")));
        }

        [Fact]
        public void OpenLogsNamesTheFolderOfTheToolsLog()
        {
            // Mono cannot open the folder (Process.Start fails on it); the tool has logged the action there.
            Tool("OpenLogs");

            Assert.Contains("OpenLogs {", File.ReadAllText(Path.Combine(home, ".config", "Selnoria", "NORROTOActiveX", "logs", "NORROTOConsoleApp.log")));
        }

        [Theory]
        [InlineData("TraceSystemConsole")]
        [InlineData("TraceSystem")]
        public void TraceSystemWritesTheSystemInformation(string action)
        {
            string output = Tool(action);

            string text = action == "TraceSystem" ? File.ReadAllText(Path.Combine(tmp, "norroto_activex_sysinfo.txt")) : output;
            Assert.Contains("ActiveX version", text);
            // Without the trusted zone keys (no Internet Explorer) the report still reaches its end.
            Assert.Matches("can not open subkey|Security_HKLM_only", text);
        }

        [Theory]
        [InlineData("OpenUrlCryptoweb", "https://product.example")]
        [InlineData("OpenUrlCryptowebDemo", "http://demo.product.example")]
        public void WebPagesOpenInTheBrowser(string action, string url)
        {
            string opened = Path.Combine(dir, "opened.txt");
            File.WriteAllText(Path.Combine(bin, "iexplore.exe"), "#!/bin/sh\necho \"$@\" > \"" + opened + "\"\n");
            Run("chmod", "+x", Path.Combine(bin, "iexplore.exe"));

            Tool(action);

            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(url, File.ReadAllText(opened).Trim());
        }
    }
}
