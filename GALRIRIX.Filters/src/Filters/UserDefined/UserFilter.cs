/*
 * Keeps a process-wide table of named filters grouped by filter-type key, and moves it between
 * memory, a SOAP-serialized file in an application data folder, and plain or zipped byte arrays.
 * The table is a Hashtable from type name to an ArrayList of NamedCustomDBFilter, and a
 * MemoryStream holds its latest serialized form. Each loading path ends in Deserialize, which
 * limits the allowed types through a nested binder and falls back to an empty table on any
 * failure. UserFilterTypeEnum must be set before that fallback can work, because the empty table
 * is built from that enum's names. Edits change only the table, so Serialize or SaveUserFilterFile
 * must follow for the stream or file to reflect them.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;
using GALRIRIX.Common;
using System.Windows.Forms;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.UserDefined
{
    /// <summary>
    /// Работа с пользовательскими фильтрами и их сериализация.
    /// </summary>
    public class UserFilter
    {
        /// <summary>
        /// Only the catch block in Deserialize writes to this logger.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(GALRIRIX.Common.Alert));
        private static UserFilter _inst = null;

        /// <summary>
        /// Created on first read with no locking; the constructor is private, so this is the only
        /// way to get an instance.
        /// </summary>
        public static UserFilter Instance
        {
            get
            {
                if(_inst == null)
                {
                    _inst = new UserFilter();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Static, so it switches the folder for every caller: true means the per-user
        /// ApplicationData folder, false means CommonApplicationData.
        /// </summary>
        private static bool m_IsUserDirectory = false;
        private static string m_ApplicationName = "EvvoTo";
        private static string m_UserFilterFile = "UserFilters.xml";
        /// <summary>
        /// Stays null until assigned; while it is null, CreateEmptyUserFilters shows an error and
        /// leaves the table as it is.
        /// </summary>
        private static Type m_UserFilterTypeEnum = null;
        private static Form m_FormForAlert = null;
        private Hashtable m_UserFilters;
        private delegate void VoidDelegate();
        /// <summary>
        /// Null until the first load or serialize; the buffer getters build an empty table first if
        /// it is still null.
        /// </summary>
        private MemoryStream m_MemoryStream;

        /// <summary>
        /// Перечень возможных типов фильтров
        /// </summary>
        public static Type UserFilterTypeEnum
        {
            get { return UserFilter.m_UserFilterTypeEnum; }
            set
            {
                // A non-enum type is rejected with an alert and the previous value is kept.
                if (value.IsEnum) UserFilter.m_UserFilterTypeEnum = value;
                else GALRIRIX.Common.Alert.Error(UserFilter.FormForAlert, "Не задано перечисление типов пользовательских фильтров", null);
            }
        }

        public static string ApplicationName
        {
            get { return UserFilter.m_ApplicationName; }
            set
            {
                // An empty string keeps the current name, so setting "" leaves "EvvoTo" in place.
                UserFilter.m_ApplicationName = value.Length > 0 ? value : UserFilter.m_ApplicationName;
            }
        }

        public static string ApplicationDirectoryName
        {
            get
            {
                // The folder is created on every read if it is missing, so every path built from
                // it also ensures the directory exists.
                DirectoryInfo di = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(IsUserDirectory ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.CommonApplicationData), m_ApplicationName));
                if (!di.Exists) di.Create();
                return di.FullName;
            }
        }

        public static FileInfo UserFilterFile
        {
            get
            {
                return new FileInfo(Path.Combine(ApplicationDirectoryName, m_UserFilterFile));
            }
        }

        public static string UserFilterFileName
        {
            get
            {
                return UserFilterFile.FullName;
            }
        }

        public static bool IsUserDirectory
        {
            get { return m_IsUserDirectory; }
            set { m_IsUserDirectory = value; }
        }

        public static Form FormForAlert
        {
            get { return m_FormForAlert; }
            set { m_FormForAlert = value; }
        }

        public Stream FilterFileStream
        {
            // OpenOrCreate makes an empty file if none exists, and each read opens a new stream
            // that the caller must close.
            get { return new FileStream(UserFilterFileName, FileMode.OpenOrCreate); }
        }

        public Stream FilterStream
        {
            get
            {
                // Returns the internal stream itself, not a copy, with its position wherever it
                // was last left.
                if (m_MemoryStream == null) CreateEmptyUserFilters();
                return m_MemoryStream;
            }
        }

        public byte[] StreamBuffer
        {
            get
            {
                if (m_MemoryStream == null) CreateEmptyUserFilters();
                return m_MemoryStream.ToArray();
            }
        }

        public byte[] ZippedBuffer
        {
            get 
            {
                if (m_MemoryStream == null) CreateEmptyUserFilters();
                // The entry name must match the one FillStreamFromZippedBytes extracts.
                return Common.Zip.ZipUtilities.CompressBytes("userfilters.xml", m_MemoryStream.ToArray());
            }
        }

        public void FillStreamFromUserFilterFile()
        {
            if (UserFilterFile.Exists)
            {
                // Reads the whole file with one Read call into a buffer sized to the file length.
                FileStream fs = new FileStream(UserFilterFileName, FileMode.Open);
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, (int)fs.Length);
                fs.Close();
                FillStreamFromBytes(buffer);
            }
            else
            {
                CreateEmptyUserFilters();
            }
        }

        public bool FillStreamFromBytes(byte[] buffer)
        {
            // A null buffer resets the table to empty and reports false; an empty buffer reaches
            // Deserialize, which resets the same way.
            if (buffer == null)
            {
                CreateEmptyUserFilters();
                return false;
            }
            else
            {
                // Writing leaves the position at the end, and Deserialize rewinds it to 0 before
                // reading.
                m_MemoryStream = new MemoryStream(buffer.Length);
                m_MemoryStream.Write(buffer, 0, buffer.Length);
                return Deserialize();
            }
        }

        public bool FillStreamFromZippedBytes(byte[] buffer)
        {
            if (buffer == null)
            {
                CreateEmptyUserFilters();
                return false;
            }
            else
            {
                // Extracts the same entry name that ZippedBuffer writes.
                byte[] extracted = Common.Zip.ZipUtilities.ExtractBytes("userfilters.xml", buffer);
                m_MemoryStream = new MemoryStream(extracted);
                return Deserialize();
            }
        }

        public void Serialize()
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                SoapFormatter sf = new SoapFormatter();
                sf.Serialize(ms, m_UserFilters);
                // The stream is replaced only after serialization succeeds; if it fails, the
                // previous bytes stay and an error box is shown.
                m_MemoryStream = ms;
            }
            catch (Exception exc)
            {
                GALRIRIX.Common.Alert.ShowErrorBox(exc);
            }
        }

        private void MessageWrongSerialize()
        {
            // When the form exists and this runs off its UI thread, the method re-invokes itself
            // on that thread and blocks until the warning has been shown there.
            if (FormForAlert == null || !FormForAlert.InvokeRequired)
            {
                GALRIRIX.Common.Alert.Warning(FormForAlert,
                    "При восстановлении состояния пользовательских фильтров произошла ошибка." + Environment.NewLine +
                    "Будут установлены настройки фильтров по-умолчанию.");
            }
            else
            {
                VoidDelegate dmw = new VoidDelegate(MessageWrongSerialize);
                FormForAlert.Invoke(dmw);
            }
        }

        public bool Deserialize()
        {
            try
            {
                // A null or zero-length stream counts as no saved data.
                if (m_MemoryStream != null && m_MemoryStream.Length > 0)
                {
                    m_MemoryStream.Position = 0;
                    SoapFormatter sf = new SoapFormatter();
                    sf.Binder = new UserFilterBinder();
                    // A root object that is not a Hashtable throws here and goes to the same
                    // fallback as a bad file.
                    m_UserFilters = (Hashtable)sf.Deserialize(m_MemoryStream);
                    return true;
                }
                else
                {
                    CreateEmptyUserFilters();
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Binder rejections, malformed SOAP and wrong root types all end here: a warning,
                // a log entry, an empty table, and false.
                MessageWrongSerialize();
                if (exc != null)
                {
                    log.Error("Ошибка при загрузке файла пользовательских фильтров.", exc);
                }
                CreateEmptyUserFilters();
                return false;
            }
        }

        public void SaveUserFilterFile()
        {
            FileStream fs = null;
            try
            {
                // Serializes the current table again instead of reusing the stream, so the file
                // matches the latest edits; FileMode.Create truncates any existing file.
                MemoryStream ms = new MemoryStream();
                SoapFormatter sf = new SoapFormatter();
                sf.Serialize(ms, m_UserFilters);
                m_MemoryStream = ms;
                fs = new FileStream(UserFilterFileName, FileMode.Create);
                fs.Write(m_MemoryStream.ToArray(), 0, (int)m_MemoryStream.Length);
            }
            catch (Exception exc)
            {
                GALRIRIX.Common.Alert.ShowErrorBox(exc);
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        private UserFilter()
        {
            // Starts without any type keys; keys appear after a load, an empty reset, or the first
            // AddFilterToUserFilters for that type.
            m_UserFilters = new Hashtable();
        }

        /// <summary>
        /// Возвращает список фильтров заданного типа
        /// </summary>
        public virtual ArrayList GetNamedCustomDBFilters(string userfiltertype)
        {
            return (ArrayList)m_UserFilters[userfiltertype];
        }

        /// <summary>
        /// Добавляет фильтр в список пользовательских фильтров
        /// </summary>
        public virtual bool AddFilter(string userfiltertype, NamedCustomDBFilter filter)
        {
            return AddFilterToUserFilters(userfiltertype, filter);
        }

        /// <summary>
        /// Добавляет или изменяет фильтр в списке пользовательских фильтров
        /// </summary>
        public virtual bool ChangeFilter(string userfiltertype, NamedCustomDBFilter filter)
        {
            // The type key must already exist, because RemoveFilter reads its list without a null
            // check; removing by the new name first lets a filter with the same name be replaced.
            RemoveFilter(userfiltertype, filter.Name);
            return AddFilterToUserFilters(userfiltertype, filter);
        }

        public virtual bool ChangeFilter(string userfiltertype, string oldname, NamedCustomDBFilter filter)
        {
            RemoveFilter(userfiltertype, oldname);
            return AddFilterToUserFilters(userfiltertype, filter);
        }

        private bool AddFilterToUserFilters(string userfiltertype, NamedCustomDBFilter filter)
        {
            // Names must be unique within a type, so a duplicate returns false and leaves the list
            // unchanged; a missing list for the type is created on demand.
            if (CheckFilterName(userfiltertype, filter.Name))
            {
                if ((ArrayList)m_UserFilters[userfiltertype] == null)
                {
                    m_UserFilters.Add(userfiltertype, new ArrayList());
                }
                ((ArrayList)m_UserFilters[userfiltertype]).Add(filter);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Проверяет, что фильтра с таким именем нет в списке заданного типа
        /// </summary>
        /// <param name="name">Имя пользовательского фильтра</param>
        /// <returns>Возвращает true, если фильтра с таким именем нет в списке</returns>
        public bool CheckFilterName(string userfiltertype, string name)
        {
            ArrayList uf = (ArrayList)m_UserFilters[userfiltertype];

            if (uf != null)
                foreach (NamedCustomDBFilter f in uf)
                {
                    // Case-sensitive ordinal string comparison, so "Main" and "main" count as
                    // different names.
                    if (f.Name == name) return false;
                }
            return true;
        }

        /// <summary>
        /// Возвращает пользовательский фильтр с заданным именем
        /// </summary>
        /// <param name="name">Имя пользовательского фильтра</param>
        /// <returns>Возвращает NamedCustomDBFilter, если фильтр с таким именем есть в списке</returns>
        private NamedCustomDBFilter GetFilterByName(string userfiltertype, string name)
        {
            ArrayList uf = (ArrayList)m_UserFilters[userfiltertype];

            // The list for the type must exist; if no filter has the name, the method returns
            // null.
            foreach (NamedCustomDBFilter f in uf)
            {
                if (f.Name == name) return f;
            }
            return null;
        }

        /// <summary>
        /// Удаляет фильтр из списка
        /// </summary>
        /// <param name="filtername">Имя фильтра</param>
        public virtual void RemoveFilter(string userfiltertype, string filtername)
        {
            ArrayList al = (ArrayList)m_UserFilters[userfiltertype];
            // When the name is not found, Remove receives null and finds nothing to drop unless
            // the list holds a null entry.
            al.Remove(GetFilterByName(userfiltertype, filtername));
        }

        public virtual int FilterCount(string userfiltertype)
        {
            // An unknown type key gives 0 instead of throwing.
            if ((ArrayList)m_UserFilters[userfiltertype] == null) return 0;
            return ((ArrayList)m_UserFilters[userfiltertype]).Count;
        }

        private void CreateEmptyUserFilters()
        {
            if (m_UserFilterTypeEnum == null)
            {
                GALRIRIX.Common.Alert.Error(UserFilter.FormForAlert, "Не задано перечисление типов пользовательских фильтров", null);
                return;
            }
            // Every key is replaced by one empty list per enum name, so an enum with members A and
            // B yields keys "A" and "B".
            m_UserFilters.Clear();
            foreach (string uft in Enum.GetNames(m_UserFilterTypeEnum))
            {
                m_UserFilters.Add(uft, new ArrayList());
            }
            // The file is rewritten with the empty table only if it already exists, so this step
            // never creates a missing file.
            m_MemoryStream = new MemoryStream();
            Serialize();
            if (UserFilterFile.Exists)
                SaveUserFilterFile();
        }

        /// <summary>
        /// Только типы фильтров программы и простые значения, из которых они состоят.
        /// </summary>
        private sealed class UserFilterBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type from the assembly and type names in the stream; an
                // unresolvable or disallowed type throws, and Deserialize catches the exception.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed in user filters: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type, recursively, so jagged arrays of
                // allowed types pass.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type.IsEnum || type == typeof(object) || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(ArrayList) || type == typeof(Hashtable))
                    return true;
                // Тип сущности подфильтра (SubNhFilterItem) сохраняется через UnitySerializationHolder.
                if (type.FullName == "System.UnitySerializationHolder")
                    return true;
                // Any type not covered above is allowed only if its assembly's simple name starts
                // with one of these two prefixes.
                string name = type.Assembly.GetName().Name;
                return name.StartsWith("GALRIRIX") || name.StartsWith("NORROTO");
            }
        }
    }
}
