using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Correspondence.Views;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Tasks;
using NORROTO;
using NORROTO.Controllers;
using Tests.Client;
using Xunit;

namespace Tests.MainWindow
{
    /// <summary>
    /// The program's start once the sign-in window has done its part (a personal certificate chosen, the
    /// service's address given): the facade's sign-in against the service stand-in, then EntryPoint's
    /// PrepStartMainTask, TaskNavigator.RunMainTask and InitializeSynchronizationProcess, over a copy of the
    /// shipped database, in its own application domain.
    /// </summary>
    public class SignInStartRunner : MarshalByRefObject, IWindowRunner
    {
        /// <summary>
        /// Temporary folder for the database copy, certificates and config; Stop deletes it.
        /// </summary>
        private readonly string dir = Tests.Kernel.TestCertificates.TempDir();
        /// <summary>
        /// XDG_CONFIG_HOME as it was before Start replaces it; Stop restores it.
        /// </summary>
        private readonly string xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private ServiceStandIn service;
        private Tests.Crypto.PersonalStore store;
        /// <summary>
        /// The second user's certificate, used later to post a letter as that user.
        /// </summary>
        private X509Certificate2 other;
        /// <summary>
        /// The main window once RunMainTask has made it; Stop closes it last.
        /// </summary>
        private FormView form;
        /// <summary>The synchronisations whose end handlers have all run.</summary>
        private volatile int ended;

        /// <summary>
        /// Invokes a private static method of EntryPoint by name. An exception thrown inside
        /// arrives wrapped in TargetInvocationException, which Failure unwraps.
        /// </summary>
        private static void Call(string method, params object[] args)
        {
            typeof(EntryPoint).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// Keeps the message loop running with DoEvents every 20 ms until the condition holds, so
        /// work posted to the window thread can finish. After two minutes it gives up with
        /// TimeoutException.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddMinutes(2);
            while (!done())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Unwraps one reflection wrapper and reduces the exception to its type name and the first
        /// stack line, prefixed with "!" so a trace shows where it failed.
        /// </summary>
        private static string Failure(Exception e)
        {
            e = e is TargetInvocationException ? e.InnerException : e;
            return "! " + e.GetType().Name + " " + e.StackTrace.Split('\n')[0];
        }

        /// <summary>
        /// The start: the main window's page, the current sender, and the synchronisation log's first line
        /// (its user); a failing step ends the trace with its exception.
        /// </summary>
        public string Start()
        {
            // The user's settings folder, with the database the user chose: a copy of the shipped one.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(dir, "config")).FullName);
            // The working database is a copy, so the shipped file stays unchanged; the settings
            // name the copy as the database to open.
            string db = Path.Combine(dir, "work.mdb");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NORROTO.mdb"), db);
            SettingsHelper.Instance.DBFileName = db;
            X509Certificate2 me = Tests.Kernel.TestCertificates.Make(dir, "me");
            other = Tests.Kernel.TestCertificates.Make(dir, "other");
            service = new ServiceStandIn(dir);
            service.Register("c-me", "o", "u-me", "Иванов", me);
            service.Register("c-other", "o", "u-other", "Петров", other);
            // Only the signing-in user's certificate goes into the personal store.
            store = new Tests.Crypto.PersonalStore(me);
            try
            {
                Call("InitializeHome", true);
                // the sign-in window's part
                Global.certificate = me;
                global::Client.Client.ConnectionUrl = service.Url;
                IUser user;
                // Authenticate writes the offline flag straight into Global.OfflineMode. On
                // failure the trace is the client's stored exception text.
                if (!global::Client.Client.Authenticate(NORROTO.NHiber.Home.Instance, Global.certificate, null, out user, out Global.OfflineMode))
                    return "! " + global::Client.Client.exceptionClient;
                Call("PrepStartMainTask");
                TaskNavigator.RunMainTask();
                // The main form that RunMainTask created is the FormView that the other runner
                // methods work on.
                form = (FormView)TaskNavigator.AppContext.MainForm;
                // Registered before synchronisation starts, so every completed run increments
                // ended, which Synchronize waits on.
                SynchronizationHelper.Instance.AddHandlerAfterSynchronization(() => ended++);
                Call("InitializeSynchronizationProcess");
                string log = Path.Combine(SettingsHelper.AppDataPathCurrent, "Synchronization.log");
                // Waits, with messages pumping, until the synchronisation log exists and has
                // content.
                PumpUntil(() => File.Exists(log) && new FileInfo(log).Length > 0);
                // Joins the active page, the sender's user id, and the text after the first "] - "
                // in the log's first line, trimmed. The test expects that text to name the
                // signed-in user.
                return form.ActiveLayout.ActivePage + "|" + CurrentSender.Sender.id_User + "|" + File.ReadAllLines(log)[0].Split(new[] { "] - " }, 2, StringSplitOptions.None)[1].Trim();
            }
            catch (Exception e)
            {
                return Failure(e);
            }
        }

        public void Stop()
        {
            // Closes every other open form first, iterating over a copy because closing changes
            // OpenForms, and then the main form.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                f.Close();
            if (form != null)
                form.Close();
            TaskNavigator.StopMainTask();
            SynchronizationHelper.Dispose();
            store.Dispose();
            service.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The cast assumes the active layout is a MainLayout and throws otherwise.
        /// </summary>
        private MainLayout Layout
        {
            get { return (MainLayout)form.ActiveLayout; }
        }

        /// <summary>
        /// The cast assumes the layout's active state is a list state and throws otherwise.
        /// </summary>
        private NORROTOListState State
        {
            get { return (NORROTOListState)Layout.ActiveState; }
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Descendants(x)) yield return y;
            }
        }

        /// <summary>Runs the step; each dialog it shows modally goes into the trace and is answered by the given step (or cancelled).</summary>
        private string Dialogs(Action step, Action<Form> answer = null)
        {
            var trace = new System.Text.StringBuilder();
            var seen = new HashSet<Form>();
            // A WinForms timer ticks on the window thread every 50 ms, so it can see and answer
            // modal dialogs while step waits inside their message loops.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Only visible modal forms other than the main window count. The array copy lets
                // answers close forms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal && f.Visible).ToArray())
                {
                    // Each dialog's title is added once, even if the dialog stays open over
                    // several ticks.
                    if (seen.Add(f))
                        trace.Append(f.Text + ";");
                    // A given answer runs on every tick while the dialog stays open; without one,
                    // the dialog gets Cancel.
                    if (answer != null)
                        answer(f);
                    else
                        f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                step();
            }
            catch (Exception e)
            {
                // A failing step ends the trace with its exception instead of throwing.
                trace.Append(Failure(e));
            }
            finally
            {
                // The timer is disposed in every case, so it stops answering dialogs once the step
                // is over.
                timer.Dispose();
            }
            return trace.ToString();
        }

        /// <summary>Сервис → Настройка соединения from the main menu, then the address book's Добавить.</summary>
        public string MainWindowDialogs()
        {
            // The second-level items of every menu bar on the layout, meaning the entries under
            // the top menus.
            var menu = Descendants(Layout).OfType<Xceed.SmartUI.Controls.MenuBar.SmartMenuBar>().SelectMany(b => b.Items.Cast<Xceed.SmartUI.SmartItem>())
                .SelectMany(i => i.Items.Cast<Xceed.SmartUI.SmartItem>());
            string settings = Dialogs(() => menu.First(i => i.Text == "Настройка соединения").DoClick());
            // The contacts page is opened next, and its controller's Add command shows a dialog
            // that Dialogs records and cancels.
            Layout.Navigate(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            var contacts = (NORROTOListController)Layout.GetControllerByName("Contact");
            return settings + "|" + Dialogs(() => contacts.DoCommand("Add"));
        }

        /// <summary>"Обновить все", waiting (with the window's messages going) for the end handlers.</summary>
        private void Synchronize()
        {
            // Counts from the current value, so a completion from an earlier run cannot satisfy
            // the wait.
            int before = ended;
            State.RaiseViewCommand(ViewCommand.SynchronizationAll);
            PumpUntil(() => ended > before);
        }

        /// <summary>
        /// A letter from another user on the service; the incoming page after "Обновить все", and the threads
        /// its refresh ran on.
        /// </summary>
        public string RefreshAfterSynchronization()
        {
            var msg = new NORROTO.Kernel.MessageDetails("Новое письмо", "Текст", null, null);
            // A letter addressed to the signed-in user and posted by the other user through a
            // separate sign-in, so the next synchronisation brings in something new.
            msg.To = new NORROTO.Kernel.RecipientsInfo(new NORROTO.Kernel.RecipientUserList { new NORROTO.Kernel.RecipientUser("u-me") });
            NORROTO.Kernel.Attachment.BasePathOnClient = dir;
            var sender = PostLetterTests.SignIn(service, other);
            sender.PrepMessage(msg, true);
            sender.Post(msg);
            Layout.Navigate(NORROTO.UIBase.Tasks.INCOMING_PAGE);
            var threads = new List<string>();
            // For each Refresh command, records whether it arrived on the window thread, using the
            // main form's InvokeRequired. The lock guards the list against calls from other
            // threads.
            ViewCommandEventHandler refreshed = (s, e) =>
            {
                if (e.Command == ViewCommand.Refresh)
                    lock (threads) threads.Add(form.InvokeRequired ? "another thread" : "window");
            };
            State.ViewCommand += refreshed;
            try
            {
                Synchronize();
            }
            catch (Exception e)
            {
                return Failure(e);
            }
            finally
            {
                // Unhooked in every case, so the handler does not outlive this call.
                State.ViewCommand -= refreshed;
            }
            var content = (BaseContentView)Descendants(Layout).First(c => c is BaseContentView);
            // The subjects of the letters in the first content view, then the distinct thread
            // labels, for example "Новое письмо|window".
            return string.Join(",", content.Items.OfType<ILetter>().Select(l => l.Subject)) + "|" + string.Join(",", threads.Distinct());
        }

        /// <summary>
        /// The synchronisation window opened from the background synchronisation's link while "Обновить все"
        /// runs, closed after its end; then the next synchronisation.
        /// </summary>
        public string SynchronizationWindowAfterItCloses()
        {
            SynchronizationHelper sync = SynchronizationHelper.Instance;
            try
            {
                // Starts a synchronisation and waits until it is running, so the link opens the
                // window during the run.
                State.RaiseViewCommand(ViewCommand.SynchronizationAll);
                PumpUntil(() => sync.ProcessRunning);
                LinkLabel link = Descendants(form).OfType<LinkLabel>().First(l => l.Name == "lnkFoneSynch");
                // The link's protected OnLinkClicked is invoked by reflection with its first link,
                // the same path a mouse click takes.
                string window = Dialogs(() => link.GetType().GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }), f =>
                    {
                        // The window is closed only after the run has ended and its stop button is
                        // disabled, so it closes after the synchronisation rather than during it.
                        if (!sync.ProcessRunning && !Descendants(f).First(c => c.Name == "btnStopSynchronization").Enabled)
                            ((Button)Descendants(f).First(c => c.Name == "btnClose")).PerformClick();
                    });
                // A second synchronisation runs after the window is closed, and its error flag
                // forms the second part of the result.
                Synchronize();
                return window + "|" + sync.LastProcessWithError;
            }
            catch (Exception e)
            {
                return Failure(e);
            }
        }

        /// <summary>
        /// Returning null gives the remote object an unlimited lease, so the proxy held by the test
        /// domain does not expire between tests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// The class fixture shares one runner, and one Start, among all the tests here.
    /// </summary>
    [Collection("WinForms")]
    public class SignInStartTests : IClassFixture<MainWindowDomain<SignInStartRunner>>
    {
        private readonly MainWindowDomain<SignInStartRunner> start;

        public SignInStartTests(MainWindowDomain<SignInStartRunner> start)
        {
            this.start = start;
        }

        [Fact]
        public void TheSignedInUserIsTheSenderAndTheStartGoesOnToTheSynchronization()
        {
            // start.Started holds Start's trace: the page, the sender's user id, and the user line
            // from the log.
            Assert.Equal("ContactPage|u-me|Пользователь - Иванов", start.Started);
        }

        [Fact]
        public void TheMainWindowOpensTheConnectionSettingsAndTheContactLookup()
        {
            Assert.Equal("Настройка соединения;|Выбор получателя;", start.Runner.MainWindowDialogs());
        }

        [Fact]
        public void TheRefreshAfterASynchronizationRunsOnTheWindowsThread()
        {
            Assert.Equal("Новое письмо|window", start.Runner.RefreshAfterSynchronization());
        }

        [Fact]
        public void TheClosedSynchronizationWindowIsLeftOutOfTheNextSynchronization()
        {
            // The synchronisation window's title appears once, followed by False for the next
            // run's error flag.
            Assert.Equal("Синхронизация;|False", start.Runner.SynchronizationWindowAfterItCloses());
        }
    }
}
