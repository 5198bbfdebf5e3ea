/*
 * Shows a modal splash form and lets any thread update it or raise dialogs over it, through one
 * static form reference that every method shares. Each public method checks the form and, when
 * InvokeRequired, marshals to the form's thread with Invoke. It then calls a private X helper that
 * checks the form again before acting. ShowSplash starts a 50 ms timer that advances the progress
 * bar, then blocks in ShowDialog. CloseSplash closes the form, stops that timer and clears the
 * reference. Splash must be assigned before ShowSplash; with no form, info, error and yes/no
 * alerts open without an owner, while progress text and warnings are dropped.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.Common;
using System.Threading;
using Xceed.SmartUI.UIStyle;
using log4net;

namespace NORROTO
{
	public class SplashController
	{
		
		/// <summary>
		/// Shared by all threads; CloseSplash can clear it between a caller's check and the
		/// marshalled helper running, which is why each helper checks it again.
		/// </summary>
		static SplashForm m_splashForm;
        public static SplashForm Splash
        {
            get
            {
                return SplashController.m_splashForm;
            }
            set
            {
                SplashController.m_splashForm = value;
            }
        }

		/// <summary>
		/// Created anew on each ShowSplash call and stopped by XCloseSplash; as a Windows Forms
		/// timer it ticks on the thread that started it.
		/// </summary>
		private static System.Windows.Forms.Timer m_tSplashProgress;
        private static ILog log = LogManager.GetLogger(typeof(SplashController));

		
		
		
		
		
		private static void XSetSplashProgress(string text)
		{
			if (SplashController.Splash != null)
			{
				SplashController.Splash.SetProgress(text);
			}
		}
		
		private static void XSplashProgressBar()
		{
			if (SplashController.Splash != null)
			{
				SplashController.Splash.ProgressBar();
			}
		}
		
		private static void XSplashAlertError(string text, Exception ex)
		{
			if (SplashController.Splash != null)
			{
				Alert.Error(SplashController.Splash, text, ex);
			}
		}
		
		private static void XSplashAlertWarning(string text)
		{
			if (SplashController.Splash != null)
			{
				Alert.Warning(SplashController.Splash, text);
			}
		}
		
		private static void XSplashAlertInfo(string text)
		{
			if (SplashController.Splash != null)
			{
				Alert.Info(SplashController.Splash, text);
			}
		}
		
		private static bool XSplashAlertYesNo(string text)
		{
			return SplashController.Splash != null && Alert.YesNo(SplashController.Splash, text);
		}

		
		
		
		
		
		/// <summary>
		/// Does nothing when no splash is assigned, so progress text sent before or after the
		/// splash is lost.
		/// </summary>
		public static void SetSplashProgress(string text)
		{
			if (SplashController.Splash != null)
			{
				if (SplashController.Splash.InvokeRequired)
				{
					SplashController.Splash.Invoke(new SplashController.setSplashProgressCallback(SplashController.XSetSplashProgress), new object[]
					{
						text
					});
				}
				else
				{
					SplashController.XSetSplashProgress(text);
				}
			}
		}
		
		/// <summary>
		/// Unlike the info, error and yes/no variants, a warning has no ownerless fallback when no
		/// splash is set.
		/// </summary>
		public static void AlertWarningSplash(string text)
		{
			if (SplashController.Splash != null)
			{
				if (SplashController.Splash.InvokeRequired)
				{
					SplashController.Splash.Invoke(new SplashController.showAlertCallback(SplashController.XSplashAlertWarning), new object[]
					{
						text
					});
				}
				else
				{
					SplashController.XSplashAlertWarning(text);
				}
			}
		}
		
		/// <summary>
		/// With no splash, the alert still appears through Alert.Info with a null owner.
		/// </summary>
		public static void AlertInfoSplash(string text)
		{
			if (SplashController.Splash == null)
			{
				Alert.Info(null, text);
			}
			else if (SplashController.Splash.InvokeRequired)
			{
				SplashController.Splash.Invoke(new SplashController.showAlertCallback(SplashController.XSplashAlertInfo), new object[]
				{
					text
				});
			}
			else
			{
				SplashController.XSplashAlertInfo(text);
			}
		}
		
		public static void AlertErrorSplash(string text, Exception ex)
		{
			if (SplashController.Splash == null)
			{
				Alert.Error(null, text, ex);
			}
			else if (SplashController.Splash.InvokeRequired)
			{
				SplashController.Splash.Invoke(new SplashController.showAlertErrorCallback(SplashController.XSplashAlertError), new object[]
				{
					text,
					ex
				});
			}
			else
			{
				SplashController.XSplashAlertError(text, ex);
			}
		}
		
		public static bool AlertYesNoSplash(string text)
		{
			object obj = null;
			if (SplashController.Splash == null)
			{
				obj = Alert.YesNo(null, text);
			}
			else if (SplashController.Splash.InvokeRequired)
			{
				obj = SplashController.Splash.Invoke(new SplashController.showAlertYesNoCallback(SplashController.XSplashAlertYesNo), new object[]
				{
					text
				});
			}
			else
			{
				obj = SplashController.XSplashAlertYesNo(text);
			}
			// Invoke returns the helper's result boxed as object, and a null or non-bool result
			// counts as No; for example, if the splash is cleared before the marshalled helper
			// runs, that helper returns false.
			return obj != null && obj is bool && (bool)obj;
		}

		
		
		
		private delegate DialogResult showDlgCallBack(CommonDialog frm);

		/// <summary>
		/// These delegate types match the helpers' signatures because Control.Invoke takes a
		/// Delegate instance.
		/// </summary>
		private delegate void setSplashProgressCallback(string text);

		private delegate void showAlertCallback(string text);

		private delegate void showAlertErrorCallback(string text, Exception ex);

		private delegate bool showAlertYesNoCallback(string text);

		private delegate void myMethodCallback();

		private delegate void callback();

		
		
		
		/// <summary>
		/// Must run on the thread that will own the form: ShowDialog blocks there until the form
		/// closes, and the timer's ticks are served by that modal loop.
		/// </summary>
		public static void ShowSplash()
		{
			if (SplashController.Splash != null)
			{
				SplashController.m_tSplashProgress = new System.Windows.Forms.Timer();
				SplashController.m_tSplashProgress.Interval = 50;
				SplashController.m_tSplashProgress.Tick += new EventHandler(SplashController.m_tSplashProgress_Tick);
				SplashController.m_tSplashProgress.Start();
				SplashController.Splash.ShowDialog();
			}
		}

		
		private static void m_tSplashProgress_Tick(object sender, EventArgs e)
		{
			if (SplashController.Splash != null)
			{
				if (SplashController.Splash.InvokeRequired)
				{
					SplashController.Splash.Invoke(new SplashController.myMethodCallback(SplashController.XSplashProgressBar));
				}
				else
				{
					SplashController.XSplashProgressBar();
				}
			}
		}
		
		private static void XCloseSplash()
		{
			if (SplashController.Splash != null)
			{
				SplashController.Splash.CloseForm();
				SplashController.m_tSplashProgress.Stop();
			}
		}
		
		public static void CloseSplash()
		{
			if (SplashController.Splash != null)
			{
				if (SplashController.Splash.InvokeRequired)
				{
					SplashController.Splash.Invoke(new SplashController.callback(SplashController.XCloseSplash));
				}
				else
				{
					SplashController.XCloseSplash();
				}
			}
			// Cleared even when no form was set, so every later call sees no splash and either
			// falls back or does nothing.
			SplashController.Splash = null;
		}
		
		public static IntPtr HandleSplash()
		{
			if (SplashController.Splash == null)
			{
				return IntPtr.Zero;
			}
			if (SplashController.Splash.InvokeRequired)
			{
				// Reads Handle on the form's own thread through XSplashHandle and caches it in
				// phandle, which is then returned.
				SplashController.Splash.Invoke(new SplashController.HandleSplashCallback(SplashController.XSplashHandle));
			}
			return SplashController.phandle;
		}
		
		private static void XSplashHandle()
		{
			SplashController.phandle = SplashController.Splash.Handle;
		}
		
		public static Thread ThreadSplash = null;
		private static IntPtr phandle = IntPtr.Zero;
		
		private delegate void HandleSplashCallback();
		
		/// <summary>
		/// The ref parameters let a handler pass back both a web service string and a certificate
		/// to its caller.
		/// </summary>
		public delegate void OpenSettingsConnectDelegate(ref string webService, ref System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, IntPtr handle);
	}
}
