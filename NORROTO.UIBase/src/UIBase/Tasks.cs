/*
 * Declares through UIProcess configuration attributes one default task, MainView, which starts on
 * ContactPage with the Main layout. It also declares six pages, each naming its own content,
 * toolbox, statusbar and state plus a shared Toolbar.
 */
using GALRIRIX.UIProcess.Config;

namespace NORROTO.UIBase
{
    [PageHolder()]
    [TaskHolder()]
    public sealed class Tasks
    {
        public Tasks() {}
        
        /// <summary>
        /// StartPage refers to the page declared below as ContactPage.
        /// </summary>
        [TaskAttribute("MainView", StartPage="ContactPage", Layout="Main", Default=true)]
        public static readonly string MAIN_VIEW = "MainView";
        /// <summary>
        /// Each page's string field repeats its attribute name so code can refer to the page by
        /// constant. Component names join the page prefix with Content, Toolbox or Statusbar, while
        /// all six pages share Toolbar.
        /// </summary>
        [PageAttribute("ContactPage", Content="ContactContent", Toolbox="ContactToolbox", Statusbar="ContactStatusbar", Toolbar="Toolbar", State="Contact")]
        public static readonly string CONTACT_PAGE = "ContactPage";
        [PageAttribute("LetterPage", Content="LetterContent", Toolbox="LetterToolbox", Statusbar="LetterStatusbar", Toolbar="Toolbar", State="Letter")]
        public static readonly string LETTER_PAGE = "LetterPage";
        [PageAttribute("IncomingPage", Content="IncomingContent", Toolbox="IncomingToolbox", Statusbar="IncomingStatusbar", Toolbar="Toolbar", State="Incoming")]
        public static readonly string INCOMING_PAGE = "IncomingPage";
        [PageAttribute("AllLetterPage", Content="AllLetterContent", Toolbox="AllLetterToolbox", Statusbar="AllLetterStatusbar", Toolbar="Toolbar", State="AllLetter")]
        public static readonly string ALLLETTER_PAGE = "AllLetterPage";
        [PageAttribute("ArchiveLetterPage", Content="ArchiveLetterContent", Toolbox="ArchiveLetterToolbox", Statusbar="ArchiveLetterStatusbar", Toolbar="Toolbar", State="ArchiveLetter")]
        public static readonly string ARCHIVELETTER_PAGE = "ArchiveLetterPage";
        [PageAttribute("ReportPage", Content="ReportContent", Toolbox="ReportToolbox", Statusbar="ReportStatusbar", Toolbar="Toolbar", State="Report")]
        public static readonly string REPORT_PAGE = "ReportPage";
    }
}
