/*
 * Bridges a script host to a secure message service: certificate authentication, encryption and
 * signing, posting messages and uploading attachments in portions, decrypting downloads,
 * installing certificates, rendering XAML to XPS or PNG, and JSON row operations on server tables.
 * Each instance owns a connection holding the token, permissions and certificate, while the log
 * setup, async task processor, trace listener and upload mutex are static and shared. The
 * constructor configures logging and loads settings, and authentication must fill the connection's
 * permissions before any per-user folder can be built. Upload progress lives in status files
 * beside each attachment, touched only under the upload mutex, and results reach the script as
 * return values or OnEvent calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Forms;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography.Pkcs;
using System.IO.Packaging;
using System.Xml;
using System.Text;
using System.Printing;
using System.Windows.Threading;
using NORROTO.API;
using NORROTO.Kernel;
using NORROTO.Extra;
using NORROTO.Extra.Description;
using WEB.Client;
using log4net;
using System.Reflection;
using System.Web.Script.Serialization;

namespace NORROTO.ToJavascript
{
    /// <summary>
    /// COM-facing entry class. Its IDisposable implementation releases nothing, so the static
    /// processor, listener and mutex outlive every instance.
    /// </summary>
    public class API : Interface, IDisposable
    {
        /// <summary>
        /// Shared by all instances and by the static helpers such as
        /// staticGetSubjectNameByThumbprint. Calls made before SafeConfigureLog has run go to an
        /// unconfigured log4net.
        /// </summary>
        protected static log4net.ILog log = log4net.LogManager.GetLogger(typeof(API));

        /// <summary>
        /// Per-instance session: the token, permissions and certificate set by Authenticate,
        /// setAuthData or SetAuthToken live here, and every server call below goes through it, so
        /// two instances hold independent sessions.
        /// </summary>
        private Connection connection = new Connection( new NORROTO.WEB.Kernel());

        /// <summary>
        /// Static, so one worker serves every instance. The constructor starts it,
        /// AuthenticateInThread queues onto it, and StopAsyncThread stops it for all instances at
        /// once.
        /// </summary>
        private static AsyncTaskProcessor async_task_processor = new AsyncTaskProcessor();
        /// <summary>
        /// Connection settings. The constructor, SetServiceApiUrl and AuthenticateInThread reload
        /// them, TuneProxy reads proxy credentials, timeouts and portion size from them, and
        /// EditSettings hands the object to the settings form for the user to change.
        /// </summary>
        NORROTO.ActiveX.Base m_SettingsBase = new NORROTO.ActiveX.Base();
        /// <summary>
        /// Static counter handing out instance numbers: the first instance gets 0, the next 1, and
        /// so on.
        /// </summary>
        private static int m_id_NewInstance = 0;
        /// <summary>
        /// Only used to tag the log line written after a successful post, so messages from several
        /// instances can be told apart.
        /// </summary>
        private int m_id_Instance;
        /// <summary>
        /// Upper bound, in bytes, of one upload portion in RealPostPartOfTheAttachment. TuneProxy
        /// overwrites it when the settings give a positive PortionSize, and SetMaxLoadPortionSize
        /// can set it as well.
        /// </summary>
        public int m_MaxLoadPortionSize = NORROTO.ActiveX.Settings.DefaultMaxLoadPortionSize;

        //время, за которое должен быть отрендерен xaml-отчет
        private TimeSpan max_time_to_render_xaml = new TimeSpan(0, 0, 30); //30 секунд
        /// <summary>
        /// Time budget passed to StartProcess and PerformPortionOfTheProcess for each slice of a
        /// long server process. SetComfortPortionOfTheProcessMaxDuration replaces it per instance.
        /// </summary>
        int m_DefaultCompfortProcessPause = 250; //четверть секунды

        /// <summary>
        /// Attempt limit of HandleProxyExceptions: each attempt that ends in a WebException may
        /// open the settings form before the next one, and after this many failures a generic
        /// exception is thrown.
        /// </summary>
        private const int maxAttemptToChangeSettingsOnAuthenticate = 5;
        /// <summary>
        /// User-facing texts that ProcessNetWebException shows before opening the settings form;
        /// this one is for a ReceiveFailure status.
        /// </summary>
        private const string txtMsgForReceiveFailure = "Получена ошибка при попытке соединения с сервером.\r\n\r\nВозможно, требуется указать другие настройки соединения.";
        /// <summary>
        /// Shown for a protocol error whose message contains 407, asking for proxy credentials in
        /// the settings.
        /// </summary>
        private const string txtMsgForHTTP407 = "Получена ошибка аутентификации прокси 407.\r\n\r\nУкажите параметры аутентификации в настройках соединения.";
        private const string txtMsgForExpect100Continue = "Получена ошибка ReceiveFailure.\r\n\"{0}\".\r\n\r\nТакая ошибка может возникать на некоторых proxy из-за некорректного поведения 100-Continue.\r\nПоведение 100-Continue описано в разделе 10.1.1 документа IETF RFC 2616.\r\nОтключение приводит к избыточному трафику, но необходимо на некоторых proxy серверах.\r\n\r\nПоробуйте отключить Поведение 100-Continue в настройках соединения";
        /// <summary>
        /// Formatted with the exception message and shown for a 417 protocol error when the
        /// response headers name the specific proxy version this branch checks for; it suggests
        /// switching off 100-Continue.
        /// </summary>
        private const string txtMsgForExpect100ContinueOnSquid27 = "Получена ошибка\r\n\"{0}\".\r\n\r\nТакая ошибка может возникать на squid 2.7 из-за некорректного поведения 100-Continue.\r\nПоведение 100-Continue описано в разделе 10.1.1 документа IETF RFC 2616.\r\nОтключение приводит к избыточному трафику, но необходимо в такой ситуации.\r\n\r\nПоробуйте отключить Поведение 100-Continue в настройках соединения";

        /// <summary>
        /// Name of the system-wide mutex m_UploadMutex. Because it is named, instances in other
        /// processes of the same session open the same mutex, so their status-file reads and writes
        /// are serialized too.
        /// </summary>
        const string txtUploadMutexName = "NORROTO.Upload";

        /// <summary>
        /// Script callback object. FireEvent calls its default member with the event name followed
        /// by the event parameters; when it is null, events are silently dropped.
        /// </summary>
        public object OnEvent { get; set; }

        /// <summary>
        /// Returns true only when a callback is set and the call completed. For example
        /// FireEvent("auth:done", info) ends up as OnEvent("auth:done", info) on the script side.
        /// Every call in this class passes at least one parameter, which the debug log line reads.
        /// </summary>
        private bool FireEvent(string eventName, params object[] eventParams)
        {
            if (null == this.OnEvent)
                return false;
            log.DebugFormat("event '{0}' : {1}", eventName, eventParams.First());
            try
            {
                // The event name is put first so the script handler can tell events apart by its
                // first argument.
                var arr = new List<object>{eventName}; 
                arr.AddRange(eventParams); 
                var ea = arr.ToArray();
                // An empty member name with InvokeMethod asks the object for its default member,
                // which is how a script function object is called through COM; the return value is
                // ignored.
                object ignoreResult = this
                .OnEvent
                .GetType()
                .InvokeMember
                (
                    "",
                    BindingFlags.InvokeMethod,
                    null,
                    this.OnEvent,
                    ea
                );
                return true;
            }catch(Exception e)
            {
                // A failing script handler is logged and reported as false instead of being
                // thrown, so it cannot break the authentication or progress flow that raised the
                // event.
                log.Error("can not fire event!", e);
                return false;
            }
            
        }


        /// <summary>
        /// Subscribed to the connection's Progress event in the constructor; forwards each progress
        /// text to the script as a "progress" event.
        /// </summary>
        private void connection_Progress(string message)
        {
            FireEvent("progress",message);
        }

        /// <summary>
        /// Empty on purpose of the shown code: instance state is left to the garbage collector and
        /// the shared static objects are not touched.
        /// </summary>
        [ComVisible(true)]
        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// Returns a tracer built on the shared log; callers wrap method bodies in using blocks so
        /// the tracer is disposed when the block exits.
        /// </summary>
        protected MethodTracerBase Tracer(string methodName)
        {
            return new MethodTracer(log, methodName);
        }

        [ComVisible(true)]
        public string GetVersion()
        {
            return staticGetVersion();
        }

        /// <summary>
        /// Static twin of GetVersion so the version can be read without constructing an instance,
        /// which would configure logging and load settings.
        /// </summary>
        public static string staticGetVersion()
        {
            return "2.4";
        }

        /// <summary>
        /// Returns a fixed minor version string, separate from the major one above.
        /// </summary>
        [ComVisible(true)]
        public string GetMinorVersion()
        {
            return "1.5";
        }

        /// <summary>
        /// Passes straight through to the connection; no state of this class changes.
        /// </summary>
        [ComVisible(true)]
        public void UseTestTimer()
        {
            connection.UseTestTimer();
        }

        /// <summary>
        /// Stops the processor shared by every instance, not just this one, so queued
        /// authentication from other instances is affected as well.
        /// </summary>
        [ComVisible(true)]
        public void StopAsyncThread()
        {
            async_task_processor.Stop();
        }

        /// <summary>
        /// The order matters: the log must be configured before the first Tracer call, settings
        /// must be loaded before EnableNetworkLogging reads TraceNetwork, and the common messages
        /// folder is created last. Any failure is logged and rethrown, so the script sees a failed
        /// construction.
        /// </summary>
        public API()
        {
            // Post-increment: this instance takes the current counter value and the counter moves
            // on for the next one.
            this.m_id_Instance = m_id_NewInstance++;
            // Runs before the using block below because the tracer writes to the log this call
            // configures.
            SafeConfigureLog();
            using (Tracer("API()"))
            {
                try
                {
                    this.connection.Progress += new Connection.OnProgress(connection_Progress);
                    // Called by every constructor; the processor is static, so later instances
                    // reach an already started processor.
                    async_task_processor.SafeStart();
                    // Loads connection settings from their store into m_SettingsBase.m_Settings,
                    // which the next line and later proxy tuning read.
                    this.m_SettingsBase.SafeLoadSettings();
                    // Turns framework network tracing on or off according to the loaded
                    // TraceNetwork setting.
                    EnableNetworkLogging(this.m_SettingsBase.m_Settings.TraceNetwork);
                    FixPathForAllMessages();
                }
                catch (Exception e)
                {
                    log.Error("can not construct NORROTOActiveX", e);
                    throw e;
                }
            }
        }
        #region logging stuff
        /// <summary>
        /// Set only after a successful configuration, so when configuring throws, the next
        /// constructor tries again.
        /// </summary>
        private static bool LogConfigured = false;
        /// <summary>
        /// Configures log4net once per AppDomain from log4net.config beside the assembly, first
        /// rewriting the value of the first file element so each run writes its own file. For
        /// example "logs\api.log" loses its last four characters and becomes
        /// "logs\api_&lt;stamp&gt;.log" on managed thread 1, or "logs\api_&lt;stamp&gt;_7.log" on
        /// thread 7, where the stamp follows the yyyyMMdd_HHmmss pattern.
        /// </summary>
        void SafeConfigureLog()
        {
            if (!LogConfigured)
            {
                try
                {
                    // Quiet mode stops log4net from writing its own internal diagnostics while the
                    // configuration is loaded.
                    log4net.Util.LogLog.QuietMode = true;
                    string file_name = Path.Combine(Path.GetDirectoryName(typeof(API).Assembly.Location), "log4net.config");
                    log4net.Util.GlobalContextProperties gc = log4net.GlobalContext.Properties;
                    // Global properties usable in the configured layouts, so lines from several
                    // processes or AppDomains can be told apart.
                    gc["pid"] = System.Diagnostics.Process.GetCurrentProcess().Id;
                    gc["did"] = AppDomain.CurrentDomain.Id;

                    using (StreamReader sr = new StreamReader(file_name))
                    {
                        using (XmlTextReader xr = new XmlTextReader(sr))
                        {
                            XmlDocument config = new XmlDocument();
                            config.Load(xr);
                            XmlNodeList lstFiles = config.GetElementsByTagName("file");
                            if (null != lstFiles && lstFiles.Count > 0)
                            {
                                // One stamp per configuration, so all lines of this run land in
                                // the same file.
                                string s_datetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                                XmlAttribute attr = lstFiles[0].Attributes.GetNamedItem("value") as XmlAttribute;
                                if (null != attr)
                                {
                                    string file_path = attr.Value;
                                    // Assumes a four-character extension such as ".log". A value
                                    // shorter than four characters makes Substring throw, which
                                    // reaches the catch below and fails construction.
                                    string path_without_extension = file_path.Substring(0, file_path.Length - 4);
                                    // The thread id goes into the name only when it is not 1,
                                    // keeping the plain stamped name for the first thread.
                                    int id_isolated_datetime_and_thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
                                    // The rewritten path is stored back into the in-memory XML
                                    // before Configure, so log4net opens the stamped file; the
                                    // file on disk is left unchanged.
                                    file_path = attr.Value = 1 == id_isolated_datetime_and_thread
                                    ? String.Format("{0}_{1}.log", path_without_extension, s_datetime)
                                    : String.Format("{0}_{1}_{2}.log", path_without_extension, s_datetime, id_isolated_datetime_and_thread)
                                    ;
                                }
                            }
                            // Configures from the root element named log4net of the loaded
                            // document, not from the file itself, so the rewritten path takes
                            // effect.
                            log4net.Config.XmlConfigurator.Configure(config["log4net"]);
                            // Written at Error level so this marker appears whatever threshold the
                            // configuration sets.
                            log.Error("log configured..");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Both logged and shown, because a configuration failure may mean the log
                    // itself is unusable; the rethrow makes the constructor fail.
                    log.Error("Не могу проинициализировать\r\nжурнал работы встраиваемого компонента!", ex);
                    System.Windows.Forms.MessageBox.Show("Не могу проинициализировать\r\nжурнал работы встраиваемого компонента!");
                    throw ex;
                }
                // Reached only when no exception was thrown above.
                LogConfigured = true;
            }
        }

        /// <summary>
        /// Trace listener that collects Write fragments until WriteLine and then sends the whole
        /// line to log4net at Error level, under a logger named after the Trace type; it carries
        /// framework network trace output into the log.
        /// </summary>
        class LogErrorTraceListener : TraceListener
        {
            protected static log4net.ILog log = log4net.LogManager.GetLogger(typeof(System.Diagnostics.Trace));
            /// <summary>
            /// Buffer of the current unfinished line; it belongs to the single static listener
            /// instance.
            /// </summary>
            StringBuilder sb = new StringBuilder();

            public LogErrorTraceListener()
            { }
            public LogErrorTraceListener(string name)
                : base(name)
            { }
            /// <summary>
            /// Fragments are only buffered, so nothing reaches the log until a WriteLine arrives.
            /// </summary>
            override public void Write(string message)
            {
                sb.Append(message);
            }

            /// <summary>
            /// Completes the line, logs it, then starts a new buffer for the next line.
            /// </summary>
            override public void WriteLine(string message)
            {
                sb.Append(message);
                log.Error(sb.ToString());
                sb = new StringBuilder();
            }
        }

        /// <summary>
        /// One listener for the whole process, so enabling twice never attaches two copies.
        /// </summary>
        static LogErrorTraceListener listener = new LogErrorTraceListener("myListener");

        /// <summary>
        /// Adds the listener only when absent and removes it only when present, so repeated calls
        /// with the same flag change nothing.
        /// </summary>
        void EnableListener(TraceListenerCollection listeners, LogErrorTraceListener listener, bool enable)
        {
            if (enable)
            {
                if (!listeners.Contains(listener))
                {
                    listeners.Add(listener);
                }
            }
            else
            {
                if (listeners.Contains(listener))
                {
                    listeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Switches framework network tracing through reflection on non-public members of the HTTP
        /// assembly: the logging flag, then the Web trace source, which gets the log listener
        /// attached or removed. Each member that cannot be found is logged and the method returns,
        /// keeping steps already done; for example, the flag may be set while no listener is
        /// attached.
        /// </summary>
        void EnableNetworkLogging(bool enable)
        {
            log.DebugFormat("EnableNetworkLogging={0}", enable);
            // Auto-flush makes every trace write reach the listeners at once instead of waiting
            // for an explicit flush.
            System.Diagnostics.Trace.AutoFlush = true;
            // Type name looked up in the assembly that defines HttpWebRequest; null when that
            // assembly has no such type.
            Type loggingType = typeof(HttpWebRequest).Assembly.GetType("System.Net.Logging");
            if (null == loggingType)
            {
                log.Error("can not get type of System.Net.Logging");
                return;
            }
            // Non-public static field, hence the BindingFlags and the null target in SetValue
            // below.
            FieldInfo fi = loggingType.GetField("s_LoggingEnabled", BindingFlags.Static | BindingFlags.NonPublic);
            if (null == fi)
            {
                log.Error("can not get field System.Net.Logging.s_LoggingEnabled");
                return;
            }
            // Static field, so the target passed is null and the change affects the whole process.
            fi.SetValue(null, enable);
            PropertyInfo pi = loggingType.GetProperty("Web", BindingFlags.Static | BindingFlags.NonPublic);
            if (null == pi)
            {
                log.Error("can not get property System.Net.Logging.Web");
                return;
            }
            // The Web property yields the TraceSource that the framework writes HTTP traces to.
            var tc = pi.GetValue(null, null) as TraceSource;
            if (null == tc)
            {
                log.Error("can not get TraceSource");
                return;
            }
            // The listener is attached or removed according to the flag, while the Information
            // level is set in both cases.
            EnableListener(tc.Listeners, listener, enable);
            // Information level lets informational and more severe network events through to the
            // listeners.
            tc.Switch.Level = SourceLevels.Information;
        }

        #endregion

        /// <summary>
        /// Returns null when the URL's security zone string equals "Trusted" (exact, case-sensitive
        /// comparison); otherwise returns a message naming the URL and its actual zone.
        /// </summary>
        [ComVisible(true)]
        public string CheckPermissions(string url)
        {
            string urlZone = InternetSecurityManager.GetUrlZone(url);

            // The null result means no complaint, which callers can test directly.
            var res = "Trusted" != urlZone ? string.Format("url |{0}| is in zone |{1}| but should be in zone |Trusted|!", url, urlZone) : null;
            log.DebugFormat("returns \"{0}\"", res);
            return res;
        }

        /// <summary>
        /// Caches the first CheckPermissions result. A null result (trusted) is not cached, so
        /// every later call checks again, while a message, once set, is returned for any URL passed
        /// afterwards.
        /// </summary>
        private string m_InitPermissions = null;

        /// <summary>
        /// Performs at most one zone check whose result is a message, and then keeps returning that
        /// same message.
        /// </summary>
        [ComVisible(true)]
        public string CheckInitPermissions(string url)
        {
            if (null == m_InitPermissions)
            {
                m_InitPermissions = CheckPermissions( url);
                log.DebugFormat("set m_InitPermissions=\"{0}\"", m_InitPermissions);
            }
            return m_InitPermissions;
        }

        /// <summary>
        /// Root for all message folders: a fixed subfolder of the user's Personal folder.
        /// GetCACertificatesPath builds on the same root.
        /// </summary>
        private string GetPathForAllUsersMessages()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NORROTOActiveX");
        }

        /// <summary>
        /// Needs the connection's permissions with a non-empty id_User and throws otherwise, which
        /// is why authentication must come first.
        /// </summary>
        private string GetPathForMessages()
        {
            string pathUsers = GetPathForAllUsersMessages();
            var info = this.connection.m_Permissions;
            if (null == info)
            {
                throw new NORROTOException("Отсутствует информация об аутентифицированном пользователе!");
            }
            string id_User = info.id_User;
            if (string.IsNullOrEmpty(id_User))
            {
                throw new NORROTOException("Отсутствует информация об идентификаторе аутентифицированного пользователя!");
            }
            return Path.Combine(pathUsers, "usr" + id_User);
        }
        /// <summary>
        /// Creates the common root at construction, before any user is known.
        /// </summary>
        private void FixPathForAllMessages()
        {
            using (Tracer("FixPathForAllMessages"))
            {
                string pathUsers = GetPathForAllUsersMessages();
                if (!Directory.Exists(pathUsers))
                {
                    Directory.CreateDirectory(pathUsers);
                }
            }
        }
        /// <summary>
        /// Called after authentication: creates the user's folder and points
        /// Attachment.BasePathOnClient at it, so attachment paths resolve there.
        /// </summary>
        private void FixPathForUserMessages()
        {
            using (Tracer("FixPathForUserMessages"))
            {
                string pathForMsg = GetPathForMessages();
                if (!Directory.Exists(pathForMsg))
                {
                    Directory.CreateDirectory(pathForMsg);
                }
                // Sets a static property, so the base path changes for all instances in the
                // AppDomain.
                this.SetBasePathOnClient( pathForMsg);
            }
        }

        private string GetPathForMessage(string id_Message)
        {
            return Path.Combine(GetPathForMessages(), "msg" + id_Message);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled; otherwise an ArrayList with one entry per
        /// selected file.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable OpenChooseFilesUsingOpenFileDialog()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.RestoreDirectory = true;

                if (DialogResult.OK != ofd.ShowDialog()) return null;
                ArrayList list = new ArrayList();
                foreach (string name in ofd.FileNames)
                {
                    // FileInfo here resolves to this namespace's own type, not System.IO's, which
                    // the file writes out in full where it is meant.
                    list.Add(new FileInfo(name));
                }
                return list;
            }
        }

        /// <summary>
        /// An empty or null filter falls back to all files. Returns null on cancel, and a read
        /// failure surfaces as an exception with the original error as its inner exception.
        /// </summary>
        [ComVisible(true)]
        public FileContent ReadFileUsingOpenFileDialog(string filter)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Открыть файл";
                ofd.Multiselect = false;
                ofd.CheckFileExists = true;
                // The filter string uses the dialog's "description|pattern" pairs.
                ofd.Filter = !string.IsNullOrEmpty(filter) ? filter : "Все файлы (*.*)|*.*";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                return DialogResult.OK != ofd.ShowDialog() ? null : ReadContentFile(ofd.FileName);
            }
        }

        /// <summary>
        /// Wraps any read error in a generic exception with the cause kept as the inner exception,
        /// and logs the file name at debug level.
        /// </summary>
        private FileContent ReadContentFile(string fileName)
        {
            try
            {
                return new FileContent(fileName);
            }
            catch (Exception e)
            {
                log.DebugFormat("can not read file {0}", fileName);
                throw new Exception("can not read file", e);
            }
        }

        /// <summary>
        /// Same as the overload above, but with an explicit text encoding passed to FileContent.
        /// </summary>
        private FileContent ReadContentFile(string fileName, Encoding encoding)
        {
            try
            {
                return new FileContent(fileName, encoding);
            }
            catch (Exception e)
            {
                log.DebugFormat("can not read file {0}", fileName);
                throw new Exception("can not read file", e);
            }
        }

        /// <summary>
        /// Offers XML files first (FilterIndex 1) and returns null on cancel. The chosen file goes
        /// through ReadXmlContentFile, so its declared encoding is respected.
        /// </summary>
        [ComVisible(true)]
        public FileContent ImportFileUsingOpenFileDialog()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Открыть файл для импорта отчета";
                ofd.Multiselect = false;
                ofd.CheckFileExists = true;
                ofd.Filter = "Файлы XML (*.xml)|*.xml|Все файлы (*.*)|*.*";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                if (DialogResult.OK != ofd.ShowDialog()) return null;

                return ReadXmlContentFile(ofd.FileName);
            }
        }

        /// <summary>
        /// Learns a file's encoding by reading up to the first content node of the XML, then reads
        /// the whole file with it. When the file is not XML, the error is only logged and the
        /// encoding stays null for FileContent.
        /// </summary>
        private FileContent ReadXmlContentFile(string fileName)
        {
            System.Text.Encoding encoding = null;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (XmlTextReader xtr = new XmlTextReader(fs))
                    {
                        // No resolver, so references to external entities or DTDs are not fetched
                        // while the first node is read.
                        xtr.XmlResolver = null;
                        xtr.MoveToContent();
                        // Reflects the XML declaration or byte-order mark seen by the reader so
                        // far.
                        encoding = xtr.Encoding;
                    }
                }
            }
            catch (Exception e)
            {
                log.DebugFormat("file {0} is not xml, {1}", fileName, e.Message);
            }
            // Reached both after success and after a parse failure.
            return new FileContent(fileName, encoding);
        }

        /// <summary>
        /// Reads every selected file according to its extension. One unsupported extension throws
        /// and discards the whole selection; cancel returns null.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable ImportFilesUsingOpenFileDialog()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Открыть файл для импорта отчета";
                ofd.Multiselect = true;
                ofd.CheckFileExists = true;
                ofd.Filter = "Файлы XML (*.xml)|*.xml|Все файлы (*.*)|*.*";
                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;
                if (DialogResult.OK != ofd.ShowDialog()) return null;

                var list = new ArrayList();
                foreach (string fileName in ofd.FileNames)
                {
                    list.Add(ReadContentFileByExtension(fileName));
                }
                return list;
            }
        }

        /// <summary>
        /// Extension matching is exact and case-sensitive, so ".XML" or ".Csv" reaches the
        /// exception at the end.
        /// </summary>
        private FileContent ReadContentFileByExtension(string fileName)
        {
            System.IO.FileInfo finfo = new System.IO.FileInfo(fileName);
            if (".xml" == finfo.Extension) return ReadXmlContentFile(finfo.FullName);
            // CSV files are read with the system's default ANSI code page.
            if (".csv" == finfo.Extension) return ReadContentFile(finfo.FullName, Encoding.Default);
            // Text files are read with the code page of the number given to Encoding.GetEncoding.
            if (".txt" == finfo.Extension) return ReadContentFile(finfo.FullName, Encoding.GetEncoding(866));
            log.DebugFormat("can not read file {0}", finfo.FullName);
            throw new Exception(string.Format("can not read file {0}", finfo.FullName));
        }

        /// <summary>
        /// Saves as UTF-8. Written through StreamWriter, Encoding.UTF8 puts a byte-order mark at
        /// the start of the file.
        /// </summary>
        public void SaveFileUsingSaveFileDialog(string content, string filter, string filename)
        {
            SaveFileUsingSaveFileDialog(content, filter, filename, Encoding.UTF8);
        }

        /// <summary>
        /// The int is a code page number passed to Encoding.GetEncoding, which throws for a number
        /// it does not know.
        /// </summary>
        public void SaveFileUsingSaveFileDialogEncode(string content, string filter, string filename, int encoding)
        {
            SaveFileUsingSaveFileDialog(content, filter, filename, Encoding.GetEncoding(encoding));
        }

        /// <summary>
        /// Shows the save dialog and writes only when the user confirms. The success box appears
        /// only when the write also succeeded, because WriteContentToFile reports its own failures.
        /// </summary>
        private void SaveFileUsingSaveFileDialog(string content, string filter, string filename, Encoding encoding)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Title = "Сохранить файл";
                sfd.Filter = filter;
                sfd.FileName = filename;
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.OverwritePrompt = true;
                // Name validation is off, so the dialog returns names it would otherwise reject
                // and any problem shows up when the file is written.
                sfd.ValidateNames = false;
                // Short-circuit: WriteContentToFile runs only after the dialog returned OK.
                if (DialogResult.OK == sfd.ShowDialog() && WriteContentToFile(sfd.FileName, content, encoding))
                {
                    System.Windows.MessageBox.Show(string.Format("Данные успешно сохранены в файл {0}", sfd.FileName));
                }
            }
        }

        /// <summary>
        /// Returns true after the content is written; on any error it logs, shows a message box and
        /// returns false rather than throwing.
        /// </summary>
        private bool WriteContentToFile(string fileName, string content, Encoding encoding)
        {
            try
            {
                // FileMode.Create truncates an existing file; OverwritePrompt in the dialog has
                // already asked about it.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fs, encoding))
                    {
                        sw.Write(content);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                log.ErrorFormat("can not save file {0}, {1}", fileName, e.Message);
                log.Error(string.Format("Не удалось сохранить файл {0}", fileName), e);
                System.Windows.MessageBox.Show(string.Format("Не удалось сохранить файл {0}", fileName));
            }
            return false;
        }

        /// <summary>
        /// Settings are reloaded first and the URL is stored before TuneAllProxy runs, because
        /// TuneAllProxy reads the URL back through GetServiceApiUrl. Only a WEB.Kernel connection
        /// can take a URL.
        /// </summary>
        [ComVisible(true)]
        public void SetServiceApiUrl(string urlService)
        {
            log.DebugFormat("urlService={0}", urlService);
            // Fresh settings so the proxy tuning below reflects any change made since
            // construction.
            this.m_SettingsBase.SafeLoadSettings();


            log.Debug("NORROTO.WEB.Kernel.Url= urlService");
            WEB.Kernel web_kernel = this.connection.kernel as WEB.Kernel;
            if (null == web_kernel)
            {
                throw new NORROTOException("connection.kernel is not NORROTO.WEB.Kernel!");
            }
            log.Debug("web_kernel.service.Url = urlService");
            // The web service client now targets the new URL for all later calls.
            web_kernel.service.Url = urlService;
            // Chooses proxy, credentials, timeouts and portion size for the new URL.
            TuneAllProxy();
        }

        /// <summary>
        /// Throws when the connection's kernel is not WEB.Kernel, as SetServiceApiUrl does.
        /// </summary>
        [ComVisible(true)]
        public string GetServiceApiUrl()
        {
            WEB.Kernel web_kernel = this.connection.kernel as WEB.Kernel;
            if (null == web_kernel)
            {
                throw new NORROTOException("connection.kernel is not NORROTO.WEB.Kernel!");
            }
            return web_kernel.service.Url;
        }


        /// <summary>
        /// Copies the permission fields and the base64 form of the connection token into the
        /// script-facing AuthInfo. The token must be set, since Convert.ToBase64String throws on
        /// null.
        /// </summary>
        void CopyFromTo(IPermissions cauthInfo, AuthInfo authInfo)
        {
            authInfo.ClientType = cauthInfo.ClientType;
            authInfo.id_User = cauthInfo.id_User;
            authInfo.id_Client = cauthInfo.id_Client;
            authInfo.isAdministrator = cauthInfo.isAdministrator;
            // The raw token bytes are exposed to the script as base64, as SetAuthToken and
            // SafeSetConnectionInfo expect them back.
            authInfo.token = Convert.ToBase64String(connection.m_AuthorizedToken);
        }

        /// <summary>
        /// Result layout: body first, then one entry per attachment note; for example a body and
        /// two notes give three items. Any failure yields a list holding only an error text, so the
        /// script can show it directly.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable DecryptEncryptedMessageFields(string messageEncryptedPackageBase64, string thumbprint)
        {
            ArrayList result = new ArrayList();
            try
            {
                var package = Convert.FromBase64String(messageEncryptedPackageBase64);
                var certificate = Cryptography.FindLocalCertificateByThumbprint(thumbprint);
                var fields = MessageDetails.DecryptMessageFields(package, certificate);
                result.Add(fields.Body);
                foreach (var note in fields.AttachmentNotes)
                {
                    result.Add(note);
                }
            }
            catch(Exception e)
            {
                log.Error("Ошибка при расшифровке зашифрованных полей", e);
                // Clearing drops any entries already added before the failure.
                result.Clear();
                result.Add("Ошибка при расшифровке зашифрованных полей сообщения!");
            }
            return result;
        }

        /// <summary>
        /// Returns the decrypted text. Exceptions from decryption are wrapped with a user message,
        /// and a false result from DecryptAndVerify also becomes an exception, so callers never get
        /// null silently.
        /// </summary>
        [ComVisible(true)]
        public string DecryptEncryptedUtf8String(string Base64EncryptedUTF8String)
        {
            string decryptedString = null;
            bool res_decrypt;
            try
            {
                res_decrypt = Cryptography.Instance.DecryptAndVerify(Base64EncryptedUTF8String, ref decryptedString);
            }
            catch (Exception e)
            {
                var userMsg = "Ошибка при расшифровке вложения!";
                log.Error(userMsg, e);
                throw new NORROTOException(userMsg, e);
            }
            // Checked outside the try so this exception is not wrapped by the catch above.
            if (!res_decrypt)
            {
                throw new NORROTOException( "Вложение не было расшифровано");
            }
            return decryptedString;
        }

        /// <summary>
        /// Encrypts UTF-8 text to the connection's own certificate, so DecryptString can reverse
        /// it; the output is base64.
        /// </summary>
        [ComVisible(true)]
        public string EncryptString(string decryptedString)
        {
            string encryptedBase64 = null;
            try
            {
                // Needs an authenticated connection to know which certificate is "mine".
                X509Certificate2 certificate = connection.WhoAmICertificate();
                var buf = System.Text.Encoding.UTF8.GetBytes (decryptedString);

                encryptedBase64 = Convert.ToBase64String(NORROTO.Cryptography.Instance.Encrypt(buf, certificate));
            }
            catch (Exception e)
            {
                var userMsg = "Ошибка при шифровании данных!";
                log.Error(userMsg, e);
                throw new NORROTOException(userMsg, e);
            }
            return encryptedBase64;
        }

        /// <summary>
        /// Inverse of EncryptString: base64, decryption, then UTF-8 decoding. Errors are wrapped
        /// with a user message.
        /// </summary>
        [ComVisible(true)]
        public string DecryptString(string encryptedString)
        {
            string decrypted = null;
            try
            {
                var buf = Convert.FromBase64String(encryptedString);
                var bufdec = NORROTO.Cryptography.Instance.Decrypt(buf);
                decrypted = System.Text.Encoding.UTF8.GetString(bufdec);
            }
            catch (Exception e)
            {
                var userMsg = "Ошибка при расшифровании данных!";
                log.Error(userMsg, e);
                throw new NORROTOException(userMsg, e);
            }
            return decrypted;
        }

        /// <summary>
        /// Installs session data handed over by the script: token, local certificate, new
        /// permissions, then the user folder. Errors are only logged, so a failure can leave part
        /// of the state set; for example an invalid base64 token fails before anything is assigned.
        /// </summary>
        void setAuthData(string token, string user, string client, string type, bool admin, string thumbprint)
        {
            try
            {
                byte[] token_buf = Convert.FromBase64String(token);

                this.connection.m_AuthorizedToken = token_buf;
                this.connection.m_Certificate = Cryptography.FindLocalCertificateByThumbprint(thumbprint);
                Permissions permissions = new Permissions();
                this.connection.m_Permissions = permissions;
                permissions.id_User = user;
                permissions.id_Client = client;
                permissions.ClientType = type;
                permissions.isAdministrator = admin;

                // Runs after the permissions are filled, since the per-user path needs id_User.
                FixPathForUserMessages();
            }
            catch (Exception e)
            {
                log.Error("Ошибка заполнения данных : ", e);
            }
        }

        /// <summary>
        /// Applies the session data only when the token or the permissions are missing and returns
        /// true; with both present, it returns false and keeps the current session. True is
        /// returned even when setAuthData logged an error.
        /// </summary>
        [ComVisible(true)]
        public bool SafeSetConnectionInfo(string token, string user, string client, string type, bool admin, string thumbprint)
        {
            var info = this.connection.m_AuthorizedToken;

            // Either missing piece is enough to accept new data.
            if (null == info || null == this.connection.m_Permissions)
            {
                this.setAuthData(token, user, client, type, admin, thumbprint);
                return true;
            }
            return false;
        }

        [ComVisible(true)]
        public string WhoAmI()
        {
            return connection.WhoAmI();
        }

        /// <summary>
        /// Writes an attachment into a prepared-message folder and, when asked, encrypts it and
        /// updates the prepared message XML. A last backslash-separated segment that starts with
        /// ':' marks content as base64 binary. For example "\:scan.pdf" is decoded and written as
        /// &lt;dir&gt;\scan.pdf, while "notes.txt" is written as text.
        /// </summary>
        [ComVisible(true)]
        public void PrepAttachment(string filename, string content, bool DoEncrypt = false, string dirPathForPreparedMessage = null)
        {
            if (string.IsNullOrEmpty(dirPathForPreparedMessage)) throw new NORROTOException("Не указана папка с подготовленным сообщением");
            // Split on backslash only, to test the ':' marker on the last segment.
            string[] partsName = filename.Split('\\');
            // Keeps the text after the last backslash, slash or colon; the +1 turns "no separator"
            // (-1) into 0, so a plain name is kept whole. For example "C:\docs\a.txt" becomes
            // "a.txt".
            filename = System.IO.Path.Combine(dirPathForPreparedMessage, filename.Substring(filename.LastIndexOfAny(new[] { '\\', '/', ':' }) + 1));

            log.DebugFormat("DoEncrypt={1}, filename=\"{0}\"", filename, DoEncrypt);
            if (!DoEncrypt)
            {
                // Same ':' marker test that EncrypeFile repeats for the encrypted path.
                if (0 < partsName.Length && partsName[partsName.Length - 1].StartsWith(":"))
                {
                    System.IO.File.WriteAllBytes(filename, Convert.FromBase64String(content));
                }
                else
                {
                    System.IO.File.WriteAllText(filename, content);
                }
                return;
            }
            {
                log.Debug("dirNameForPreparedMessage=" + dirPathForPreparedMessage);
                // The prepared message description always sits in the folder under this fixed
                // name.
                string prepDataPack = Path.Combine(dirPathForPreparedMessage, "$$message.xml");
                if (!File.Exists(prepDataPack))
                {
                    throw new NORROTOException(string.Format("Подготовленное сообщение не найдено в папке\r\n\"{0}\"", prepDataPack));
                }

                NORROTO.Kernel.MessageDetails msg = NORROTO.Kernel.MessageDetails.ReadFromXmlFile(prepDataPack);
                if (null == msg || null == msg.Attachments) throw new NORROTOException("Не могу прочитать подготовленное письмо с вложениями");

                // Exact string comparison, so the attachment's FullFileName in the XML must equal
                // the path built above, character for character.
                var attachment = msg.Attachments.OfType<AbsAttachment>().FirstOrDefault(a => a.FullFileName == filename) as AbsAttachment;
                if (null == attachment)
                {
                    throw new NORROTOException("В подготовленном письме не найдено вложение\r\n\"{0}\"", filename);
                }

                EncrypeFile(msg, attachment, dirPathForPreparedMessage, filename, content, partsName);

                // File.Delete does nothing when the file is absent, which is the case for type
                // "t", where the plain text is never written to disk.
                System.IO.File.Delete(filename);
                // The message XML is rewritten through SafeWriteToFile because EncrypeFile may
                // have changed the attachment's name, path and size.
                SafeWriteToFile(prepDataPack, (string new_file_name) => msg.WriteToXmlFile(new_file_name));

            }
        }

        /// <summary>
        /// For attachments whose type is not "t", writes the plain file and passes sender plus
        /// recipient certificates to CreatePKCS7FileForAttachment. For type "t", signs the UTF-8
        /// text with an attached signature, envelopes it for the first recipient, and stores the
        /// base64 result in 64-character lines inside a zip package; the attachment then points at
        /// the package.
        /// </summary>
        private void EncrypeFile(MessageDetails msg, AbsAttachment attachment, string dirPathForPreparedMessage, string filename, string content, string[] partsName)
        {
            log.Error("EncrypeFile {");

            {
                // "t" selects the in-memory text branch; every other type goes through a file on
                // disk.
                if ("t" != attachment.AttachmentType)
                {
                    log.Error("t != attachment.AttachmentType");
                    {
                        if (0 < partsName.Length && partsName[partsName.Length - 1].StartsWith(":"))
                        {
                            System.IO.File.WriteAllBytes(filename, Convert.FromBase64String(content));
                        }
                        else
                        {
                            System.IO.File.WriteAllText(filename, content);
                        }
                    }
                    // The sender certificate is added to the recipients so the sender can also
                    // open the encrypted file.
                    X509Certificate2 certSender = this.connection.GetCertificateForSenderToSend(msg);
                    X509Certificate2Collection certs = this.connection.GetRecipientCertificateCollection(msg);
                    // Appends to the collection returned for this message.
                    certs.Add(certSender);
                    this.connection.CreatePKCS7FileForAttachment(certSender, certs, dirPathForPreparedMessage, attachment);
                }
                else
                {
                    X509Certificate2 certSender = this.connection.GetCertificateForSenderToSend(msg);
                    // Only the first recipient is used here, so at least one recipient certificate
                    // must exist or the indexer throws.
                    X509Certificate2 certRecipient = this.connection.GetRecipientCertificateCollection(msg)[0];
                    var plainBytes = Encoding.UTF8.GetBytes(content);
                    // detached false embeds the content inside the signature, so the envelope
                    // below carries both data and signature.
                    var cms = new SignedCms(new ContentInfo(plainBytes), false);
                    var signer = new CmsSigner(certSender);
                    cms.ComputeSignature(signer);
                    // The encoded signature becomes the content that is encrypted, giving
                    // signed-then-encrypted data.
                    var cms2 = new EnvelopedCms(new ContentInfo(cms.Encode()));
                    // Recipients are identified by issuer and serial number inside the envelope.
                    cms2.Encrypt(new CmsRecipientCollection(SubjectIdentifierType.IssuerAndSerialNumber, new X509Certificate2Collection(certRecipient)));
                    var encrypted = cms2.Encode();
                    string filezip = filename + ".sig.enc.zip";
                    log.ErrorFormat("filename={0}", filename);

                    using (Package package = Package.Open(filezip, FileMode.Create))
                    {
                        // The part name is the file name plus ".sig.enc", relative to the package
                        // root.
                        Uri uri = PackUriHelper.CreatePartUri(new Uri(Path.GetFileName(filename) + ".sig.enc", UriKind.Relative));
                        PackagePart part = package.CreatePart(uri, "text/plain");
                        using (Stream stream = part.GetStream())
                        {
                            using (TextWriter tw = new StreamWriter(stream))
                            {
                                string str = Convert.ToBase64String(encrypted);
                                // Line width of the base64 text. For example 200 base64 characters
                                // are written as lines of 64, 64, 64 and 8.
                                int lineSize = 64;
                                for (int start = 0; start < str.Length; start += lineSize)
                                {
                                    // The last slice takes whatever is left when fewer than 64
                                    // characters remain.
                                    string line = start + lineSize >= str.Length ? str.Substring(start) : str.Substring(start, lineSize);
                                    tw.WriteLine(line);
                                }
                            }
                        }
                    }
                    // Size, name and full path now describe the zip package, so later uploads send
                    // the package instead of the text.
                    System.IO.FileInfo packFi = new System.IO.FileInfo(filezip);
                    attachment.Size = packFi.Length;
                    attachment.FileName = packFi.Name;
                    attachment.FullFileName = packFi.FullName;
                }
            }
            log.Error("EncrypeFile }");
        }

        /// <summary>
        /// Replaces a file by writing "&lt;path&gt;.new" first, renaming the original to
        /// "&lt;path&gt;.old", moving the new file into place and deleting the old one. When
        /// writing fails, the original is untouched. File.Move throws when its destination exists,
        /// so a leftover .old file from an interrupted run stops the swap.
        /// </summary>
        private void SafeWriteToFile(string filePathPreparedMessage, Action<string> write_to_file)
        {
            var file_old = filePathPreparedMessage + ".old";
            var file_new = filePathPreparedMessage + ".new";
            // The callback decides how to write; it receives the temporary path, not the final
            // one.
            write_to_file(file_new);
            // Renaming frees the final name before the new file is moved onto it.
            System.IO.File.Move(filePathPreparedMessage, file_old);
            System.IO.File.Move(file_new, filePathPreparedMessage);
            System.IO.File.Delete(file_old);
        }

        /// <summary>
        /// Parses the message description from XML text and hands it to the connection to prepare;
        /// errors are logged and rethrown to the script.
        /// </summary>
        [ComVisible(true)]
        public string PrepMessage(string xmlMessageDetailsText, bool EncryptMessageFields = true)
        {
            try
            {
                MessageDetails msg = MessageDetails.ReadFromXmlFile(Encoding.UTF8.GetBytes(xmlMessageDetailsText));
                return connection.PrepMessage(msg, EncryptMessageFields);
            }
            catch (Exception e)
            {
                log.Error("can not prep message!", e);
                throw e;
            }
        }

        /// <summary>
        /// The raw certificate is only used for its thumbprint; the matching certificate from the
        /// local store is what signs the data. Input and output are base64.
        /// </summary>
        [ComVisible(true)]
        public string SignBase64DataByCertificateRawDataBase64Strings(string dataToSignBase64, string certBase64RawData)
        {
            var certClient = new System.Security.Cryptography.X509Certificates.X509Certificate2(System.Convert.FromBase64String(certBase64RawData));
            // Thumbprint lookup in the local store.
            var certificate = Cryptography.FindLocalCertificateByThumbprint(certClient.Thumbprint);
            var buf = Convert.FromBase64String(dataToSignBase64);
            var signed = Cryptography.Instance.Sign(buf, certificate);
            return Convert.ToBase64String(signed);
        }

        /// <summary>
        /// Signs the XML text with the connection's own certificate, so it needs an authenticated
        /// connection.
        /// </summary>
        [ComVisible(true)]
        public string SignXml(string xmlText)
        {
            X509Certificate2 cert = connection.WhoAmICertificate();
            return XmlSigner.SignXml( xmlText, cert);
        }

        /// <summary>
        /// Returns the message folder path, first moving an existing folder aside to
        /// "&lt;path&gt;.mv.&lt;stamp&gt;" with the stamp in the yy.MM.dd.hh.mm.ss pattern, so the
        /// caller always gets a path that does not exist yet (unless the move fails). For example
        /// msg105 is renamed to msg105.mv.&lt;stamp&gt;.
        /// </summary>
        string SafePrepareDirectoryForMessage(string id_Message)
        {
            string path_for_message = GetPathForMessage(id_Message);
            if (Directory.Exists(path_for_message))
            {
                log.ErrorFormat("path already exists: \"{0}\"", path_for_message);
                // The "hh" part is a 12-hour clock field.
                var moved_to = string.Format("{0}.mv.{1}", path_for_message, DateTime.Now.ToString("yy.MM.dd.hh.mm.ss"));
                log.ErrorFormat("try to move it to path: \"{0}\"", moved_to);
                Directory.Move(path_for_message, moved_to);
                log.Error("moved");
            }
            return path_for_message;
        }

        /// <summary>
        /// Posts a prepared message and then moves its whole prepared folder to the user's
        /// msg&lt;id&gt; folder, where the upload, cancel and confirm methods look for it. Posting
        /// comes first because the id is only known afterwards.
        /// </summary>
        [ComVisible(true)]
        public string PostMessage(string dirPathForPreparedMessage)
        {
            log.Debug("dirNameForPreparedMessage=" + dirPathForPreparedMessage);
            string prepDataPack = Path.Combine(dirPathForPreparedMessage, "$$message.xml");
            if (!File.Exists(prepDataPack))
            {
                throw new NORROTOException(string.Format("Подготовленное сообщение не найдено в папке\r\n\"{0}\"", prepDataPack));
            }

            MessageDetails msg = NORROTO.Kernel.MessageDetails.ReadFromXmlFile(prepDataPack);

            // Throws when the server rejects the post, and the prepared folder then stays where it
            // was.
            var id_Message = PostMessageToServer(msg);

            string pathForMessage = SafePrepareDirectoryForMessage(id_Message);

            // The message XML moves along with the folder, under its fixed name.
            Directory.Move(dirPathForPreparedMessage, pathForMessage);
            return id_Message;
        }

        /// <summary>
        /// Recipients are resolved and written into the route before posting; the id the server
        /// assigns is read back from the message object.
        /// </summary>
        private string PostMessageToServer(MessageDetails msg)
        {
            // The route must be updated before Post, because Post sends the message as it stands.
            msg.UpdateRoute(connection.GetRecipientsToPostTo(msg));

            if (!connection.Post(msg))
            {
                throw new NORROTOException("Отправка сообщения на сервер завершилась неудачей!");
            }

            log.DebugFormat("Сообщение успешно отправлено из ActiveX с m_id_Instance={0} и ему назначен id_Message={1}", m_id_Instance, msg.id_Message);
            return msg.id_Message;
        }

        /// <summary>
        /// Static setting shared by every instance; FixPathForUserMessages calls it after each
        /// authentication.
        /// </summary>
        [ComVisible(true)]
        public void SetBasePathOnClient(string path)
        {
            NORROTO.Kernel.Attachment.BasePathOnClient = path;
        }

        /// <summary>
        /// Keeps personal certificates that have a private key and whose thumbprint appears in the
        /// given array. Contains compares objects, so the array must hold strings in the same
        /// uppercase hex form that Thumbprint returns.
        /// </summary>
        public X509Certificate2Collection GetCollectionCertificateThumbprint(object[] recipientThb)
        {
            X509Certificate2Collection certs = new X509Certificate2Collection();
            var sources = Cryptography.Instance.GetPersonalCertificatesWithPrivateKey();
            foreach(X509Certificate2 cert in sources)
            {
                string thumb = cert.Thumbprint;
                if (thumb == null) continue;
                // A certificate not listed is skipped.
                if (!recipientThb.Contains(thumb)) continue;
                certs.Add(cert);
            }
            return certs;
        }

        /// <summary>
        /// Decrypts a downloaded file next to itself after asking about overwriting; on Yes the
        /// encrypted file is deleted afterwards. The user's choice is returned so callers can stop
        /// on Cancel, and No leaves the encrypted file in place.
        /// </summary>
        DialogResult DecryptFile(string encryptedFilePath)
        {
            // Name of the decrypted output derived from the encrypted file name; only the file
            // name part is passed in.
            string fileDecryptName = Attachment.BuildDecryptedFileName(Path.GetFileName(encryptedFilePath));
            string folderPath = Path.GetDirectoryName(encryptedFilePath);
            string fileDecryptPath = Path.Combine(folderPath, fileDecryptName);
            var res = OKWriteFile(fileDecryptPath);
            // Only Yes decrypts; No and Cancel leave everything as it is.
            if (DialogResult.Yes == res)
            {
                Cryptography.Instance.DecryptAndVerify(encryptedFilePath, fileDecryptPath);
                System.IO.File.Delete(encryptedFilePath);
            }
            return res;
        }

        /// <summary>
        /// Returns Yes straight away when the target file is absent, otherwise the user's
        /// Yes/No/Cancel answer.
        /// </summary>
        DialogResult OKWriteFile(string file_path)
        {
            if (!File.Exists(file_path))
            {
                return DialogResult.Yes;
            }
            DialogResult res =
            System.Windows.Forms.MessageBox.Show(
                string.Format("Файл \"{0}\"\r\n уже существует, переписать его?", file_path)
                    , "Файл уже существует!"
                    , MessageBoxButtons.YesNoCancel
                )
            ;
            if (DialogResult.Yes == res)
            {
                // The old file is removed before anything new is written, so callers can write to
                // a free path.
                File.Delete(file_path);
            }
            return res;
        }
        /// <summary>
        /// Remembered for this instance and offered again as the starting folder if it still
        /// exists.
        /// </summary>
        string LastSelectedPathForLoadMessageFilesToFolderAndDecryptThem=null;
        /// <summary>
        /// Returns the chosen folder, or null when the dialog is cancelled or the folder no longer
        /// exists.
        /// </summary>
        string SelectPathTo_LoadMessageFilesToFolderAndDecryptThem()
        {
            using (var fbd = new OpenFolderDialog())
            {
                if (!string.IsNullOrEmpty(LastSelectedPathForLoadMessageFilesToFolderAndDecryptThem) && Directory.Exists(LastSelectedPathForLoadMessageFilesToFolderAndDecryptThem))
                {
                    fbd.InitialFolder = LastSelectedPathForLoadMessageFilesToFolderAndDecryptThem;
                }
                else
                {
                    fbd.InitialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                // The existence check guards against a folder removed while the dialog was open.
                if (DialogResult.OK != fbd.ShowDialog(null) || !Directory.Exists(fbd.Folder))
                {
                    return null;
                }
                LastSelectedPathForLoadMessageFilesToFolderAndDecryptThem = fbd.Folder;
                return fbd.Folder;
            }
            
        }

        /// <summary>
        /// Downloads a message's text and selected attachments into a user-chosen folder and
        /// decrypts them. Attachments are given as comma-separated zero-based indices such as
        /// "0,2". Cancel on any overwrite question stops immediately without the success box, while
        /// No skips that file only.
        /// </summary>
        public void LoadMessageFilesToFolderAndDecryptThem_Internal(string id_Message, bool loadMessageText, string loadAttachmnets)
        {
            string pathForSave = SelectPathTo_LoadMessageFilesToFolderAndDecryptThem();
            if (!string.IsNullOrEmpty(pathForSave))
            {
                var msg = connection.GetMessageDetails(id_Message);

                if (loadMessageText)
                {
                    // Decrypts the body in place on the message object, with the connection's
                    // certificate.
                    MessageDetails.DecryptMessageFields(msg, this.connection.m_Certificate);

                    string fileName = Path.Combine(pathForSave, "message.txt");
                    var resOK = OKWriteFile(fileName);
                    if (DialogResult.Cancel == resOK)
                    {
                        return;
                    }
                    else if (DialogResult.Yes == resOK)
                    {
                        File.WriteAllText(fileName, msg.Body);
                    }
                }

                if (!string.IsNullOrEmpty(loadAttachmnets))
                {
                    // Each index selects an attachment on the server; a value that is not a number
                    // makes int.Parse throw, which the public wrapper catches.
                    foreach (var num in loadAttachmnets.Split(','))
                    {
                        int intnum = int.Parse(num);

                        string fileName = msg.Attachments[intnum].FileName;
                        // Only the file name part of the attachment name is used, so the file
                        // lands in the chosen folder.
                        string filePath = Path.Combine(pathForSave, Path.GetFileName(fileName));
                        var resOK = OKWriteFile(filePath);
                        if (DialogResult.Cancel == resOK)
                        {
                            return;
                        }
                        else if (DialogResult.Yes == resOK)
                        {
                            connection.SaveAttachment(id_Message, intnum, pathForSave);
                            // A Cancel in the decrypted-file overwrite question also ends the
                            // whole download.
                            if (DialogResult.Cancel == DecryptFile(filePath)) return;
                        }
                    }
                }

                System.Windows.Forms.MessageBox.Show("Расшифрованные файлы успешно сохранены");
            }
        }

        
        /// <summary>
        /// Script-facing wrapper: any exception is logged and shown as a generic message box
        /// instead of reaching the script.
        /// </summary>
        [ComVisible(true)]
        public void LoadMessageFilesToFolderAndDecryptThem(string id_Message, bool loadMessageText, string loadAttachmnets)
        {
            try
            {
                LoadMessageFilesToFolderAndDecryptThem_Internal(id_Message, loadMessageText, loadAttachmnets);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("При загрузке возникла ошибка..");
                log.Error(e);
            }
        }

        [ComVisible(true)]
        public string LoadDecryptMessageAttachment(string id_Message, int num)
        {
            // Returns the decrypted attachment as text; the Base64 twin below returns raw bytes as
            // base64.
            return LoadDecryptMessageAttachment(id_Message, num, false);
        }
        [ComVisible(true)]
        public string LoadDecryptMessageAttachmentBase64(string id_Message, int num)
        {
            return LoadDecryptMessageAttachment(id_Message, num, true);
        }
        /// <summary>
        /// Returns null for an empty message id or a negative index. Otherwise it downloads the
        /// attachment into the temp folder, decrypts it, reads the result as text or base64, and
        /// deletes the downloaded and decrypted files.
        /// </summary>
        private string LoadDecryptMessageAttachment(string id_Message, int num, bool readto_base64string)
        {
            string content = null;
            // Guards against inputs that could not name an attachment.
            if (!string.IsNullOrEmpty(id_Message) && 0 <= num)
            {
                NORROTO.Kernel.IMessageDetails msg = connection.GetMessageDetails(id_Message);

                // The temp folder normally exists; it is created just in case.
                string pathBase = Path.GetTempPath();

                if (!Directory.Exists(pathBase))
                {
                    Directory.CreateDirectory(pathBase);
                }
                // The index must be below the message's attachment count, or the list indexer
                // throws.
                string fileName = msg.Attachments[num].FileName;
                string filePath = Path.Combine(pathBase, fileName);
                string fileDecryptName = Attachment.BuildDecryptedFileName(filePath);
                string fileDecryptPath = Path.Combine(Path.GetDirectoryName(pathBase), fileDecryptName);
                connection.SaveAttachment(id_Message, num, pathBase);

                Cryptography.Instance.DecryptAndVerify(filePath, fileDecryptPath);

                if (File.Exists(fileDecryptName))
                {
                    if (!readto_base64string)
                    {
                        content = System.IO.File.ReadAllText(fileDecryptName);
                    }
                    else
                    {
                        Byte[] bytes = File.ReadAllBytes(fileDecryptName);
                        if (null != bytes)
                        {
                            content = System.Convert.ToBase64String(bytes);
                        }
                    }
                }
                File.Delete(filePath);
                File.Delete(fileDecryptName);
            }
            return content;
        }

        /// <summary>
        /// Opens a dialog preset to the given file and returns the chosen file's full path and its
        /// size as a string. Returns null for an empty input or when the dialog is cancelled.
        /// </summary>
        [ComVisible(true)]
        public FileInfo OpenChooseFileUsingOpenFileDialog(string pathToFile)
        {
            if (string.IsNullOrEmpty(pathToFile)) return null;
            System.IO.FileInfo fi = new System.IO.FileInfo(pathToFile);
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = false;
                ofd.RestoreDirectory = true;
                ofd.InitialDirectory = fi.DirectoryName;
                ofd.FileName = fi.Name;
                ofd.Filter = "Все файлы (*.*)|*.*";

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.IO.FileInfo fi_result = new System.IO.FileInfo(ofd.FileName);
                    return new FileInfo
                    {
                        path = fi_result.FullName,
                        size = fi_result.Length.ToString()
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Lets the user pick scan files, checks each against requirements parsed from a JSON
        /// string, and collects the accepted or fixed ones. Files the user declines to fix are
        /// skipped; an exception on any file is logged and rethrown, dropping scans already
        /// collected. Returns null instead of an empty list.
        /// </summary>
        public IEnumerable LoadScans(string OpenFileDialog_filter, string scan_requirements)
        {
            var listOfScans = new ArrayList();
            var requirements = NORROTO.ToJavascript.Scan.Requirements.ReadFromJsonString(scan_requirements);
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Выберите файлы со сканами документов для вложения в отчёт";
                ofd.Multiselect = true;
                ofd.RestoreDirectory = true;
                ofd.Filter = OpenFileDialog_filter;

                if (DialogResult.OK == ofd.ShowDialog())
                {
                    foreach (string fileName in ofd.FileNames)
                    {
                        try
                        {
                            System.IO.FileInfo file_info = new System.IO.FileInfo(fileName);

                            FileContent scan = ValidateAndConvertFileImage(file_info, requirements);
                            if (null != scan)
                            {
                                listOfScans.Add(scan);
                            }

                        }
                        catch (Exception e)
                        {
                            log.ErrorFormat("can not load scan \"{0}\"", fileName);
                            log.Error("", e);
                            // Bare throw keeps the original stack trace.
                            throw;
                        }
                    }
                }

                // Null rather than an empty list, so the script can test for "nothing loaded".
                return 0 < listOfScans.Count ? listOfScans : null;
            }
        }

        /// <summary>
        /// A valid file comes back as base64 content. An invalid file with a message asks whether
        /// to fix it; a fix that produced content comes back with the fixed path and size, while
        /// declining, a failed fix, or an invalid file without any message yields null.
        /// </summary>
        private FileContent ValidateAndConvertFileImage(System.IO.FileInfo file_info, NORROTO.ToJavascript.Scan.Requirements requirements)
        {
            using (NORROTO.ToJavascript.Scan.ICheckerFixer imageCheck = new NORROTO.ToJavascript.Scan.CheckerFixer(file_info, requirements))
            {
                StringBuilder userMessage = new StringBuilder();
                // Validate appends the reasons for rejection to userMessage.
                if (imageCheck.Validate(ref userMessage))
                {
                    return new FileContent(file_info.FullName, readto_base64string:true);
                }
                // An empty message means no reason was given, so the user is not asked.
                if (0 < userMessage.Length)
                {
                    userMessage.AppendLine(); userMessage.Append("Привести файл в соответствие требуемым параметрам?");
                    if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(userMessage.ToString(), "", MessageBoxButtons.YesNo))
                    {
                        string fixed_path;
                        long size;
                        var fixed_file_content = imageCheck.TryToFix(out fixed_path, out size);
                        if (!string.IsNullOrEmpty(fixed_file_content))
                        {
                            return new FileContent
                            {
                                path = fixed_path,
                                content = fixed_file_content,
                                size = size.ToString()
                            };
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends signatures for chosen attachments of a received message. It takes the upload mutex
        /// with a 500 ms limit, decrypts the message fields when an encrypted package is present,
        /// and makes sure the attachment files exist locally first. Lock timeout, a missing message
        /// and any exception all give false.
        /// </summary>
        public bool PostSignaturesForMessage(string id_Message, string sAttachmentNumbers)
        {
            bool res = false;
            // The 500 ms limit keeps the script from blocking long when another instance holds the
            // lock.
            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");

            }
            else
            {
                try
                {
                    var msg = connection.GetMessageDetails(id_Message);
                    if (null == msg)
                    {
                        log.ErrorFormat("Can not find message {0}", id_Message);
                        return false;
                    }

                    int[] AttachmentNumbers = ParseAttachmentNumbers(sAttachmentNumbers);

                    var attachmentsPath = GetPathForMessage(id_Message);

                    byte[] data = null;
                    IMessageSignatureList msgSigList = null;
                    // Only encrypted messages need their fields decrypted before signing.
                    if (null != msg.EncryptedPackage)
                    {
                        MessageDetails.DecryptMessageFields(msg, this.connection.m_Certificate);
                    }
                    // Downloads any attachment missing from the message folder before signatures
                    // are computed over the files.
                    CheckAndLoadAttachments(msg, attachmentsPath);

                    res = connection.PostSignaturesForMessage(msg, attachmentsPath, AttachmentNumbers, data, ref msgSigList);
                }
                catch (Exception e)
                {
                    log.Error(e);
                }
                finally
                {
                    m_UploadMutex.ReleaseMutex();
                }
            }
            return res;
        }

        /// <summary>
        /// Makes every attachment of the message present in its local folder. When the folder is
        /// missing, all attachments are downloaded into a new folder; otherwise only files that are
        /// absent are fetched, by their index.
        /// </summary>
        private void CheckAndLoadAttachments(IMessageDetails msg, string dirPathForAttachments)
        {
            if (null != msg.Attachments && 0 < msg.Attachments.Count)
            {
                if (!Directory.Exists(dirPathForAttachments))
                {
                    // Null numbers mean all attachments; SaveAttachments creates the folder at the
                    // same path GetPathForMessage gives.
                    this.SaveAttachments(msg, null);
                }
                else
                {
                    // The index counts every attachment, present or not, so it keeps matching the
                    // server's numbering.
                    int index = 0;
                    foreach (IAttachment attachment in msg.Attachments)
                    {
                        string filePath = Path.Combine(dirPathForAttachments, attachment.FileName);
                        if (!File.Exists(filePath))
                        {
                            connection.SaveAttachment(msg.id_Message, index, dirPathForAttachments);
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// For example "1,3" gives [1, 3] and an empty or null string gives null; a value that is
        /// not a number makes int.Parse throw.
        /// </summary>
        private int[] ParseAttachmentNumbers(string sAttachmentNumbers)
        {
            if (!String.IsNullOrEmpty(sAttachmentNumbers))
            {
                return sAttachmentNumbers.Split(',').Select(s => int.Parse(s)).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Downloads the chosen attachments (all when the array is null) into a fresh message
        /// folder and returns its path.
        /// </summary>
        private string SaveAttachments(IMessageDetails msg, int[] AttachmentNumbers)
        {
            string dirPath = SafePrepareDirectoryForMessage(msg.id_Message);
            // SafePrepareDirectoryForMessage only moves an old folder aside, so the folder is
            // created here.
            Directory.CreateDirectory(dirPath);

            if (null != msg.Attachments)
            {
                for (int index = 0; index < msg.Attachments.Count; index++)
                {
                    if ((null == AttachmentNumbers) || AttachmentNumbers.Contains(index))
                    {
                        connection.SaveAttachment(msg.id_Message, index, dirPath);
                    }
                }
            }
            return dirPath;
        }

        /// <summary>
        /// Loads the service document and posts its signature; any exception is logged and reported
        /// as false.
        /// </summary>
        [ComVisible(true)]
        public bool PostSignature(string id_Message, string id_ServiceDoc)
        {
            using (Tracer("PostSignature"))
            {
                bool res = false;
                try
                {
                    var servdoc = connection.GetServiceDocDetails(id_ServiceDoc);
                    NORROTO.Kernel.ISignature signature = null;
                    res = connection.PostSignature(servdoc, ref signature);
                }
                catch (Exception e)
                {
                    log.Error(e);
                }
                return res;
            }
        }

        /// <summary>
        /// On bad data, the input is logged and the original exception rethrown with its stack
        /// intact.
        /// </summary>
        [ComVisible(true)]
        public Certificate GetCertificateByRawDataBase64String(string data)
        {
            try
            {
                return new Certificate(new X509Certificate2(Convert.FromBase64String(data)));
            }
            catch (Exception)
            {
                log.ErrorFormat("data=\"{0}\"", data);
                throw;
            }
        }

        [ComVisible(true)]
        public Certificate GetCertificateByThumbprint(string thumbprint)
        {
            return new Certificate(NORROTO.Cryptography.FindLocalCertificateByThumbprint(thumbprint));
        }

        [ComVisible(true)]
        public Certificate GetCertificateForConnection()
        {
            return new Certificate(connection.WhoAmICertificate());
        }

        [ComVisible(true)]
        public string GetSubjectNameByThumbprint(string thumbprint)
        {
            return staticGetSubjectNameByThumbprint(thumbprint);
        }
        /// <summary>
        /// Builds a display name "CN, O" from the certificate's subject. For example "CN=User,
        /// O=Org, C=XX" gives "User, Org", and a subject without O gives "User". Throws for an
        /// empty thumbprint or when no local certificate matches.
        /// </summary>
        public static string staticGetSubjectNameByThumbprint(string thumbprint)
        {
            log.DebugFormat("thumbprint=\"{0}\"", thumbprint);
            if (String.IsNullOrEmpty(thumbprint)) throw new NORROTOException("Не могу получить сертификат по пустому отпечатку!");
            X509Certificate2 cert = Cryptography.FindLocalCertificateByThumbprint(thumbprint);
            if (null == cert) throw new NORROTOException("Не могу найти сертификат по отпечатку!");
            string subject = cert.Subject;
            string org_name = CertificateInfoByPrefix(subject, "O=");
            string subj_name = CertificateInfoByPrefix(subject, "CN=");
            // The ", " separator is added only when both parts are non-empty.
            return String.Format("{0}{1}{2}",
                subj_name,
                string.IsNullOrEmpty(subj_name) || string.IsNullOrEmpty(org_name) ? "" : ", ",
                org_name
                );
        }

        /// <summary>
        /// Returns the text after the first occurrence of the prefix, up to the next comma or
        /// semicolon, or to the end of the subject; empty when the prefix is absent. For example
        /// "CN=User, O=Org" with "O=" gives "Org". A value that itself contains a comma is cut at
        /// that comma.
        /// </summary>
        private static string CertificateInfoByPrefix(string subject, string prefix)
        {
            int ocn_index = subject.IndexOf(prefix);
            if (-1 == ocn_index)
            {
                return String.Empty;
            }
            else
            {
                string substr = subject.Substring(ocn_index + prefix.Length);
                // Either separator ends the value.
                int comma_index = substr.IndexOfAny(new char[] { ',', ';' });
                return -1 != comma_index ? substr.Substring(0, comma_index) : substr;
            }
        }
        /// <summary>
        /// Folder where LoadCACertificates stores CA certificates and from which
        /// InstallCACertificatesIfNotInstalled reads them.
        /// </summary>
        private string GetCACertificatesPath()
        {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NORROTOActiveX"), "inst_uc");
        }

        /// <summary>
        /// Fetches CA certificates from the server, writes each one to the CA folder under its
        /// server-given file name, and returns wrappers for them. Proxy errors are retried through
        /// HandleProxyExceptions, and an empty answer gives null.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable LoadCACertificates()
        {
            return HandleProxyExceptions<ArrayList >(()=>
            {
                ICACertificates cacs = connection.GetCACertificates();
                if (null == cacs || 0 == cacs.Count)
                {
                    log.Error("Can not find certificate Certification Authority InfoTrust!");
                    return null;
                }

                log.DebugFormat("load {0} certificates", cacs.Count);

                string path = GetCACertificatesPath();
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                log.DebugFormat("to dir: {0}", path);
                ArrayList result = new ArrayList();
                foreach (ICACertificate cac in cacs)
                {
                    // Existing files with the same name are overwritten.
                    File.WriteAllBytes(Path.Combine(path, cac.fileName), cac.content);
                    result.Add(new Certificate(new X509Certificate2(cac.content)));
                }

                return result;
            });
        }

        /// <summary>
        /// Installs, into the current user's Root store, each stored CA certificate whose serial
        /// number appears in the comma-separated list. An empty list returns false. Any exception,
        /// such as a missing folder or a file that is not a certificate, is logged and gives false,
        /// leaving the remaining files unprocessed.
        /// </summary>
        [ComVisible(true)]
        public bool InstallCACertificatesIfNotInstalled(string comma_separated_certificates_sn)
        {
            bool res = false;
            try
            {
                if (string.IsNullOrEmpty(comma_separated_certificates_sn))
                {
                    log.Debug("certificate list is empty!");
                    return false;
                }
                // Serial numbers are matched exactly against SerialNumber strings, which are
                // uppercase hex without separators.
                string[] serialNumbers = comma_separated_certificates_sn.Split(',');
                string path = this.GetCACertificatesPath();
                foreach (var file_pathOfCert in Directory.GetFiles(path))
                {
                    X509Certificate2 ca_cert = new X509Certificate2(new System.IO.FileInfo(file_pathOfCert).FullName);
                    // Every file in the folder is loaded, even when its serial is not in the list.
                    if (serialNumbers.Contains(ca_cert.SerialNumber))
                    {
                        Cryptography.InstallCertificateIfNotInstalled(
                            ca_cert,
                            StoreName.Root,
                            StoreLocation.CurrentUser,
                            true);
                    }
                }
                res = true;
            }
            catch (Exception e)
            {
                log.Error("Ошибка при установке сертификатов Удостоверяющего центра", e);
                res = false;
            }
            return res;
        }
        /// <summary>
        /// Installs a base64 certificate. With "my", it is loaded with an empty password as
        /// exportable, with its key persisted, into the personal store; any other store name means
        /// the Root store. Already installed or declined by the user returns true; a failed install
        /// shows a message and returns false.
        /// </summary>
        [ComVisible(true)]
        public bool InstallCertificateFromBase64(string RawDataBase64, string storeName = "my")
        {
            if (null == RawDataBase64)
            {
                log.Error( "Получен пустой сертификат!" );
                throw new Exception("Получен пустой сертификат!");
            }
            var certRawData = Convert.FromBase64String(RawDataBase64);
            StoreName sn;
            X509Certificate2 cert;
            // Any value other than "my", not just "root", selects the Root store.
            if ("my" != storeName)
            {
                cert = new X509Certificate2(certRawData);
                sn = StoreName.Root;
            }
            else
            {
                log.Error("storeName is my");
                // Exportable and PersistKeySet keep a private key from PFX data stored with the
                // certificate after this object is gone.
                cert = new X509Certificate2(
                    certRawData,
                    ""
                    ,  X509KeyStorageFlags.Exportable
                    | X509KeyStorageFlags.PersistKeySet
                );
                sn = StoreName.My;
            }
            try
            {
                cert.FriendlyName = cert.GetNameInfo(X509NameType.SimpleName, false);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono on Unix keeps no friendly name.
            }

            // Checks before asking, so an installed certificate never prompts the user.
            if (Cryptography.CheckCertificateInstalled(cert, sn, StoreLocation.CurrentUser, true)) return true;

            // A refusal still returns true, so the script treats it as handled.
            if (System.Windows.Forms.DialogResult.Yes != NORROTO.ActiveX.InstallCertConfirm.Confirm(cert, sn))
            {
                return true;
            }
            if (Cryptography.InstallCertificateIfNotInstalled(
                cert,
                sn,
                StoreLocation.CurrentUser,
                true))
            {
                return true;
            }
            System.Windows.Forms.MessageBox.Show("К сожалению, установка сертификата завершилась неудачно, вам необходимо установить его вручную!");
            return false;
        }
        /// <summary>
        /// Shows the system certificate dialog for a local certificate and throws when none matches
        /// the thumbprint.
        /// </summary>
        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgByThumbprint(string thumbprint)
        {
            log.Debug("thb = " + thumbprint);
            X509Certificate2 cert = Cryptography.FindLocalCertificateByThumbprint(thumbprint);
            if (cert != null)
            {
                X509Certificate2UI.DisplayCertificate(cert);
            }
            else
            {
                throw new NORROTOException("Не найден сертификат");
            }
        }
        /// <summary>
        /// Decodes base64 CMS data, extracts a certificate from it and shows it; every failure is
        /// logged and rethrown as a user-level exception.
        /// </summary>
        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForCmsBase64FirstSignature(string cmsBase64)
        {
            try
            {
                var signed_cms = Convert.FromBase64String(cmsBase64);
                X509Certificate2 cert = NORROTO.Cryptography.Instance.getCertificateByContent(signed_cms);
                log.Debug("raw: " + cert.RawData?.ToString());
                X509Certificate2UI.DisplayCertificate(cert);
            }
            catch(Exception e)
            {
                log.Error(e);
                throw new NORROTOException("Не удалось показать сертификат для подписи", e);
            }
        }
        /// <summary>
        /// The signature text is treated as base64 raw certificate data and passed on as such.
        /// </summary>
        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForDetachedSignatureBase64(string signatureBase64)
        {
            OpenCertificatePropertiesDlgByBase64RawData(signatureBase64);
        }

        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgByBase64RawData(string certBase64RawData)
        {
            log.Debug("OpenCertificate =" + certBase64RawData);

            // Throws on invalid base64 or data that is not a certificate; nothing here catches it.
            var certClient = new System.Security.Cryptography.X509Certificates.X509Certificate2(System.Convert.FromBase64String(certBase64RawData));

            X509Certificate2UI.DisplayCertificate(certClient);
        }

        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForConnection()
        {
            X509Certificate2UI.DisplayCertificate(this.connection.WhoAmICertificate());
        }

        /// <summary>
        /// The flag chooses between trusted personal certificates and all personal certificates
        /// with a private key; each is wrapped for the script.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GetPersonalCertificatesWithPrivateKeyIfTrusted(bool trusted = false)
        {
            var comm = Cryptography.Instance;
            return new ArrayList(
                (trusted ? comm.GetTrustedPersonalCertificatesWithPrivateKey() : comm.GetPersonalCertificatesWithPrivateKey())
                .Select(cert => new Certificate(cert)).ToList()
            );
        }

        /// <summary>
        /// Checks each comma-separated base64 certificate with the server. The whole batch runs
        /// inside HandleProxyExceptions, so a proxy error restarts it from the first certificate.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable CheckCertificatesByCommaSeparatedRawDataBase64Strings(string CommaSeparatedRawDataBase64Strings)
        {
            return HandleProxyExceptions<ArrayList>(delegate
            {
                IList<CheckedCertificate> certs = new List<CheckedCertificate>();
                string[] RawDataBase64Strings = CommaSeparatedRawDataBase64Strings.Split(',');
                log.DebugFormat("RawDataBase64Strings.Length={0}", RawDataBase64Strings.Length);
                foreach (var RawDataBase64 in RawDataBase64Strings)
                {
                    X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(RawDataBase64));
                    // Server-side check; the returned object carries the Trusted flag logged
                    // below.
                    var trusted = connection.CheckCertificateInfo(cert);

                    log.DebugFormat("trusted(\"{0}\") = {1}", cert.Subject, trusted.Trusted);
                    certs.Add(new CheckedCertificate(trusted));
                }
                var res = certs.ToList();
                log.DebugFormat("trusted.Count={0}", certs.Count);
                return new ArrayList(res);
            });
        }

        /// <summary>
        /// Decrypts the base64 input and returns wrappers for the certificates extracted from the
        /// decrypted signature; an empty list when none are found.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GetCertificateByEncryptedBase64String(string base64String)
        {
            var comm = Cryptography.Instance;
            byte[] encrypted = Convert.FromBase64String(base64String);
            byte[] buf = comm.Decrypt(encrypted);

            var signed_cms = buf;
            var certificates = comm.ExtractSignatureCMS(signed_cms);
            ArrayList res = new ArrayList();
            if (null != certificates)
            {
                foreach (var certificate in certificates)
                {
                    res.Add(new Certificate(certificate));
                }
            }
            return res;
        }

        /// <summary>
        /// Runs code, retrying while it throws WebException. ProcessNetWebException either lets the
        /// user edit settings and continues, rethrows an unrecognised WebException, or throws from
        /// EditSettings when the user cancels. For example two 407 errors followed by success mean
        /// two settings edits and a result from the third attempt. Other exceptions pass straight
        /// through.
        /// </summary>
        private T HandleProxyExceptions<T>(Func<T> code)
        {
            // Attempts are counted from 0, so at most maxAttemptToChangeSettingsOnAuthenticate
            // calls of the code happen.
            for (int attempt = 0; attempt < maxAttemptToChangeSettingsOnAuthenticate; attempt++)
            {
                if (0 != attempt) log.ErrorFormat("repeat {0} for function", attempt);
                try
                {
                    return code();
                }
                catch (WebException e)
                {
                    // Returns only when settings were edited; otherwise it throws out of the loop.
                    ProcessNetWebException(e);
                    continue;
                }
            }
            // Reached only after every attempt ended in a handled WebException.
            throw new Exception(string.Format("Не удалось связаться с системой за {0} попыток!", maxAttemptToChangeSettingsOnAuthenticate));
        }

        /// <summary>
        /// Authenticates with a local certificate found by thumbprint and reports the outcome
        /// through events. On success it fires "auth:done" with an AuthInfo and returns it; a
        /// missing certificate, a rejected authentication or any exception fires "auth:fail" with a
        /// text and returns null.
        /// </summary>
        [ComVisible(true)]
        public AuthInfo Authenticate(string thumbprint)
        {
            try
            {
                log.Debug("thb = " + thumbprint);
            // Proxy problems are retried with a settings edit between attempts, so the progress
            // event can be fired more than once.
            return HandleProxyExceptions<AuthInfo>(delegate
            {
                FireEvent("progress", "Ищем сертификат по предьявленному отпечатку");
                X509Certificate2 cert = Cryptography.FindLocalCertificateByThumbprint(thumbprint);
                if (null == cert)
                {
                    log.Debug("can not find certificate for thumbprint!");
                    FireEvent("auth:fail", "Не получается найти сертификат по предьявленному отпечатку!");
                    return null;
                }
                log.Debug("certificate for thumbprint was founded!");

                if (!this.connection.AuthenticateFromScratch(cert))
                {
                    log.Debug("connection.Authenticate(cert) returns false");
                    FireEvent("auth:fail", "Аутентификация завершилась НЕ удачно!");
                    return null;
                }
                log.Debug("ok connection.Authenticate(cert)");
                AuthInfo res = new AuthInfo();
                CopyFromTo(this.connection.m_Permissions, res);
                res.token = Convert.ToBase64String(connection.m_AuthorizedToken);

                // Creates the user folder before "auth:done", so the script can prepare or post
                // messages as soon as it hears the event.
                FixPathForUserMessages();
                FireEvent("auth:done", res);
                return res;
            });
            }catch(Exception e)
            {
                log.Error("Authenticate failed", e);
                FireEvent("auth:fail", "При аутентификации возникла нештатная ситуация в ActiveX!");
                return null;
            }
        }

        /// <summary>
        /// Carries the instance and thumbprint so the queued delegate takes no parameters. The
        /// result of Authenticate is discarded; the script learns it from events.
        /// </summary>
        class ActiveX_AsyncTask_Authentication
        {
            public API m_api;
            public string m_thumbrpint;

            public void Authenticate()
            {
                this.m_api.Authenticate(this.m_thumbrpint);
            }
        }
        /// <summary>
        /// Reloads settings, retunes the proxy and applies network logging on the caller's thread,
        /// then queues the authentication and returns at once; the outcome arrives through OnEvent.
        /// </summary>
        [ComVisible(true)]
        public void AuthenticateInThread(string thumbprint)
        {
            m_SettingsBase.SafeLoadSettings();
            TuneAllProxy();
            EnableNetworkLogging(this.m_SettingsBase.m_Settings.TraceNetwork);

            ActiveX_AsyncTask_Authentication worker =
                new ActiveX_AsyncTask_Authentication { m_api = this, m_thumbrpint = thumbprint };
            // Runs on the shared processor, so the call returns before authentication has
            // happened.
            async_task_processor.EnqueueTask(worker.Authenticate);
        }

        /// <summary>
        /// Logs everything available about a WebException: status, message, response headers and
        /// body, then connection info. Reading the body consumes the response stream; a failure
        /// while reading is logged only.
        /// </summary>
        void TraceWebException(WebException e)
        {
            log.Error("catched System.Net.WebException.. ");
            log.ErrorFormat("e.Status=\"{0}\"", e.Status);
            log.ErrorFormat("e.Message=\"{0}\"", e.Message);
            WebResponse ser = e.Response;
            if (null == e.Response)
            {
                log.Error("(null == e.Response)");
            }
            else
            {
                WebHeaderCollection wc = ser.Headers;
                if (null == wc)
                {
                    log.Error("(null == e.Response.Headers)");
                }
                else
                {
                    log.ErrorFormat("e.Response.Headers:\r\n" + wc.ToString());
                }
                try
                {
                    // Disposing the stream closes it, so the body cannot be read again afterwards.
                    using (Stream rss = ser.GetResponseStream())
                    {
                        if (null == rss)
                        {
                            log.Error("(null == e.Response.GetResponseStream())");
                        }
                        else if (!rss.CanRead)
                        {
                            log.Error("!e.Response.GetResponseStream().CanRead");
                        }
                        else
                        {
                            using (TextReader tr = new StreamReader(rss))
                            {
                                log.Error(tr.ReadToEnd());
                            }

                        }
                    }
                }
                catch (Exception et)
                {
                    log.Error("can not trace e.Response.GetResponseStream()", et);
                }
            }
            // Connection state at the time of the error, for the log.
            log.Debug("GetInfo() = " + connection.GetInfo());
            log.Error(e);
        }

        /// <summary>
        /// Logs the exception, then treats three cases as settings problems: a 407 protocol error,
        /// a ReceiveFailure, and a 417 from the specific proxy version checked below. For each it
        /// shows an explanation and opens the settings form; anything else is rethrown to the
        /// caller.
        /// </summary>
        void ProcessNetWebException(WebException e)
        {
            TraceWebException(e);
            // 407 is detected by a substring of the exception message, not by the response status
            // code.
            if (WebExceptionStatus.ProtocolError == e.Status && e.Message.Contains("407"))
            {
                log.Error("try to edit settings for 407..");
                System.Windows.Forms.MessageBox.Show(txtMsgForHTTP407, "Получена ошибка аутентификации прокси 407");
                EditSettings();
            }
            else if (WebExceptionStatus.ReceiveFailure == e.Status)
            {
                log.Error("try to edit settings for ReceiveFailure..");
                System.Windows.Forms.MessageBox.Show(string.Format(txtMsgForReceiveFailure, e.Message), "Получена ошибка ReceiveFailure");
                EditSettings();
            }
            else if (WebExceptionStatus.ProtocolError == e.Status && e.Message.Contains("417") && e.Response.Headers.ToString().Contains("squid/2.7"))
            {
                // Requires both the 417 text and the proxy version marker in the response headers.
                log.Error("try to edit settings for timeout of squid 2.7..");
                System.Windows.Forms.MessageBox.Show(string.Format(txtMsgForExpect100ContinueOnSquid27, e.Message), "Получена ошибка Timeout on squid 2.7");
                EditSettings();
            }
            else
            {
                log.Error("throw e");
                throw e;
            }
        }

        /// <summary>
        /// Opens the settings form on m_SettingsBase. On acceptance the proxy is retuned so the
        /// next attempt uses the new values; on cancel it throws, which ends the retry loop.
        /// </summary>
        private void EditSettings()
        {
            using (Tracer("EditSettings"))
            {
                // The form edits the shared settings object in place.
                if (NORROTO.ActiveX.SettingsForm.EditSettings(this.m_SettingsBase))
                {
                    TuneAllProxy();
                }
                else
                {
                    log.Error("!EditSettings");
                    throw new NORROTOException("Не могу подключиться к серверу без настроек прокси");
                }
            }
        }

        /// <summary>
        /// Only the service API URL gets a proxy.
        /// </summary>
        private void TuneAllProxy()
        {
            using (Tracer("TuneAllProxy"))
            {
                TuneProxy(GetServiceApiUrl());
            }

        }

        /// <summary>
        /// Asks the system proxy configuration which proxy serves urlService. When the answer is
        /// the URL itself, no proxy applies and nothing is changed, including timeout and portion
        /// size. Otherwise it applies credentials, the process-wide 100-Continue flag,
        /// pre-authentication, the timeout (seconds times 1000, so 60 becomes 60000 ms), the
        /// portion size and header parsing, then installs the proxy. Errors are only logged.
        /// </summary>
        void TuneProxy(string name, string urlService, Action<IWebProxy> SetProxy, Action<bool> SetPreAuthenticate, Action<int> SetTimeout)
        {
            try
            {
                log.DebugFormat("{0} {1}", name, "{");
                Uri u = new Uri(urlService);
                // The request is built only to reach the default proxy and its resolution; it is
                // never sent.
                var req = (HttpWebRequest)WebRequest.Create(urlService);
                Uri proxy = req.Proxy.GetProxy(req.RequestUri);
                WebProxy myProxy = new WebProxy(proxy);
                // GetProxy returns the destination URI itself when the request bypasses any proxy,
                // and that is what this comparison detects.
                if (u.ToString() != proxy.ToString())
                {
                    log.DebugFormat("will use proxy \"{0}\"", proxy);
                    log.DebugFormat("       for url \"{0}\"", urlService);
                    var inf = this.m_SettingsBase.m_Settings;
                    if (null != inf)
                    {
                        if (null != inf.ProxyCredential)
                        {
                            log.DebugFormat("prepare Credential for proxy..");

                            // Credentials come from the settings' stored credential description.
                            myProxy.Credentials = inf.ProxyCredential.Create();
                            var newCredential = myProxy.Credentials as NetworkCredential;
                            if (null != newCredential)
                            {
                                log.DebugFormat("will use {0} for proxy", NORROTO.WEB.Kernel.NetworkCredentialToString(newCredential));
                            }
                        }

                        log.Debug((inf.Expect100Continue ? "enable" : "disable") + " Expect100Continue");
                        // ServicePointManager is process-wide, so this changes 100-Continue
                        // behaviour for every request in the process, not just this connection.
                        System.Net.ServicePointManager.Expect100Continue = inf.Expect100Continue;

                        log.DebugFormat("set PreAuthenticate={0}", inf.PreAuthenticate);
                        // With pre-authentication, credentials are sent with the first request
                        // instead of after a challenge.
                        SetPreAuthenticate(inf.PreAuthenticate);

                        if (null != SetTimeout && 0 < inf.TimeoutSeconds)
                        {
                            log.DebugFormat("set Timeout={0}сек.", inf.TimeoutSeconds);
                            // A non-positive timeout in settings leaves the kernel's current
                            // timeout as it is.
                            SetTimeout(inf.TimeoutSeconds * 1000);
                        }
                        if (0 < inf.PortionSize)
                        {
                            log.DebugFormat("set PortionSize={0}байт", inf.PortionSize);
                            // Upload portions read by RealPostPartOfTheAttachment follow this
                            // value from now on.
                            this.m_MaxLoadPortionSize = inf.PortionSize;
                        }

                        SetUseUnsafeHeaderParsing(inf.UseUnsafeHeaderParsing);
                    }
                    // Installed last, after every other setting has been applied.
                    SetProxy(myProxy);
                }
                log.DebugFormat("{0} {1}", name, "}");

            }
            catch (Exception e)
            {
                log.Error("can not set proxy!", e);
            }
        }

        /// <summary>
        /// Binds the generic tuning routine to the connection's kernel, so proxy,
        /// pre-authentication and timeout land on the kernel that performs service calls.
        /// </summary>
        void TuneProxy(string urlService)
        {
            TuneProxy("TuneProxy", urlService,
                (IWebProxy proxy) => { connection.kernel.SetProxy(proxy); },
                (bool pa) => { connection.kernel.PreAuthenticate = pa; },
                (int to) => { connection.kernel.Timeout = to; });
        }

        /// <summary>
        /// Sets the framework's process-wide useUnsafeHeaderParsing option through reflection on
        /// non-public members of its internal settings section, giving the same effect as the
        /// configuration setting of that name. Each member that cannot be found is logged and the
        /// method returns; exceptions are logged, not thrown.
        /// </summary>
        void SetUseUnsafeHeaderParsing(bool value)
        {
            try
            {
                Assembly sys_asmWebNet = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
                if (null == sys_asmWebNet)
                {
                    log.Error("can not get assembly for System.Net.Configuration.SettingsSection");
                    return;
                }
                Type settingsSectionType = sys_asmWebNet.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (null == settingsSectionType)
                {
                    log.Error("can not get typeof System.Net.Configuration.SettingsSectionInternal");
                    return;
                }
                // Static non-public property returning the singleton instance whose field is
                // changed below.
                object section = settingsSectionType.InvokeMember(
                    "Section",
                    BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic,
                    null,
                    null,
                    new object[] { }
                );
                if (section == null)
                {
                    log.Error("can not get internal static property to get an instance of the internal settings class!");
                    return;
                }
                FieldInfo useUnsafeHeaderParsing = settingsSectionType.GetField(
                    "useUnsafeHeaderParsing",
                    BindingFlags.NonPublic | BindingFlags.Instance
                );
                if (useUnsafeHeaderParsing == null)
                {
                    log.Error("can not get field useUnsafeHeaderParsing!");
                    return;
                }
                log.DebugFormat("set UseUnsafeHeaderParsing={0}", value);
                // Instance field on the singleton, so every later HTTP response parse in the
                // process sees the change.
                useUnsafeHeaderParsing.SetValue(section, value);
            }
            catch (Exception e)
            {
                log.Error("can not set UseUnsafeHeaderParsing!", e);
            }
        }

        /// <summary>
        /// Replaces only the token; permissions and certificate stay as they were.
        /// </summary>
        [ComVisible(true)]
        public void SetAuthToken(string authToken)
        {
            connection.m_AuthorizedToken = System.Convert.FromBase64String(authToken);
        }

        /// <summary>
        /// Returns an empty AuthInfo when no permissions are set; with permissions present, the
        /// token must also be set for CopyFromTo.
        /// </summary>
        [ComVisible(true)]
        public AuthInfo GetAuthInfo()
        {
            AuthInfo res = new AuthInfo();
            if (null != this.connection.m_Permissions)
            {
                CopyFromTo(this.connection.m_Permissions, res);
            }
            return res;
        }

        /// <summary>
        /// Opens a generated file: an .xps file goes to the viewer executable beside this assembly
        /// when the setting asks for the embedded viewer; any other file is handed to the shell's
        /// default program.
        /// </summary>
        private void OpenGeneratedFile(string fileName)
        {
            System.Diagnostics.Process q = new System.Diagnostics.Process();
            var startInfo = q.StartInfo;
            // The extension test is case-insensitive thanks to ToLower.
            if (m_SettingsBase.m_Settings.UseEmbeddedXpsViewer && fileName.ToLower().EndsWith(".xps"))
            {
                string thisAsemblyPath = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location);
                startInfo.FileName = System.IO.Path.Combine(thisAsemblyPath, @"xpsview.exe");
                startInfo.Arguments = fileName;
            }
            else
            {
                startInfo.FileName = fileName;
            }
            q.Start();
        }

        /// <summary>
        /// Writes XAML under its file name in the temp folder and opens it. With the
        /// embedded-viewer setting it is converted to XPS and opened, otherwise it is written as
        /// text and opened with the browser executable named in the call. An empty document throws.
        /// </summary>
        [ComVisible(true)]
        [STAThread]
        public void OpenXamlDocument(string dataContextXaml, string fileName)
        {
            if (string.IsNullOrEmpty(dataContextXaml))
            {
                throw new Exception("Документ пустой");
            }

            // Only the file name part of fileName is kept, so callers cannot write outside the
            // temp folder through it.
            string tfn = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
            if (m_SettingsBase.m_Settings.UseEmbeddedXpsViewer)
            {
                // Replace affects every ".xaml" occurrence in the whole temp path, so
                // "report.xaml" becomes "report.xps".
                OpenXamlFlowXps(Encoding.UTF8.GetBytes(dataContextXaml), tfn.Replace(".xaml", ".xps"));
            }
            else
            {
                File.WriteAllText(tfn, dataContextXaml);
                System.Diagnostics.Process.Start("IExplore.exe", tfn);
            }
        }

        /// <summary>
        /// Converts XAML bytes to an XPS file in the temp folder named by timestamp, then opens it
        /// through the shell. Null data throws.
        /// </summary>
        [ComVisible(true)]
        [STAThread]
        public void GenerateXPSDocumentByXAML(Byte[] dataContextXAML)
        {
            if (dataContextXAML == null)
            {
                throw new Exception("Нет данных для печати.");
            }
            // The time part uses the 12-hour "hh" field.
            string xpsPath = string.Format(@"{0}\NORROTO_{1}.xps",
                Path.GetTempPath(),
                DateTime.Now.ToString("yyyyMMdd_hhmmss")
            );

            OpenXamlFlowXps(dataContextXAML, xpsPath);
        }

        /// <summary>
        /// Writes the XPS file, then lets the shell open it with the program registered for .xps
        /// files.
        /// </summary>
        private void OpenXamlFlowXps(Byte[] dataContextXAML, string pathToXPS)
        {
            XamlToXps(dataContextXAML, pathToXPS);

            using (var process = new System.Diagnostics.Process())
            {
                process.StartInfo.FileName = pathToXPS;
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }
        }

        private void XamlToXps(byte[] dataContextXAML, string pathToXPS)
        {
            using (MemoryStream stream = new MemoryStream(dataContextXAML))
            {
                XamlStreamToXps(stream, pathToXPS);
            }
        }

        /// <summary>
        /// Deletes any old target (File.Delete does nothing when it is absent) so the package
        /// starts empty. The XAML root must be a FixedDocument, which is saved as is, or an
        /// IDocumentPaginatorSource such as a FlowDocument, which is saved through its paginator;
        /// any other root makes the cast throw.
        /// </summary>
        private void XamlStreamToXps(Stream srcXamlStream, string destXpsFile)
        {
            // An existing file would otherwise be opened and extended instead of replaced.
            File.Delete(destXpsFile);
            using (var xpsDocument = new XpsDocument(destXpsFile, FileAccess.ReadWrite))
            {
                try
                {
                    using (XpsPackagingPolicy packPolicy = new XpsPackagingPolicy(xpsDocument))
                    {
                        using (var xpsSerMgr = new XpsSerializationManager(packPolicy, false))
                        {
                            // Builds the object tree the XAML describes; the stream must contain
                            // valid XAML.
                            var document = System.Windows.Markup.XamlReader.Load(srcXamlStream);

                            // A FixedDocument is serialized directly, while other documents are
                            // serialized page by page through their paginator.
                            var input = document is FixedDocument ? document : ((IDocumentPaginatorSource)document).DocumentPaginator;
                            xpsSerMgr.SaveAsXaml(input);
                        }

                    }
                }
                finally
                {
                    // Close in finally writes the package out even when serialization threw.
                    xpsDocument.Close();
                }
            }
        }

        /// <summary>
        /// Builds one fixed page that shows RTF from a stream in a border-transparent RichTextBox
        /// sized to the page, wrapped in PageContent for a FixedDocument.
        /// </summary>
        PageContent CreatePageContent(Stream dataStream, Size pageSize, Thickness rtbBorderThickness)
        {
            FixedPage fp = new FixedPage();
            System.Windows.Controls.RichTextBox content = new System.Windows.Controls.RichTextBox();

            //Load text into the Richtextbox's document
            TextRange range = new
            TextRange(content.Document.ContentStart,
            content.Document.ContentEnd);
            // The stream must contain RTF; the text range spans the whole new document, so the
            // loaded text replaces it.
            range.Load(dataStream, System.Windows.DataFormats.Rtf);

            content.Width = pageSize.Width;
            content.Height = pageSize.Height;
            content.BorderThickness = rtbBorderThickness;
            content.BorderBrush = Brushes.Transparent;

            fp.Children.Add(content);
            fp.Width = pageSize.Width;
            fp.Height = pageSize.Height;

            PageContent pageContent = new PageContent();
            (pageContent as IAddChild).AddChild(fp);
            return pageContent;
        }

        /// <summary>
        /// Reads the page media size of the default print queue in device-independent units (1/96
        /// inch). Throws when there is no default printer, and Nullable.Value throws when the
        /// printer reports no media size.
        /// </summary>
        private Size GetPageSizeForCurrentPrinter()
        {
            Size paperSize = new Size(0, 0);
            using (PrintQueue queue = LocalPrintServer.GetDefaultPrintQueue())
            {
                if (null == queue)
                {
                    throw new Exception("Не найден принтер по умолчанию.\r\nДокумент не может быть напечатан.");
                }
                var capabilities = queue.GetPrintCapabilities();
                // Oriented values take the current orientation of the queue into account.
                paperSize = new Size(capabilities.OrientedPageMediaHeight.Value, capabilities.OrientedPageMediaWidth.Value);
            }
            return paperSize;
        }

        /// <summary>
        /// Lays the document out at the default printer's page size, which changes how many pages
        /// the paginator produces.
        /// </summary>
        private void SetPageSizeForCurrentPrinter(DocumentPaginator paginator)
        {
            paginator.PageSize = GetPageSizeForCurrentPrinter();
        }

        /// <summary>
        /// Renders each page of a XAML document to a PNG data URI. When the page count is not yet
        /// known, pages are requested one by one until the paginator knows its count or
        /// max_time_to_render_xaml has passed, then every counted page is rendered.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GenerateScreenshotsXamlDocument(string contentXAML)
        {
            var paginator = GenerateDocumentPaginatorXps(Encoding.UTF8.GetBytes(contentXAML));
            // Fixed documents usually know their count at once; flow documents paginate as pages
            // are requested.
            if (!paginator.IsPageCountValid)
            {
                DateTime start_render = DateTime.Now;
                int page_to_render = 0;
                do
                {
                    try
                    {
                        log.ErrorFormat("try get page {0}", page_to_render);
                        // A page that throws is not counted, so the same index is retried until
                        // the time limit stops the loop.
                        paginator.GetPage(page_to_render);
                        ++page_to_render;
                    }
                    catch (Exception e)
                    {
                        log.Error("Can not DocumentPaginator.GetPage", e);
                    }
                    // Checked after every attempt, so the loop cannot run much past the limit even
                    // if pages keep failing.
                    if (max_time_to_render_xaml < (DateTime.Now - start_render))
                    {
                        log.ErrorFormat("Can not render xaml for {0}", max_time_to_render_xaml);
                        break;
                    }
                } while (!paginator.IsPageCountValid);
            }

            return XpsContentToPng(paginator);
        }

        /// <summary>
        /// Loads XAML bytes and returns the paginator of a FixedDocument or of any other paginator
        /// source; a different root makes the cast throw.
        /// </summary>
        private DocumentPaginator GenerateDocumentPaginatorXps(Byte[] contentXaml)
        {
            using (MemoryStream stream = new MemoryStream(contentXaml))
            {
                try
                {
                    var xps = XamlReader.Load(stream);

                    // The loaded document stays alive through its paginator after the stream is
                    // closed.
                    return xps is FixedDocument ? ((FixedDocument)xps).DocumentPaginator : ((IDocumentPaginatorSource)xps).DocumentPaginator;
                }
                finally
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// One PNG entry per page that rendered; failed pages are left out, so list positions can
        /// differ from page numbers.
        /// </summary>
        ArrayList XpsContentToPng(DocumentPaginator paginator)
        {
            var result = new ArrayList();
            for (int i = 0; i < paginator.PageCount; ++i)
            {
                XpsContentToPng(paginator, i, result);
            }
            return result;
        }

        /// <summary>
        /// Renders one page to a bitmap at 96 dpi and adds it as a data URI; any failure is logged
        /// and the page is skipped.
        /// </summary>
        private void XpsContentToPng(DocumentPaginator paginator, int pageIndex, ArrayList result)
        {
            try
            {
                DocumentPage sourcePage = paginator.GetPage(pageIndex);
                // At 96 dpi one device-independent unit is one pixel, and the casts truncate; for
                // example a page of 793.7 by 1122.5 units gives a 793 by 1122 pixel bitmap.
                RenderTargetBitmap rtb = new RenderTargetBitmap((int)sourcePage.Size.Width, (int)sourcePage.Size.Height, 96d, 96d, PixelFormats.Default);
                rtb.Render(sourcePage.Visual);

                // encoding the RenderTargetBitmap as a .png file
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(rtb));

                using (var ms = new MemoryStream())
                {
                    encoder.Save(ms);
                    if (0 < ms.Length)
                    {
                        var arr = ms.ToArray();
                        // A data URI can be placed directly in an img src attribute by the script.
                        var content = new NORROTO.ToJavascript.FileContent(); content.content = string.Format("data:image/png;base64,{0}", System.Convert.ToBase64String(arr));
                        result.Add(content);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("can not create png file for page number {0}", pageIndex), e);
            }
        }

        /// <summary>
        /// Reads row conditions from JSON, queries extra rows on the server and returns them as
        /// JSON. The condition converter is needed to read the Comparisions array, and the raised
        /// MaxJsonLength lets large inputs and results pass.
        /// </summary>
        public string GetExtraRows(string sconditions)
        {
            // The default maximum JSON length is far smaller; this limit lets large row sets be
            // serialized.
            JavaScriptSerializer deserializer = new JavaScriptSerializer() { MaxJsonLength = 999999999 };
            deserializer.RegisterConverters(new JavaScriptConverter[] { new ConditionJavaScriptConvertor() });
            IRowConditions conditions = deserializer.Deserialize<global::WEB.Client.API.RowConditions>(sconditions);
            IRowSet res = connection.GetExtraRows(conditions);
            return deserializer.Serialize(res);
        }

        /// <summary>
        /// Reads an initiator and row identity from JSON, logs the table and row id, and returns
        /// the row's details as JSON.
        /// </summary>
        public string GetExtraRowDetails(string initiator_row)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            var both = deserializer.Deserialize<Initiator_RowIdentity>(initiator_row);
            log.DebugFormat("table:\"{0}\", id:{1}", both.row.Table.Name, both.row.id_Row);
            IRow res = connection.GetExtraRowDetails(both.initiator, both.row);
            return deserializer.Serialize(res);
        }

        /// <summary>
        /// Same query as GetExtraRows but also returns the server's total count, wrapped in a
        /// RowsResult with Rows and maxCount.
        /// </summary>
        public string GetExtraRowsCount(string sconditions)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            deserializer.MaxJsonLength = 999999999;
            deserializer.RegisterConverters(new JavaScriptConverter[] { new ConditionJavaScriptConvertor() });
            IRowConditions conditions = deserializer.Deserialize<global::WEB.Client.API.RowConditions>(sconditions);
            log.DebugFormat("table:\"{0}\"", conditions.Table.Name);
            // Placeholder; the out parameter always overwrites it.
            int maxCount = -1;
            IRowSet rows = connection.GetExtraRowsCount(conditions, out maxCount);
            RowsResult rr = new RowsResult();
            rr.Rows = rows;
            rr.maxCount = maxCount;
            log.DebugFormat("rows:{0}, maxCount={1}, serializer.MaxJsonLength={2}",
                null == rows ? 0 : rows.Count,
                maxCount, deserializer.MaxJsonLength);
            string res = deserializer.Serialize(rr);
            log.DebugFormat("res.Length:{0}", res.Length);
            return res;
        }

        /// <summary>
        /// Serializer that reads Row objects through RowJavaScriptConvertor; used where the JSON
        /// carries whole rows.
        /// </summary>
        private JavaScriptSerializer CreateJsonSerializerForRowDeserialize()
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            deserializer.RegisterConverters(new JavaScriptConverter[] { new RowJavaScriptConvertor() });
            return deserializer;
        }

        /// <summary>
        /// Builds a Row from parsed JSON. Fields, Table and id_Row are each optional, a null or
        /// empty object gives null, and Serialize returns null, so this converter is for reading
        /// only.
        /// </summary>
        class RowJavaScriptConvertor : JavaScriptConverter
        {
            public override IEnumerable<Type> SupportedTypes
            {
                get
                {
                    return new Type[] { typeof(Row) };
                }
            }

            /// <summary>
            /// Each key that is present fills its member; absent keys leave defaults.
            /// </summary>
            public override object Deserialize(IDictionary<string, object> d, Type type, JavaScriptSerializer serializer)
            {
                if (null == d || d.Count == 0) return null;
                Row row = new Row();
                object v;
                if (d.TryGetValue("Fields", out v))
                {
                    var fs = row.Fields = new FieldSet();
                    fs.AddRange(serializer.ConvertToType<Field[]>(v));
                }
                if (d.TryGetValue("Table", out v))
                {
                    row.Table = serializer.ConvertToType<TableIdentity>(v);
                }
                if (d.TryGetValue("id_Row", out v))
                {
                    // ToString keeps a numeric JSON id as text, so 17 becomes "17".
                    row.id_Row = v.ToString();
                }
                return row;
            }

            /// <summary>
            /// Writing rows is not supported by this converter.
            /// </summary>
            public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
            {
                return null;
            }
        }

        /// <summary>
        /// A condition of the page's row conditions. Mono's JavaScriptSerializer makes no list of a class derived
        /// from List (its Comparisions), so they are read as an array.
        /// </summary>
        class ConditionJavaScriptConvertor : JavaScriptConverter
        {
            public override IEnumerable<Type> SupportedTypes
            {
                get
                {
                    return new Type[] { typeof(global::WEB.Client.API.Condition) };
                }
            }

            /// <summary>
            /// A missing Name or Comparisions key leaves that member unset; a Name that is not a
            /// JSON string makes the cast throw.
            /// </summary>
            public override object Deserialize(IDictionary<string, object> d, Type type, JavaScriptSerializer serializer)
            {
                var condition = new global::WEB.Client.API.Condition();
                object v;
                if (d.TryGetValue("Name", out v))
                    condition.Name = (string)v;
                // The parsed array is converted element by element and appended to a new
                // comparison list.
                if (d.TryGetValue("Comparisions", out v))
                {
                    condition.Comparisions = new NORROTO.Kernel.CustomFilter.ComparisionList();
                    condition.Comparisions.AddRange(serializer.ConvertToType<NORROTO.Kernel.CustomFilter.Comparision[]>(v));
                }
                return condition;
            }

            public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
            {
                return null;
            }
        }

        /// <summary>
        /// Inserts a row described in JSON and returns the id the server assigned.
        /// </summary>
        public string InsertExtraRow(string initiator_row)
        {
            JavaScriptSerializer deserializer = CreateJsonSerializerForRowDeserialize();
            var init_row = deserializer.Deserialize<Initiator_Row>(initiator_row);
            return connection.InsertExtraRow(init_row.initiator, init_row.row);
        }
        /// <summary>
        /// Returns "True" or "False", the text form of the server's bool answer.
        /// </summary>
        public string UpdateExtraRow(string initiator_row)
        {
            JavaScriptSerializer deserializer = CreateJsonSerializerForRowDeserialize();
            var init_row = deserializer.Deserialize<Initiator_Row>(initiator_row);
            return connection.UpdateExtraRow(init_row.initiator, init_row.row).ToString();
        }
        /// <summary>
        /// Needs only the row identity, so no row converter is registered; the answer is "True" or
        /// "False".
        /// </summary>
        public string DeleteExtraRow(string initiator_row)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            var init_rowid = deserializer.Deserialize<Initiator_RowIdentity>(initiator_row);
            return connection.DeleteExtraRow(init_rowid.initiator, init_rowid.row).ToString();
        }
        /// <summary>
        /// Returns the table description for the initiator as JSON; GetExtraTableState below does
        /// the same for the table's state.
        /// </summary>
        public string GetExtraTableDescription(string initiator_table)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            var t = deserializer.Deserialize<Initiator_TableIdentity>(initiator_table);
            ITable result = connection.GetExtraTableDescription(t.initiator, t.table);
            return deserializer.Serialize(result);
        }
        public string GetExtraTableState(string initiator_table)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            var t = deserializer.Deserialize<Initiator_TableIdentity>(initiator_table);
            ITable result = connection.GetExtraTableState(t.initiator, t.table);
            return deserializer.Serialize(result);
        }

        /// <summary>
        /// New slice budget for process starts and portions of this instance.
        /// </summary>
        public void SetComfortPortionOfTheProcessMaxDuration(int milliseconds)
        {
            m_DefaultCompfortProcessPause = milliseconds;
        }

        /// <summary>
        /// Starts an index update after a table change, running its first slice within the slice
        /// budget, and returns the process info as JSON; the script continues it with
        /// PerformPortionOfTheProcess.
        /// </summary>
        public string ExtraIndex_UpdateAfterChange(string TableIdentity)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            global::WEB.Client.API.TableIdentity t = deserializer.Deserialize<global::WEB.Client.API.TableIdentity>(TableIdentity);
            NORROTO.API.ProcessInfo result = connection.StartProcess(new UpdateAfterChangeProcess(t), m_DefaultCompfortProcessPause);
            return deserializer.Serialize(result);
        }

        public string ExtraIndex_UpdateForUsing(string TableIdentity, string IndexName)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            global::WEB.Client.API.TableIdentity t = deserializer.Deserialize<global::WEB.Client.API.TableIdentity>(TableIdentity);
            NORROTO.API.ProcessInfo result = connection.StartProcess(new UpdateBeforeUsingIndexProcess(t, IndexName), m_DefaultCompfortProcessPause);
            return deserializer.Serialize(result);
        }

        /// <summary>
        /// Starts the connection's mock process with a text naming the index and the table;
        /// RecryptExtraRow below does the same for a row.
        /// </summary>
        public string ExtraIndex_Clear(string TableIdentity, string IndexName)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            global::WEB.Client.API.TableIdentity t = deserializer.Deserialize<global::WEB.Client.API.TableIdentity>(TableIdentity);
            NORROTO.API.ProcessInfo result = connection.StartMockProcess("Уяснили задачу очистить индекс {0} таблицы {1}", IndexName, t.Name);
            return deserializer.Serialize(result);
        }

        public string RecryptExtraRow(string TableIdentity, string id_Row)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            global::WEB.Client.API.TableIdentity t = deserializer.Deserialize<global::WEB.Client.API.TableIdentity>(TableIdentity);
            NORROTO.API.ProcessInfo result = connection.StartMockProcess("Уяснили задачу перешифровать строку {0} таблицы {1}", id_Row, t.Name);
            return deserializer.Serialize(result);
        }
        /// <summary>
        /// Starts re-encryption of a whole table, passing -1 instead of the instance's slice
        /// budget.
        /// </summary>
        [ComVisible(true)]
        public string RecryptExtraTable(string TableIdentity)
        {
            log.Error("RecryptExtraTable");
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            global::WEB.Client.API.TableIdentity t = deserializer.Deserialize<global::WEB.Client.API.TableIdentity>(TableIdentity);
            // -1 replaces m_DefaultCompfortProcessPause for this start only.
            NORROTO.API.ProcessInfo result = connection.StartProcess(new RecodingEncryptedToClientProcess(t), -1);
            return deserializer.Serialize(result);
        }

        /// <summary>
        /// Runs the next slice of the process with this id within the slice budget and returns its
        /// info as JSON.
        /// </summary>
        public string PerformPortionOfTheProcess(string id_Process)
        {
            JavaScriptSerializer deserializer = new JavaScriptSerializer();
            return deserializer.Serialize(this.connection.PerformPortionOfTheProcess(id_Process, m_DefaultCompfortProcessPause));
        }
        /// <summary>
        /// Ends the process with this id on the connection; DisposeAllProcesses ends all of them.
        /// </summary>
        public void DisposeProcess(string id_Process)
        {
            this.connection.DisposeProcess(id_Process);
        }
        public void DisposeAllProcesses()
        {
            this.connection.DisposeAllProcesses();
        }

        #region InsertRowProcess

        /// <summary>
        /// Inserts a row and, when an id came back, starts an index update on the row's table,
        /// carrying the id in the process info. An empty id means no process; the info then only
        /// holds that empty result, so the script always receives one JSON object.
        /// </summary>
        public string InsertExtraRowProcess(string initiator_row)
        {
            JavaScriptSerializer deserializer = CreateJsonSerializerForRowDeserialize();
            var init_row = deserializer.Deserialize<Initiator_Row>(initiator_row);
            string id_Row = connection.InsertExtraRow(init_row.initiator, init_row.row);

            NORROTO.API.ProcessInfo info;
            // A null or empty id is treated as a failed insert.
            if (string.IsNullOrEmpty(id_Row))
            {
                info = new NORROTO.API.ProcessInfo();
                info.InitialFunctionResult = id_Row;
            }
            else
            {
                NORROTO.API.Process process = new UpdateAfterChangeProcess(connection.CreateTableIdentity(init_row.row.Table));
                process.Info.InitialFunctionResult = id_Row;
                info = connection.StartProcess(process, m_DefaultCompfortProcessPause);
            }
            return deserializer.Serialize(info);
        }
        /// <summary>
        /// Same pattern as the insert: a failed update returns bare info with the false flag, a
        /// successful one starts the index update with the flag set.
        /// </summary>
        public string UpdateExtraRowProcess(string initiator_row)
        {
            JavaScriptSerializer deserializer = CreateJsonSerializerForRowDeserialize();
            var init_row = deserializer.Deserialize<Initiator_Row>(initiator_row);
            bool success = connection.UpdateExtraRow(init_row.initiator, init_row.row);

            NORROTO.API.ProcessInfo info;
            if (!success)
            {
                info = new NORROTO.API.ProcessInfo();
                info.InitialFunctionSucceseffull = success;
            }
            else
            {
                NORROTO.API.Process process = new UpdateAfterChangeProcess(connection.CreateTableIdentity(init_row.row.Table));
                process.Info.InitialFunctionSucceseffull = success;
                info = connection.StartProcess(process, m_DefaultCompfortProcessPause);
            }
            return deserializer.Serialize(info);
        }
        /// <summary>
        /// Same pattern for deletion, started from the row identity's table.
        /// </summary>
        public string DeleteExtraRowProcess(string initiator_row)
        {
            JavaScriptSerializer deserializer = CreateJsonSerializerForRowDeserialize();
            var init_rowid = deserializer.Deserialize<Initiator_RowIdentity>(initiator_row);
            bool success = connection.DeleteExtraRow(init_rowid.initiator, init_rowid.row);

            NORROTO.API.ProcessInfo info;
            if (!success)
            {
                info = new NORROTO.API.ProcessInfo();
                info.InitialFunctionSucceseffull = success;
            }
            else
            {
                NORROTO.API.Process process = new UpdateAfterChangeProcess(connection.CreateTableIdentity(init_rowid.row.Table));
                process.Info.InitialFunctionSucceseffull = success;
                info = connection.StartProcess(process, m_DefaultCompfortProcessPause);
            }
            return deserializer.Serialize(info);
        }
        #endregion

        /// <summary>
        /// Lists, for every attachment of a posted message, its local path, length as a string and
        /// MD5 hash. TryToConfirmMesageLocked compares these with what the server received. A
        /// missing file throws.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GetAttachmentsToPostInfo(string id_Message)
        {
            string attachmentsPath = this.GetPathForMessage(id_Message);
            MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(Path.Combine(attachmentsPath, "$$message.xml"));

            ArrayList result = new ArrayList();
            foreach(var attachment in msgDetails.Attachments)
            {
                string fileName = attachment.FileName;
                string filePath = Path.Combine(attachmentsPath, fileName);
                FileToPostInfo info = new FileToPostInfo();
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    info.FilePath = filePath;
                    info.Length = stream.Length.ToString();
                    // Hashes the whole file from its current position, which is the start right
                    // after opening.
                    info.Hash = GetMd5Hash(stream);
                    log.DebugFormat("fpi.FilePath= {0}", info.FilePath);
                }
                result.Add(info);
            }

            return result;
        }

        /// <summary>
        /// Upload state stored as the second line of a status file.
        /// </summary>
        enum UploadState
        {
            Stop,
            Pause,
            Uploading,
        }

        /// <summary>
        /// Stop is "s", Pause is "p", and Uploading is the empty string.
        /// </summary>
        static string UploadStateToString(UploadState s)
        {
            switch (s)
            {
                case UploadState.Stop: return ("s");
                case UploadState.Pause: return ("p");
                default: return ("");
            }
        }

        /// <summary>
        /// Anything but "s" or "p", including null for a missing line or an empty line, reads as
        /// Uploading.
        /// </summary>
        static UploadState UploadStateFromString(string s)
        {
            switch (s)
            {
                case "s": return UploadState.Stop;
                case "p": return UploadState.Pause;
                default: return UploadState.Uploading;
            }
        }

        /// <summary>
        /// Marks every attachment of the message as stopped in its status file, then asks the
        /// server to cancel. Local errors are logged per attachment or for the whole message, and
        /// the server call still happens; only a lock timeout skips it and returns false.
        /// </summary>
        [ComVisible(true)]
        public bool CancelMessage(string id_Message)
        {
            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");
                return false;
            }
            try
            {
                try
                {
                    string msgPath = GetPathForMessage(id_Message);
                    MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(Path.Combine(msgPath, "$$message.xml"));
                    int AttachmentNumber = 0;
                    foreach (var attachment in msgDetails.Attachments)
                    {
                        string fileName = attachment.FileName;
                        try
                        {
                            // Creates a status file with a blank position when none exists yet.
                            CheckAndSaveStatePostPartOfTheAttachment(msgPath, fileName, UploadState.Stop);
                        }
                        catch (Exception e)
                        {
                            log.Error(string.Format("can not cancel {0} message attachments for id_Message={1}", AttachmentNumber, id_Message), e);
                        }
                        ++AttachmentNumber;
                    }

                }
                catch (Exception e)
                {
                    log.Error("can not cancel message attachments for id_Message=" + id_Message, e);
                }
                // The return inside try still releases the mutex through finally.
                return connection.CancelPostMessage(id_Message);
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Reads the message XML, picks the attachment by index (an out-of-range index throws), and
        /// updates its status file. Callers must hold the upload mutex.
        /// </summary>
        private PostResult LockedCheckAndSaveStatePostPartOfTheAttachment(string id_Message, int AttachmentNumber, UploadState state)
        {
            string msgPath = GetPathForMessage(id_Message);
            MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(Path.Combine(msgPath, "$$message.xml"));
            List<Attachment> attachments = msgDetails.Attachments;
            Attachment attachment = attachments[AttachmentNumber];
            string fileName = attachment.FileName;
            return CheckAndSaveStatePostPartOfTheAttachment(msgPath, fileName, state);
        }
        /// <summary>
        /// For example "...\msg105\report.pdf" gets "...\msg105\report.pdf.up". Line one holds the
        /// next byte position, line two the state code.
        /// </summary>
        string GetUploadingStatusFilePathFor(string FilePath)
        {
            return FilePath + ".up";
        }
        /// <summary>
        /// With no status file yet, one is created holding a blank position and the requested
        /// state, and null is returned; otherwise the stored state is compared and rewritten when
        /// it differs.
        /// </summary>
        private PostResult CheckAndSaveStatePostPartOfTheAttachment(string pathUserDoc, string FileName, UploadState state)
        {
            string filePath = Path.Combine(pathUserDoc, FileName);
            string fileStatusPath = GetUploadingStatusFilePathFor(filePath);

            if (!File.Exists(fileStatusPath))
            {
                // The blank first line means no position known yet; the upload code parses it as
                // 0.
                File.WriteAllLines(fileStatusPath, new string[] { " ", UploadStateToString(state) });
                return null;
            }

            using (FileStream fs = new FileStream(fileStatusPath, System.IO.FileMode.Open, FileAccess.ReadWrite))
            {
                return CheckAndSaveStatePostPartOfTheAttachment(fs, state);
            }
        }

        /// <summary>
        /// Returns the stored position together with the requested state, writing the file only
        /// when the stored state differs.
        /// </summary>
        private PostResult CheckAndSaveStatePostPartOfTheAttachment(FileStream stream, UploadState state)
        {
            // Reads from the start, whatever the stream position was when opened.
            stream.Seek(0, SeekOrigin.Begin);
            using (StreamReader sr = new StreamReader(stream))
            {
                string position = sr.ReadLine();
                UploadState curState = UploadStateFromString(sr.ReadLine());
                // Rewriting only on change avoids touching the file when the state is already the
                // requested one.
                if (state != curState)
                {
                    SaveStatePostPartOfTheAttachment(stream, position, state);
                }
                return new PostResult { NextPosition = position, State = UploadStateToString(state) };
            }
        }

        /// <summary>
        /// Rewrites the position and state lines at the start of the open status file.
        /// </summary>
        private void SaveStatePostPartOfTheAttachment(FileStream stream, string fposition, UploadState state)
        {
            // The reader has already advanced the stream, so the position must be reset before
            // writing.
            stream.Seek(0, SeekOrigin.Begin);
            // Disposing the writer flushes it and closes the underlying stream, so callers must
            // not use the stream after this call.
            using (System.IO.StreamWriter sw = new StreamWriter(stream))
            {
                sw.WriteLine(fposition);
                sw.WriteLine(UploadStateToString(state));
            }
        }

        /// <summary>
        /// Uppercase hex without dashes; for example the bytes 0A FF give "0A-FF" from BitConverter
        /// and "0AFF" after Replace.
        /// </summary>
        private string GetMd5Hash(FileStream stream)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // The same format must come back from the server for the comparison in
                // TryToConfirmMesageLocked.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
            }
        }

        /// <summary>
        /// Confirms the message under the upload mutex; a lock timeout and any exception become an
        /// unsuccessful result carrying a text instead of a throw.
        /// </summary>
        [ComVisible(true)]
        public ConfirmResult TryToConfirmMessage(string id_Message)
        {
            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");
                return ConfirmResult.CreateUnsuccesefull("Can not get m_UploadMutex");
            }
            try
            {
                return TryToConfirmMesageLocked(id_Message);
            }
            catch (Exception e)
            {
                log.Error("Can not confirm message", e);
                return ConfirmResult.CreateUnsuccesefull(e.Message);
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Compares the server's received attachments with the local files by position: first the
        /// count, then each hash, then each length as text; for example a local length "2048"
        /// matches a received 2048. Only when all match is the server asked to confirm.
        /// </summary>
        private ConfirmResult TryToConfirmMesageLocked(string id_Message)
        {
            var received = connection.GetReceivedAttachments(id_Message);
            // GetAttachmentsToPostInfo takes no lock itself, so calling it here under the held
            // mutex is fine; a Mutex can also be reacquired by the thread that owns it.
            var sent = GetAttachmentsToPostInfo(id_Message) as ArrayList;
            if (received.Count != sent.Count)
            {
                return ConfirmResult.CreateUnsuccesefull("Отправлялось {0} вложений, а получено почему-то {1}", sent.Count, received.Count);
            }
            for (int i = 0; i < received.Count; i++)
            {
                IReceivedAttachment recAttachment = received[i];
                FileToPostInfo sentAttachment = (FileToPostInfo)sent[i];
                log.DebugFormat("sent     length={0},hash={1}", sentAttachment.Length, sentAttachment.Hash);
                log.DebugFormat("received length={0},hash={1}", recAttachment.Length, recAttachment.Hash);
                if (recAttachment.Hash != sentAttachment.Hash)
                {
                    return ConfirmResult.CreateUnsuccesefull("Контрольная сумма для вложения №{0} - {1}, а у полученного файла - {2}", i, sentAttachment.Hash, recAttachment.Hash);
                }
                // The received length is turned into text because the local length is stored as
                // text.
                if (recAttachment.Length.ToString() != sentAttachment.Length)
                {
                    return ConfirmResult.CreateUnsuccesefull("Размер вложения №{0} - {1}, а у полученного файла - {2}", i, sentAttachment.Length, recAttachment.Length);
                }
            }
            // Server confirmation is the last step, after every local comparison passed.
            if (!connection.ConfirmPostMessage(id_Message))
            {
                return ConfirmResult.CreateUnsuccesefull("Подтверждение отправки на сервере завершилось неудачей");
            }
            return ConfirmResult.CreateSuccesefull();
        }

        /// <summary>
        /// Returns the server's length and hash for each received attachment, or null when the
        /// upload mutex is not obtained within 500 ms.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GetReceivedAttachments(string id_Message)
        {
            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");
                return null;
            }
            try
            {
                var received = connection.GetReceivedAttachments(id_Message);
                ArrayList arr = new ArrayList();
                foreach (var a in received)
                {
                    ReceivedAttachmentsInfo info = new ReceivedAttachmentsInfo();
                    info.Length = a.Length;
                    info.Hash = a.Hash;
                    arr.Add(info);
                }

                return arr;
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Posts one portion of an attachment starting at the given byte position. Problems become
        /// ErrorMessage rather than exceptions, and the returned NextPosition is what the next call
        /// should pass, so the script can loop until the whole file is sent.
        /// </summary>
        [ComVisible(true)]
        public PostResult PostPartOfTheAttachment(string id_Message, string sAttachmentNumber, string sPosition)
        {
            PostResult result = new PostResult();
            int AttachmentNumber;
            if (!int.TryParse(sAttachmentNumber, out AttachmentNumber))
            {
                result.ErrorMessage = string.Format("bad attachment number:\"{0}\"", sAttachmentNumber);
                return result;
            }
            long Position;
            if (!long.TryParse(sPosition, out Position))
            {
                result.ErrorMessage = string.Format("bad position:\"{0}\"", sPosition);
                return result;
            }
            try
            {
                PostPartOfTheAttachmentInternal(id_Message, AttachmentNumber, Position, result);
            }
            catch(Exception e)
            {
                log.ErrorFormat("id_Message=\"{0}\", sAttachmentNumber=\"{1}\", sPosition=\"{2}\"", id_Message, sAttachmentNumber, sPosition);
                log.Error("can not PostPartOfTheAttachmentInternal", e);
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Reads the message XML outside the lock, then posts under it. On lock timeout the same
        /// position is returned, so the caller simply retries that portion.
        /// </summary>
        private void PostPartOfTheAttachmentInternal(string id_Message, int AttachmentNumber, long Position, PostResult res)
        {
            string pathUserDoc = GetPathForMessage(id_Message);
            MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(Path.Combine(pathUserDoc, "$$message.xml"));
            List<Attachment> attachments = msgDetails.Attachments;
            Attachment attachment = attachments[AttachmentNumber];
            string fileName = attachment.FileName;

            string filePath = Path.Combine(pathUserDoc, fileName);
            // Only the status file work and the post itself are guarded.
            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");
                // Echoing the requested position tells the caller nothing was sent.
                res.NextPosition = Position.ToString();
                return;
            }
            try
            {
                PostPartOfTheAttachmentInternalLocked(filePath, id_Message, AttachmentNumber, Position, res);
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Without a status file the portion is posted at once and a status file is created with
        /// the new position and the Uploading state; with one, the stored state and position
        /// decide.
        /// </summary>
        private void PostPartOfTheAttachmentInternalLocked(string FilePath, string id_Message, int AttachmentNumber, long Position, PostResult res)
        {

            string fileStatusPath = GetUploadingStatusFilePathFor(FilePath);
            if (!File.Exists(fileStatusPath))
            {
                this.RealPostPartOfTheAttachment(FilePath, id_Message, AttachmentNumber, Position, res);
                // Creates the status file after the first portion so later calls can check their
                // position against it.
                File.WriteAllLines(fileStatusPath, new string[] { res.NextPosition.ToString(), UploadStateToString(UploadState.Uploading) });
                return;
            }

            using (FileStream stream = new FileStream(fileStatusPath, System.IO.FileMode.Open, FileAccess.ReadWrite))
            {
                PostPartOfTheAttachmentInternalLockedUploadingStream(FilePath, id_Message, AttachmentNumber, Position, res, stream);
            }
        }
        /// <summary>
        /// Posts only when the stored state is Uploading and the stored position equals the
        /// requested one; otherwise it returns the stored position and state so the caller can
        /// catch up. For example stored 65535 with requested 0 returns "65535" without sending, and
        /// a paused upload returns its position with state "p".
        /// </summary>
        private void PostPartOfTheAttachmentInternalLockedUploadingStream(string FilePath, string id_Message, int AttachmentNumber, long Position, PostResult res, FileStream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            using (StreamReader sr = new StreamReader(stream))
            {
                string positionDoc = sr.ReadLine();
                long fposition;
                // An unparseable first line, such as the blank one written by a Stop, counts as
                // position 0.
                if (!long.TryParse(positionDoc, out fposition))
                {
                    fposition = 0;
                    log.ErrorFormat("can not parse \"{0}\" as first line of \"{1}\"", positionDoc, stream.Name);
                }

                UploadState state = UploadStateFromString(sr.ReadLine());
                res.State = UploadStateToString(state);
                // A mismatch means another call already sent this portion or the upload was paused
                // or stopped.
                if (UploadState.Uploading != state || fposition != Position)
                {
                    log.DebugFormat("state={0}", state);
                    log.DebugFormat("fposition={0},Position={1}", fposition, Position);
                    log.DebugFormat("return actual position..");
                    res.NextPosition = fposition.ToString();
                    return;
                }
                RealPostPartOfTheAttachment(FilePath, id_Message, AttachmentNumber, Position, res);

                // The state is kept and only the position moves forward.
                SaveStatePostPartOfTheAttachment(stream, res.NextPosition.ToString(), state);
            }
        }

        /// <summary>
        /// Sends at most m_MaxLoadPortionSize bytes from Position. For example a 100000-byte file,
        /// a 65535 limit and position 65535 give min(34465, 65535) = 34465 bytes and a next
        /// position of 100000. When the server rejects the portion, ErrorMessage is set and
        /// NextPosition is left unchanged.
        /// </summary>
        private void RealPostPartOfTheAttachment(string FilePath, string id_Message, int AttachmentNumber, long Position, PostResult res)
        {
            using (var fStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                // At the end of the file the remaining length is 0, giving an empty portion.
                int read_portion_size = (int)System.Math.Min(fStream.Length - Position, m_MaxLoadPortionSize);

                byte[] portionBuffer = new byte[read_portion_size];
                fStream.Seek(Position, System.IO.SeekOrigin.Begin);
                fStream.Read(portionBuffer, 0, read_portion_size);

                // Advanced by the number of bytes requested for this portion.
                long nextPosition = Position + read_portion_size;

                AttachmentPortion portion = new AttachmentPortion(AttachmentNumber, Position, portionBuffer);
                // The portion carries its attachment number and start offset, so the server can
                // place it.
                if (!connection.PostMessageAttachmentPart(id_Message, portion))
                {
                    res.ErrorMessage = "Передача порции файла сервис-ядру завершилось неудачей!";
                    return;
                }
                res.NextPosition = nextPosition.ToString();
            }
        }
        /// <summary>
        /// Sets the attachment's state to paused under the lock; ResumePostPartOfTheAttachment sets
        /// it back to Uploading. A number that does not parse makes int.Parse throw to the script.
        /// </summary>
        [ComVisible(true)]
        public PostResult PausePostPartOfTheAttachment(string id_Message, string sAttachmentNumber)
        {
            return CheckAndSaveStatePostPartOfTheAttachment(id_Message, int.Parse(sAttachmentNumber), UploadState.Pause);
        }

        [ComVisible(true)]
        public PostResult ResumePostPartOfTheAttachment(string id_Message, string sAttachmentNumber)
        {
            return CheckAndSaveStatePostPartOfTheAttachment(id_Message, int.Parse(sAttachmentNumber), UploadState.Uploading);
        }

        /// <summary>
        /// Takes the upload mutex for a state change; on timeout it returns a result carrying the
        /// error instead of throwing.
        /// </summary>
        private PostResult CheckAndSaveStatePostPartOfTheAttachment(string id_Message, int AttachmentNumber, UploadState state)
        {
            if (!m_UploadMutex.WaitOne(500))
            {
                PostResult result = new PostResult();
                result.ErrorMessage = "Can not get m_UploadMutex";
                log.Error(result.ErrorMessage);
                return result;
            }
            try
            {
                return LockedCheckAndSaveStatePostPartOfTheAttachment(id_Message, AttachmentNumber, state);
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Resets every existing status file of the message to position 0 and Uploading, so the
        /// next portions start the file over. Attachments without a status file are left alone,
        /// since they already start at 0. Only a lock timeout gives false.
        /// </summary>
        [ComVisible(true)]
        public bool ResetPostPartOfTheAttachment(string id_Message)
        {
            string msgPath = GetPathForMessage(id_Message);
            MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(Path.Combine(msgPath, "$$message.xml"));

            if (!m_UploadMutex.WaitOne(500))
            {
                log.Error("Can not get m_UploadMutex");
                return false;
            }
            try
            {
                foreach (var attachment in msgDetails.Attachments)
                {
                    string fileName = attachment.FileName;
                    string filePath = Path.Combine(msgPath, fileName);
                    string fileStatusPath = GetUploadingStatusFilePathFor(filePath);
                    // Existing files only; none is created for attachments not yet started.
                    if (File.Exists(fileStatusPath))
                        File.WriteAllLines(fileStatusPath, new string[] { "0", UploadStateToString(UploadState.Uploading) });
                }
                return true;
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Not initially owned; every user waits at most 500 ms. The name makes it shared across
        /// instances and processes in the session, and it must be released on the thread that
        /// acquired it.
        /// </summary>
        static Mutex m_UploadMutex = new Mutex(initiallyOwned: false, name: txtUploadMutexName);
        /// <summary>
        /// Only the exact value 65535 is accepted; any other value is ignored, leaving the size
        /// from settings or the default.
        /// </summary>
        [ComVisible(true)]
        public void SetMaxLoadPortionSize(int size)
        {
            if (65535 == size)
            {
                m_MaxLoadPortionSize = size;
            }
        }
        /// <summary>
        /// Reports an attachment's stored upload position and state; errors such as a bad number, a
        /// missing file or a lock timeout are returned as ErrorMessage.
        /// </summary>
        [ComVisible(true)]
        public PostResult GetStatePostPartOfTheAttachment( string id_Message, string sAttachmentNumber)
        {
            PostResult res = new PostResult();
            try
            {
                GetStatePostPartOfTheAttachmentInternal(id_Message, int.Parse(sAttachmentNumber), res);
            }
            catch(Exception e)
            {
                log.Error("can not GetStatePostPartOfTheAttachment", e);
                res.ErrorMessage = e.Message;
            }
            return res;
        }

        /// <summary>
        /// Checks that the index is non-negative and below the attachment count and that the
        /// prepared message file exists, then reads the status under the upload mutex.
        /// </summary>
        public void GetStatePostPartOfTheAttachmentInternal(string id_Message, int AttachmentNumber, PostResult res)
        {
            if (0 > AttachmentNumber) throw new NORROTOException("Отрицательный индекс вложения ({0}) не является корректным", AttachmentNumber);
            string pathUserDoc = GetPathForMessage(id_Message);
            string pathMessage = Path.Combine(pathUserDoc, "$$message.xml");
            if (!File.Exists(pathMessage))
            {
                throw new NORROTOException("Не найден файл с подготовленной к отправке информацией \"{0}\", без него отправка невозможна", pathMessage);
            }
            MessageDetails msgDetails = MessageDetails.ReadFromXmlFile(pathMessage);

            if (AttachmentNumber >= msgDetails.Attachments.Count)
            {
                throw new NORROTOException("Номер вложения {0} не является корректным, если всего вложений {1}", AttachmentNumber, msgDetails.Attachments.Count);
            }
            string fileName = msgDetails.Attachments[AttachmentNumber].FileName;
            string filePath = Path.Combine(pathUserDoc, fileName);
            if (!m_UploadMutex.WaitOne(500))
            {
                throw new NORROTOException("Can not get m_UploadMutex");
            }
            try
            {
                GetStatePostPartOfTheAttachmentInternalLocked(filePath, res);
            }
            finally
            {
                m_UploadMutex.ReleaseMutex();
            }
        }


        /// <summary>
        /// With no status file, an upload starts from "0" in the Uploading state; otherwise both
        /// stored lines are returned.
        /// </summary>
        public void GetStatePostPartOfTheAttachmentInternalLocked(string FilePath, PostResult res)
        {
            string fileStatusPath = GetUploadingStatusFilePathFor(FilePath);
            if (!File.Exists(fileStatusPath))
            {
                // Matches how PostPartOfTheAttachmentInternalLocked treats a missing file: the
                // next call posts from the start.
                res.NextPosition = "0";
                res.State = UploadStateToString(UploadState.Uploading);
                return;
            }
            using (FileStream stream = new FileStream(fileStatusPath, System.IO.FileMode.Open, FileAccess.Read))
            {
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader sr = new StreamReader(stream))
                {
                    res.NextPosition = sr.ReadLine();
                    // Passing through both conversions normalises unknown codes to the Uploading
                    // code "".
                    res.State = UploadStateToString(UploadStateFromString(sr.ReadLine()));
                }
            }
        }
    }
}
