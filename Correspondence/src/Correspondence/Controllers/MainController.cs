/*
 * Runs the main side panel. It lists the sections, turns a section command into a page name, and
 * navigates there unless that page is already active. It marks the section of the current page as
 * checked. For the contact section it first tries to step back through the contact history instead
 * of navigating. It also opens the application log in Notepad.
 */
using NORROTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using GALRIRIX.Common;
using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;
using Correspondence.Navigators;
using Correspondence.Views;

namespace Correspondence.Controllers
{
    [Controller]
    public class MainController : NORROTOBaseController
    {
        internal static readonly ILog Log = LogManager.GetLogger(typeof(MainController));

        /// <summary>
        /// Nine entries whose third argument runs 0 to 8 in array order. Three of them use literal
        /// commands that CommandToPage does not know, so DoCommand passes those to the base
        /// controller.
        /// </summary>
        private static NORROTO.UIBase.ExtendedAction[] MainSections = new NORROTO.UIBase.ExtendedAction[]
                                                                   {
                                                                       new NORROTO.UIBase.ExtendedAction("Новый отчет", "AddOutcomingSReport", 0),
                                                                       new NORROTO.UIBase.ExtendedAction("Отчеты", MainCommands.ReportCommand, 1),
                                                                       new NORROTO.UIBase.ExtendedAction("Новое письмо", "AddOutcoming", 2),
                                                                       new NORROTO.UIBase.ExtendedAction("Входящие", MainCommands.IncomingCommand, 3),
                                                                       new NORROTO.UIBase.ExtendedAction("Отправленные", MainCommands.LetterCommand, 4),
                                                                       new NORROTO.UIBase.ExtendedAction("Архив писем", MainCommands.ArchiveLetterCommand, 5),
                                                                       new NORROTO.UIBase.ExtendedAction("Адресная книга", MainCommands.ContactCommand,6),
                                                                       new NORROTO.UIBase.ExtendedAction("Доставить", "Synchronization", 7),
                                                                       new NORROTO.UIBase.ExtendedAction("Все письма", MainCommands.AllLetterCommand, 8)
                                                                   };

        public override System.Collections.ICollection Sections
        {
            get
            {
                return MainSections;
            }
        }

        /// <summary>
        /// Returns null for any command without a page, which is how DoCommand tells page sections
        /// from other commands.
        /// </summary>
        private static string CommandToPage(string command)
        {
            switch (command)
            {
                case MainCommands.ContactCommand:
                    return NORROTO.UIBase.Tasks.CONTACT_PAGE;
                case MainCommands.LetterCommand:
                    return NORROTO.UIBase.Tasks.LETTER_PAGE;
                case MainCommands.IncomingCommand:
                    return NORROTO.UIBase.Tasks.INCOMING_PAGE;
                case MainCommands.AllLetterCommand:
                    return NORROTO.UIBase.Tasks.ALLLETTER_PAGE;
                case MainCommands.ArchiveLetterCommand:
                    return NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE;
                case MainCommands.ReportCommand:
                    return NORROTO.UIBase.Tasks.REPORT_PAGE;
                default:
                    return null;
            }
        }

        public override void DoCommand(string command)
        {
            string page = CommandToPage(command);
            if (page == null)
            {
                base.DoCommand(command);
                return;
            }
            // If the page is already active nothing happens, and SwitchFolder is not called
            // because && stops early. Otherwise SwitchFolder gets the first chance, and Navigate
            // runs only when it returns false.
            if (PageNavigator.ActivePage != page && !SwitchFolder(command))
                PageNavigator.Navigate(page);
        }

        /// <summary>
        /// A section is checked when the active page is its page; other commands are answered by
        /// the base.
        /// </summary>
        public override bool IsCommandChecked(string command)
        {
            string curpage = PageNavigator.ActivePage;
                switch (command)
                {
                    case MainCommands.ContactCommand:
                        return curpage == NORROTO.UIBase.Tasks.CONTACT_PAGE;
                    case MainCommands.LetterCommand:
                        return curpage == NORROTO.UIBase.Tasks.LETTER_PAGE;
                    case MainCommands.IncomingCommand:
                        return curpage == NORROTO.UIBase.Tasks.INCOMING_PAGE;
                    case MainCommands.AllLetterCommand:
                        return curpage == NORROTO.UIBase.Tasks.ALLLETTER_PAGE;
                    case MainCommands.ArchiveLetterCommand:
                        return curpage == NORROTO.UIBase.Tasks.ARCHIVELETTER_PAGE;
                    case MainCommands.ReportCommand:
                        return curpage == NORROTO.UIBase.Tasks.REPORT_PAGE;
                }
            return base.IsCommandChecked(command);
        }

        #region Обработка папок при нажатии на боковую панель
        /// <summary>
        /// Метод, обрабатывающий папки при нажатии на боковую панель 
        /// </summary>
        private bool SwitchFolder(string command)
        {
            // Only ContactCommand is handled; every other command returns false, so the caller
            // navigates normally.
            System.Collections.Stack stack = null;
            NavigatorArguments Page = null;
            switch (command)
            {
                case MainCommands.ContactCommand:
                    if ((stack = ContactState.ContactHistory.Histrory).Count > 0)
                    {
                        // The top entry is popped before the count check, so the stack loses one
                        // entry even when false is returned. With two or more entries, the new
                        // Current keeps the popped entry's page, filter, navigator and depth but
                        // takes the item of the entry now on top. For example, popping A from [A,
                        // B] yields A's page showing B's item, with B left on the stack.
                        Page = stack.Pop() as NavigatorArguments;
                        if (stack.Count <= 0)
                            return false;
                        NavigatorHistrory.Instance.Current = new NavigatorArguments(Page.Page, (stack.Peek() as NavigatorArguments).Item, Page.Filter, Page.PageNavigator, Page.Depth);
                        // The chosen item is held in NavigatorHistrory.Instance.Current, set just
                        // before; Navigate itself passes only the page name.
                        NavigatorHistrory.Instance.Current.Navigate();
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion

        #region Open Log File

        internal void OpenLogFile()
        {
            try
            {
                // The log is looked up in the current application data folder. The path is wrapped
                // in quotes so a folder name with spaces reaches Notepad as one argument.
                string logfile = Path.Combine(SettingsHelper.AppDataPathCurrent, "NORROTO.log");
                if (File.Exists(logfile))
                {
                    WinAPIWrapper.ShellExecute("notepad.exe", string.Format(@"""{0}""", logfile));
                }
                else
                    GALRIRIX.Common.Alert.Warning(null, "Файл протокола отсутствует.");
            }
            catch (Exception ex)
            {
                // Failures, including those from the shell call, are logged and not rethrown to
                // the caller.
                Log.Error("Невозможно открыть файл журнала", ex);
            }
        }
        #endregion

        internal override void RefreshViews()
        {
            base.RefreshViews();
        }

        /// <summary>
        /// Page-section command identifiers shared by Sections, CommandToPage, IsCommandChecked and
        /// SwitchFolder.
        /// </summary>
        internal class MainCommands
        {
            internal const string ContactCommand = "Contact";
            internal const string LetterCommand = "Letter";
            internal const string IncomingCommand = "Incoming";
            internal const string AllLetterCommand = "AllLetter";
            internal const string ArchiveLetterCommand = "ArchiveLetter";
            internal const string ReportCommand = "Report";
        }
    }
}
