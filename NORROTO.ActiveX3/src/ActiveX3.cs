/*
 * Exposes a COM-visible, script-callable class whose behavior comes from AXBase: Dispose, the
 * registration hooks and the interface-safety methods forward to the base, and the finalizer only
 * writes a log entry. The installer class passes a pattern with a {0} placeholder and its own type
 * to InstallerActiveX.RegisterUnregister after install and before uninstall.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using NORROTO;
using Microsoft.Win32;

namespace NORROTO
{
    /// <summary>
    /// COM clients use the fixed Guid and ProgId to find and create this class, so changing either
    /// breaks clients that already hold the old values.
    /// </summary>
    [ComVisible(true)]
    [Guid("2765A0DA-A3E7-43BB-97D2-F5D263909584")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("NORROTO.ActiveX.3")]
    public class ActiveX3 : AXBase
    {
        public ActiveX3()
        {
        }

        public new void Dispose()
        {
            base.Dispose();
        }

        ~ActiveX3()
        {
            // Logs at error level each time the garbage collector finalizes an instance; no
            // cleanup happens here.
            ToJavascript.API_handler.log.Error("~ActiveX3");
        }

        /// <summary>
        /// COM registration calls this with the class's registry key name; it only delegates to the
        /// base handler, as UnregisterClass does for removal.
        /// </summary>
        [ComRegisterFunction]
        public static new void RegisterClass(String k)
        {
            AXBase.RegisterClass(k);
        }

        [ComUnregisterFunction]
        public static new void UnregisterClass(String k)
        {
            AXBase.UnregisterClass(k);
        }

        [ComVisibleAttribute(true)]
        public new int GetInterfaceSafetyOptions(ref Guid r, out int s, out int e)
        {
            return base.GetInterfaceSafetyOptions(ref r, out s, out e);
        }

        [ComVisibleAttribute(true)]
        public new int SetInterfaceSafetyOptions(ref Guid r, int s, int e)
        {
            return base.SetInterfaceSafetyOptions(ref r, s, e);
        }
    }

    [RunInstaller(true)]
    public class InstallerActiveX3 : Installer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public InstallerActiveX3()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            RegisterUnregister("/codebase \"{0}\"");
        }

        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            // Unregistering runs before the base uninstall step, the reverse of install, where
            // registration follows the base step.
            RegisterUnregister("/u /codebase \"{0}\"");
            base.OnBeforeUninstall(savedState);
        }

        private static void RegisterUnregister(string pattern)
        {
            InstallerActiveX.RegisterUnregister(pattern, typeof(InstallerActiveX3));
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not on the finalizer path where
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
