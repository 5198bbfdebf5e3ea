/*
 * Base class for the scriptable ActiveX control: it reports scripting safety options through
 * IObjectSafety and holds the registry helpers that the derived class's COM register and
 * unregister functions call. RegisterClass adds a Control subkey, the calling assembly's CodeBase
 * under InprocServer32 and an InstalledVersion key, and UnregisterClass removes the same three
 * entries. Dispose and the finalizer release nothing and only write a message to the API_handler
 * logger.
 */
using System;
using System.Text;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using log4net;
using log4net.Config;
using NORROTO.ToJavascript;
using System.Reflection;
using System.Net.Security;

namespace NORROTO
{
    // Класс AXBase, отвечающий за безопасность
    public class AXBase : API_handler, IObjectSafety, IDisposable
    {
        /// <summary>
        /// Bit flags that combine with OR, so setting both gives 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        /// <summary>
        /// HRESULT success code returned by both IObjectSafety methods.
        /// </summary>
        private const int S_OK = 0;

        /// <summary>
        /// Protected, so instances come only through derived classes such as ActiveX.
        /// </summary>
        protected AXBase()
        {
        }

        /// <summary>
        /// Logs at error level only; the object holds no resources to release here.
        /// </summary>
        public void Dispose()
        {
            NORROTO.ToJavascript.API_handler.log.Error("Dispose");
        }

        /// <summary>
        /// Runs on garbage collection and only logs; the derived finalizer logs first, then this
        /// one.
        /// </summary>
        ~AXBase()
        {
            NORROTO.ToJavascript.API_handler.log.Error("~AXBase");
        }

        // The CodeBase written is that of the assembly whose class is registered (NORROTO.ActiveX or NORROTO.ActiveX2 to NORROTO.ActiveX5).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected static void RegisterClass(string key)
        {
            // Strip HKEY_CLASSES_ROOT\ off of the front of key.
            StringBuilder keyName = new StringBuilder(key);
            // Replace removes every occurrence, so "HKEY_CLASSES_ROOT\CLSID\{6de81e02-...}"
            // becomes "CLSID\{6de81e02-...}", which is relative to Registry.ClassesRoot.
            keyName.Replace(@"HKEY_CLASSES_ROOT\", "");

            // Opened writable; this method expects the class key to exist already.
            using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(keyName.ToString(), true))
            {
                // An empty Control subkey is enough to mark the class as a control.
                using (RegistryKey subkey = regKey.CreateSubKey("Control"))
                {
                    subkey.Close();
                }
                // Opened rather than created, so InprocServer32 must already exist when this runs.
                using (RegistryKey subkey = regKey.OpenSubKey("InprocServer32", true))
                {
                    // NoInlining keeps this frame separate, so GetCallingAssembly returns the
                    // assembly of the method that called RegisterClass.
                    subkey.SetValue("CodeBase", System.Reflection.Assembly.GetCallingAssembly().CodeBase);
                    subkey.Close();
                }
                using (RegistryKey subkey = regKey.CreateSubKey("InstalledVersion"))
                {
                    // Writes the subkey's default (unnamed) value.
                    subkey.SetValue("", "2.4");
                    subkey.Close();
                }

                regKey.Close();
            }
        }

        protected static void UnregisterClass(string key)
        {
            // Strip HKEY_CLASSES_ROOT\ off of the front of key.
            StringBuilder keyName = new StringBuilder(key);
            keyName.Replace(@"HKEY_CLASSES_ROOT\", "");

            using (RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(keyName.ToString(), true))
            {
                // The null checks and the false throw-on-missing arguments let unregistration run
                // on a key that is partly or wholly gone.
                if (regKey != null)
                {
                    regKey.DeleteSubKey("Control", false);
                    using (RegistryKey subkey = regKey.OpenSubKey("InprocServer32", true))
                    {
                        if (subkey != null)
                        {
                            subkey.DeleteValue("CodeBase", false);
                            subkey.Close();
                        }
                    }
                    regKey.DeleteSubKey("InstalledVersion", false);
                    regKey.Close();
                }
            }             
        }

        public int GetInterfaceSafetyOptions(
            ref Guid riid,
            out int pdwSupportedOptions,
            out int pdwEnabledOptions)
        {
            // riid is ignored, so every interface gets both flags (value 3) as supported and
            // enabled.
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                INTERFACESAFE_FOR_UNTRUSTED_DATA;

            return S_OK;
        }

        /// <summary>
        /// Accepts any mask and options without storing them, so the reported options stay fixed.
        /// </summary>
        public int SetInterfaceSafetyOptions(
            ref Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions)
        {
            // This method intenionally does nothing.
            return S_OK;
        }
    }
}
