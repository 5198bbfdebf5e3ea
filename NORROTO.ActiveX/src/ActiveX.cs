/*
 * COM-visible ActiveX class with a fixed ProgId and CLSID, plus an installer that registers and
 * unregisters its assembly with COM. ActiveX forwards its registration functions and IObjectSafety
 * methods to AXBase. During installation InstallerActiveX calls RegistrationServices, which in
 * turn invokes the ComRegisterFunction and ComUnregisterFunction methods marked here.
 * IObjectSafety is declared as an imported COM interface so AXBase can implement it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using log4net;
using log4net.Config;
using NORROTO.ToJavascript;
using System.Reflection;
using System.Net.Security;

namespace NORROTO
{
    // Класс ActiveX, предоставляет интерфейс для использования в javascript-е
    [ProgIdAttribute("NORROTO.ActiveX")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("6de81e02-2581-4f3e-9c37-03d96e8b6d32")]
    [ComVisible(true)]
    public class ActiveX : AXBase
    {

        public ActiveX()
        {
        }

        /// <summary>
        /// Hides AXBase.Dispose with new and only calls it.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
        }

        ~ActiveX()
        {
            NORROTO.ToJavascript.API_handler.log.Error("~ActiveX");
        }

        /// <summary>
        /// RegistrationServices calls this with the class's registry key path; calling through this
        /// assembly makes it the one AXBase reads the CodeBase from.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterClass(string k)
        {
            AXBase.RegisterClass(k);
        }

        [ComUnregisterFunction()]
        public static void UnregisterClass(string k)
        {
            AXBase.UnregisterClass(k);
        }

        /// <summary>
        /// Hides the base method with new and forwards to it unchanged, so the results are those of
        /// AXBase.
        /// </summary>
        [ComVisible(true)]
        public new int GetInterfaceSafetyOptions(ref Guid r, out int s, out int e)
        {
            return base.GetInterfaceSafetyOptions(ref r, out s, out e);
        }

        [ComVisible(true)]
        public new int SetInterfaceSafetyOptions(ref Guid r, int s, int e)
        {
            return base.SetInterfaceSafetyOptions(ref r, s, e);
        }
    }

    [RunInstaller(true)]
    public class InstallerActiveX : Installer
    {
        /// <summary>
        /// RegisterUnregister only compares these strings to choose a branch; the {0} placeholder
        /// is never filled here.
        /// </summary>
        public const string txtRegisterPattern = "/codebase \"{0}\"";
        public const string txtUnregisterPattern = "/u /codebase \"{0}\"";

        public InstallerActiveX()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            // Runs after the base install steps have finished.
            RegisterUnregister(txtRegisterPattern);
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            // Unregisters before the base uninstall, while the assembly is still in place.
            RegisterUnregister(txtUnregisterPattern);
            base.OnBeforeUninstall(savedState);
        }

        static void RegisterUnregister(string pattern)
        {
            RegisterUnregister(pattern, typeof(InstallerActiveX));
        }

        /// <summary>
        /// Takes a Type so a caller can register the assembly of any class; a pattern matching
        /// neither constant does nothing.
        /// </summary>
        public static void RegisterUnregister(string pattern, Type t)
        {
            System.Runtime.InteropServices.RegistrationServices rs = new System.Runtime.InteropServices.RegistrationServices();
            
            if (InstallerActiveX.txtRegisterPattern == pattern)
            {
                try
                {
                    // SetCodeBase writes the assembly path, and a false result, shown here as a
                    // failure message, means no types were registered.
                    if (!rs.RegisterAssembly(t.Assembly, System.Runtime.InteropServices.AssemblyRegistrationFlags.SetCodeBase))
                    {
                        System.Windows.Forms.MessageBox.Show("Регистрации ActiveX завершилась неудачей");
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("При регистрации ActiveX возникла искллючительная ситуация: " + ex.ToString());
                }
            }
            else if (InstallerActiveX.txtUnregisterPattern == pattern)
            {
                // Not wrapped in try/catch, so an error here reaches the installer.
                rs.UnregisterAssembly(t.Assembly);
            }
        } 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }

    /// <summary>
    /// Standard IObjectSafety interface ID; ComImport binds this declaration to that existing COM
    /// interface.
    /// </summary>
    [ComImport]
    [GuidAttribute("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig makes the HRESULT come back as the int result instead of being turned into
        /// an exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetInterfaceSafetyOptions(
            ref Guid riid,
            out int pdwSupportedOptions,
            out int pdwEnabledOptions);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetInterfaceSafetyOptions(
            ref Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions);
    }
}
