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
        static ISettings StoredProxy()
        {
            ISettings s = new NORROTO.Mock.Settings();
            s.IsProxyUse = true;
            s.ProxyServer = "proxy.local";
            s.ProxyPort = "3128";
            return s;
        }

        static TextBox Box(Control root, string text)
        {
            return Descendants(root).OfType<TextBox>().First(t => t.Text == text);
        }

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
                form.DataLoad(settings, "http://127.0.0.1:1/old", null, true, false, false);
                form.SetProxyDelegate(s => applied = s);
                Box(form, "http://127.0.0.1:1/old").Text = " http://127.0.0.1:8080/Service.asmx ";
                Box(form, "3128").Text = "8080";

                string url = null; X509Certificate2 cert = null; bool withCert = false, auto = true, offline = true;
                form.DataSave(settings, ref url, ref cert, ref withCert, ref auto, ref offline);

                Assert.Equal("http://127.0.0.1:8080/Service.asmx", url);
                Assert.True(withCert);
                Assert.False(auto);
                Assert.False(offline);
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
                form.SetTestConnectDelegate((X509Certificate2 c, IWin32Window o, ref bool off) => { portSeenByTest = settings.ProxyPort; return false; });
                form.Show();
                Box(form, "3128").Text = "9999";
                Descendants(form).OfType<Button>().First(b => b.Text == "Проверить").PerformClick();
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }
            Assert.Equal("9999", portSeenByTest);
            Assert.Equal("3128", settings.ProxyPort);
            Assert.Equal("proxy.local", settings.ProxyServer);
        }
    }
}
