/*
 * Lets one copy per entry-assembly name and version run its main form by trying a named mutex with
 * a 1 ms wait. The process that gets it keeps it in the static field. A later process passes the
 * window name to WinAPIWrapper.ActivateWindow instead. ProxyMain does this and runs the form,
 * ActivatePrevInstance only reports the outcome, and ReleaseInstance frees the held mutex.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace GALRIRIX.Common.Sys
{
	/// <summary>
	/// This static class manages a mutex and a call to activate the previous instance. 
	/// </summary>
	public sealed class SingleInstanceHelper
	{
		#region Private Constants
		private const string formatMutexName = @"SingleInstanceMutex-{0}-{1}";
		#endregion
		
		#region Private Fields
		private static Mutex singleInstance;
		#endregion
		
		#region Private Properties

		//---------------------------------------------------------------------
		/// <summary>Creats a Mutex name.</summary>
		//---------------------------------------------------------------------
		private static string UniqueIdentifier
		{
			get
			{
				string appName = "";
				string appVer = "0.0.0.0";
				
				Assembly assem = Assembly.GetEntryAssembly();
				if(assem!=null)
				{
					AssemblyName assemName = assem.GetName();
					if(assemName!=null)
					{
						appName = assemName.Name;
						appVer = assemName.Version.ToString();
					}
				}
				
				return String.Format(formatMutexName, appName, appVer);
			}
		}

		#endregion

		#region Public Methods	
		//---------------------------------------------------------------------
		public static void ProxyMain(Type newFormType, string windowName)
		{
			//Cteate mutex
			singleInstance = new Mutex(false, UniqueIdentifier);

			if(singleInstance.WaitOne(1, true))
			{
				// newFormType needs a public parameterless constructor and must derive from Form.
				// Otherwise ci is null or the cast fails, and an exception is thrown.
				System.Reflection.ConstructorInfo ci = newFormType.GetConstructor(Type.EmptyTypes);
				Form openForm= (Form) ci.Invoke(null);
				Application.Run(openForm);
			}
			else
			{
				//try to activate other instance
				WinAPIWrapper.ActivateWindow(windowName);
			}
		}

		//---------------------------------------------------------------------
		/// <summary>Releases the mutex just in case the finalizer is blocked 
		/// from being called.</summary>
		//---------------------------------------------------------------------
		public static void ReleaseInstance()
		{
			// Mutex.ReleaseMutex throws unless the calling thread owns the mutex, so call this
			// only after a successful wait, on that thread.
			singleInstance.ReleaseMutex();
		}

		//---------------------------------------------------------------------
		/// <summary>Tries to activate the previous form.</summary>
		//---------------------------------------------------------------------
		public static bool ActivatePrevInstance(string windowName)
		{
			try
			{
				singleInstance = new Mutex(false, UniqueIdentifier);
				
				if(singleInstance.WaitOne(1, true))
				{
					// False means this process got the mutex and now holds it as the first
					// instance.
					return false;
				}
				else
				{
					WinAPIWrapper.ActivateWindow(windowName);
					return true;
				}
			}
			catch{ return false; }
		}

		#endregion
	}
}
