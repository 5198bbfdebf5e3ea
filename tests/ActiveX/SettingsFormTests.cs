/*
 * Tests the connection settings dialog from start to end. A Settings object with a proxy
 * credential and a timeout is saved through Base.SafeSaveSettings into a temp XDG_CONFIG_HOME. The
 * dialog is then opened by CmdHelper.Invoke("EditSettings"). A WinForms timer finds the open
 * SettingsForm, reads its login, changes the timeout and presses OK. Loading the settings back
 * then shows the saved values and the file's location. Types of NORROTO.ActiveX.Common are created
 * by reflection and used through dynamic.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.Kernel;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>
    /// The control's connection settings dialog as the decryption tool's EditSettings action opens it:
    /// settings.xml (under ApplicationData, here a temp XDG_CONFIG_HOME) is shown, edited and saved on OK.
    /// </summary>
    public class SettingsFormTests
    {
        // NORROTO.ActiveX.Common's namespace NORROTO.ActiveX is hidden here by NORROTO.ActiveX's class NORROTO.ActiveX (CS0434): its types are taken by name.
        static object New(string type) { return Activator.CreateInstance(Type.GetType("NORROTO.ActiveX." + type + ", NORROTO.ActiveX.Common", true)); }

        [Fact]
        public void EditSettingsShowsSettingsXmlAndSavesItOnOk()
        {
            string dir = TestCertificates.TempDir();
            // The old value is kept so finally can restore it; under Mono, ApplicationData follows
            // XDG_CONFIG_HOME.
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            try
            {
                dynamic settings = New("Settings"), credential = New("Credential"), settingsBase = New("Base");
                credential.Login = "proxy-user";
                credential.Password = "пароль";
                settings.ProxyCredential = credential;
                settings.TimeoutSeconds = 30;
                settingsBase.m_Settings = settings;
                // Writes settings.xml, so the dialog opens with these values.
                settingsBase.SafeSaveSettings();
                string shownLogin = null;
                // A WinForms timer ticks on the UI thread through the message loop the modal
                // dialog runs. That lets the handler reach the form while Invoke is blocked.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "SettingsForm");
                    // Ticks before the form opens do nothing, and the timer keeps running.
                    if (form == null) return;
                    // Stopped first so a later tick cannot act on the form again while it closes.
                    timer.Stop();
                    shownLogin = form.Controls.Find("txtProxyLogin", true)[0].Text;
                    form.Controls.Find("txtTimeout", true)[0].Text = "45";
                    ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                };
                timer.Start();

                // CmdHelper is loaded by name from the NORROTOConsole assembly. Its static Invoke
                // returns only after the dialog closes.
                var cmdHelper = System.Reflection.Assembly.Load("NORROTOConsole").GetType("NORROTO.CmdHelper");
                Assert.True((bool)cmdHelper.GetMethod("Invoke").Invoke(null, new object[] { "EditSettings" }));
                timer.Dispose();

                Assert.Equal("proxy-user", shownLogin);
                // A new Base reads from disk, so the checks see what OK saved rather than the
                // objects in memory.
                dynamic saved = New("Base");
                saved.SafeLoadSettings();
                Assert.Equal(45, (int)saved.m_Settings.TimeoutSeconds);
                Assert.Equal("пароль", (string)saved.m_Settings.ProxyCredential.Password);
                // The file lies under SampleVendor/NORROTOActiveX in the config folder.
                Assert.True(File.Exists(Path.Combine(dir, "SampleVendor", "NORROTOActiveX", "settings.xml")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
                Directory.Delete(dir, true);
            }
        }
    }
}
