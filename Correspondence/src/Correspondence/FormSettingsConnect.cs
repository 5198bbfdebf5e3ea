/*
 * Edits connection settings in a modal dialog. The caller fills it with DataLoad, may attach a
 * proxy delegate and a connection-test delegate, and reads the values back with DataSave through
 * ref parameters. Proxy fields are copied between the text boxes and ISettings, and the proxy
 * delegate runs after each write of those values. The test button applies the typed proxy at once
 * and points Client.Client.ConnectionUrl at the typed address only while the test runs. If a test
 * changed the proxy and the dialog then closes without OK, the values captured before the first
 * test are written back and the delegate runs again.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using NORROTO;

namespace Correspondence
{
	/// <summary>
	/// Настройка соединения с сервисом: адрес сервиса, сертификат, автоматическая
	/// аутентификация, режим "offline" и прокси-сервер.
	/// </summary>
	public class FormSettingsConnect : Form
	{
		/// <summary>
		/// Receives the settings after proxy values were written into them. DataSave, bTest_Click
		/// and OnFormClosed call it when it is set.
		/// </summary>
		public delegate void ProxyDelegate(ISettings settings);
		/// <summary>
		/// Tries a connection with the given certificate, showing messages over owner, and returns
		/// whether authentication succeeded. The test button passes false for offlineMode and
		/// ignores what comes back there.
		/// </summary>
		public delegate bool TestConnectDelegate(X509Certificate2 certificate, IWin32Window owner, ref bool offlineMode);

		/// <summary>
		/// Выполнена ли в окне проверка аутентификации.
		/// </summary>
		public bool isTestAuthenticate;

		/// <summary>
		/// Settings passed to DataLoad. The test button and the restore on close work on this
		/// instance, while DataSave writes to the instance passed to it.
		/// </summary>
		private ISettings _settings;
		/// <summary>
		/// Certificate shown by DataLoad and passed to the test. Nothing in this form replaces it,
		/// so DataSave hands back the one given to DataLoad.
		/// </summary>
		private X509Certificate2 _certificate;
		private ProxyDelegate _proxy;
		private TestConnectDelegate _testConnect;
		/// <summary>
		/// Set by the first test that wrote proxy values into _settings. It tells OnFormClosed that
		/// _oldProxy holds values to restore.
		/// </summary>
		private bool _proxyChanged;

		private TextBox tbService;
		private CheckBox cbWithCertificate;
		private Label lblCertificate;
		private CheckBox cbAutoAuthenticate;
		private CheckBox cbOffline;
		private CheckBox cbProxyUse;
		private TextBox tbProxyServer;
		private TextBox tbProxyPort;
		private CheckBox cbProxyAutorization;
		private TextBox tbProxyLogin;
		private TextBox tbProxyPassword;
		private Button bTest;
		private Button bOk;
		private Button bCancel;
		private Label lblService;
		private GroupBox gbProxy;
		private Label lblServer;
		private Label lblPort;
		private Label lblLogin;
		private Label lblPassword;

		public FormSettingsConnect()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before the form is used, because LoadProxy, bTest_Click and OnFormClosed all
		/// read _settings. A null certificate is shown as the "not selected" text.
		/// </summary>
		public void DataLoad(ISettings settings, string webService, X509Certificate2 certificate, bool withCertificate, bool autoAuthenticate, bool offlineMode)
		{
			_settings = settings;
			_certificate = certificate;

			tbService.Text = webService;
			cbWithCertificate.Checked = withCertificate;
			lblCertificate.Text = certificate == null ? "Сертификат не выбран" : certificate.Subject;
			cbAutoAuthenticate.Checked = autoAuthenticate;
			cbOffline.Checked = offlineMode;

			LoadProxy();
		}

		/// <summary>
		/// The address is trimmed. Proxy values are written into settings, then passed to the proxy
		/// delegate if one was set.
		/// </summary>
		public void DataSave(ISettings settings, ref string webService, ref X509Certificate2 certificate, ref bool withCertificate, ref bool autoAuthenticate, ref bool offlineMode)
		{
			webService = tbService.Text.Trim();
			certificate = _certificate;
			withCertificate = cbWithCertificate.Checked;
			autoAuthenticate = cbAutoAuthenticate.Checked;
			offlineMode = cbOffline.Checked;

			SaveProxy(settings);
			if (_proxy != null)
				_proxy(settings);
		}

		public void SetProxyDelegate(ProxyDelegate proxy)
		{
			_proxy = proxy;
		}

		public void SetTestConnectDelegate(TestConnectDelegate testConnect)
		{
			_testConnect = testConnect;
		}

		private void LoadProxy()
		{
			cbProxyUse.Checked = _settings.IsProxyUse;
			tbProxyServer.Text = _settings.ProxyServer;
			tbProxyPort.Text = _settings.ProxyPort;
			cbProxyAutorization.Checked = _settings.IsProxyAutorization;
			tbProxyLogin.Text = _settings.ProxyLogin;
			tbProxyPassword.Text = _settings.ProxyPassword;
			EnableProxy();
		}

		private void SaveProxy(ISettings settings)
		{
			settings.IsProxyUse = cbProxyUse.Checked;
			settings.ProxyServer = tbProxyServer.Text.Trim();
			settings.ProxyPort = tbProxyPort.Text.Trim();
			settings.IsProxyAutorization = cbProxyAutorization.Checked;
			settings.ProxyLogin = tbProxyLogin.Text;
			settings.ProxyPassword = tbProxyPassword.Text;
		}

		/// <summary>
		/// Server, port and the authorization box are editable only while the proxy is on. Login
		/// and password also need authorization checked. Both checkboxes call this on change.
		/// </summary>
		private void EnableProxy()
		{
			tbProxyServer.Enabled = tbProxyPort.Enabled = cbProxyAutorization.Enabled = cbProxyUse.Checked;
			tbProxyLogin.Enabled = tbProxyPassword.Enabled = cbProxyUse.Checked && cbProxyAutorization.Checked;
		}

		private void bTest_Click(object sender, EventArgs e)
		{
			if (_testConnect == null)
				return;

			// Проверка идёт через введённый прокси; при отмене окна прежние значения возвращаются.
			ProxyValues old = new ProxyValues(_settings);
			SaveProxy(_settings);
			if (_proxy != null)
				_proxy(_settings);
			// Only the first test keeps the old values, so after several tests a cancel still
			// returns to the state from before the dialog opened, not to an earlier test.
			if (!_proxyChanged)
			{
				_proxyChanged = true;
				_oldProxy = old;
			}

			// An invalid address stops here after the proxy was already applied; the kept old
			// values still cover that on cancel.
			if (!CheckService())
				return;
			// Проверяется введённый адрес; адрес клиента остаётся прежним до сохранения настроек.
			string url = Client.Client.ConnectionUrl;
			Client.Client.ConnectionUrl = tbService.Text.Trim();
			// The offline flag the test reports back is discarded.
			bool offline = false;
			Cursor = Cursors.WaitCursor;
			// The finally block puts back the address and cursor even if the test delegate throws.
			try
			{
				isTestAuthenticate = _testConnect(_certificate, this, ref offline);
			}
			finally
			{
				Client.Client.ConnectionUrl = url;
				Cursor = Cursors.Default;
			}
			// A failed test shows no message from this form.
			if (isTestAuthenticate)
				MessageBox.Show(this, "Соединение установлено.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Адрес сервиса должен быть полным адресом http или https; иначе сообщение, и окно остаётся открытым.
		/// </summary>
		private bool CheckService()
		{
			Uri uri;
			if (Uri.TryCreate(tbService.Text.Trim(), UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				return true;
			MessageBox.Show(this, "Укажите полный адрес сервиса, начинающийся с http:// или https://.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			tbService.Focus();
			return false;
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// Setting None inside the click handler keeps the modal form open, although the
			// button's own DialogResult is OK.
			if (!CheckService())
				DialogResult = DialogResult.None;
		}

		private ProxyValues _oldProxy;

		/// <summary>
		/// Runs on every close. Cancel, Escape and the close box all end with a result other than
		/// OK, so they undo proxy changes made by tests. After OK nothing is restored.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult != DialogResult.OK && _proxyChanged)
			{
				_oldProxy.Restore(_settings);
				if (_proxy != null)
					_proxy(_settings);
			}
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Snapshot of the six proxy settings, taken before the first test and written back by
		/// Restore.
		/// </summary>
		private class ProxyValues
		{
			private bool use, autorization;
			private string server, port, login, password;

			public ProxyValues(ISettings s)
			{
				use = s.IsProxyUse; autorization = s.IsProxyAutorization;
				server = s.ProxyServer; port = s.ProxyPort; login = s.ProxyLogin; password = s.ProxyPassword;
			}

			public void Restore(ISettings s)
			{
				s.IsProxyUse = use; s.IsProxyAutorization = autorization;
				s.ProxyServer = server; s.ProxyPort = port; s.ProxyLogin = login; s.ProxyPassword = password;
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblService = new Label();
			tbService = new TextBox();
			cbWithCertificate = new CheckBox();
			lblCertificate = new Label();
			cbAutoAuthenticate = new CheckBox();
			cbOffline = new CheckBox();
			gbProxy = new GroupBox();
			cbProxyUse = new CheckBox();
			lblServer = new Label();
			tbProxyServer = new TextBox();
			lblPort = new Label();
			tbProxyPort = new TextBox();
			cbProxyAutorization = new CheckBox();
			lblLogin = new Label();
			tbProxyLogin = new TextBox();
			lblPassword = new Label();
			tbProxyPassword = new TextBox();
			bTest = new Button();
			bOk = new Button();
			bCancel = new Button();
			gbProxy.SuspendLayout();
			SuspendLayout();

			lblService.Location = new Point(12, 12);
			lblService.Name = "lblService";
			lblService.Size = new Size(400, 16);
			lblService.TabIndex = 0;
			lblService.Text = "Адрес сервиса:";

			tbService.Location = new Point(12, 30);
			tbService.Name = "tbService";
			tbService.Size = new Size(400, 20);
			tbService.TabIndex = 1;

			cbWithCertificate.Location = new Point(12, 56);
			cbWithCertificate.Name = "cbWithCertificate";
			cbWithCertificate.Size = new Size(400, 20);
			cbWithCertificate.TabIndex = 2;
			cbWithCertificate.Text = "Соединение с сертификатом";

			lblCertificate.Location = new Point(30, 78);
			lblCertificate.Name = "lblCertificate";
			lblCertificate.Size = new Size(382, 16);
			lblCertificate.TabIndex = 3;

			cbAutoAuthenticate.Location = new Point(12, 98);
			cbAutoAuthenticate.Name = "cbAutoAuthenticate";
			cbAutoAuthenticate.Size = new Size(400, 20);
			cbAutoAuthenticate.TabIndex = 4;
			cbAutoAuthenticate.Text = "Входить автоматически";

			cbOffline.Location = new Point(12, 120);
			cbOffline.Name = "cbOffline";
			cbOffline.Size = new Size(400, 20);
			cbOffline.TabIndex = 5;
			cbOffline.Text = "Режим \"offline\"";

			gbProxy.Controls.Add(cbProxyUse);
			gbProxy.Controls.Add(lblServer);
			gbProxy.Controls.Add(tbProxyServer);
			gbProxy.Controls.Add(lblPort);
			gbProxy.Controls.Add(tbProxyPort);
			gbProxy.Controls.Add(cbProxyAutorization);
			gbProxy.Controls.Add(lblLogin);
			gbProxy.Controls.Add(tbProxyLogin);
			gbProxy.Controls.Add(lblPassword);
			gbProxy.Controls.Add(tbProxyPassword);
			gbProxy.Location = new Point(12, 146);
			gbProxy.Name = "gbProxy";
			gbProxy.Size = new Size(400, 160);
			gbProxy.TabIndex = 6;
			gbProxy.TabStop = false;
			gbProxy.Text = "Прокси-сервер";

			cbProxyUse.Location = new Point(10, 20);
			cbProxyUse.Name = "cbProxyUse";
			cbProxyUse.Size = new Size(380, 20);
			cbProxyUse.TabIndex = 0;
			cbProxyUse.Text = "Использовать прокси-сервер";
			cbProxyUse.CheckedChanged += delegate { EnableProxy(); };

			lblServer.Location = new Point(10, 46);
			lblServer.Name = "lblServer";
			lblServer.Size = new Size(60, 16);
			lblServer.TabIndex = 1;
			lblServer.Text = "Адрес:";

			tbProxyServer.Location = new Point(70, 44);
			tbProxyServer.Name = "tbProxyServer";
			tbProxyServer.Size = new Size(200, 20);
			tbProxyServer.TabIndex = 2;

			lblPort.Location = new Point(280, 46);
			lblPort.Name = "lblPort";
			lblPort.Size = new Size(40, 16);
			lblPort.TabIndex = 3;
			lblPort.Text = "Порт:";

			tbProxyPort.Location = new Point(320, 44);
			tbProxyPort.Name = "tbProxyPort";
			tbProxyPort.Size = new Size(70, 20);
			tbProxyPort.TabIndex = 4;

			cbProxyAutorization.Location = new Point(10, 72);
			cbProxyAutorization.Name = "cbProxyAutorization";
			cbProxyAutorization.Size = new Size(380, 20);
			cbProxyAutorization.TabIndex = 5;
			cbProxyAutorization.Text = "Авторизация на прокси-сервере";
			cbProxyAutorization.CheckedChanged += delegate { EnableProxy(); };

			lblLogin.Location = new Point(10, 100);
			lblLogin.Name = "lblLogin";
			lblLogin.Size = new Size(60, 16);
			lblLogin.TabIndex = 6;
			lblLogin.Text = "Логин:";

			tbProxyLogin.Location = new Point(70, 98);
			tbProxyLogin.Name = "tbProxyLogin";
			tbProxyLogin.Size = new Size(200, 20);
			tbProxyLogin.TabIndex = 7;

			lblPassword.Location = new Point(10, 126);
			lblPassword.Name = "lblPassword";
			lblPassword.Size = new Size(60, 16);
			lblPassword.TabIndex = 8;
			lblPassword.Text = "Пароль:";

			tbProxyPassword.Location = new Point(70, 124);
			tbProxyPassword.Name = "tbProxyPassword";
			tbProxyPassword.Size = new Size(200, 20);
			tbProxyPassword.TabIndex = 9;
			tbProxyPassword.UseSystemPasswordChar = true;

			bTest.Location = new Point(12, 318);
			bTest.Name = "bTest";
			bTest.Size = new Size(100, 24);
			bTest.TabIndex = 7;
			bTest.Text = "Проверить";
			bTest.Click += new EventHandler(bTest_Click);

			bOk.DialogResult = DialogResult.OK;
			bOk.Location = new Point(232, 318);
			bOk.Name = "bOk";
			bOk.Size = new Size(86, 24);
			bOk.TabIndex = 8;
			bOk.Text = "OK";
			bOk.Click += new EventHandler(bOk_Click);

			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.Location = new Point(326, 318);
			bCancel.Name = "bCancel";
			bCancel.Size = new Size(86, 24);
			bCancel.TabIndex = 9;
			bCancel.Text = "Отмена";

			AcceptButton = bOk;
			CancelButton = bCancel;
			ClientSize = new Size(424, 354);
			Controls.Add(lblService);
			Controls.Add(tbService);
			Controls.Add(cbWithCertificate);
			Controls.Add(lblCertificate);
			Controls.Add(cbAutoAuthenticate);
			Controls.Add(cbOffline);
			Controls.Add(gbProxy);
			Controls.Add(bTest);
			Controls.Add(bOk);
			Controls.Add(bCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormSettingsConnect";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Настройка соединения";
			gbProxy.ResumeLayout(false);
			gbProxy.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
