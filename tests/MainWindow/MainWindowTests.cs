/*
 * Hosts the program's main window in a separate application domain over a seeded test database,
 * and drives its pages for xUnit tests. MainWindowDomain builds that domain's configuration from
 * the test assembly's config plus the program's uiprocess section, creates a MainWindowRunner
 * inside it through remoting and calls Start, which seeds the data and runs the main task; Dispose
 * calls Stop and unloads the domain. Each test calls Run with the name of a private scenario
 * method. Run resets the row filters, invokes that method by reflection and returns its trace.
 * Scenarios move through the window with Open, Select and Do, and Rows and Name turn the visible
 * list into comparable text.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Correspondence.Controllers;
using Correspondence.Views;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Tasks;
using NORROTO;
using NORROTO.Controllers;
using Tests.NHiber;
using Xunit;
using ITransaction = GALRIRIX.BLL.ITransaction;

namespace Tests.MainWindow
{
    /// <summary>
    /// The main window as the program starts it (TaskNavigator.RunMainTask with the program's uiprocess
    /// section), in its own application domain, over a test database. Each call drives one page's
    /// controller and reports what the page then shows.
    /// </summary>
    public partial class MainWindowRunner : MarshalByRefObject, IWindowRunner
    {
        /// <summary>
        /// These fields are set by Start and used by every scenario; they live as long as the
        /// domain, so all scenarios of one fixture share the same database state.
        /// </summary>
        private HomeDatabase db;
        private IHome home;
        private FormView form;
        private IUser me;

        public string Start()
        {
            // All seed rows go in through one transaction and are flushed before the main task
            // starts, so the first page already lists them.
            db = new HomeDatabase();
            home = db.Home;
            // Signed in offline (the service out of reach) with the certificate the database holds for
            // me: archiving stays local until the next synchronization.
            me = HomeTests.SignInOffline(home, HomeTests.AddUser(home, "me"), db.Folder, out Global.OfflineMode);
            // The second user is the sender of most incoming letters and also appears as a row on
            // the contact page.
            IUser sender = HomeTests.AddUser(home, "sender");
            ITransaction t = home.StartTransaction();
            foreach (string name in new[] { "Ромашка", "Василёк", "Астра" })
            {
                ILegalPerson lp = home.AddLegalPerson(t);
                // Name strips the "ООО «…»" wrapper, so these rows show as Ромашка, Василёк and
                // Астра.
                lp.Name = lp.FullName = "ООО «" + name + "»";
                lp.id_Client = "client-" + name;
            }
            foreach (string subject in new[] { "Акт", "Счёт", "Договор", "Уведомление", "Старое", "Отчёт" })
            {
                IIncoming letter = home.AddIncoming(t);
                letter.To = me;
                // Уведомление has no sender user and the sender name Петров, so it is the one
                // letter the "Петр" sender filter in AllLetterPage keeps.
                letter.From = subject == "Уведомление" ? null : sender;
                letter.Subject = subject;
                letter.NameFrom = subject == "Уведомление" ? "Петров" : "Сидоров";
                letter.IsNewOrUpdated = true;
                letter.IsWorkflowOwner = true;
                // Старое starts archived and Отчёт starts as a report, which gives the archive and
                // report pages one letter each.
                letter.isArchived = subject == "Старое";
                letter.IsReport = subject == "Отчёт";
            }
            foreach (string subject in new[] { "Письмо 1", "Письмо 2" })
            {
                IOutcoming letter = home.AddOutcoming(t);
                letter.From = me;
                letter.Subject = subject;
                letter.IsWorkflowOwner = true;
            }
            t.Commit();
            home.Flush();

            TaskNavigator.RunMainTask();
            form = (FormView)TaskNavigator.AppContext.MainForm;
            // The expected start value is "MainLayout:ContactPage".
            return form.ActiveLayout.GetType().Name + ":" + form.ActiveLayout.ActivePage;
        }

        public void Stop()
        {
            // Modal dialogs left open by a failed step are closed first.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                f.Close();
            form.Close();
            TaskNavigator.StopMainTask();
            db.Dispose();
        }

        private MainLayout Layout
        {
            get { return (MainLayout)form.ActiveLayout; }
        }

        private NORROTOListState State
        {
            get { return (NORROTOListState)Layout.ActiveState; }
        }

        private BaseContentView Content
        {
            // The search covers only the children of the layout's direct children; First throws if
            // no BaseContentView is there.
            get { return (BaseContentView)Layout.Controls.Cast<Control>().SelectMany(p => p.Controls.Cast<Control>()).First(c => c is BaseContentView); }
        }

        private NORROTOListController Open(string page)
        {
            Layout.Navigate(page);
            // The controller comes from the content view of the page just navigated to.
            return (NORROTOListController)((ViewBase)Content).Controller;
        }

        /// <summary>The list's rows; folders only those this page's test made.</summary>
        private string Rows()
        {
            // Folder rows other than the current folder are dropped, then rows are filtered
            // against only while ignoring the unread '*'. For example, with folder "Новая", the
            // rows "[Новая]", "[Другая]" and "Акт*" become "[Новая],Акт*", or "[Новая],Акт" when
            // marks is off.
            return string.Join(",", Content.Items.Cast<object>().Select(Name).Where(n => !n.StartsWith("[") || n == "[" + folder + "]")
                .Where(n => only == null || only.Contains(n.TrimEnd('*'))).Select(n => marks ? n : n.TrimEnd('*')));
        }

        /// <summary>
        /// Whether the rows show the unread mark: off once a step pumps messages long enough for the
        /// page's two-second read mark to fire.
        /// </summary>
        private bool marks;

        /// <summary>The rows a page's trace shows, where other pages' tests change the same letters.</summary>
        private string[] only;

        /// <summary>
        /// The current folder name: Rows lets only this folder's row through, and
        /// OpenFolderAndRemove opens it.
        /// </summary>
        private string folder;

        private static string Name(object item)
        {
            // Examples: a group gives "[Друзья]", an unread letter gives "Счёт*", and "ООО
            // «Астра»" gives "Астра"; an item of any other type fails the last cast.
            if (item is IGroupBase)
                return "[" + ((IGroupBase)item).GroupName + "]";
            if (item is ILetter)
                return ((ILetter)item).Subject + (((ILetter)item).IsNewOrUpdated ? "*" : "");
            return Regex.Replace(((IEconomicMember)item).GlobalName, "ООО «(.*)»", "$1");
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            // The walk is depth first, yielding each control before its children, so First finds
            // the earliest match in that order.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in Descendants(x)) yield return y;
            }
        }

        /// <summary>The text box of a filter field in the toolbox's "Фильтрация" group.</summary>
        private Xceed.SmartUI.Controls.ToolBar.TextBoxTool FilterField(string title)
        {
            // Each text tool's Tag must be a NORROTO action; First throws when no field has the
            // given title, which includes its trailing colon.
            return Descendants(Layout).OfType<Xceed.SmartUI.Controls.ToolBar.SmartToolBar>()
                .SelectMany(b => b.Items.Cast<Xceed.SmartUI.SmartItem>()).OfType<Xceed.SmartUI.Controls.ToolBar.TextBoxTool>()
                .First(t => ((NORROTO.UIBase.Action)t.Tag).Title == title);
        }

        /// <summary>Selects the rows with these names, as a click on the grid does.</summary>
        private void Select(params string[] names)
        {
            // Names are compared without the unread '*', and every row with a matching name is
            // selected, duplicates included.
            Content.Select(Content.Items.Cast<object>().Where(i => names.Contains(Name(i).TrimEnd('*'))).ToList());
        }

        /// <summary>
        /// Runs a command; message boxes (confirmations, warnings) are answered Yes, another dialog is
        /// filled by the given step (or cancelled).
        /// </summary>
        private void Do(NORROTOBaseController controller, string command, Action<Form> dialog = null)
        {
            Answer(() => controller.DoCommand(command), dialog);
        }

        private void Answer(Action run, Action<Form> dialog)
        {
            // A Windows Forms timer ticks only while messages are pumped on this thread. A modal
            // dialog's own loop pumps them, so the tick reaches dialogs that run opens and waits
            // on.
            Timer answer = new Timer();
            answer.Interval = 50;
            answer.Tick += delegate
            {
                // Only visible modal forms other than the main window are answered, and the list
                // is copied to an array first because answering closes forms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal && f.Visible).ToArray())
                {
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        // Setting DialogResult on a modal form closes it; a form whose type name
                        // contains MessageBox is taken to be a message box.
                        f.DialogResult = DialogResult.Yes;
                        continue;
                    }
                    if (dialog != null)
                        dialog(f);
                    else
                        f.DialogResult = DialogResult.Cancel;
                }
            };
            answer.Start();
            try
            {
                run();
            }
            finally
            {
                // The timer is stopped even when run throws, so no later dialog is answered by a
                // timer left running.
                answer.Stop();
                answer.Dispose();
            }
        }

        /// <summary>Opens the folder row (the default command) and removes the item from the folder.</summary>
        private void OpenFolderAndRemove(NORROTOListController c, System.Text.StringBuilder trace, string item)
        {
            Select("[" + folder + "]");
            c.DoDefaultCommand(NORROTO.UIBase.DefaultCommand.Open);
            trace.Append("|" + State.NameGroup + ":" + Rows());
            Select(item);
            // Do answers the removal's confirmation with Yes.
            Do(c, "DeleteFromGroup");
            trace.Append("|" + Rows());
        }

        private IClientGroup AddContactFolder(string name)
        {
            ITransaction t = home.StartTransaction();
            IClientGroup group = home.AddClientGroup(t);
            // The folder field is set as well, so Rows shows the new row and OpenFolderAndRemove
            // opens it.
            group.GroupName = folder = name;
            group.User = me;
            // The group belongs to the signed-in user and is local; it is written straight to the
            // database rather than through the window.
            group.isLocalGroup = true;
            t.Commit();
            home.Flush();
            return group;
        }

        private void ContactPage(System.Text.StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            // The second sort by the same column reverses the order; the trace shows
            // "me,sender,Астра,Василёк,Ромашка" and then the reverse.
            c.DoCommand("Sorting.FullName");
            trace.Append(State.Title + ":" + Rows());
            c.DoCommand("Sorting.FullName");
            trace.Append("|" + Rows());
            // The name filter "асил" leaves only Василёк.
            FilterField("Наименование:").VirtualTextBox.Text = "асил";
            c.DoCommand("Find");
            trace.Append("|" + Rows());
            FilterField("Наименование:").VirtualTextBox.Text = "";
            c.DoCommand("FilterCancel");
            // The paging portion is a static setting that outlives this scenario, so its value is
            // saved here and put back below.
            int portion = BaseContentView.LastPagingPortionSize;
            // Вид: "Настройка разбиения на страницы" answered with 2 rows, then paging off and on again
            Click("Настройка разбиения на страницы", f =>
            {
                Descendants(f).OfType<CheckBox>().First().Checked = false;
                Descendants(f).OfType<TextBox>().First().Text = "2";
                Descendants(f).OfType<Button>().First(b => b.Name == "bOK").PerformClick();
            });
            Click("Разбивать список на страницы");
            Click("Разбивать список на страницы");
            // With two rows per page, the first page shows "Ромашка,Василёк", still in descending
            // order.
            trace.Append("|" + Rows());
            // the pager's "next page" link under the list
            LinkLabel next = Descendants(Content).OfType<LinkLabel>().First(l => l.Text == ">" && l.Visible);
            // OnLinkClicked is not public, so it is invoked by reflection with the link's first
            // Link, as a click would; the second page then shows "Астра,sender".
            next.GetType().GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(next, new object[] { new LinkLabelLinkClickedEventArgs(next.Links[0]) });
            trace.Append(":" + Rows());
            BaseContentView.LastPagingPortionSize = portion;
            // With paging off, SelectAll selects all five contacts.
            State.PagingEnabled = false;
            State.RaiseViewCommand(ViewCommand.SelectAll);
            trace.Append("|" + State.CurrentSelection.Count);
            // the toolbox panel follows the settings (Вид - Панель сводки, справа)
            Control toolbox = Descendants(Layout).OfType<ContactToolboxView>().First().Parent;
            SettingsHelper.IsVisibleToolbox = false;
            Layout.SetPanelViewToolbox(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            // The trace expects "FalseTrue": the toolbox panel is hidden and the layout still
            // returns this same controller for "Contact".
            trace.Append("|" + toolbox.Visible + ReferenceEquals(Layout.GetControllerByName("Contact"), c));
            SettingsHelper.IsVisibleToolbox = true;
            SettingsHelper.DockToolbox = DockStyle.Right;
            Layout.SetPanelViewToolbox(NORROTO.UIBase.Tasks.CONTACT_PAGE);
            // The expected "TrueRight" shows the panel visible again and docked to the right.
            trace.Append(":" + toolbox.Visible + toolbox.Dock);
            SettingsHelper.DockToolbox = DockStyle.Left;
            // This local variable shadows the folder field; AddContactFolder sets the field to
            // "Друзья", and Rows and OpenFolderAndRemove read the field.
            IClientGroup folder = AddContactFolder("Друзья");
            // The contact is copied straight into the database, so Refresh is needed before the
            // list shows the folder row.
            NORROTO.NHiber.Util.GroupClientOrLetter.CopyClientToGroup(home, Content.Items.OfType<IEconomicMember>().First(m => Name(m) == "Астра"), folder);
            c.DoCommand("Refresh");
            trace.Append("|" + Rows());
            OpenFolderAndRemove(c, trace, "Астра");
        }

        private void IncomingPage(System.Text.StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.INCOMING_PAGE);
            // Names that this page does not list, such as Письмо 1, do no harm in only; the
            // expected trace holds just the four incoming letters with their marks.
            only = new[] { "Акт", "Договор", "Счёт", "Уведомление", "Старое", "Отчёт", "Письмо 1" };
            c.DoCommand("Sorting.FullNameForGrid");
            trace.Append(State.Title + ":" + Rows());
            Select("Акт");
            c.DoCommand("Read");
            trace.Append("|" + Rows());
            // UnRead is not traced; Акт is left unread again in the database that the fixture's
            // other scenarios share.
            c.DoCommand("UnRead");
        }

        private void LetterPage(System.Text.StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.LETTER_PAGE);
            c.DoCommand("Sorting.FullNameForGrid");
            trace.Append(State.Title + ":" + Rows());
            Select("Письмо 2");
            // Do answers the delete confirmation with Yes, which leaves "Письмо 1".
            Do(c, "Delete");
            trace.Append("|" + Rows());
        }

        private void AllLetterPage(System.Text.StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.ALLLETTER_PAGE);
            only = new[] { "Акт", "Договор", "Счёт", "Уведомление", "[Новая]" };
            c.DoCommand("Sorting.FullNameForGrid");
            trace.Append(State.Title + ":" + Rows());
            // The sender filter "Петр" keeps only Уведомление, whose sender name is Петров.
            FilterField("Отправитель:").VirtualTextBox.Text = "Петр";
            c.DoCommand("Find");
            trace.Append("|" + Rows());
            Select("Уведомление");
            c.DoCommand("Read");
            trace.Append("|" + Rows());
            c.DoCommand("UnRead");
            trace.Append("|" + Rows());
            FilterField("Отправитель:").VirtualTextBox.Text = "";
            c.DoCommand("FilterCancel");
            // From here on the expected traces carry no unread marks, because the dialog steps
            // below pump messages long enough for the read mark to fire.
            marks = false;
            Select("Счёт");
            Do(c, "MoveToArchive");
            Select("Акт");
            Do(c, "Delete");
            trace.Append("|" + Rows());
            folder = "Новая";
            Do(c, "AddGroup", f =>
            {
                Descendants(f).OfType<TextBox>().First(t => t.Name == "txtName").Text = folder;
                Descendants(f).OfType<Button>().First(b => b.Name == "btnOk").PerformClick();
            });
            trace.Append("|" + Rows());
            Select("Договор");
            Do(c, "CopyToGroup", f =>
            {
                TreeView tree = Descendants(f).OfType<TreeView>().First();
                // Unlike UseLetterFolder, First throws here when the folder is missing from the
                // tree, which Run turns into a "|!" entry in the trace.
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().First(n => n.Text == folder);
                Descendants(f).OfType<Button>().First(b => b.Name == "btnOK").PerformClick();
            });
            OpenFolderAndRemove(c, trace, "Договор");
        }

        private void ArchiveLetterPage(System.Text.StringBuilder trace)
        {
            NORROTOListController c = Open(NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE);
            only = new[] { "Старое" };
            trace.Append(State.Title + ":" + Rows());
            Select("Старое");
            // Taking Старое out of the archive empties this page's list, so the trace ends with
            // "|".
            Do(c, "DeleteFromArchive");
            trace.Append("|" + Rows());
        }

        private void ReportPage(System.Text.StringBuilder trace)
        {
            Open(NORROTO.UIBase.Tasks.REPORT_PAGE);
            trace.Append(State.Title + ":" + Rows());
            // one report selected for two seconds is marked read
            Select("Отчёт");
            // Waiting three seconds, longer than the page's two-second read mark, while DoEvents
            // runs the page's timers; the sleep keeps the loop from spinning.
            DateTime until = DateTime.Now.AddSeconds(3);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            trace.Append("|" + Rows());
        }

        /// <summary>
        /// The sort settings hold an entry for the incoming page only; the contact page is then sorted by
        /// default all the same (Сортировка по умолчанию).
        /// </summary>
        private void ContactPageDefaultSort(System.Text.StringBuilder trace)
        {
            ISettings settings = home.LastSettings;
            // The stored sort order is kept, so that the finally block can write it back for later
            // scenarios.
            string saved = settings.SortOrder;
            Action<string> store = xml =>
            {
                ITransaction t = home.StartTransaction();
                ((GALRIRIX.BLL.IEditable)settings).StartEdit(t);
                settings.SortOrder = xml;
                t.Commit();
            };
            NORROTO.NHiber.SettingsSortOrder order = new NORROTO.NHiber.SettingsSortOrder();
            // Only the incoming page has an entry, so the contact page has none of its own when
            // SortDefault runs.
            order.Pages.Add(new NORROTO.NHiber.PageSortOrder { Name = "Входящие", CanBeSorted = true });
            store(order.ToXmlString());
            try
            {
                NORROTOListController c = Open(NORROTO.UIBase.Tasks.CONTACT_PAGE);
                // The view goes to the top level before sorting, as in ArchiveSubFolderDeleted.
                State.CurrentGroup = null;
                State.RaiseViewCommand("GotoFolder");
                c.DoCommand("SortDefault");
                trace.Append(State.Title + ":" + Rows());
            }
            finally
            {
                store(saved);
            }
        }

        /// <summary>Runs a page scenario; a failing step ends the trace with the exception.</summary>
        public string Run(string page)
        {
            System.Text.StringBuilder trace = new System.Text.StringBuilder();
            // The filters start from their defaults on every run: no folder rows, no name list,
            // and unread marks shown.
            folder = null;
            only = null;
            marks = true;
            try
            {
                // The scenario is found by name among private instance methods; an unknown name
                // makes GetMethod return null, and the resulting exception is not caught below.
                GetType().GetMethod(page, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, new object[] { trace });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // The trace keeps everything appended before the failure and adds the exception's
                // type and the first line of its stack trace.
                trace.Append("|! " + e.InnerException.GetType().Name + " " + e.InnerException.StackTrace.Split('\n')[0]);
            }
            return trace.ToString();
        }

        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting proxy never expires, so the fixture can call the
            // runner for as long as the domain lives.
            return null;
        }
    }

    /// <summary>What a runner does in its domain: the start, with its trace, and the stop.</summary>
    public interface IWindowRunner
    {
        string Start();
        void Stop();
    }

    /// <summary>The runner's application domain, with the program's uiprocess section in its configuration.</summary>
    public class MainWindowDomain<TRunner> : IDisposable where TRunner : MarshalByRefObject, IWindowRunner
    {
        private readonly string dir;
        private readonly AppDomain domain;
        public readonly TRunner Runner;
        public readonly string Started;

        public MainWindowDomain()
        {
            // Each fixture gets its own temporary folder for the generated configuration, and
            // Dispose deletes it.
            dir = Path.Combine(Path.GetTempPath(), "mainwin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string bin = Path.GetDirectoryName(typeof(TRunner).Assembly.Location);
            // The program's config is the first NORROTO.*.config beside the test assembly whose
            // path does not contain "Crypto"; First throws if there is none.
            string program = File.ReadAllText(Directory.GetFiles(bin, "NORROTO.*.config").First(f => !f.Contains("Crypto")));
            string section = Regex.Match(program, "<section name=\"uiprocess\"[^>]*/>").Value;
            // Singleline lets the pattern span lines, and the lazy match stops at the first
            // closing tag; a missing section or element yields an empty string.
            string uiprocess = Regex.Match(program, "<uiprocess>.*?</uiprocess>", RegexOptions.Singleline).Value;
            string config = Path.Combine(dir, "app.config");
            string own = File.ReadAllText(typeof(TRunner).Assembly.Location + ".config");
            // The section declaration and the uiprocess element are inserted right after the
            // literal "<configuration>" tag; without that exact tag the file is written unchanged.
            File.WriteAllText(config, own.Replace("<configuration>", "<configuration><configSections>" + section + "</configSections>" + uiprocess));
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = bin;
            setup.ConfigurationFile = config;
            domain = AppDomain.CreateDomain("mainwindow", null, setup);
            // The uiprocess section is read before the sign-in reads the web client's settings: Mono's
            // settings provider then turns the domain's configuration to the test runner's own .exe.config.
            domain.DoCallBack(ReadUIProcessSection);
            // The runner is created inside the new domain, and only a proxy comes back, because it
            // derives from MarshalByRefObject.
            Runner = (TRunner)domain.CreateInstanceAndUnwrap(typeof(TRunner).Assembly.FullName, typeof(TRunner).FullName);
            Started = Runner.Start();
        }

        private static void ReadUIProcessSection()
        {
            // Asking for the start task name makes the reader load the uiprocess section from this
            // domain's configuration.
            GALRIRIX.UIProcess.Config.MetadataUIConfigReader.Instance.GetStartTaskName();
        }

        public void Dispose()
        {
            // The domain is unloaded and the folder deleted even when Stop throws.
            try
            {
                Runner.Stop();
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }
    }

    /// <summary>
    /// Closes the generic domain over MainWindowRunner, so test classes can name it as their class
    /// fixture.
    /// </summary>
    public sealed class MainWindowDomain : MainWindowDomain<MainWindowRunner>
    {
    }

    /// <summary>
    /// Test classes in the same xUnit collection do not run in parallel, so only one of them drives
    /// the WinForms main window at a time.
    /// </summary>
    [Collection("WinForms")]
    public class MainWindowTests : IClassFixture<MainWindowDomain>
    {
        private readonly MainWindowDomain window;

        public MainWindowTests(MainWindowDomain window)
        {
            this.window = window;
        }

        [Fact]
        public void ContactPageSortsFiltersPagesAndOpensAFolder()
        {
            Assert.Equal("MainLayout:ContactPage", window.Started);
            // The trace reads: ascending sort | descending sort | name filter | two-row first page
            // : second page | selected count | toolbox state | list with the new folder | folder
            // opened, then emptied.
            Assert.Equal("Адресная книга:me,sender,Астра,Василёк,Ромашка|Ромашка,Василёк,Астра,sender,me|Василёк|Ромашка,Василёк:Астра,sender|5|FalseTrue:TrueRight|[Друзья],Ромашка,Василёк,Астра,sender,me|Друзья:Астра|",
                window.Runner.Run("ContactPage"));
        }

        [Fact]
        public void ContactPageSortsByDefaultWhenTheSortSettingsNameOnlyAnotherPage()
        {
            Assert.Equal("Адресная книга:me,sender,Ромашка,Василёк,Астра", window.Runner.Run("ContactPageDefaultSort"));
        }

        [Fact]
        public void IncomingPageListsTheIncomingLetters()
        {
            // The second segment shows Акт read after the Read command, with the other letters
            // still unread.
            Assert.Equal("Входящие:Акт*,Договор*,Счёт*,Уведомление*|Акт,Договор*,Счёт*,Уведомление*", window.Runner.Run("IncomingPage"));
        }

        [Fact]
        public void LetterPageDeletesASentLetter()
        {
            Assert.Equal("Отправленные:Письмо 1,Письмо 2|Письмо 1", window.Runner.Run("LetterPage"));
        }

        [Fact]
        public void AllLetterPageFiltersMarksArchivesDeletesAndUsesAFolder()
        {
            Assert.Equal("Все письма:Акт*,Договор*,Счёт*,Уведомление*|Уведомление*|Уведомление|Уведомление*|Договор,Счёт,Уведомление" +
                "|[Новая],Договор,Счёт,Уведомление|Новая:Договор|", window.Runner.Run("AllLetterPage"));
        }

        [Fact]
        public void ArchiveLetterPageTakesALetterOutOfTheArchive()
        {
            Assert.Equal("Архив писем:Старое*|", window.Runner.Run("ArchiveLetterPage"));
        }

        [Fact]
        public void ReportPageMarksTheSelectedReportReadAfterTwoSeconds()
        {
            Assert.Equal("Отчеты:Отчёт*|Отчёт", window.Runner.Run("ReportPage"));
        }
    }
}
