/*
 * Drives the UI process framework end to end in a separate application domain. Attributes declare
 * the main task with its start page and layout, and the pages with their content and state. From
 * these the framework resolves UipPanelLayout, the two states, UipNavController and the views.
 * RunInDomain writes a config that adds the uiprocess section listing the assemblies to scan,
 * creates the domain with it, calls one UipRunner step through a proxy and unloads the domain.
 * Each step returns a trace string that its test compares with an expected one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Layouts;
using GALRIRIX.UIProcess.Tasks;
using Xunit;

namespace Tests.Galririx
{
    [TaskHolder]
    [PageHolder]
    public sealed class UipTasks
    {
        /// <summary>
        /// Run's trace shows that this task opens on page UipFirst in the layout class
        /// UipPanelLayout.
        /// </summary>
        [Task("UipMain", StartPage = "UipFirst", Layout = "UipPanel", Default = true)]
        public static readonly string MAIN = "UipMain";
        [Page("UipFirst", Content = "UipFirst", State = "UipFirst")]
        public static readonly string FIRST = "UipFirst";
        [Page("UipSecond", Content = "UipSecond", State = "UipSecond")]
        public static readonly string SECOND = "UipSecond";
    }

    /// <summary>A one-panel layout whose panel takes each page's content view.</summary>
    [Layout]
    public class UipPanelLayout : LayoutBase
    {
        private Panel panel = new Panel();

        public UipPanelLayout()
        {
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
        }

        /// <summary>
        /// The page's content view goes into the panel, which is why Run finds the view at
        /// Controls[0].Controls[0].
        /// </summary>
        protected override void SetControls(PageVO vo) { SetPanelView(panel, vo.Content, false); }
        protected override void UnsetControls(PageVO vo) { UnsetPanelView(panel, vo.Content); }
        protected override void BindControls() { DataLoadPanel(panel); }
    }

    [State]
    public class UipFirstState : StateBase { }

    [State]
    public class UipSecondState : StateBase
    {
        public object Args;
        public override void Configure(object args) { Args = args; }
    }

    [Controller]
    public class UipNavController : ControllerBase { }

    /// <summary>
    /// Both views name UipNav, and Run casts the first view's controller to UipNavController.
    /// </summary>
    [View("UipNav")]
    public class UipFirstView : ViewBase { }

    [View("UipNav")]
    public class UipSecondView : ViewBase { }

    /// <summary>Runs the task in its own application domain, whose .config carries the uiprocess section.</summary>
    public class UipRunner : MarshalByRefObject
    {
        public string Run()
        {
            TaskNavigator.RunMainTask();
            FormView form = (FormView)TaskNavigator.AppContext.MainForm;
            try
            {
                LayoutBase layout = form.ActiveLayout;
                IView first = (IView)((Panel)layout.Controls[0]).Controls[0];
                string trace = string.Format("{0}:{1}:{2}:{3}", layout.GetType().Name, layout.ActivePage, first.GetType().Name, layout.ActiveState.GetType().Name);

                // the controller, found by the view's attribute, navigates its task
                IPageNavigator nav = ((UipNavController)first.Controller).PageNavigator;
                // "arg" reaches the second page's state through Configure and shows as the third
                // field of the trace's second part.
                nav.Navigate("UipSecond", "arg");
                UipSecondState second = (UipSecondState)layout.ActiveState;
                trace += string.Format("|{0}:{1}:{2}", layout.ActivePage, ((Panel)layout.Controls[0]).Controls[0].GetType().Name, second.Args);

                nav.NavigateBack();
                // After going back, forward navigation is expected to be enabled, which gives
                // True.
                trace += string.Format("|{0}:{1}", layout.ActivePage, nav.IsNavigationForwardEnabled());
                nav.NavigateForward();
                // True here means going forward reused the same UipSecondState instance rather
                // than making a new one.
                trace += string.Format("|{0}:{1}", layout.ActivePage, ReferenceEquals(second, layout.ActiveState));
                return trace;
            }
            finally
            {
                // Placed in finally so the window is closed and the task stopped even when a step
                // throws, before the domain is unloaded.
                form.Close();
                TaskNavigator.StopMainTask();
            }
        }

        /// <summary>The main task started again while its window is open: the new window replaces the old one.</summary>
        public string Reopen()
        {
            TaskNavigator.RunMainTask();
            Form first = TaskNavigator.AppContext.MainForm;
            try
            {
                // Expected trace "False:False:UipFirst": a different main form, the first form
                // hidden, and the new form on the start page.
                TaskNavigator.StartTask(UipTasks.MAIN);
                FormView form = (FormView)TaskNavigator.AppContext.MainForm;
                return string.Format("{0}:{1}:{2}", ReferenceEquals(first, form), first.Visible, form.ActiveLayout.ActivePage);
            }
            catch (UIException e)
            {
                // A UIException comes back as text with its inner message, so the test's
                // comparison shows the cause.
                return "! " + e.InnerException.Message;
            }
            finally
            {
                TaskNavigator.AppContext.MainForm.Close();
                TaskNavigator.StopMainTask();
            }
        }
    }

    [Collection("WinForms")]
    public class UIProcessTests
    {
        /// <summary>Runs the step on a runner in its own application domain, whose .config carries the uiprocess section.</summary>
        private static string RunInDomain(Func<UipRunner, string> step)
        {
            string dir = Path.Combine(Path.GetTempPath(), "uip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string config = Path.Combine(dir, "app.config");
            // the test assembly's own config (binding redirects) with the uiprocess section added
            string own = File.ReadAllText(typeof(UipRunner).Assembly.Location + ".config");
            // The section must be declared in configSections, which .NET requires as the first
            // child of configuration. The plain replace expects the tag to be written exactly as
            // "<configuration>".
            File.WriteAllText(config, own.Replace("<configuration>", "<configuration><configSections>" +
                "<section name=\"uiprocess\" type=\"GALRIRIX.UIProcess.Config.UIProcessConfigurationSectionHandler, GALRIRIX.UIProcess\"/>" +
                "</configSections><uiprocess><assembly name=\"GALRIRIX.UIProcess\"/><assembly name=\"Tests\"/></uiprocess>"));
            AppDomainSetup setup = new AppDomainSetup();
            // The new domain loads the test and framework assemblies from the test assembly's
            // folder.
            setup.ApplicationBase = Path.GetDirectoryName(typeof(UipRunner).Assembly.Location);
            setup.ConfigurationFile = config;
            AppDomain domain = AppDomain.CreateDomain("uiprocess", null, setup);
            try
            {
                // UipRunner derives from MarshalByRefObject, so this returns a proxy. The step
                // runs in the new domain, and only its string crosses back.
                return step((UipRunner)domain.CreateInstanceAndUnwrap(typeof(UipRunner).Assembly.FullName, typeof(UipRunner).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MainTaskStartsFromConfigAndNavigatesBackAndForward()
        {
            Assert.Equal("UipPanelLayout:UipFirst:UipFirstView:UipFirstState|UipSecond:UipSecondView:arg|UipFirst:True|UipSecond:True",
                RunInDomain(runner => runner.Run()));
        }

        [Fact]
        public void MainTaskStartedAgainWhileOpenReplacesItsWindow()
        {
            Assert.Equal("False:False:UipFirst", RunInDomain(runner => runner.Reopen()));
        }
    }
}
