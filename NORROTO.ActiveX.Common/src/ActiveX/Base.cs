/*
 * Loads and saves one Settings instance as settings.xml in a per-user application data folder. It
 * also gives derived classes a shared logger and a Tracer helper that brackets each call in a
 * using block. Call SafeLoadSettings before SafeSaveSettings, since saving does nothing while
 * m_Settings is null.
 */
using System;
using System.IO;


using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository;




namespace NORROTO.ActiveX
{
	public class Base
	{
		protected static log4net.ILog log = LogManager.GetLogger(typeof(Base));
		protected MethodTracerBase Tracer(string methodName)
		{
			return new MethodTracer(log, methodName);
		}
		
		public const string m_AppDataCompany  = "SampleVendor"; 
		public const string m_MessageFolderName  = "NORROTOActiveX"; 
		public const string m_AppFolderName  = "NORROTOActiveX"; 
		
		public Settings m_Settings;

		/// <summary>
		/// Builds ApplicationData\SampleVendor\NORROTOActiveX\settings.xml and creates the folder
		/// first, so the later StreamWriter does not fail on a missing directory.
		/// </summary>
		string PreparePathToSettings()
		{
			var app_data_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), m_AppDataCompany);
			var settings_folder   = Path.Combine(app_data_folder, m_AppFolderName);
			if (!Directory.Exists(settings_folder))
				Directory.CreateDirectory(settings_folder);
			
			return Path.Combine(settings_folder, "settings.xml");
		}

		public void SafeLoadSettings()
		{
			using(Tracer("SafeLoadSettings")) {
				m_Settings = Settings.SafeReadFromXmlFile(PreparePathToSettings());
			}
		}

		public void SafeSaveSettings()
		{
			using(Tracer("SafeSaveSettings")) {
				if (m_Settings!=null)
					m_Settings.WriteToXmlFile(PreparePathToSettings());
			}
		}

	}
}
