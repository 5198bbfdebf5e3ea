using System;

namespace NORROTO
{
    /// <summary>
    /// модуль запроса версии системы
    /// </summary>
    [Serializable]
    public class Version : IVersion
    {

        static Version _Instance;

        /// <inheritdoc />
        public string ActiveXVersion { get; set; }

        /// <inheritdoc />
        public string ActiveXMinorVersion { get; set; }

        /// <inheritdoc />
        public string MeoAppVersion { get; set; }

        /// <summary>
        /// эксземпляр версий для реального приложения
        /// </summary>
        public static Version Instance
        {
            get 
            { 
                // Lazy creation without a lock: two threads racing here may each build an
                // instance, but both carry the same fixed values.
                if(_Instance == null) 
                {
                    Version v = new Version();
                    // The version strings are fixed in code, and config does not override them.
                    v.ActiveXVersion = "2.4"; // hard code!
                    v.ActiveXMinorVersion = "1.5"; // hard code!
                    v.MeoAppVersion = "1.1"; // hard code!
                    _Instance = v; 
                } 
                return _Instance; 
            }
        }

    }
}
