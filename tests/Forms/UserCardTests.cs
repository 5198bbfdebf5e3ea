using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Correspondence;
using NORROTO;
using Tests.Client;
using Xunit;

namespace Tests.Forms
{
    /// <summary>
    /// A form used online, by a user signed in to the service stand-in as the program signs in; what the
    /// tests change in the program's statics is put back.
    /// </summary>
    public abstract class SignedInFormTests : IDisposable
    {
        protected readonly Tests.NHiber.HomeDatabase db;
        protected readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        readonly string url = global::Client.Client.ConnectionUrl;
        readonly string dbPath = SettingsHelper.Instance.DBPath;
        readonly bool offline = Global.OfflineMode;

        protected SignedInFormTests(Tests.NHiber.HomeDatabase db)
        {
            this.db = db;
        }

        public virtual void Dispose()
        {
            global::Client.Client.ConnectionUrl = url;
            SettingsHelper.Instance.DBPath = dbPath;
            Global.OfflineMode = offline;
            Global.certificate = null;
            CurrentSender.Sender = null;
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The sign-in: the certificate is the sign-in window's choice (WPF, not shown under Mono); the facade's
        /// Authenticate makes the user the current sender.
        /// </summary>
        internal IUser SignIn(ServiceStandIn service, System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            Global.certificate = cert;
            IUser user = SynchronizationTests.SignIn(db, service, cert);
            Global.OfflineMode = false;
            return user;
        }
    }

    /// <summary>The user's card (Correspondence FormUser) saved online, against the service stand-in.</summary>
    [Collection("Home")]
    public class UserCardTests : SignedInFormTests
    {
        public UserCardTests(Tests.NHiber.HomeDatabase db) : base(db)
        {
        }

        [Fact]
        public void TheCardOfTheUserIsSavedOnTheService()
        {
            var cert = Tests.Kernel.TestCertificates.Make(dir, "me");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(cert))
            using (var boxes = new MessageBoxes())
            {
                service.Register("c-1", "o", "u-1", "Иванов", cert);
                IUser user = SignIn(service, cert);

                Ui.WhenShown<FormUser>(f =>
                {
                    f.Find<TextBox>("txtEmail").Text = "petrov@example.org";
                    f.Find<Button>("btnOK").PerformClick();
                });
                // As the main window's "my details" opens it for a user who is no administrator (ToolbarView.cs:1440).
                using (FormUser form = new FormUser())
                {
                    form.DataLoad(db.Home.GetUserInSession(user));
                    form.ReadOnly = Global.OfflineMode;
                    form.IsMyInfo = true;
                    form.ShowDialog();
                }

                Assert.Empty(boxes.Texts);
                var stored = PostLetterTests.SignIn(service, cert).GetUserDetails("u-1");
                Assert.Equal("petrov@example.org", stored.Email);
            }
        }
    }

    /// <summary>The subscriber's card (Correspondence FormClient) online: the contracts its editor lists.</summary>
    [Collection("Home")]
    public class SubscriberCardTests : SignedInFormTests
    {
        public SubscriberCardTests(Tests.NHiber.HomeDatabase db) : base(db)
        {
        }

        [Fact]
        public void TheContractsEditorListsEachServiceAndEachSystemServiceOnce()
        {
            var cert = Tests.Kernel.TestCertificates.Make(dir, "me");
            using (var service = new ServiceStandIn(dir))
            using (new Tests.Crypto.PersonalStore(cert))
            {
                service.Register("c-1", "o", "u-1", "Иванов", cert);
                var sa = PostLetterTests.SignIn(service, cert);
                foreach (string name in new[] { "Баланс", "Отчётность" })
                    Assert.True(sa.AddService(new NORROTO.Kernel.ServiceDetails { id_Client = "c-1", Name = name }));
                IUser user = SignIn(service, cert);

                using (FormClient form = new FormClient())
                {
                    form.DataLoad(user.Client);
                    // As the card's "edit contracts" fills its editor (FormClient.toolStripEditServiceContracts_Click).
                    Assert.Equal(new[] { "Баланс", "Отчётность", "Доставка простых писем" },
                        form.GetAllServiceContracts().Cast<IServiceContract>().Select(c => c.ServiceBox.Name));
                }
            }
        }
    }

    /// <summary>Answers the message boxes the program shows (Mono's MessageBoxForm) and keeps their texts.</summary>
    sealed class MessageBoxes : IDisposable
    {
        static readonly FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Texts = new List<string>();

        public MessageBoxes()
        {
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && text.DeclaringType.IsInstanceOfType(f)).ToArray())
                {
                    Texts.Add((string)text.GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
