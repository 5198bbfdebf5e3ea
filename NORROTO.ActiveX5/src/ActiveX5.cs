/*
 * Exposes a COM-visible ActiveX class under a fixed ProgId and Guid that hands registration,
 * disposal and interface-safety calls to AXBase, plus an installer that registers the assembly
 * with a codebase after install and unregisters it before uninstall through the shared
 * InstallerActiveX helper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace NORROTO
{
	[ProgId("NORROTO.ActiveX.5")]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[Guid("1E3F039F-F6CA-470E-BFED-72E5061DF00C")]
	[ComVisible(true)]
	public class ActiveX5 : AXBase
	{
	    public ActiveX5() { }

		public new void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Logs an error entry each time the garbage collector finalizes an instance; it does not
		/// call Dispose.
		/// </summary>
		~ActiveX5()
		{
			NORROTO.ToJavascript.API_handler.log.Error("~ActiveX5");
		}

		/// <summary>
		/// COM registration passes the registry key name here, and it is forwarded unchanged to the
		/// base.
		/// </summary>
		[ComRegisterFunction]
		public static void RegisterClass(string k)
		{
			AXBase.RegisterClass(k);
		}

		[ComUnregisterFunction]
		public static void UnregisterClass(string k)
		{
			AXBase.UnregisterClass(k);
		}

		/// <summary>
		/// Both safety methods return the base result and out values unchanged.
		/// </summary>
		[ComVisible(true)]
		public int GetInterfaceSafetyOptions(ref Guid r, out int s, out int e)
		{
			return base.GetInterfaceSafetyOptions(ref r, out  s, out  e);
		}

		[ComVisible(true)]
		public int SetInterfaceSafetyOptions(ref Guid r, int s, int e)
		{
			return base.SetInterfaceSafetyOptions(ref r, s, e);
		}
	}

	[RunInstaller(true)]
	public class InstallerActiveX5 : Installer
	{
	    public InstallerActiveX5() { InitializeComponent(); }

		protected override void OnAfterInstall(IDictionary savedState)
		{
			base.OnAfterInstall(savedState);
			// Registration runs only after the base install step has finished.
			RegisterUnregister("/codebase \"{0}\"");
		}

		protected override void OnBeforeUninstall(IDictionary savedState)
		{
			// Unregistration runs before the base uninstall step.
			RegisterUnregister("/u /codebase \"{0}\"");
			base.OnBeforeUninstall(savedState);
		}

		private static void RegisterUnregister(string pattern)
		{
			// This installer's type is handed to the shared helper together with the argument
			// pattern.
			InstallerActiveX.RegisterUnregister(pattern, typeof(InstallerActiveX5));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
	}
}
