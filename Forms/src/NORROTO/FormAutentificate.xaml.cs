/*
 * Shows a WPF dialog for choosing an X.509 certificate and, through a caller-supplied delegate,
 * the web-service URL. DataLoad fills the list with Certificate rows, and after the dialog closes
 * with a true DialogResult, DataSave reads the selected certificate and URL back. The
 * OpenSettingsConnect delegate receives the URL and the current certificate by ref and may replace
 * both. If the URL is still empty when the window loads, it opens that delegate automatically.
 * SetOnlySelectCertificate and SetOnlyShowSelectedCertificate switch the dialog into reduced
 * modes, and ValidateControls keeps OK disabled until a row is selected and either a URL exists or
 * select-only mode is on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Interop;
using NORROTO.NHiber.Util;


namespace NORROTO
{
	/// <summary>
	/// Логика взаимодействия для FormAutentificate.xaml
	/// </summary>
	public partial class FormAutentification : System.Windows.Window
	{
		#region Properties
		/// <summary>
		/// Both values are passed by ref so the settings dialog can replace them; the handle is
		/// this window's Win32 handle.
		/// </summary>
		public delegate void OpenSettingsConnect(ref string webService, ref X509Certificate2 certificate, IntPtr handle); 
		/// <summary>
		/// Must be set through SetDelegateSettingsConnect before the settings are opened, because
		/// OpenSettings invokes it without a null check.
		/// </summary>
		internal OpenSettingsConnect delegateSettingsConnect;

		private Certificate _CurrentCert = null;
		/// <summary>
		/// Tracks the list row: DataLoad seeds it, and SelectionChanged overwrites it, or sets it
		/// to null when the selection clears.
		/// </summary>
		private Certificate CurrentCert
		{
			get { return _CurrentCert; }
			set { _CurrentCert = value; }
		}
		private string webService = System.String.Empty;
		private bool _CanOpenSettings = true;
		private bool _OnlySelectCertificate = false;
		System.Windows.Forms.Timer timer;
		#endregion

		#region Constructors
		public FormAutentification(IntPtr owner)
		{
			this.InitializeComponent();
			// The owner is a raw Win32 handle, which lets a non-WPF window own this dialog.
			WindowInteropHelper wih = new WindowInteropHelper(this);
			wih.Owner = owner;
		} 
		#endregion

		#region Control Events
		private void FormAutentificate_Loaded(object sender, RoutedEventArgs e)
		{
			if (String.IsNullOrEmpty(webService) && this._CanOpenSettings)
			{
				// Opening the settings from a 100 ms tick instead of calling directly lets the
				// Loaded handler return first.
				this.timer = new System.Windows.Forms.Timer();
				this.timer.Tick += new EventHandler(OpenSettings);
				this.timer.Interval = 100;
				this.timer.Start();
			}
			// In show-only mode the dialog closes itself after 3 seconds. If both conditions hold
			// the second timer replaces the first reference; the first is stopped via its Tick sender.
			if (this.btnOK.Visibility == System.Windows.Visibility.Hidden)
			{
				this.timer = new System.Windows.Forms.Timer();
				this.timer.Tick += new EventHandler(CloseFormAutentificate);
				this.timer.Interval = 3000;
				this.timer.Start();
			}
		}
	
		/// <summary>
		/// Closes without setting DialogResult, so ShowDialog does not report a confirmed
		/// selection.
		/// </summary>
		private void CloseFormAutentificate(object sender, EventArgs e) 
		{
			this.timer.Stop();
			this.Close();
		}

		private void Hyperlink_Click(Object sender, System.Windows.RoutedEventArgs e)
		{
			// Needs CurrentCert to be non-null, meaning a row must be selected.
			X509Certificate2 cert = this.CurrentCert.Cert;
			X509Certificate2UI.DisplayCertificate(cert, new WindowInteropHelper(this).Handle);
		}

		private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (this.lvCertificates.SelectedItem != null)
			{
				this.CloseForm();
			}
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			this.CloseForm();
		}
		private void lvCertificates_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			this.btnOK.IsEnabled = (this.lvCertificates.SelectedItem != null);
			this.btnShowCert.IsEnabled = (this.lvCertificates.SelectedItem != null);
			this.CurrentCert = lvCertificates.SelectedItem as Certificate;
			this.ValidateControls();
		}
		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			this.Close();
		}

		private void btnSettings_Click(object sender, RoutedEventArgs e)
		{
			OpenSettings(sender, e);
		}
		#endregion

		#region Functions
		void OpenSettings(object sender, EventArgs e)
		{
			// A tick stops its own timer so the settings open only once; a button press instead
			// stops any pending timer.
			System.Windows.Forms.Timer tickTimer = sender as System.Windows.Forms.Timer;
			if (tickTimer != null)
			{
				tickTimer.Stop();
			}
			else if (this.timer != null)
			{
				this.timer.Stop();
			}

			X509Certificate2 cert = _CurrentCert != null ? this._CurrentCert.Cert : null;
			// If the delegate returns a certificate, the row whose certificate Equals it is
			// selected, which fires SelectionChanged and updates CurrentCert; with several
			// matches, the last one stays selected.
			this.delegateSettingsConnect(ref this.webService, ref cert, new WindowInteropHelper(this).Handle);
			if (cert != null)
			{
				foreach (Certificate each in this.lvCertificates.Items)
				{
					if (each.Cert.Equals(cert))
					{
						this.lvCertificates.SelectedItem = each;
					}
				}
			}
			this.ValidateControls();
		}

		public void DataLoad(X509Certificate2 currentCert, IEnumerable<X509Certificate2> certs, string url)
		{
			// Reloading resets the list and the URL; currentCert is removed from the copy so it
			// appears only once, as the first row.
			this.lvCertificates.Items.Clear();
			this.webService = url;
			List<X509Certificate2> lstCert = new List<X509Certificate2>(certs);
			lstCert.Remove(currentCert);
			// With a null currentCert nothing is added here and _CurrentCert becomes null.
			this._CurrentCert = AddCertificateInListView(currentCert);
			foreach (X509Certificate2 each in lstCert)
			{
				AddCertificateInListView(each);
			}
			if (currentCert != null && this.lvCertificates.Items.Count != 0)
			{
				this.lvCertificates.SelectedItem = this._CurrentCert;
			}
			this.lvCertificates.Focus();
			this.ValidateControls();
		}

		public void DataSave(ref X509Certificate2 cert, ref string url)
		{
			// Must be called only while a row is selected, otherwise certificate is null and
			// reading Cert throws.
			Certificate certificate = lvCertificates.SelectedItem as Certificate;
			cert = certificate.Cert;
			url = this.webService;
		}

		private NORROTO.Certificate AddCertificateInListView(X509Certificate2 cert)
		{
			if (cert != null)
			{
				Certificate c = new Certificate();

				c.Client = CertificateInfo.GetReadableClient(cert.Subject);
				c.User = CertificateInfo.GetReadableUser(cert.Subject);
				// Expiry is stored as a short date string in the current culture.
				c.NotAfter = cert.NotAfter.ToShortDateString();
				c.Cert = cert;
				
				this.lvCertificates.Items.Add(c);
				return c;
			}
			return null;
		}

		public void SetDelegateSettingsConnect(OpenSettingsConnect d)
		{
			this.delegateSettingsConnect = d;
		}

		public void SetOnlySelectCertificate()
		{
			// Select-only mode moves the certificate button into the settings button's place and
			// lets OK work without a URL.
			this.btnSettings.Visibility = System.Windows.Visibility.Hidden;
			this.btnShowCert.Margin = this.btnSettings.Margin;
			this.btnOK.Content = "OK";
			this.Title = "Выбор сертификата";

			this._OnlySelectCertificate = true;
		}

		public bool CanOpenSettings
		{
			set { this._CanOpenSettings = value; }
		}

		public void SetOnlyShowSelectedCertificate()
		{
			this.btnSettings.Visibility = System.Windows.Visibility.Hidden;
			this.btnShowCert.Visibility = System.Windows.Visibility.Hidden;
			this.btnOK.Visibility = System.Windows.Visibility.Hidden;
			this.btnCancel.Visibility = System.Windows.Visibility.Hidden;
			this.chbInactiveCert.Visibility = System.Windows.Visibility.Hidden;
			this.Title = "Авторизация по выбранному сертификату";
			this.lblText.Content = "Выбранный сертификат";
			this.lvCertificates.IsEnabled = false;
			// Shrinks the window to end just below the hidden checkbox: its top margin plus twice
			// its height.
			this.Height = this.chbInactiveCert.Margin.Top + 2 * this.chbInactiveCert.Height;
		}

		private void ValidateControls()
		{
			this.btnOK.IsEnabled = this.lvCertificates.SelectedItem != null && (!String.IsNullOrEmpty(webService) || this._OnlySelectCertificate);
			this.btnShowCert.IsEnabled = this.lvCertificates.SelectedItem != null;
		}

		private void CloseForm()
		{
			DialogResult = true;
			this.Close();
		}
		#endregion

		private void chbInactiveCert_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			// The checkbox switches the list between all personal certificates with a private key
			// and only trusted ones. Each reload passes null as the current certificate, which
			// clears the selection and disables OK while keeping the URL.
			System.Collections.Generic.IList<X509Certificate2> list = NORROTO.Cryptography.Instance.GetPersonalCertificatesWithPrivateKey();
			this.DataLoad(null, list, this.webService);
		}

		private void chbInactiveCert_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Collections.Generic.IList<X509Certificate2> list = NORROTO.Cryptography.Instance.GetTrustedPersonalCertificatesWithPrivateKey();
			this.DataLoad(null, list, this.webService);
		}
	}

	internal class Certificate
	{
		#region Properties
		private string _Client = System.String.Empty;
		private string _User = System.String.Empty;
		private string _NotAfter = System.String.Empty;
		private System.Security.Cryptography.X509Certificates.X509Certificate2 _Cert;

		public string Client
		{
			get { return _Client; }
			set { _Client = value; }
		}
		public string User
		{
			get { return _User; }
			set { _User = value; }
		}
		public string NotAfter
		{
			get { return _NotAfter; }
			set { _NotAfter = value; }
		}
		public X509Certificate2 Cert
		{
			get { return _Cert; }
			set { _Cert = value; }
		} 
		#endregion
	}

}
