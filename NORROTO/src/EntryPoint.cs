/*
 * Starts the desktop application. Main installs process-wide exception handlers that log the error
 * and show it, configures log4net and the component license keys, then calls Run. Run takes the
 * shared initialisation mutex, hands over to an already running instance, and handles one-shot
 * command-line actions. Otherwise it shows a splash screen on its own STA thread before calling
 * StartApplication. StartApplication migrates old settings and opens or updates the database
 * through InitializeHome, asking the user to pick a file when it is missing or unusable; it then
 * sets the service URL, signs the user in with a certificate and releases the mutex. The main task
 * and background synchronisation start only when those steps succeed; state is shared through
 * Global, SettingsHelper and a few static flags.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using NORROTO.Common;
using NORROTO.NHiber;
using Correspondence;
using Correspondence.Views;
using log4net;
using GALRIRIX.Common;
using GALRIRIX.Common.Sys;
using GALRIRIX.UIProcess.Tasks;
using Application = System.Windows.Forms.Application;

#endregion

namespace NORROTO
{
    /// <summary>
    ///   This is the main entry point for the application.
    /// </summary>
    [ComVisible(false)]
    public sealed class EntryPoint
    {
        private static ILog log = LogManager.GetLogger(typeof(EntryPoint));

        /// <summary>
        /// Assigned in Main before Run is called, so they are in place before any form is built.
        /// </summary>
        private const string GridLicenserKey = "<XCEED_GRID_LICENSE_KEY>";
        private const string SmartUiLicenserKey = "<XCEED_SMARTUI_LICENSE_KEY>";
        /// <summary>
        /// Program file name that HomeUpdate receives when deciding whether the database or the
        /// program needs updating, and when upgrading the database.
        /// </summary>
        private const string RunFilePath = "NORROTO.exe";

        /// <summary>
        ///   	    Данные по зашрузки базы
        /// </summary>
        private static bool isInitializeHome = false;

        
        /// <summary>
        ///   The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Enabled before any window, including the splash, is created.
            Application.EnableVisualStyles();

            // ThreadException catches exceptions raised on Windows Forms UI threads, and the
            // AppDomain handler catches those from any other thread; both log the error and show
            // it over the splash.
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
                        
            // Logging is configured before the first log call, so the startup lines below already
            // go to the relocated file.
            ConfigureLog4net();

            // Written at Error level, so the version line appears even when the configured
            // threshold drops lower levels.
            log.ErrorFormat("КриптоВеб АРМ v {0}", Application.ProductVersion);
            // Process-wide static setting on ValidationContext, set once before the application
            // starts.
            ValidationContext.m_StaticPostIndexMinCountDigits = 4;

            Xceed.Grid.Licenser.LicenseKey = GridLicenserKey;
            Xceed.SmartUI.Licenser.LicenseKey = SmartUiLicenserKey;
            

            // Anything escaping Run is logged together with its inner exception and then rethrown,
            // so it still reaches the AppDomain handler installed above.
            try
            {
                Run(args);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Logs the message and stack trace of the exception and of its first inner exception only;
        /// deeper inner exceptions are not walked.
        /// </summary>
        private static void ProcessException(Exception e)
        {
            log.Error(e.Message);
            log.Error(e.StackTrace);

            if (e.InnerException != null)
            {
                log.Error(e.InnerException.Message);
                log.Error(e.InnerException.StackTrace);
            }
        }

        /// <summary>
        /// Logs the UI-thread exception and shows it in an error box owned by the splash. The
        /// fatal-error alert and exit happen only if logging or that error box itself throws. The
        /// exit is in finally, so it runs even if the alert fails too.
        /// </summary>
        private static void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                Exception e = t.Exception;
                ProcessException(e);
                
                Alert.ShowErrorBox(SplashController.Splash, e);                       
            }
            catch (Exception ex)
            {
                try
                {
                    ProcessException(ex);
                    Alert.Error(SplashController.Splash, "Фатальная ошибка", ex);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Same pattern as OnThreadException. If ExceptionObject is not an Exception, the cast
        /// throws, which sends control to the fatal branch that exits.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs t)
        {
            try
            {
                Exception e = (Exception)t.ExceptionObject;
                ProcessException(e);

                Alert.ShowErrorBox(SplashController.Splash, e);
            }
            catch (Exception ex)
            {
                try
                {
                    ProcessException(ex);

                    Alert.Error(SplashController.Splash, "Фатальная ошибка", ex);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        ///   Prevent from creating instance
        /// </summary>
        private EntryPoint() 
        {
        }

        /// <summary>
        /// Handles a database file that is missing or unusable. In an embedded start
        /// (isStartMainTask false) it records NoFile and returns false without prompting. Otherwise
        /// it warns with the file name followed by postfix, which closes the opening quote, and
        /// lets the user pick another file through CaseDB. If that also fails, it records NoFile,
        /// closes the splash and asks the application to exit.
        /// </summary>
        private static bool InitializeHomeIfNotValidDBFile(bool isStartMainTask, SettingsHelper settings, string postfix)
        {
            if (!isStartMainTask)
            {
                Global.InitDBState = InitDBState.NoFile;

                return false;
            }

            SplashController.AlertWarningSplash(
                string.Format(@"База данных ""{0}{1}", settings.DBFileName, postfix));

            if (CaseDB(settings))
            {
                Global.InitDBState = InitDBState.Initialized;

                return true;
            }

            SplashController.AlertWarningSplash("Программа не может продолжить работу из-за отсутствия базы данных");

            Global.InitDBState = InitDBState.NoFile;

            // Application.Exit only asks the message loops to close, so this method still returns
            // false to its caller.
            StopMainTaskOrAppExit();

            return false;
        }

        /// <summary>
        /// Overload whose message says the file was not found and asks the user for its path.
        /// </summary>
        private static bool InitializeHomeIfNotValidDBFile(bool isStartMainTask, SettingsHelper settings)
        {
            return InitializeHomeIfNotValidDBFile(isStartMainTask, settings,
                @""" не найдена. Пожалуйста, укажите путь к файлу с базой данных.");
        }

        /// <summary>
        ///   Initializes the home if possible.
        /// </summary>
        /// <param name = "isStartMainTask">if set to <c>true</c> program need to try to select database in case
        ///   of database failure.</param>
        internal static bool InitializeHome(bool isStartMainTask)
        {
            log.Debug("InitializeHome {");
            SettingsHelper settings = SettingsHelper.Instance;
            log.ErrorFormat("Путь до базы данных {0}", settings.DBFileName);
            log.ErrorFormat("Адрес сервиса {0}", settings.UrlNORROTOService);
            // A file that fails ValidateFile goes straight to the missing-file handling; the
            // version checks below run only for a valid file.
            if (!settings.ValidateFile(settings.DBFileName))
            {
                log.Debug("DBFileName is not Valid");
                return InitializeHomeIfNotValidDBFile(isStartMainTask, settings);
            }

            HomeUpdate hu = new HomeUpdate(Path.GetFullPath(settings.DBFileName));
            string existMess = "";

            // NotNeedUpdate opens the database as it is, NeedUpdateDB upgrades it in place once
            // the user agrees, and NeedUpdateProgram treats it like a missing file so the user can
            // pick another. Any other value falls through to Home.Initialize, just like
            // NotNeedUpdate.
            switch (hu.NeedUpdate(RunFilePath))
            {
                case HomeUpdate.Update.NotNeedUpdate:
                    break;
                case HomeUpdate.Update.NeedUpdateDB:
                    // Declining the upgrade returns false without changing InitDBState here.
                    if (!SplashController.AlertYesNoSplash("Требуется обновление базы данных. Продолжить?"))
                        return false;
                    // The read-only check only builds an extra hint for the failure message; it
                    // does not stop the update from being attempted.
                    if ((File.GetAttributes(settings.DBFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        existMess = "\r\nНеобходимо снять ограничение 'Только для чтения' с файла базы данных.";
                    if (!hu.UpdateDatabase(RunFilePath))
                    {
                        SplashController.AlertWarningSplash(
                            "Обновление базы данных произведено некорректно. Приложение будет закрыто." + existMess);
                        Global.InitDBState = InitDBState.NoFile;
                        return false;
                    }
                    break;
                case HomeUpdate.Update.NeedUpdateProgram:
                    // NoFile is set before the prompt; a successful pick inside
                    // InitializeHomeIfNotValidDBFile overwrites it with Initialized.
                    Global.InitDBState = InitDBState.NoFile;
                    return InitializeHomeIfNotValidDBFile(isStartMainTask, settings,
                                                   @""" предназначена для более свежей версии программы. Пожалуйста, укажите путь к файлу с корректной базой данных.");
            }

            log.Debug("checked db version");

            // Runs only after the version check. It uses the path stored in settings, whereas
            // HomeUpdate above received the full path.
            Home.Initialize(settings.DBFileName);                        
            Global.InitDBState = InitDBState.Initialized;

            log.Debug("InitializeHome }");
            return true;
        }

        /// <summary>
        /// When no service URL is stored, it opens the connection settings dialog first, then
        /// copies whatever URL the settings hold afterwards into the client.
        /// </summary>
        private static void SetUrlNORROTOService()
        {
            SplashController.SetSplashProgress("Инициализация настроек соединения…");

            if (string.IsNullOrEmpty(SettingsHelper.Instance.UrlNORROTOService))
            {                
                OpenSettingsConnectSplash();
            }
            
            Client.Client.ConnectionUrl = SettingsHelper.Instance.UrlNORROTOService;
        }

        /// <summary>
        /// Opens the connection settings dialog on the thread that owns the splash. With no splash,
        /// or when already on the splash thread, the dialog is called directly with no owner
        /// window. From another thread the call is marshalled through Invoke, with the splash
        /// handle as owner. The URL and certificate start empty in every branch.
        /// </summary>
        public static void OpenSettingsConnectSplash()
        {       
            string urlj = string.Empty;
            X509Certificate2 certificate = null;
            if (SplashController.Splash == null)
            {
                ToolbarView.OpenSettingsConnect(ref urlj, ref certificate, IntPtr.Zero);
            }
            else if (SplashController.Splash.InvokeRequired)
            {
                SplashController.Splash.Invoke(
                    new SplashController.OpenSettingsConnectDelegate(ToolbarView.OpenSettingsConnect),
                    urlj, certificate, SplashController.HandleSplash());
            }
            else
            {
                ToolbarView.OpenSettingsConnect(ref urlj, ref certificate, IntPtr.Zero);
            }
        }

        /// <summary>
        ///   Настройка прокси   
        /// </summary>
        private static void SetProxyServer()
        {
            // Proxy settings come from Home's last settings, so this must run after Home has been
            // initialized.
            IHomeBase home = Home.Instance;
            ISettings settings = home.LastSettings;

            Client.Client.SetSettingsProxy(settings);
        }

        /// <summary>
        /// Authenticate signals failure only by leaving Global.certificate null; in that case the
        /// splash closes and the application is asked to exit.
        /// </summary>
        private static void EstablishCertificate()
        {
            Authenticate();
            if (Global.certificate == null)
            {
                StopMainTaskOrAppExit();
            }
        }

        /// <summary>
        /// Signs the user in with a client certificate. When auto-authentication is on and Global
        /// already holds a certificate, the dialog shows only that certificate and its result is
        /// not checked. Otherwise the user picks a certificate and a URL, and a cancelled dialog
        /// clears the certificate. In both branches SetProxyServer runs before Client.Authenticate,
        /// which also sets Global.OfflineMode, and any failure leaves Global.certificate null.
        /// </summary>
        private static void Authenticate()
        {
            IUser user = null;
            string url = string.Empty;
            IHome home = Home.Instance;           
            // The certificate list is passed to the dialog together with the current certificate
            // and URL.
            var certificates = Client.Client.GetCertificates(true);

            SplashController.SetSplashProgress("Авторизация пользователя…");
            FormAutentification formAuth = new FormAutentification(SplashController.HandleSplash());

            formAuth.DataLoad(Global.certificate, certificates, Client.Client.ConnectionUrl);

            if (SettingsHelper.Instance.AutoAuthenticate && Global.certificate != null)
            {
                formAuth.SetOnlyShowSelectedCertificate();
                formAuth.ShowDialog();

                SetProxyServer();
                if (Client.Client.Authenticate(home, Global.certificate, SplashController.Splash, out user, out Global.OfflineMode) != true)
                {
                    Global.certificate = null;
                }
            }
            else
            {
                formAuth.SetDelegateSettingsConnect(ToolbarView.OpenSettingsConnect);
                formAuth.ShowDialog();
                if (formAuth.DialogResult != true)
                {
                    Global.certificate = null;
                    return;
                }
                
                formAuth.DataSave(ref Global.certificate, ref url);

                // The URL chosen in the dialog goes to both the client and the settings, but the
                // settings are saved only after a successful sign-in.
                Client.Client.ConnectionUrl = SettingsHelper.Instance.UrlNORROTOService = url;
                SetProxyServer();
                if (Client.Client.Authenticate(home, Global.certificate, SplashController.Splash, out user, out Global.OfflineMode))
                {                    
                    SettingsHelper.Instance.Save();
                    return;
                }

                Global.certificate = null;
            }

            
        }

        /// <summary>
        /// Configures the shared SynchronizationHelper with the sender identity, folder paths and
        /// the timeout from Home's last settings, then starts it on the database file. Automatic
        /// synchronisation is enabled only when the settings allow it and sign-in did not fall back
        /// to offline mode.
        /// </summary>
        private static void InitializeSynchronizationProcess()
        {
            SynchronizationHelper sync = SynchronizationHelper.Instance;
            sync.WhoAmI = CurrentSender.Sender;
            sync.DBPath = SettingsHelper.Instance.DBPath;
            sync.AppDataPath = SettingsHelper.AppDataPathCurrent;
            sync.FilesFolderPath = SettingsHelper.Instance.FilesPath;
            sync.TmpFolderPath = SettingsHelper.Instance.TmpPath;
            sync.ChangedTimeout(Home.Instance.LastSettings.Timeout);
            sync.DoAutoSynchronization = Home.Instance.LastSettings.AutoSynchronization && Global.OfflineMode == false;
			SynchronizationHelper.Instance.StartProcessSynchronization(SettingsHelper.Instance.DBFileName);
        }

        /// <summary>
        /// Called once the application is shutting down. If a synchronisation is still running, the
        /// user either stops it now or leaves it to the helper's own check.
        /// </summary>
        private static void CheckSynchronizationProcessRuning()
        {
            bool close = true;
            SynchronizationHelper sync = SynchronizationHelper.Instance;
            if (sync.ProcessRunning)
            {
                close = Alert.YesNo(null, "Выполняется синхронизация. \r\nЗавершить процесс синхронизации?");
                if (close)
                {
                    sync.DoStopProcess(true);
                }
                else
                {
                    sync.CheckSynchronizationProcessRuning();
                }
            }
        }
        
        /// <summary>
        /// Closes the splash first, then asks all message loops to end. It does not stop the
        /// caller, which keeps running after the call returns.
        /// </summary>
        private static void StopMainTaskOrAppExit()
        {
            SplashController.CloseSplash();
            Application.Exit();
        }

        /// <summary>
        /// After a successful pick, the new file is initialized and the user is told so. On
        /// failure, the invalid-structure message appears only if the user did not cancel, which
        /// ChooseDatabase records in CancelOpenFileDLG. A bad file name inside ChooseDatabase
        /// therefore shows its own warning followed by this one.
        /// </summary>
        private static bool CaseDB(SettingsHelper settings)
        {
            if (ChooseDatabase(settings))
            {
                Home.Initialize(settings.DBFileName);
                
                SplashController.AlertInfoSplash(@"Новая база данных успешно установлена.");
                return true;
            }
            if (!CancelOpenFileDLG)
                SplashController.AlertInfoSplash(
                    @"Указанная база данных имеет не корректную структуру и не может быть использована в качестве рабочей базы данных.");

            return false;
        }


        /// <summary>
        ///   Вывести диалог выбора рабочей БД
        /// </summary>
        private static bool ChooseDatabase(SettingsHelper settings)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            // Starts in the user's documents folder when no database is configured, otherwise in
            // the configured database folder. The current file is preselected only if it still
            // validates.
            dlg.InitialDirectory = settings.DBFileName == "" ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : settings.DBPath;
            dlg.DefaultExt = "mdb";

            if (settings.ValidateFile(settings.DBFileName))
            {
                dlg.FileName = Path.GetFileName(settings.DBFileName);
            }

            dlg.Filter = "Файлы баз данных (*.mdb)|*.mdb";
            dlg.Title = "Выберите базу данных";

            SplashController.CloseSplash();
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                // Cancelling is recorded so that CaseDB can skip its invalid-structure message.
                CancelOpenFileDLG = true;
                return false;
            }


            CancelOpenFileDLG = false;
            string dbFile = dlg.FileName;


            if (!settings.ValidateFile(dbFile))
            {
                SplashController.AlertWarningSplash(@"Указано неверное имя базы данных");
                return false;
            }

            // A file is accepted only if its name validates and CheckScheme accepts its structure.
            // Only then is it stored in settings, and a failed Save still rejects it.
            HomeUpdate hu = new HomeUpdate(dbFile);
            if (!hu.CheckScheme())
            {                 
                log.Error("!hu.CheckScheme()");
                return false;
            }

            settings.DBFileName = dlg.FileName;
            if(settings.Save())
                return true;

            log.Error("!settings.Save()");
            return false;
        }

        private static bool Run(string[] args)
        {
            // Waits on the shared initialisation mutex before anything else. It is released in
            // StartApplication only after the database check and sign-in (or when this process
            // stops below), so a second process blocks here until the first has finished that stage.
            if (!Global.m_mutexInitializeHome.WaitOne())
            {
                log.Debug("can not lock mutex!");

                return false;
            }
            // If another instance is already running, it is activated and this process stops,
            // releasing the mutex so other processes are not left blocked.
            if (SingleInstanceHelper.ActivatePrevInstance("АРМ Криптовеб"))
            {
                Global.m_mutexInitializeHome.ReleaseMutex();
                return false;
            }

            // A recognised command-line action runs inside ProcessArguments and ends the process
            // without a normal start; an unknown argument only prints a message, and startup
            // continues.
            if (!ProcessArguments(args))
            {
                Global.m_mutexInitializeHome.ReleaseMutex();
                return false;
            }

            // '-embedding', in any letter case, starts without the splash and without the main
            // task. ProcessArguments lets it through as an unknown argument.
            bool isStartEmbeding = args.Length > 0 && args[0].ToLower() == "-embedding";

            if (!isStartEmbeding)
                ShowSplash();

            StartApplication(isStartEmbeding);
            return true;
        }

        private static void StartApplication(bool isStartEmbeding)
        {
            bool success = true;
            bool isStartMainTask = !isStartEmbeding;
            
            // Global.Init runs here before the settings migration, and again in PrepStartMainTask
            // once the database and certificate are ready.
            Global.Init();
            TryCopySettingsAndData();

            // A failed InitializeHome asks the application to exit but does not return; execution
            // continues, and InitDBState decides the next steps.
            if (!InitializeHome(isStartMainTask))
            {
                success = false;
                StopMainTaskOrAppExit();
            }

            // KLADR initialisation, the service URL and sign-in run only when a database has been
            // opened.
            if (Global.InitDBState == InitDBState.Initialized)
            {                
                KLADR.ImportKLADR.Initialize(SettingsHelper.Instance.DBFileName);
                SetUrlNORROTOService();
                EstablishCertificate();
            }

            log.Debug("m_mutexInitializeHome.ReleaseMutex();");
            Global.m_mutexInitializeHome.ReleaseMutex();

            if (isStartMainTask)
            {
                // The assignment replaces the earlier success value with PrepStartMainTask's
                // result.
                if (success = PrepStartMainTask())
                {
                    SplashController.SetSplashProgress("Запуск основной формы приложения…");
                    TaskNavigator.RunMainTask();
                }

            }
            // When the main task runs, synchronisation starts only if its preparation succeeded.
            // In an embedded start it starts only when a database was opened.
            if (success)
            {
                InitializeSynchronizationProcess();
                TaskNavigator.StartApplication();
            }

            // These run after TaskNavigator.StartApplication returns, or straight away when
            // startup did not succeed.
            SettingsHelper.SaveSettingsGridColumns();
            CheckSynchronizationProcessRuning();
            Console.WriteLine("Out of message loop.");
        }

        /// <summary>
        /// Creates the splash form on this thread but runs SplashController.ShowSplash on a
        /// separate named STA thread. Other code reaches the form through SplashController.Splash
        /// and checks InvokeRequired before touching it.
        /// </summary>
        private static void ShowSplash()
        {
            SplashController.Splash = FSplash.Create();
            SplashController.ThreadSplash = new Thread(new ThreadStart(SplashController.ShowSplash));
            SplashController.ThreadSplash.SetApartmentState(ApartmentState.STA);
            SplashController.ThreadSplash.Name = "frmSplash";
            SplashController.ThreadSplash.Start();
        }

        /// <summary>
        /// Runs its body at most once; any later call returns true even if the first call returned
        /// false. It succeeds only with both an initialized database and a certificate, and only
        /// then are user filters loaded and Global initialised again.
        /// </summary>
        private static bool PrepStartMainTask()
        {
            if (isPrepStartMainTask)
                return true;
            isPrepStartMainTask = true;
            SplashController.SetSplashProgress("Инициализация настроек приложения…");

            isInitializeHome = (Global.InitDBState == InitDBState.Initialized) && (Global.certificate != null);

            if (isInitializeHome)
            {
                SplashController.SetSplashProgress("Загрузка пользовательских фильтров…");
                UserFilterConfig.SafeInit(Home.Instance);
                Global.Init();
            }

            return isInitializeHome;

        }
        /// <summary>
        /// Set at the start of PrepStartMainTask so that its body never runs twice.
        /// </summary>
        private static bool isPrepStartMainTask = false;

        /// <summary>
        /// Written by ChooseDatabase: true when the file dialog was cancelled, false once a file
        /// was chosen.
        /// </summary>
        private static bool CancelOpenFileDLG = false;

        /// <summary>
        /// Only the first argument is inspected, without regard to letter case. Each of the three
        /// known switches performs its action and returns false, so Run exits; anything else,
        /// including no arguments at all, returns true.
        /// </summary>
        private static bool ProcessArguments(string[] args)
        {
            bool result = true;

            if (args.Length > 0)
            {
                switch (args[0].ToLower())
                {
                    case "-choose_and_open_db":
                        DoChooseAndOpenDB();

                        result = false;
                        break;

                    case "-open_log_file":
                        DoOpenLogFile();

                        result = false;
                        break;

                    case "-open_settings_connect":
                        DoOpenSettingsConnect();

                        result = false;
                        break;

                    default:
                        Console.WriteLine(
                            "Unknown argument: " + args[0] + "\nValid are : -choose_and_open_db, -open_log_file, -open_settings_connect");
                        break;
                }
            }

            return result;
        }

        private static void DoChooseAndOpenDB()
        {
            ChooseAndOpenDBTool.DoChooseAndOpenDB();
        }

        /// <summary>
        /// Opens NORROTO.log from the per-user data folder in Notepad; this is the same path
        /// ConfigureLog4net points the file appender to. Failures are logged, not shown.
        /// </summary>
        private static void DoOpenLogFile()
        {
            try
            {
                string logFilePath = Path.Combine(SettingsHelper.AppDataPathCurrent, "NORROTO.log");

                if (!File.Exists(logFilePath))
                {
                    Alert.Warning(null, "Файл протокола отсутствует.");
                    return;
                }

                WinAPIWrapper.ShellExecute("notepad.exe", String.Format("\"{0}\"", logFilePath));
            }
            catch (Exception ex)
            {
                log.Error("Невозможно открыть файл журнала", ex);
            }
        }

        /// <summary>
        /// Repeats the settings migration and database check of a normal start, but with
        /// isStartMainTask false, so a missing file never prompts. The connection dialog, prefilled
        /// with the stored URL and the current certificate, opens only when a database has been
        /// initialized.
        /// </summary>
        private static void DoOpenSettingsConnect()
        {
            Global.Init();
            TryCopySettingsAndData();

            if (!InitializeHome(false))
            {
                return;
            }

            if (Global.InitDBState == InitDBState.Initialized)
            {
                String urlj = SettingsHelper.Instance.UrlNORROTOService;
                X509Certificate2 certificate = Global.certificate;
                ToolbarView.OpenSettingsConnect(ref urlj, ref certificate, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Loads the log4net configuration and looks only at the first root appender. If it is a
        /// FileAppender writing outside the per-user data folder, it is redirected to NORROTO.log
        /// in that folder, which is created if needed. The new path is also passed to
        /// ChangeLog4netFileAppender together with the executable's .config path.
        /// </summary>
        private static void ConfigureLog4net()
        {
            log4net.Config.XmlConfigurator.Configure();
            var hierarchyLog = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();

            if (hierarchyLog.Root.Appenders.Count <= 0)
                return;

            var fileAppender = hierarchyLog.Root.Appenders[0] as log4net.Appender.FileAppender;
            if (fileAppender == null)
                return;

            // Prefix comparison on full paths, so a file already anywhere under the data folder is
            // left as it is.
            if (Path.GetFullPath(fileAppender.File).StartsWith(Path.GetFullPath(SettingsHelper.AppDataPathCurrent)))
                return;


            string directory = SettingsHelper.AppDataPathCurrent;
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            directory = Path.Combine(directory, "NORROTO.log");

            fileAppender.File = directory;
            // Needed for the changed File property to take effect on the running appender.
            fileAppender.ActivateOptions();

            var appPath = Application.ExecutablePath + @".config";
            SettingsHelper.ChangeLog4netFileAppender(appPath, directory);
        }

        /// <summary>
        /// Acts only when the current user's config file does not exist yet. It reads a database
        /// path with TryLoadOldDBPath, copies that database out of Program Files when needed, and
        /// creates the settings with the resulting path. An empty path, or a path to a file that no
        /// longer exists, is passed on unchanged.
        /// </summary>
        private static void TryCopySettingsAndData()
        {
            if (File.Exists(SettingsHelper.absolute_CONFIG_FILE_NAME))
            { 
                log.Error("Найден файл конфигурации");
                return;
            }

            string dbPath = SettingsHelper.TryLoadOldDBPath();
            log.ErrorFormat("Файл конфигурации для текущего пользователя не найден. Путь к базе [{0}].", dbPath);
            
            if ((dbPath != string.Empty) && File.Exists(dbPath))
            {
                TryCopyData(ref dbPath);
            }
            
            SettingsHelper.CreateSettingsAndSetDBPath(dbPath);
        }

        /// <summary>
        /// If the old database lies under Program Files, it is copied to the default path read from
        /// the HKLM value DefaultDBPath, and dbPath is switched to that copy. Any exception is
        /// logged, and dbPath then keeps its previous value.
        /// </summary>
        private static void TryCopyData(ref string dbPath)
        {
            try
            {
                // Removing " (x86)" makes a 32-bit process compare against the plain Program Files
                // folder: "C:\Program Files (x86)" becomes "C:\Program Files", and that prefix
                // matches paths under both folders.
                string progs_x86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(" (x86)", string.Empty);
                if (dbPath.StartsWith(progs_x86))
                {
                    //если файл БД лежит в дирректории программы
                    string sourceDbPath = SysUtils.ReadFromHKLM(Global.DefaultDBPathRegKey, "DefaultDBPath");
                    if (File.Exists(sourceDbPath))
                    {
                        // An existing file at the target is first renamed to a backup named
                        // path.yyyy.MM.dd.HH.mm.username.hexticks.bak, so File.Copy below does not
                        // hit an existing file.
                        DateTime dt = DateTime.Now;
                        const string rename = "{0}.{1}.{2}.{3}.bak";
                        string fRename = string.Format(rename, sourceDbPath, dt.ToString("yyyy.MM.dd.HH.mm"), SystemInformation.UserName, dt.Ticks.ToString("x"));
                        File.Move(sourceDbPath, fRename);
                    }

                    File.Copy(dbPath, sourceDbPath);
                    dbPath = sourceDbPath;
                    log.Error("copy old data: copy db success!");
                }
            }
            catch (Exception ex)
            {
                log.Error("Копирование данных прошлых версий.", ex);
            }
        }

        /// <summary>
        /// Copies each file into the target folder under its own file name, creating the folder if
        /// needed. A file already present there is logged and left untouched, never overwritten.
        /// </summary>
        private static void CopyToDir(String[] filesSource, string dirTargetToCopy)
        {
            if (!Directory.Exists(dirTargetToCopy))
                Directory.CreateDirectory(dirTargetToCopy);


            string userFileName = string.Empty;
            string newFileName = string.Empty;
            foreach (var fSource in filesSource)
            {
                userFileName = Path.GetFileName(fSource);
                newFileName = Path.Combine(dirTargetToCopy, userFileName);

                if (File.Exists(newFileName))
                {
                    log.ErrorFormat("copy old data: file exist, no copy [{0}]", newFileName);
                    continue;
                }

                File.Copy(fSource, newFileName);
            }
        }
    }
}
