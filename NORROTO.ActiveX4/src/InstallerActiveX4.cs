using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;


namespace NORROTO
{
	[RunInstaller(true)]
	public class InstallerActiveX4 : System.Configuration.Install.Installer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public InstallerActiveX4()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		protected override void OnAfterInstall(IDictionary savedState)
		{
			// Registration runs only after the base install has finished, so the installed files
			// are in place.
			base.OnAfterInstall(savedState);
			// The placeholder is quoted so that a path with spaces stays one argument.
			RegisterUnregister("/codebase \"{0}\"" );
		}

		protected override void OnBeforeUninstall( IDictionary savedState )
		{
			// Unregistration runs before the base uninstall, while the assembly still exists to be
			// unregistered.
			RegisterUnregister("/u /codebase \"{0}\"" );
			base.OnBeforeUninstall (savedState);
		}
		static void RegisterUnregister(string pattern) 
		{
			InstallerActiveX.RegisterUnregister( pattern,typeof(InstallerActiveX4));

		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
