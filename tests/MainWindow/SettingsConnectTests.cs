/*
 * Exercises the connection settings dialog in two ways. SettingsConnectTests builds the form
 * directly, fills it from a mock settings object that holds a stored proxy, edits text boxes found
 * by their current text, and checks what DataSave returns through its ref parameters and what
 * Cancel leaves in the settings. SettingsConnectOpenedTests opens the dialog through the toolbar
 * view's OpenSettingsConnect, over the shared home database collection. Its scripts run once the
 * form is shown, and message box texts are captured. Field initialisers record the global
 * connection URL and the stored service URL, and Dispose writes both back, saves, clears the
 * global certificate and deletes the temporary folder.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using Xunit;

namespace Tests.MainWindow
{
    /// <summary>
    /// The connection settings dialog (Сервис - Настройка соединения, and -open_settings_connect).
    /// </summary>
    public class SettingsConnectTests
    {
        /// <summary>
        /// Builds a mock settings object with the proxy switched on and a known server and port.
        /// The port text "3128" later lets Box find the port field once DataLoad has filled it.
        /// </summary>
        static ISettings StoredProxy()
        {
            ISettings s = new NORROTO.Mock.Settings();
            s.IsProxyUse = true;
            s.ProxyServer = "proxy.local";
            s.ProxyPort = "3128";
            return s;
        }

        /// <summary>
        /// Finds a text box by the text it shows at that moment, so it works only after DataLoad
        /// has filled the fields and only while that text is unique. First throws if no box
        /// matches.
        /// </summary>
        static TextBox Box(Control root, string text)
        {
            return Descendants(root).OfType<TextBox>().First(t => t.Text == text);
        }

        /// <summary>
        /// Yields every control below c depth-first, each parent before its children, recursing
        /// lazily through Controls. c itself is not yielded.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Descendants(x)) yield return y;
            }
        }

        [Fact]
        public void DataSave_returns_the_entries_and_applies_the_proxy()
        {
            ISettings settings = StoredProxy();
            ISettings applied = null;
            using (FormSettingsConnect form = new FormSettingsConnect())
            {
                // The address passed here becomes the service box's text, which is how Box finds
                // that box two lines below.
                form.DataLoad(settings, "http://127.0.0.1:1/old", null, true, false, false);
                // Captures the settings object handed to the proxy delegate, so the test can check
                // that DataSave applies the proxy with this same instance.
                form.SetProxyDelegate(s => applied = s);
                // The padding spaces check that the saved address comes back trimmed.
                Box(form, "http://127.0.0.1:1/old").Text = " http://127.0.0.1:8080/Service.asmx ";
                Box(form, "3128").Text = "8080";

                // Each ref output starts opposite to the expected result (withCert false, auto and
                // offline true), so every assertion proves that DataSave wrote that value.
                string url = null; X509Certificate2 cert = null; bool withCert = false, auto = true, offline = true;
                form.DataSave(settings, ref url, ref cert, ref withCert, ref auto, ref offline);

                Assert.Equal("http://127.0.0.1:8080/Service.asmx", url);
                Assert.True(withCert);
                Assert.False(auto);
                Assert.False(offline);
                // The port typed in the dialog lands in the passed settings object itself.
                Assert.Equal("8080", settings.ProxyPort);
                Assert.Same(settings, applied);
            }
        }

        [Fact]
        public void A_tested_proxy_is_taken_back_when_the_dialog_is_cancelled()
        {
            ISettings settings = StoredProxy();
            string portSeenByTest = null;
            using (FormSettingsConnect form = new FormSettingsConnect())
            {
                form.DataLoad(settings, "http://127.0.0.1:1/", null, false, false, false);
                form.SetProxyDelegate(s => { });
                // The test-connect delegate records the proxy port that the settings hold at the
                // moment of the check, then reports failure. It leaves off untouched.
                form.SetTestConnectDelegate((X509Certificate2 c, IWin32Window o, ref bool off) => { portSeenByTest = settings.ProxyPort; return false; });
                // PerformClick does nothing on a button that cannot be selected, so the form has
                // to be visible first.
                form.Show();
                Box(form, "3128").Text = "9999";
                // Pressing the check button runs the test-connect delegate set above.
                Descendants(form).OfType<Button>().First(b => b.Text == "Проверить").PerformClick();
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }
            // 9999 seen during the check but 3128 after Cancel shows that the typed proxy was
            // applied only for the check and rolled back when the dialog was cancelled.
            Assert.Equal("9999", portSeenByTest);
            Assert.Equal("3128", settings.ProxyPort);
            Assert.Equal("proxy.local", settings.ProxyServer);
        }
    }

    /// <summary>
    /// The dialog as the start-up and the menu open it (Correspondence.Views.ToolbarView.OpenSettingsConnect), over the local
    /// database's settings.
    /// </summary>
    [Collection("Home")]
    public class SettingsConnectOpenedTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh temporary folder, which Dispose removes.
        /// </summary>
        readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        /// <summary>
        /// Captured before each test so Dispose can restore the global connection URL and the
        /// stored service URL.
        /// </summary>
        readonly string url = global::Client.Client.ConnectionUrl;
        readonly string stored = SettingsHelper.Instance.UrlNORROTOService;

        /// <summary>
        /// The home database fixture is taken only so the collection's shared database is open; the
        /// parameter is not kept.
        /// </summary>
        public SettingsConnectOpenedTests(Tests.NHiber.HomeDatabase db)
        {
        }

        public void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            SettingsHelper.Instance.UrlNORROTOService = stored;
            // Saved again so the settings store also holds the restored address, not only the
            // in-memory value.
            SettingsHelper.Instance.Save();
            Global.certificate = null;
            System.IO.Directory.Delete(dir, true);
        }

        /// <summary>
        /// Clicks a button found by its control name rather than its text.
        /// </summary>
        static void Click(Control form, string name)
        {
            Tests.Forms.Ui.Find<Button>(form, name).PerformClick();
        }

        [Fact]
        public void OkRefusesAnAddressThatIsNoHttpUrlAndKeepsTheDialogOpen()
        {
            string webService = string.Empty;
            X509Certificate2 certificate = null;
            bool openAfterRefusal = false;
            using (var boxes = new Tests.Forms.MessageBoxes())
            {
                // The script is registered before the call that opens the dialog, and it runs when
                // the dialog is shown.
                Tests.Forms.Ui.WhenShown<FormSettingsConnect>(f =>
                {
                    foreach (string typed in new[] { "", "127.0.0.1/NORROTO/Service.asmx", "ftp://127.0.0.1/NORROTO" })
                    {
                        Tests.Forms.Ui.Find<TextBox>(f, "tbService").Text = typed;
                        Click(f, "bOk");
                        // Overwritten on each pass, so only the state after the last refusal
                        // reaches the assertion.
                        openAfterRefusal = f.Visible && f.DialogResult == DialogResult.None;
                    }
                    // An https address is accepted, and OK then closes the dialog.
                    Tests.Forms.Ui.Find<TextBox>(f, "tbService").Text = "https://service.example/NORROTO/Service.asmx";
                    Click(f, "bOk");
                });
                Correspondence.Views.ToolbarView.OpenSettingsConnect(ref webService, ref certificate, IntPtr.Zero);
                Assert.Equal(3, boxes.Texts.Count(t => t.Contains("http://")));
            }
            Assert.True(openAfterRefusal);
            Assert.Equal("https://service.example/NORROTO/Service.asmx", webService);
            // Accepting also stores the address in the settings.
            Assert.Equal(webService, SettingsHelper.Instance.UrlNORROTOService);
        }

        [Fact]
        public void CheckTestsTheTypedAddressAndAlwaysReports()
        {
            var cert = Tests.Kernel.TestCertificates.Make(dir, "me");
            // A starting address that cannot be reached. The final assertion shows that checking
            // and cancelling with another address leaves this value unchanged.
            global::Client.Client.ConnectionUrl = "http://127.0.0.1:1/NORROTO/Service.asmx";
            using (var service = new Tests.Client.ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(cert))
            using (var boxes = new Tests.Forms.MessageBoxes())
            {
                service.Register("c-1", "o", "u-1", "Иванов", cert);
                // Opens the dialog twice, first with no certificate and then with the registered
                // one.
                foreach (X509Certificate2 chosen in new[] { null, cert })
                {
                    string webService = global::Client.Client.ConnectionUrl;
                    X509Certificate2 certificate = chosen;
                    Tests.Forms.Ui.WhenShown<FormSettingsConnect>(f =>
                    {
                        Tests.Forms.Ui.Find<TextBox>(f, "tbService").Text = service.Url;
                        Click(f, "bTest");
                        Click(f, "bCancel");
                    });
                    Correspondence.Views.ToolbarView.OpenSettingsConnect(ref webService, ref certificate, IntPtr.Zero);
                }
                // Without a certificate the check reports that none is chosen; with one the
                // connection succeeds. That gives one message for each pass, in this order.
                Assert.Equal(new[] { "Не выбран сертификат для авторизации", "Соединение установлено." }, boxes.Texts.ToArray());
            }
            Assert.Equal("http://127.0.0.1:1/NORROTO/Service.asmx", global::Client.Client.ConnectionUrl);
        }

        [Fact]
        public void AboutShowsTheProgramAndItsVersion()
        {
            string shown = null;
            Tests.Forms.Ui.WhenShown<About>(f =>
            {
                // The product and version labels joined with a space, to match the expected
                // string.
                shown = Tests.Forms.Ui.Find<Label>(f, "lblProduct").Text + " " + Tests.Forms.Ui.Find<Label>(f, "lblVersion").Text;
                Click(f, "bOk");
            });
            About.ShowModal(null);
            // The version label is expected to carry the word Версия before the version number.
            Assert.Equal(Application.ProductName + " Версия " + Application.ProductVersion, shown);
        }
    }
}
