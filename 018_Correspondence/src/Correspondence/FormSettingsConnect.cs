using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using NORROTO;

namespace Correspondence
{
	/// <summary>
	/// Настройка соединения с КриптоВеб сервисом: адрес сервиса, сертификат, автоматическая
	/// аутентификация, режим "offline" и прокси-сервер.
	/// </summary>
	public class FormSettingsConnect : Form
	{
		public delegate void ProxyDelegate(ISettings settings);
		public delegate bool TestConnectDelegate(X509Certificate2 certificate, IWin32Window owner, ref bool offlineMode);

		/// <summary>
		/// Выполнена ли в окне проверка аутентификации.
		/// </summary>
		public bool isTestAuthenticate;

		private ISettings _settings;
		private X509Certificate2 _certificate;
		private ProxyDelegate _proxy;
		private TestConnectDelegate _testConnect;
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

		public FormSettingsConnect()
		{
			InitializeComponent();
		}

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
			if (!_proxyChanged)
			{
				_proxyChanged = true;
				_oldProxy = old;
			}

			bool offline = false;
			Cursor = Cursors.WaitCursor;
			try
			{
				isTestAuthenticate = _testConnect(_certificate, this, ref offline);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			if (isTestAuthenticate)
				MessageBox.Show(this, "Соединение установлено.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private ProxyValues _oldProxy;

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

		private void InitializeComponent()
		{
			tbService = new TextBox();
			cbWithCertificate = new CheckBox();
			lblCertificate = new Label();
			cbAutoAuthenticate = new CheckBox();
			cbOffline = new CheckBox();
			cbProxyUse = new CheckBox();
			tbProxyServer = new TextBox();
			tbProxyPort = new TextBox();
			cbProxyAutorization = new CheckBox();
			tbProxyLogin = new TextBox();
			tbProxyPassword = new TextBox();
			bTest = new Button();
			bOk = new Button();
			bCancel = new Button();
			GroupBox gbProxy = new GroupBox();

			SuspendLayout();
			Label lblService = new Label();
			lblService.Text = "Адрес КриптоВеб сервиса:";
			lblService.SetBounds(12, 12, 400, 16);
			tbService.SetBounds(12, 30, 400, 20);
			cbWithCertificate.Text = "Соединение с сертификатом";
			cbWithCertificate.SetBounds(12, 56, 400, 20);
			lblCertificate.SetBounds(30, 78, 382, 16);
			cbAutoAuthenticate.Text = "Входить автоматически";
			cbAutoAuthenticate.SetBounds(12, 98, 400, 20);
			cbOffline.Text = "Режим \"offline\"";
			cbOffline.SetBounds(12, 120, 400, 20);

			gbProxy.Text = "Прокси-сервер";
			gbProxy.SetBounds(12, 146, 400, 160);
			cbProxyUse.Text = "Использовать прокси-сервер";
			cbProxyUse.SetBounds(10, 20, 380, 20);
			cbProxyUse.CheckedChanged += delegate { EnableProxy(); };
			Label lblServer = new Label();
			lblServer.Text = "Адрес:";
			lblServer.SetBounds(10, 46, 60, 16);
			tbProxyServer.SetBounds(70, 44, 200, 20);
			Label lblPort = new Label();
			lblPort.Text = "Порт:";
			lblPort.SetBounds(280, 46, 40, 16);
			tbProxyPort.SetBounds(320, 44, 70, 20);
			cbProxyAutorization.Text = "Авторизация на прокси-сервере";
			cbProxyAutorization.SetBounds(10, 72, 380, 20);
			cbProxyAutorization.CheckedChanged += delegate { EnableProxy(); };
			Label lblLogin = new Label();
			lblLogin.Text = "Логин:";
			lblLogin.SetBounds(10, 100, 60, 16);
			tbProxyLogin.SetBounds(70, 98, 200, 20);
			Label lblPassword = new Label();
			lblPassword.Text = "Пароль:";
			lblPassword.SetBounds(10, 126, 60, 16);
			tbProxyPassword.SetBounds(70, 124, 200, 20);
			tbProxyPassword.UseSystemPasswordChar = true;
			gbProxy.Controls.AddRange(new Control[] { cbProxyUse, lblServer, tbProxyServer, lblPort, tbProxyPort,
				cbProxyAutorization, lblLogin, tbProxyLogin, lblPassword, tbProxyPassword });

			bTest.Text = "Проверить";
			bTest.SetBounds(12, 318, 100, 24);
			bTest.Click += new EventHandler(bTest_Click);
			bOk.Text = "OK";
			bOk.DialogResult = DialogResult.OK;
			bOk.SetBounds(232, 318, 86, 24);
			bCancel.Text = "Отмена";
			bCancel.DialogResult = DialogResult.Cancel;
			bCancel.SetBounds(326, 318, 86, 24);

			Controls.AddRange(new Control[] { lblService, tbService, cbWithCertificate, lblCertificate, cbAutoAuthenticate,
				cbOffline, gbProxy, bTest, bOk, bCancel });
			AcceptButton = bOk;
			CancelButton = bCancel;
			ClientSize = new Size(424, 354);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Настройка соединения";
			ResumeLayout(false);
		}
	}
}
