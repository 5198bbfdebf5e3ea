using System.Windows.Forms;
using Microsoft.Win32;
using log4net;

namespace NORROTO
{
    /// <summary>
    /// Outcome of database initialization. None means not yet attempted.
    /// </summary>
    public enum InitDBState
    {
        None,
        NoFile,
        Initialized
    }

    public class SysUtils
    {
        /// <summary>
        /// Конструктор класса Utils
        /// </summary>
        public SysUtils()
        {
        }

        /// <summary>
        /// Метод, который возвращает значение параметра из ветки: HKEY_CURRENT_USER
        /// </summary>
        public static string ReadFromHKCU(string key, string param)
        {
            // CreateSubKey creates the key when it is missing, so a read can add an empty key
            // under HKCU. The handle is not closed.
            RegistryKey registry = Registry.CurrentUser.CreateSubKey(key);
            object value = registry.GetValue(param);
            if (value != null)
                return value.ToString();
            else
                return "";
        }

        /// <summary>
        /// Метод сохраняющий параметр и его значение в ветку: HKEY_CURRENT_USER
        /// </summary>
        public static void WriteToHKCU(string key, string param, string valuel)
        {
            RegistryKey registry = Registry.CurrentUser.CreateSubKey(key);
            registry.SetValue(param, valuel);
        }

        /// <summary>
        /// Метод, который возвращает значение параметра из ветки HKEY_LOCAL_MACHINE
        /// </summary>
        public static string ReadFromHKLM(string key, string param)
        {
            // Returns an empty string when the key or value is missing. The key is opened
            // read-only.
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(key);
            if (registry == null)
                return string.Empty;
            object value = registry.GetValue(param);
            if (value != null)
                return value.ToString();
            else
                return string.Empty;
        }
    }
}
