using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NORROTO
{
    /// <summary>
    /// Changing the Guid or ProgId leaves earlier registrations pointing at nothing.
    /// </summary>
    [ProgId("NORROTO.ActiveX.2")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("5D263817-0C90-4C41-8E69-F3D8AC55D0E0")]
    [ComVisible(true)]
    public class ActiveX2 : AXBase
    {
        public ActiveX2()
            : base()
        {
        }

        new public void Dispose()
        {
            base.Dispose();
        }

        ~ActiveX2()
        {
            NORROTO.ToJavascript.API_handler.log.Error("~ActiveX2");
        }

        /// <summary>
        /// Regasm calls this with the class's registry key and forwards it to the shared base
        /// logic.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterClass(string k) { AXBase.RegisterClass(k); }
        [ComUnregisterFunction()]
        public static void UnregisterClass(string k) { AXBase.UnregisterClass(k); }

        /// <summary>
        /// These hide the base members with ComVisible copies that only forward to them.
        /// </summary>
        [ComVisible(true)]
        new public int GetInterfaceSafetyOptions(ref System.Guid r, out int s, out int e) { return base.GetInterfaceSafetyOptions(ref r, out s, out e); }
        [ComVisible(true)]
        new public int SetInterfaceSafetyOptions(ref System.Guid r, int s, int e) { return base.SetInterfaceSafetyOptions(ref r, s, e); }
    }


    /// <summary>
    /// Provides the installer for the ActiveX component.
    /// </summary>
    /// <remarks>
    /// This class is required in order to have regasm run as part of our install process.
    /// </remarks>
    [System.ComponentModel.RunInstaller(true)]
    public class InstallerActiveX2 : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Create a new Installer instance.
        /// </summary>
        public InstallerActiveX2()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Called after install completes.
        /// </summary>
        /// <param name="savedState"> Saved state from a prior install.</param>
        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            // Registration runs only after the base install has finished, so the assembly is
            // already in place when regasm reads it.
            base.OnAfterInstall(savedState);

            //  Register the class.
            RegisterUnregister("/codebase \"{0}\"");
        }

        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            // Unregister the class.
            RegisterUnregister("/u /codebase \"{0}\"");

            // Unregistration runs before the base uninstall removes any files, while regasm can
            // still load the assembly.
            base.OnBeforeUninstall(savedState);
        }

        private static void RegisterUnregister(System.String pattern)
        {
            // Passing this type selects the assembly to register; its path fills the {0}
            // placeholder.
            InstallerActiveX.RegisterUnregister(pattern, typeof(InstallerActiveX2));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
    }

}
