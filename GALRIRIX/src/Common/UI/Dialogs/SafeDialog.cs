using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Dialogs
{
	/// <summary>
	/// Declares a wrapper class that can be used to show standard dialogs safely.
	/// <code>
	/// SafeDialog.Show(owner, new FontDialog());
	/// </code>
	/// </summary>
	public class SafeDialog : Form
	{
		//*********************************************
		// Constructor.
		//
		private SafeDialog(CommonDialog std_form)
		{
			// The host stays invisible even though ShowDialog shows it: it is 1x1, fully
			// transparent and kept off the taskbar.
			m_CommonDialog = std_form;
  
			// No problem using 0x0, but 1x1 is spec-safe in the event the 
			// internals don't check for this.
			Size = new Size(1,1);
			Visible = false;

			ShowInTaskbar = false;
			Opacity = 0;  // Totally transparent.
		}

		//*********************************************
		private SafeDialog(Form std_form, IWin32Window win)
		{
			m_Dialog = std_form;
			parent = win;
			// No problem using 0x0, but 1x1 is spec-safe in the event the 
			// internals don't check for this.
			Size = new Size(1,1);
			Visible = false;

			ShowInTaskbar = false;
			Opacity = 0;  // Totally transparent.
		}

		//*********************************************
		public static DialogResult Show(IWin32Window win, Form std_form)
		{
			// The host is shown modal to win, and the real dialog opens from its timer once it has
			// loaded.
			SafeDialog sd = new SafeDialog(std_form, win);

			return sd.ShowDialog(win);
		}


		//*********************************************
		public static DialogResult Show(IWin32Window win, CommonDialog std_form)
		{
			SafeDialog sd = new SafeDialog(std_form);

			return sd.ShowDialog(win);
		}


		//*********************************************
		// Timer. Not much to do now that Form.DialogResult behaves
		// properly.
		private void TimerEventProcessor(Object myObject,
			EventArgs myEventArgs)
		{
			// Stopped so that no tick fires while the nested modal dialog runs its own message
			// loop.
			timer.Stop();
			if (m_CommonDialog != null)
			{
				// The common dialog is owned by the hidden host, while a Form dialog below is
				// owned by win.
				this.DialogResult = m_CommonDialog.ShowDialog(this);
				m_CommonDialog = null;
				// Restarted so that the next tick reaches the else branch and closes the host. The
				// result set here becomes the return value of Show.
				timer.Start();
			}
			else if (m_Dialog != null)
			{
				DialogResult = m_Dialog.ShowDialog(parent);
				m_Dialog = null;
				timer.Start();
			}
			else
			{
				timer = null;
				Close();
			}
}

		//*********************************************
		protected override void OnLoad(EventArgs e)
		{
			//*********************************************
			// Setup timer and start it.
			//
			timer = new Timer();
			// A 1 ms interval opens the dialog right after the host loads, inside the host's modal
			// loop.
			timer.Interval = 1;
			timer.Tick += new EventHandler(TimerEventProcessor);
			timer.Start();

			// Of course never show this form for real.
		}

		private CommonDialog	m_CommonDialog;
		private Form			m_Dialog;
		private IWin32Window	parent;
		private Timer			timer;
	}
}
