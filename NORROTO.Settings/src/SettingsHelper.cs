/*
 * Keeps user settings in an XML file under the roaming application data folder, and per-page grid
 * layout in a second XML file beside it. Instance creates the only object and runs Load, which
 * builds an empty document or reads the file, finds one node per key, appends any missing node and
 * copies node text into properties. Save writes the properties back into those nodes and rewrites
 * the file. Grid layout lives in static members: read once on demand, changed in memory, written
 * only by SaveSettingsGridColumns. Static helpers recover a database path from older .exe.config
 * files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using log4net;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using NORROTO.GridSettings;

namespace NORROTO
{
    /// <summary>
    /// Singleton holding user settings backed by NORROTO.config under the roaming application data
    /// folder. The grid layout is kept in static members of the same class.
    /// </summary>
    public class SettingsHelper
    {
        static ILog log = LogManager.GetLogger(typeof(SettingsHelper));
        /// <summary>
        /// Element names under the settings root; Load, RestoreConfig and Save must use the same
        /// names for a value to round-trip.
        /// </summary>
        private static readonly string KEY_DB_FILE_NAME = "DBNAME";
        private static readonly string KEY_CERTIFICATE = "CERTIFICATE";
        private static readonly string KEY_URL_NORROTO_SERVICE = "SERVICE";
        private static readonly string KEY_WITH_CERTIFICATE = "WITHCERTIFICATE";
        private static readonly string KEY_AUTO_AUTHENTICATE = "AUTO_AUTHENTICATE";
        private static readonly string KEY_IMPORT_VERBOSE_MODE = "IMPORTVERBOSEMODE";
        
        /// <summary>
        /// Recomputed on each read, so a folder created later is picked up.
        /// </summary>
        public static string AppDataPathCurrent
        {
            get
            {
                return GetAppDataPath(Environment.SpecialFolder.ApplicationData);
            }
        }

        private static string _appDataFolder;
        /// <summary>
        /// Returns the special folder plus SelnoRia\NORROTO, or an empty string when the folder is
        /// empty or missing. In that case later Path.Combine calls yield paths relative to the
        /// current directory, e.g. just "NORROTO.config".
        /// </summary>
        private static string GetAppDataPath(Environment.SpecialFolder specialFolder)
        {
            string appDataFolder = Environment.GetFolderPath(specialFolder);
            if (appDataFolder != string.Empty && Directory.Exists(appDataFolder))
            {
                return Path.Combine(appDataFolder, "SelnoRia", "NORROTO");
            }
            return string.Empty;
        }

        /// <summary>
        /// As a side effect stores the folder in _appDataFolder; RestoreConfig and
        /// CreateEmptySettingsXML create that stored folder, so they rely on this property having
        /// been read first.
        /// </summary>
        public static string absolute_CONFIG_FILE_NAME
        {
            get
            {
                _appDataFolder = AppDataPathCurrent;
                return Path.Combine(_appDataFolder, "NORROTO.config");
            }
        }

        /// <summary>
        /// Folder of the database file, used as the base for the files and tmp folders.
        /// </summary>
        public string DBPath = string.Empty;

        string _DBFileName = string.Empty;
        public string DBFileName
        {
            get { return _DBFileName; }
            // DBPath changes only when the new name is an existing file; otherwise it keeps its
            // previous value.
            set
            {
                _DBFileName = value;
                if (File.Exists(_DBFileName))
                    DBPath = Path.GetDirectoryName(_DBFileName);
            }
        }

        /// <summary>
        /// Backed by Global.certificate, so the value is shared across the process; its text form
        /// is the certificate's ToString output.
        /// </summary>
        public string Certificate
        {
            get
            {
                if (Global.certificate != null)
                {
                    return Global.certificate.ToString();
                }
                return string.Empty;
            }
            // Picks the first certificate from
            // Cryptography.Instance.GetPersonalCertificatesWithPrivateKey whose ToString equals
            // the value. An empty value or no match leaves Global.certificate as it was.
            set
            {
                if (value != string.Empty)
                {
                    IEnumerable<X509Certificate2> certificates = Cryptography.Instance.GetPersonalCertificatesWithPrivateKey();
                    foreach (X509Certificate2 certificate in certificates)
                    {
                        if (certificate.ToString() == value)
                        {
                            Global.certificate = certificate;
                            break;
                        }
                    }
                }
            }
        }

        string _url = string.Empty;
        public string UrlNORROTOService
        {
            get { return _url; }
            set { _url = value; }
        }
        
        bool _withcertificate = false;
        public bool WithCertificate
        {
            get { return _withcertificate; }
            set { _withcertificate = value; }
        }

        bool _autoAuthenticate = false;
        public bool AutoAuthenticate
        {
            get { return _autoAuthenticate; }
            set { _autoAuthenticate = value; }
        }

        bool _ImportVerboseMode = false;
        public bool ImportVerboseMode
        {
            get { return _ImportVerboseMode; }
            set { _ImportVerboseMode = value; }
        }

        /// <summary>
        /// Combines dirname with DBPath and creates the directory if it is missing; with an empty
        /// DBPath the result is relative to the current directory.
        /// </summary>
        private string GetLocalPath(string dirname)
        {
            string path = Path.Combine(DBPath, dirname);
            CheckExistDirectory(path);
            return path;
        }

        /// <summary>
        /// Same as GetLocalPath but based on the application's base directory.
        /// </summary>
        private string GetExePath(string dirname)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dirname);
            CheckExistDirectory(path);
            return path;
        }

        public string FilesPath
        {
            get { return GetLocalPath("files"); }
        }

        public string TmpPath
        {
            get { return GetLocalPath("tmp"); }
        }

        /// <summary>
        /// Stored beside NORROTO.config in the same application data folder.
        /// </summary>
        public static string GridInfoPath
        {
            get { return Path.Combine(AppDataPathCurrent, "SettingsColumns.xml"); }               
        }

        /// <summary>
        /// Cached grid layout; null means it has not been read yet, or the file was missing or
        /// empty.
        /// </summary>
        private static SettingsGridColumns _settingsGridColumns;

        /// <summary>
        /// These static flags mirror the cached layout's group-view and toolbox settings;
        /// ReadSettingsGridColumns fills them from the file and SaveSettingsGridColumns copies them
        /// back before writing.
        /// </summary>
        public static bool IsVisibleGroupView
        {
            get { return _IsVisibleGroupView; }
            set { _IsVisibleGroupView = value; }
        }

        public static bool IsVisibleToolbox
        {
            get { return _IsVisibleToolbox; }
            set { _IsVisibleToolbox = value; }
        }

        public static DockStyle DockToolbox
        {
            get { return _DockToolbox; }
            set { _DockToolbox = value; }
        }

        /// <summary>
        /// Reads and parses the file only while the cache is null, so changes made to the file
        /// after a successful read are not seen.
        /// </summary>
        public static void ReadSettingsGridColumns()
        {
            string xml = string.Empty;
            // With no file and no cache the static defaults stay in place: toolbox visible and
            // docked right, group view visible.
            if (!File.Exists(GridInfoPath) && _settingsGridColumns == null)
            {
                return;
            }                    

            if (_settingsGridColumns == null)
            {
                using (StreamReader sr = File.OpenText(GridInfoPath))
                {
                    try
                    {
                        xml = sr.ReadToEnd();
                    }
                    finally { sr.Close(); }
                }
                // An empty file leaves the cache null, so the file is read again on the next call.
                _settingsGridColumns = xml == string.Empty || xml == null ? null : SettingsGridColumns.ParseXmlString(xml);
                if (_settingsGridColumns != null)
                {
                    DockToolbox = _settingsGridColumns.DockToolbox;
                    IsVisibleToolbox = _settingsGridColumns.VisibleToolbox;
                    IsVisibleGroupView = _settingsGridColumns.VisibleGroupView;
                }
            }
        }

        /// <summary>
        /// Returns null when no layout is loaded, the page list is empty, or no page has this exact
        /// title.
        /// </summary>
        public static IPageColumnInfo GetSettingsGridColumns(string title)
        {
            ReadSettingsGridColumns();
            IPageColumnInfo pcith = _settingsGridColumns == null || _settingsGridColumns.Pages.Count == 0 ? 
                null : _settingsGridColumns.GetPageToName(title);
            return pcith;
        }

        /// <summary>
        /// Changes only the in-memory cache, creating it if needed; nothing reaches disk until
        /// SaveSettingsGridColumns. An existing page is updated in place, so each title keeps a
        /// single entry.
        /// </summary>
        public static void SetSettingsGridColumns(string title, IList columns, PanelInfo panelFolders, PanelInfo panelToolbox)
        {
            if (_settingsGridColumns == null) _settingsGridColumns = new SettingsGridColumns();
            PageColumnInfo pciSave = _settingsGridColumns.GetPageToName(title) as PageColumnInfo;
            if (pciSave == null)
            {
                _settingsGridColumns.AddPage(title, columns, panelFolders, panelToolbox);
            }
            else
            {
                pciSave.ColumnInfo = columns;
                pciSave.PanelFolders = panelFolders;
                pciSave.PanelToolbox = panelToolbox;
            }
        }

        /// <summary>
        /// Does nothing if no layout was ever read or set. The file is overwritten, not appended
        /// to, as UTF-8 text.
        /// </summary>
        public static void SaveSettingsGridColumns()
        {
            if (_settingsGridColumns == null) return;

            _settingsGridColumns.DockToolbox = DockToolbox;
            _settingsGridColumns.VisibleToolbox = IsVisibleToolbox;
            _settingsGridColumns.VisibleGroupView = IsVisibleGroupView;

            using (StreamWriter sw = new StreamWriter(GridInfoPath, false, Encoding.UTF8))
            {
                sw.WriteLine(_settingsGridColumns.ToXmlString());
                sw.Close();
            }
        }     

        /// <summary>
        /// Private, so objects are made only through Instance, which also runs Load.
        /// </summary>
        private SettingsHelper()
        {
        }

        private void CheckExistDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Builds a document with every known key as an empty element. Load leaves an empty bool
        /// node at its default, false.
        /// </summary>
        private void RestoreConfig()
        {
            // _appDataFolder holds the folder stored by the absolute_CONFIG_FILE_NAME read that
            // Load performs just before calling this.
            if (!Directory.Exists(_appDataFolder))
                Directory.CreateDirectory(_appDataFolder);

            m_XmlDocument = new XmlDocument();
            m_XmlDocument.LoadXml("<settings></settings>");
            m_XmlNodeDBFileName = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_DB_FILE_NAME));
            m_XmlNodeCertificate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_CERTIFICATE));
            m_XmlNodeUrlNORROTOService = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_URL_NORROTO_SERVICE));
            m_XmlNodeWithCertificate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_WITH_CERTIFICATE));
            m_XmlNodeAutoAuthenticate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_AUTO_AUTHENTICATE));
            m_XmlNodeImportVerboseMode = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_IMPORT_VERBOSE_MODE));
        }

        XmlDocument m_XmlDocument;
        XmlNode m_XmlNodeDBFileName;
        XmlNode m_XmlNodeCertificate;
        XmlNode m_XmlNodeUrlNORROTOService;
        XmlNode m_XmlNodeWithCertificate;
        XmlNode m_XmlNodeAutoAuthenticate;
        XmlNode m_XmlNodeImportVerboseMode;

        /// <summary>
        /// Missing nodes are appended to the document because Save writes only into non-null nodes;
        /// without them a key absent from the file could never be saved.
        /// </summary>
        private void Load()
        {
            if (!File.Exists(absolute_CONFIG_FILE_NAME))
            {
                RestoreConfig();
            }
            else
            {
                // ReadXML throws on a file that is not well-formed XML, and nothing here catches
                // it, so the exception leaves Instance.
                m_XmlDocument = ReadXML(absolute_CONFIG_FILE_NAME);
            }

            if (m_XmlDocument != null)
            {
                m_XmlNodeDBFileName = m_XmlDocument.SelectSingleNode("/settings/" + KEY_DB_FILE_NAME);
                m_XmlNodeCertificate = m_XmlDocument.SelectSingleNode("/settings/" + KEY_CERTIFICATE);
                m_XmlNodeUrlNORROTOService = m_XmlDocument.SelectSingleNode("settings/" + KEY_URL_NORROTO_SERVICE);
                m_XmlNodeWithCertificate = m_XmlDocument.SelectSingleNode("settings/" + KEY_WITH_CERTIFICATE);
                m_XmlNodeAutoAuthenticate = m_XmlDocument.SelectSingleNode("settings/" + KEY_AUTO_AUTHENTICATE);
                m_XmlNodeImportVerboseMode = m_XmlDocument.SelectSingleNode("settings/" + KEY_IMPORT_VERBOSE_MODE);

                // A missing node and an empty text both give an empty file name.
                string invdbFileName = m_XmlNodeDBFileName != null ? 
                    m_XmlNodeDBFileName.InnerText == string.Empty || m_XmlNodeDBFileName.InnerText == null ? "" : m_XmlNodeDBFileName.InnerText : "";

                // A name starting with a dot is taken as relative to the executable folder, e.g.
                // ".\data\base.fdb" becomes the startup path plus ".\data\base.fdb", and the node
                // text is replaced too. The node exists here, since a missing node yields an empty
                // name.
                if (invdbFileName.StartsWith("."))
                {
                    invdbFileName = Path.Combine(Application.StartupPath, invdbFileName);
                    m_XmlNodeDBFileName.InnerText = invdbFileName;
                }
                // Assigning first sets DBPath if the file exists; only a name that passes
                // ValidateFile is then expanded by GetFullPath.
                DBFileName = invdbFileName;
                if (ValidateFile(invdbFileName))
                {
                    DBFileName = Path.GetFullPath(DBFileName);
                }

                // An empty node text leaves the certificate unchanged, since the setter ignores
                // empty values; a missing node is appended empty.
                if (m_XmlNodeCertificate != null)
                {
                    Certificate = m_XmlNodeCertificate.InnerText;
                }
                else if (m_XmlNodeCertificate == null)
                {
                    m_XmlNodeCertificate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_CERTIFICATE));
                }

                // A missing node gets an empty element so Save has a place to write the URL.
                if (m_XmlNodeUrlNORROTOService != null)
                {
                    UrlNORROTOService = m_XmlNodeUrlNORROTOService.InnerText;
                }
                if (m_XmlNodeUrlNORROTOService == null)
                {
                    m_XmlNodeUrlNORROTOService = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_URL_NORROTO_SERVICE));
                }

                if (m_XmlNodeWithCertificate != null && m_XmlNodeWithCertificate.InnerText != string.Empty)
                {
                    // bool.Parse throws on a non-boolean value, so each non-empty flag node must
                    // hold "True" or "False".
                    WithCertificate = bool.Parse( m_XmlNodeWithCertificate.InnerText );
                }
                if (m_XmlNodeWithCertificate == null)
                {
                    m_XmlNodeWithCertificate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_WITH_CERTIFICATE));
                }

                if (m_XmlNodeAutoAuthenticate != null && m_XmlNodeAutoAuthenticate.InnerText != string.Empty)
                {
                    AutoAuthenticate = bool.Parse(m_XmlNodeAutoAuthenticate.InnerText);
                }
                if (m_XmlNodeAutoAuthenticate == null)
                {
                    m_XmlNodeAutoAuthenticate = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_AUTO_AUTHENTICATE));
                }

                if (m_XmlNodeImportVerboseMode != null && m_XmlNodeImportVerboseMode.InnerText != string.Empty)
                {
                    ImportVerboseMode = bool.Parse(m_XmlNodeImportVerboseMode.InnerText);
                }
                if (m_XmlNodeImportVerboseMode == null)
                {
                    m_XmlNodeImportVerboseMode = m_XmlDocument.DocumentElement.AppendChild(m_XmlDocument.CreateElement(KEY_IMPORT_VERBOSE_MODE));
                }
            }

            // On every load, deletes files in tmp except .xml files; without a database folder
            // there is no tmp folder to clear. Any failure is logged and not rethrown.
            if (DBPath != string.Empty)
                ClearTmpFolder();
        }

        /// <summary>
        /// Reading TmpPath creates the tmp folder if it is missing. The extension test ignores
        /// case, so DATA.XML is kept too.
        /// </summary>
        void ClearTmpFolder()
        {
            try
            {
                string[] tmpFiles = Directory.GetFiles(TmpPath);
                foreach (string tmpFile in tmpFiles)
                    if (Path.GetExtension(tmpFile).ToLower() != ".xml")
                        File.Delete(tmpFile);
            }
            catch (Exception ex)
            {
                log.Error("Ошибка очищения временного каталога tmp.", ex);
            }
        }

        /// <summary>
        /// Returns false without writing when DBFileName fails ValidateFile, which includes an
        /// empty name, or when no document was loaded.
        /// </summary>
        public bool Save()
        {
            if (!ValidateFile(DBFileName))
            {
                return false;
            }

            if (m_XmlDocument == null)
                return false;

            if (m_XmlNodeDBFileName != null)
                m_XmlNodeDBFileName.InnerText = DBFileName;
            if (m_XmlNodeCertificate != null)
                m_XmlNodeCertificate.InnerText = WithCertificate == true ? Certificate : string.Empty;
            if (m_XmlNodeUrlNORROTOService != null)
                m_XmlNodeUrlNORROTOService.InnerText = UrlNORROTOService;
            // bool.ToString gives "True" or "False", which Load reads back with bool.Parse.
            if (m_XmlNodeWithCertificate != null)
                m_XmlNodeWithCertificate.InnerText = WithCertificate.ToString();
            if (m_XmlNodeAutoAuthenticate != null)
                m_XmlNodeAutoAuthenticate.InnerText = AutoAuthenticate.ToString();
            if (m_XmlNodeImportVerboseMode != null)
                m_XmlNodeImportVerboseMode.InnerText = ImportVerboseMode.ToString();
            
            // Rewrites the whole file through SaveXML.
            SaveXML(absolute_CONFIG_FILE_NAME, m_XmlDocument);

            return true;
        }

        /// <summary>
        /// Rejects names containing *, ?, a double quote, &lt;, &gt; or |, and names whose last
        /// character is a space or a dot, e.g. "base.fdb." fails. Colons and backslashes pass, so
        /// full paths are accepted.
        /// </summary>
        private bool IsValidFileName(string foldername)
        {
            string fileRestrictions = "*?" + Convert.ToChar(34) + Convert.ToChar(34) + "<>|";
            char[] charsToTrim = " .".ToCharArray();
            char[] restrictArray = fileRestrictions.ToCharArray();
            if (foldername.IndexOfAny(restrictArray) >= 0 || foldername.LastIndexOfAny(charsToTrim) == foldername.Length - 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a name ending in a backslash, slash or colon, e.g. "C:\data\". An empty string
        /// also fails: LastIndexOfAny returns -1, which equals Length - 1 when the length is 0.
        /// </summary>
        private bool IsValidFileNameEnd(string filename)
        {
            char[] diskSymbols = "\\/:".ToCharArray();
            if (filename.LastIndexOfAny(diskSymbols) == filename.Length - 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the character check applies only to non-empty names
        /// while the ending check applies to all; because the ending check rejects the empty
        /// string, an empty name returns false. A non-empty name must also exist on disk, and a
        /// null name throws at Trim.
        /// </summary>
        public bool ValidateFile(string fileName)
        {
            fileName = fileName.Trim();
            if (fileName != string.Empty && !IsValidFileName(fileName)
                || !IsValidFileNameEnd(fileName))
            {
                return false;
            }

            if (fileName != string.Empty && !File.Exists(fileName))
            {
                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Created and loaded on first access; after that Load does not run again.
        /// </summary>
        public static SettingsHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SettingsHelper();
                    _instance.Load();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Looks for the database path in the executable's .config file, then in the same name with
        /// .old added when the first gives nothing.
        /// </summary>
        public static string TryLoadOldDBPath()
        {
            string exeFullPath = Application.ExecutablePath + ".config";
            string invdbFileName = LoadDBPathFromXML(exeFullPath);
            if (invdbFileName == string.Empty)
            {
                exeFullPath = exeFullPath + ".old";
                invdbFileName = LoadDBPathFromXML(exeFullPath);
            }

            return invdbFileName;
        }

        /// <summary>
        /// Read or parse errors are logged and not rethrown. A relative value is resolved against
        /// the config file's folder, e.g. "data\base.fdb" found in C:\App\app.exe.config becomes
        /// C:\App\data\base.fdb.
        /// </summary>
        private static string LoadDBPathFromXML(string fileName)
        {
            log.ErrorFormat("Поиск файла конфигурации прошлых версий [{0}]", fileName);
            if (!File.Exists(fileName))
            {
                log.ErrorFormat("Файл конфигурации прошлых версий [{0}] не найден, путь до базы не вычислен", fileName);
                return string.Empty;
            }
            string invdbFileName = string.Empty;
            try
            {
                XmlDocument xml = ReadXML(fileName);
                // Selects the value attribute of the appSettings entry whose key is DB.FILE_NAME.
                XmlNode xmlNodeInvDBFileName = xml.SelectSingleNode("/configuration/appSettings/add[@key=\"DB.FILE_NAME\"]/@value");
                if (xmlNodeInvDBFileName == null)
                {
                    invdbFileName = string.Empty;
                }
                else
                {
                    invdbFileName = xmlNodeInvDBFileName.Value;
                    if (!Path.IsPathRooted(invdbFileName))
                    {
                        log.ErrorFormat("Относительный путь до базы [{0}]", invdbFileName);
                        invdbFileName = Path.Combine(Path.GetDirectoryName(fileName), invdbFileName);
                    }
                    // GetFullPath also collapses "." and ".." segments.
                    invdbFileName = Path.GetFullPath(invdbFileName);
                }
            }
            catch (Exception ex)
            {
                log.Error("DB path load from old .exe.config error", ex);
            }
            log.ErrorFormat("Путь до базы [{0}]", invdbFileName);
            return invdbFileName;
        }

        /// <summary>
        /// Writes a new NORROTO.config holding only the DBNAME element; Load appends the other
        /// elements the next time it runs. An already created Instance is not updated. An empty
        /// dbPath is replaced by the DefaultDBPath value under Global.DefaultDBPathRegKey in
        /// HKEY_LOCAL_MACHINE, which is empty when the key or value is missing.
        /// </summary>
        public static void CreateSettingsAndSetDBPath(string dbPath)
        {
            if (dbPath == string.Empty)
            {
                dbPath = SysUtils.ReadFromHKLM(Global.DefaultDBPathRegKey, "DefaultDBPath");
                log.ErrorFormat("Не найден путь до базы в файлах конфигурации прошлых версий. Путь по умолчанию [{0}]", dbPath);
            }

            XmlDocument m_XmlDocument = null;
            XmlNode m_XmlNodeDBFileName = null;
            CreateEmptySettingsXML(out m_XmlDocument, out m_XmlNodeDBFileName);
            m_XmlNodeDBFileName.InnerText = dbPath;
            SaveXML(absolute_CONFIG_FILE_NAME, m_XmlDocument);
        }

        /// <summary>
        /// Creates the folder from _appDataFolder as last stored by absolute_CONFIG_FILE_NAME, then
        /// returns a settings root with a single empty DBNAME element.
        /// </summary>
        private static void CreateEmptySettingsXML(out XmlDocument xmlDocument, out XmlNode xmlNode)
        {
            if (!Directory.Exists(_appDataFolder))
                Directory.CreateDirectory(_appDataFolder);
            xmlDocument = new XmlDocument();
            xmlDocument.LoadXml("<settings></settings>");
            xmlNode = xmlDocument.DocumentElement.AppendChild(xmlDocument.CreateElement(KEY_DB_FILE_NAME));
        }

        /// <summary>
        /// Sets the first attribute of the first /configuration/log4net/appender/file node to
        /// logFileName and saves the file. With no such node or no attributes the file is left
        /// unchanged; errors are logged, not rethrown.
        /// </summary>
        public static void ChangeLog4netFileAppender(string configFileName, string logFileName)
        {
            try
            {
                XmlDocument xml = ReadXML(configFileName);

                XmlNode xmlNode_Log4Net_FileAppender_PATH = xml.SelectSingleNode("/configuration/log4net/appender/file");
                if ((xmlNode_Log4Net_FileAppender_PATH == null) ||
                    (xmlNode_Log4Net_FileAppender_PATH.Attributes.Count <= 0))
                    return;

                xmlNode_Log4Net_FileAppender_PATH.Attributes[0].InnerText = logFileName;
                SaveXML(configFileName, xml);
            }
            catch (Exception ex)
            {
                log.Error("change log4net settings error", ex);
            }
        }

        /// <summary>
        /// Setting XmlResolver to null on both the reader and the document stops external DTDs and
        /// entities from being fetched.
        /// </summary>
        private static XmlDocument ReadXML(string fileName)
        {
            XmlTextReader reader = new XmlTextReader(fileName);
            reader.XmlResolver = null;
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(reader);
            reader.Close();
            return xml;
        }

        /// <summary>
        /// Writes indented XML in the system default encoding given by Encoding.Default.
        /// </summary>
        private static void SaveXML(string fileName, XmlDocument xmlDocument)
        {
            XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.Default);
            writer.Formatting = Formatting.Indented;
            xmlDocument.Save(writer);
            writer.Close();
        }

        static SettingsHelper _instance = null;
        /// <summary>
        /// Defaults used until a layout file is read: group view and toolbox visible, toolbox
        /// docked right.
        /// </summary>
        static bool _IsVisibleGroupView = true;
        static bool _IsVisibleToolbox = true;
        static DockStyle _DockToolbox = DockStyle.Right;
    }
}
