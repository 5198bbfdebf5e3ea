/*
 * Shows a modal dialog that edits the connection settings held by a Base object: proxy login and
 * password, several HTTP behaviour flags, a server timeout, an attachment portion size, network
 * tracing and the XPS viewer choice. EditSettings drives the flow: DataLoad copies the Settings
 * into the controls, ShowDialog runs, and only on OK does DataSave write the controls back,
 * creating Settings and Credential objects when they are absent. The values are persisted through
 * SafeSaveSettings only when the store-credentials box is checked; otherwise the edits stay in
 * memory on the Base object. The stored_password field keeps the password loaded at open so the
 * password box can report whether the typed text still matches it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Text .RegularExpressions;

namespace NORROTO.ActiveX
{
	public class SettingsForm : System.Windows.Forms.Form
	{
		protected static ILog log = LogManager.GetLogger(typeof (SettingsForm));
		/// <summary>
		/// Password loaded by DataLoad; null or empty means there is none to compare against, and
		/// the password handler then clears the prompt.
		/// </summary>
		private string stored_password;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lProxyParams;
		private System.Windows.Forms.Label lProxyLogin;
		private System.Windows.Forms.Label lProxyPassword;
		private System.Windows.Forms.TextBox txtProxyLogin;
		private System.Windows.Forms.TextBox txtProxyPassword;
		private System.Windows.Forms.CheckBox cbStoreCredentials;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lPasswordPrompt;
		private System.Windows.Forms.CheckBox cbExpect100Continue;
		private System.Windows.Forms.Label lExpect100Continue1;
		private System.Windows.Forms.Label lExpect100Continue2;
		private System.Windows.Forms.Label lExpect100Continue3;
		private System.Windows.Forms.Button btnClearSessions;
		private System.Windows.Forms.CheckBox cbPreAuthenticate;
		private System.Windows.Forms.Label lPreAuthenticate1;
		private System.Windows.Forms.Label lPreAuthenticate2;
		private System.Windows.Forms.Label lPreAuthenticate3;
		private System.Windows.Forms.TextBox txtPortionSize;
		private System.Windows.Forms.TextBox txtTimeout;
		private System.Windows.Forms.Label lblPortionSizeValue;
		private System.Windows.Forms.Label lblTimeOutValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblTimeout;
		private System.Windows.Forms.CheckBox cbUseUnsafeHeaderParsing;
		private System.Windows.Forms.Label lUseUnsafeHeaderParsing1;
		private System.Windows.Forms.Label lUseUnsafeHeaderParsing2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lExpect100Continue;
		private System.Windows.Forms.Label lPreAuthenticate;
		private System.Windows.Forms.Label lUseUnsafeHeaderParsing;
		private System.Windows.Forms.Label lTimeout;
		private System.Windows.Forms.Label lPortionSize;
		private System.Windows.Forms.CheckBox cbTraceNetwork;
		private System.Windows.Forms.LinkLabel linkLabelLoggingPrompt;
        private System.Windows.Forms.CheckBox cbUseEmbeddedXpsViewer;

		public SettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Resets stored_password and the prompt first, so a reused dialog never compares against a
		/// previous password. With a null s the checkboxes keep their designer states (100-Continue
		/// checked, the rest unchecked) and the proxy fields stay empty.
		/// </summary>
		private void DataLoad(Settings s)
		{
			stored_password = null;
			lPasswordPrompt.Text = "";
			if (null != s)
			{
                cbExpect100Continue.Checked = s.Expect100Continue;
			    cbPreAuthenticate.Checked = s.PreAuthenticate;
			    cbUseUnsafeHeaderParsing.Checked = s.UseUnsafeHeaderParsing;
				cbTraceNetwork.Checked = s.TraceNetwork;
                cbUseEmbeddedXpsViewer.Checked = s.UseEmbeddedXpsViewer;

			    Credential pc = s.ProxyCredential;
				if (null != pc)
				{
					// Set before the password box is filled, so the TextChanged event raised by
					// that assignment already compares against it and shows the match message.
					stored_password = pc.Password;
					txtProxyLogin.Text = pc.Login;
					txtProxyPassword.Text = pc.Password;
				}
			}
			// A zero value counts as unset: TimeoutSeconds 0 shows Settings.DefaultTimeoutSeconds.
			// The null test comes first, so s is never dereferenced when null.
			txtTimeout.Text = s == null || s.TimeoutSeconds == 0 ? Settings.DefaultTimeoutSeconds.ToString() : s.TimeoutSeconds.ToString();
			txtPortionSize.Text = s == null || s.PortionSize == 0 ? Settings.DefaultMaxLoadPortionSize.ToString() : s.PortionSize.ToString();

			ValidateControls();
		}
		/// <summary>
		/// Does nothing for a null s, which is why EditSettings creates a Settings object before
		/// calling it. Login and password are copied as typed, so an empty field is stored as an
		/// empty string.
		/// </summary>
		private void DataSave(Settings s)
		{
			log.Debug("DataSave ..");
			if (null != s)
			{
				s.Expect100Continue = cbExpect100Continue.Checked;
			    s.PreAuthenticate = cbPreAuthenticate.Checked;
			    s.UseUnsafeHeaderParsing = cbUseUnsafeHeaderParsing.Checked;
                s.TraceNetwork = cbTraceNetwork.Checked;
                s.UseEmbeddedXpsViewer = cbUseEmbeddedXpsViewer.Checked;

                log.Debug("(null != s)");
				Credential pc = s.ProxyCredential;
				if (null == pc)
				{
					log.Debug("(null == pc)");
					pc = s.ProxyCredential = new Credential();
				}
				pc.Login = txtProxyLogin.Text;
				pc.Password = txtProxyPassword.Text;

				int timeoutSeconds, portionSize;
				// Text that does not parse, such as "abc" or "", falls back to the default. "-5"
				// parses and is stored as -5. "0" is stored as 0, which DataLoad later shows as
				// the default.
				s.TimeoutSeconds = int.TryParse(txtTimeout.Text, out timeoutSeconds) ? timeoutSeconds : Settings.DefaultTimeoutSeconds;
				s.PortionSize = int.TryParse(txtPortionSize.Text, out portionSize) ? portionSize : Settings.DefaultMaxLoadPortionSize;
			}
		}

		/// <summary>
		/// Returns false for any result other than OK, including Escape or closing the window, and
		/// then leaves b.m_Settings untouched. Returns true once the edits are applied, whether or
		/// not they were persisted.
		/// </summary>
		public static bool EditSettings(Base b)
		{
			SettingsForm dlg = new SettingsForm();

			dlg.DataLoad(b.m_Settings);

			log.Debug("show SettingsForm..");
			if (DialogResult.OK != dlg.ShowDialog())
			{
				log.Debug("SettingsForm cancel");
				return false;
			}
			log.Debug("SettingsForm ok..");
 
			if(null == b.m_Settings)
			{
				b.m_Settings = new Settings();
			}
			dlg.DataSave(b.m_Settings);
			// Checked by default in the designer, so saving happens unless the user clears it.
			if (dlg.cbStoreCredentials.Checked)
			{
				b.SafeSaveSettings();
			}
			return true;
		}

		/// <summary>
		/// Fires on every edit and once when DataLoad fills the box. The message says whether the
		/// field equals the stored password and gives the stored length.
		/// </summary>
		private void txtProxyPassword_TextChanged(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(stored_password))
			{
				lPasswordPrompt.Text = "";
				return;
			}
			lPasswordPrompt.Text = string.Format("Пароль в поле ввода {0}совпадает с сохранённым ранее паролем длиной {1} символов",
				(stored_password == txtProxyPassword.Text) ? "" : "НЕ ",
				stored_password.Length);
		}

		private void btnClearSessions_Click(object sender, EventArgs e)
		{
            // Registry session data is cleared only after a Yes answer.
            var ans = MessageBox.Show(this, "Вы действительно хотите удалить информацию о сессиях из реестра\r\n   (при этом следующая авторизация закроет существующие)?",
                "Вы уверены?", MessageBoxButtons.YesNo);
            if (DialogResult.Yes == ans)
            {
                Cryptography.ClearAuthInfoInRegister();
                MessageBox.Show(this, "Информация об открытых сессиях удалена из реестра.");
            }
		}

		protected void ValidateControls()
		{
		}

		/// <summary>
		/// Wired to TextChanged of the timeout and portion-size boxes.
		/// </summary>
		private void SomethingChanged(object sender, EventArgs e)
		{
			ValidateControls();
		}

		private void ShowLoggingEnabledMessage()
		{
			MessageBox.Show(this, 
"Включение флажка\r\n"+
"\"Фиксировать обмен информации по сети в журнале работы\"\r\n"+
"приводит к тому что подробная информация о работе с сетью записывается в Журнал работы.\r\n"+ 
"\r\n"+
"Это приводит к тому, что:\r\n"+
"1. скорость работы системы замедляется\r\n"+
"2. размер журнал работы на диске быстро растёт\r\n"+
"\r\n"+
"Для того чтобы изменение значение этого флажка начало действовать,\r\n"+
"нужно обязательно ПЕРЕЗАГРУЗИТЬ БРАУЗЕР!\r\n"+
"\r\n"+
"Включение данного флажка вызывает ошибку при работе с реальным \r\n"+
"сервером по протоколу https шифрованному в соответствии с ГОСТ,\r\n"+
"если не установлен работоспособный КриптоПРО.NET. Это связано с \r\n"+
"тем что система пытается записать в журнал информацию о\r\n"+
"сертификате сервера, а компонент КриптоПРО при запросе информации\r\n"+
"вызывает исключение.\r\n"+
"\r\n"+
"НЕ РЕКОМЕНДУЕТСЯ использовать этот флажёк без крайней необходимости!"
, "Внимание!");
		}

		private void linkLabelLoggingPrompt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowLoggingEnabledMessage();
		}

		/// <summary>
		/// The button's DialogResult is OK, so this handler runs before the form closes. The modal
		/// warning appears on every OK while tracing is checked, and the dialog closes with OK once
		/// it is dismissed.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (cbTraceNetwork.Checked)
			{
				ShowLoggingEnabledMessage();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AcceptButton and CancelButton map Enter and Escape to OK and Cancel. The grey default
		/// hints are literal text, independent of the Settings default constants.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.lProxyParams = new System.Windows.Forms.Label();
			this.lProxyLogin = new System.Windows.Forms.Label();
			this.lProxyPassword = new System.Windows.Forms.Label();
			this.txtProxyLogin = new System.Windows.Forms.TextBox();
			this.txtProxyPassword = new System.Windows.Forms.TextBox();
			this.cbStoreCredentials = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lPasswordPrompt = new System.Windows.Forms.Label();
			this.cbExpect100Continue = new System.Windows.Forms.CheckBox();
			this.lExpect100Continue1 = new System.Windows.Forms.Label();
			this.lExpect100Continue2 = new System.Windows.Forms.Label();
			this.lExpect100Continue3 = new System.Windows.Forms.Label();
			this.btnClearSessions = new System.Windows.Forms.Button();
			this.cbPreAuthenticate = new System.Windows.Forms.CheckBox();
			this.lPreAuthenticate1 = new System.Windows.Forms.Label();
			this.lPreAuthenticate2 = new System.Windows.Forms.Label();
			this.lPreAuthenticate3 = new System.Windows.Forms.Label();
			this.txtPortionSize = new System.Windows.Forms.TextBox();
			this.txtTimeout = new System.Windows.Forms.TextBox();
			this.lblPortionSizeValue = new System.Windows.Forms.Label();
			this.lblTimeOutValue = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTimeout = new System.Windows.Forms.Label();
			this.cbUseUnsafeHeaderParsing = new System.Windows.Forms.CheckBox();
			this.lUseUnsafeHeaderParsing1 = new System.Windows.Forms.Label();
			this.lUseUnsafeHeaderParsing2 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lExpect100Continue = new System.Windows.Forms.Label();
			this.lPreAuthenticate = new System.Windows.Forms.Label();
			this.lUseUnsafeHeaderParsing = new System.Windows.Forms.Label();
			this.lTimeout = new System.Windows.Forms.Label();
			this.lPortionSize = new System.Windows.Forms.Label();
			this.cbTraceNetwork = new System.Windows.Forms.CheckBox();
			this.linkLabelLoggingPrompt = new System.Windows.Forms.LinkLabel();
			this.cbUseEmbeddedXpsViewer = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// lProxyParams
			// 
			this.lProxyParams.AutoSize = true;
			this.lProxyParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lProxyParams.Location = new System.Drawing.Point(12, 13);
			this.lProxyParams.Name = "lProxyParams";
			this.lProxyParams.Size = new System.Drawing.Size(157, 20);
			this.lProxyParams.TabIndex = 0;
			this.lProxyParams.Text = "Параметры прокси:";
			// 
			// lProxyLogin
			// 
			this.lProxyLogin.AutoSize = true;
			this.lProxyLogin.Location = new System.Drawing.Point(35, 45);
			this.lProxyLogin.Name = "lProxyLogin";
			this.lProxyLogin.Size = new System.Drawing.Size(106, 13);
			this.lProxyLogin.TabIndex = 1;
			this.lProxyLogin.Text = "Имя пользователя:";
			// 
			// lProxyPassword
			// 
			this.lProxyPassword.AutoSize = true;
			this.lProxyPassword.Location = new System.Drawing.Point(35, 68);
			this.lProxyPassword.Name = "lProxyPassword";
			this.lProxyPassword.Size = new System.Drawing.Size(48, 13);
			this.lProxyPassword.TabIndex = 2;
			this.lProxyPassword.Text = "Пароль:";
			// 
			// txtProxyLogin
			// 
			this.txtProxyLogin.Location = new System.Drawing.Point(147, 42);
			this.txtProxyLogin.Name = "txtProxyLogin";
			this.txtProxyLogin.Size = new System.Drawing.Size(453, 20);
			this.txtProxyLogin.TabIndex = 3;
			// 
			// txtProxyPassword
			// 
			this.txtProxyPassword.Location = new System.Drawing.Point(147, 68);
			this.txtProxyPassword.Name = "txtProxyPassword";
			this.txtProxyPassword.PasswordChar = '*';
			this.txtProxyPassword.Size = new System.Drawing.Size(453, 20);
			this.txtProxyPassword.TabIndex = 4;
			this.txtProxyPassword.UseSystemPasswordChar = true;
			this.txtProxyPassword.TextChanged += new System.EventHandler(this.txtProxyPassword_TextChanged);
			// 
			// cbStoreCredentials
			// 
			this.cbStoreCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbStoreCredentials.AutoSize = true;
			this.cbStoreCredentials.Checked = true;
			this.cbStoreCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbStoreCredentials.Location = new System.Drawing.Point(26, 527);
			this.cbStoreCredentials.Name = "cbStoreCredentials";
			this.cbStoreCredentials.Size = new System.Drawing.Size(167, 17);
			this.cbStoreCredentials.TabIndex = 5;
			this.cbStoreCredentials.Text = "Запомнить учётные данные";
			this.cbStoreCredentials.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(443, 524);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "ОК";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(524, 524);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// lPasswordPrompt
			// 
			this.lPasswordPrompt.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.lPasswordPrompt.Location = new System.Drawing.Point(147, 97);
			this.lPasswordPrompt.Name = "lPasswordPrompt";
			this.lPasswordPrompt.Size = new System.Drawing.Size(453, 34);
			this.lPasswordPrompt.TabIndex = 8;
			this.lPasswordPrompt.Text = "................................................";
			// 
			// cbExpect100Continue
			// 
			this.cbExpect100Continue.AutoSize = true;
			this.cbExpect100Continue.Checked = true;
			this.cbExpect100Continue.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExpect100Continue.Location = new System.Drawing.Point(38, 126);
			this.cbExpect100Continue.Name = "cbExpect100Continue";
			this.cbExpect100Continue.Size = new System.Drawing.Size(222, 17);
			this.cbExpect100Continue.TabIndex = 9;
			this.cbExpect100Continue.Text = "Использовать поведение 100-Continue";
			this.cbExpect100Continue.UseVisualStyleBackColor = true;
			// 
			// lExpect100Continue1
			// 
			this.lExpect100Continue1.AutoSize = true;
			this.lExpect100Continue1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lExpect100Continue1.Location = new System.Drawing.Point(51, 144);
			this.lExpect100Continue1.Name = "lExpect100Continue1";
			this.lExpect100Continue1.Size = new System.Drawing.Size(398, 13);
			this.lExpect100Continue1.TabIndex = 10;
			this.lExpect100Continue1.Text = "Поведение 100-Continue описано в разделе 10.1.1 документа IETF RFC 2616.";
			// 
			// lExpect100Continue2
			// 
			this.lExpect100Continue2.AutoSize = true;
			this.lExpect100Continue2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lExpect100Continue2.Location = new System.Drawing.Point(51, 160);
			this.lExpect100Continue2.Name = "lExpect100Continue2";
			this.lExpect100Continue2.Size = new System.Drawing.Size(478, 13);
			this.lExpect100Continue2.TabIndex = 11;
			this.lExpect100Continue2.Text = "Отключение приводит к избыточному трафику, но необходимо на некоторых proxy серверах.";
			// 
			// lExpect100Continue3
			// 
			this.lExpect100Continue3.AutoSize = true;
			this.lExpect100Continue3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lExpect100Continue3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lExpect100Continue3.Location = new System.Drawing.Point(51, 176);
			this.lExpect100Continue3.Name = "lExpect100Continue3";
			this.lExpect100Continue3.Size = new System.Drawing.Size(548, 13);
			this.lExpect100Continue3.TabIndex = 12;
			this.lExpect100Continue3.Text = "Рекомендуется вместо отключения этого поведения качественнее настроить или заменить proxy сервер!";
			// 
			// btnClearSessions
			// 
			this.btnClearSessions.Location = new System.Drawing.Point(414, 10);
			this.btnClearSessions.Name = "btnClearSessions";
			this.btnClearSessions.Size = new System.Drawing.Size(186, 23);
			this.btnClearSessions.TabIndex = 13;
			this.btnClearSessions.Text = "Очистить запомненные сессии";
			this.btnClearSessions.UseVisualStyleBackColor = true;
			this.btnClearSessions.Click += new System.EventHandler(this.btnClearSessions_Click);
			// 
			// cbPreAuthenticate
			// 
			this.cbPreAuthenticate.AutoSize = true;
			this.cbPreAuthenticate.Location = new System.Drawing.Point(38, 216);
			this.cbPreAuthenticate.Name = "cbPreAuthenticate";
			this.cbPreAuthenticate.Size = new System.Drawing.Size(105, 17);
			this.cbPreAuthenticate.TabIndex = 14;
			this.cbPreAuthenticate.Text = "PreAuthenticate ";
			this.cbPreAuthenticate.UseVisualStyleBackColor = true;
			// 
			// lPreAuthenticate1
			// 
			this.lPreAuthenticate1.AutoSize = true;
			this.lPreAuthenticate1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lPreAuthenticate1.Location = new System.Drawing.Point(51, 236);
			this.lPreAuthenticate1.Name = "lPreAuthenticate1";
			this.lPreAuthenticate1.Size = new System.Drawing.Size(431, 13);
			this.lPreAuthenticate1.TabIndex = 15;
			this.lPreAuthenticate1.Text = "Отправлять сведения о проверке подлинности с каждым последующим запросом ";
			// 
			// lPreAuthenticate2
			// 
			this.lPreAuthenticate2.AutoSize = true;
			this.lPreAuthenticate2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lPreAuthenticate2.Location = new System.Drawing.Point(62, 252);
			this.lPreAuthenticate2.Name = "lPreAuthenticate2";
			this.lPreAuthenticate2.Size = new System.Drawing.Size(365, 13);
			this.lPreAuthenticate2.TabIndex = 16;
			this.lPreAuthenticate2.Text = "без ожидания запроса на проверку подлинности со стороны сервера.";
			// 
			// lPreAuthenticate3
			// 
			this.lPreAuthenticate3.AutoSize = true;
			this.lPreAuthenticate3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lPreAuthenticate3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lPreAuthenticate3.Location = new System.Drawing.Point(51, 268);
			this.lPreAuthenticate3.Name = "lPreAuthenticate3";
			this.lPreAuthenticate3.Size = new System.Drawing.Size(220, 13);
			this.lPreAuthenticate3.TabIndex = 17;
			this.lPreAuthenticate3.Text = "Требуется для некоторых proxy серверов.";
			// 
			// txtPortionSize
			// 
			this.txtPortionSize.Location = new System.Drawing.Point(257, 419);
			this.txtPortionSize.Name = "txtPortionSize";
			this.txtPortionSize.Size = new System.Drawing.Size(100, 20);
			this.txtPortionSize.TabIndex = 31;
			this.txtPortionSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtPortionSize.TextChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// txtTimeout
			// 
			this.txtTimeout.Location = new System.Drawing.Point(257, 390);
			this.txtTimeout.Name = "txtTimeout";
			this.txtTimeout.Size = new System.Drawing.Size(100, 20);
			this.txtTimeout.TabIndex = 30;
			this.txtTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtTimeout.TextChanged += new System.EventHandler(this.SomethingChanged);
			// 
			// lblPortionSizeValue
			// 
			this.lblPortionSizeValue.AutoSize = true;
			this.lblPortionSizeValue.Location = new System.Drawing.Point(363, 422);
			this.lblPortionSizeValue.Name = "lblPortionSizeValue";
			this.lblPortionSizeValue.Size = new System.Drawing.Size(30, 13);
			this.lblPortionSizeValue.TabIndex = 29;
			this.lblPortionSizeValue.Text = "байт";
			// 
			// lblTimeOutValue
			// 
			this.lblTimeOutValue.AutoSize = true;
			this.lblTimeOutValue.Location = new System.Drawing.Point(363, 393);
			this.lblTimeOutValue.Name = "lblTimeOutValue";
			this.lblTimeOutValue.Size = new System.Drawing.Size(28, 13);
			this.lblTimeOutValue.TabIndex = 28;
			this.lblTimeOutValue.Text = "сек.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(35, 422);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(218, 13);
			this.label1.TabIndex = 27;
			this.label1.Text = "Размер передаваемой порции вложения:";
			// 
			// lblTimeout
			// 
			this.lblTimeout.AutoSize = true;
			this.lblTimeout.Location = new System.Drawing.Point(35, 393);
			this.lblTimeout.Name = "lblTimeout";
			this.lblTimeout.Size = new System.Drawing.Size(192, 13);
			this.lblTimeout.TabIndex = 26;
			this.lblTimeout.Text = "Время ожидания ответа от сервера:";
			// 
			// cbUseUnsafeHeaderParsing
			// 
			this.cbUseUnsafeHeaderParsing.AutoSize = true;
			this.cbUseUnsafeHeaderParsing.Location = new System.Drawing.Point(38, 306);
			this.cbUseUnsafeHeaderParsing.Name = "cbUseUnsafeHeaderParsing";
			this.cbUseUnsafeHeaderParsing.Size = new System.Drawing.Size(149, 17);
			this.cbUseUnsafeHeaderParsing.TabIndex = 32;
			this.cbUseUnsafeHeaderParsing.Text = "UseUnsafeHeaderParsing";
			this.cbUseUnsafeHeaderParsing.UseVisualStyleBackColor = true;
			// 
			// lUseUnsafeHeaderParsing1
			// 
			this.lUseUnsafeHeaderParsing1.AutoSize = true;
			this.lUseUnsafeHeaderParsing1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lUseUnsafeHeaderParsing1.Location = new System.Drawing.Point(51, 326);
			this.lUseUnsafeHeaderParsing1.Name = "lUseUnsafeHeaderParsing1";
			this.lUseUnsafeHeaderParsing1.Size = new System.Drawing.Size(329, 13);
			this.lUseUnsafeHeaderParsing1.TabIndex = 33;
			this.lUseUnsafeHeaderParsing1.Text = "Включает игнорирование ошибок проверки при анализе HTTP.";
			// 
			// lUseUnsafeHeaderParsing2
			// 
			this.lUseUnsafeHeaderParsing2.AutoSize = true;
			this.lUseUnsafeHeaderParsing2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lUseUnsafeHeaderParsing2.Location = new System.Drawing.Point(51, 342);
			this.lUseUnsafeHeaderParsing2.Name = "lUseUnsafeHeaderParsing2";
			this.lUseUnsafeHeaderParsing2.Size = new System.Drawing.Size(201, 13);
			this.lUseUnsafeHeaderParsing2.TabIndex = 34;
			this.lUseUnsafeHeaderParsing2.Text = "Оказывает влияние на безопасность.";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.label2.Location = new System.Drawing.Point(51, 358);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(466, 13);
			this.label2.TabIndex = 35;
			this.label2.Text = "Следует использовать, если требуется обеспечить обратную совместимость с сервером.";
			// 
			// lExpect100Continue
			// 
			this.lExpect100Continue.AutoSize = true;
			this.lExpect100Continue.Enabled = false;
			this.lExpect100Continue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lExpect100Continue.Location = new System.Drawing.Point(463, 127);
			this.lExpect100Continue.Name = "lExpect100Continue";
			this.lExpect100Continue.Size = new System.Drawing.Size(136, 13);
			this.lExpect100Continue.TabIndex = 36;
			this.lExpect100Continue.Text = "(по умолчанию включено)";
			// 
			// lPreAuthenticate
			// 
			this.lPreAuthenticate.AutoSize = true;
			this.lPreAuthenticate.Enabled = false;
			this.lPreAuthenticate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lPreAuthenticate.Location = new System.Drawing.Point(463, 217);
			this.lPreAuthenticate.Name = "lPreAuthenticate";
			this.lPreAuthenticate.Size = new System.Drawing.Size(141, 13);
			this.lPreAuthenticate.TabIndex = 37;
			this.lPreAuthenticate.Text = "(по умолчанию отключено)";
			// 
			// lUseUnsafeHeaderParsing
			// 
			this.lUseUnsafeHeaderParsing.AutoSize = true;
			this.lUseUnsafeHeaderParsing.Enabled = false;
			this.lUseUnsafeHeaderParsing.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lUseUnsafeHeaderParsing.Location = new System.Drawing.Point(463, 307);
			this.lUseUnsafeHeaderParsing.Name = "lUseUnsafeHeaderParsing";
			this.lUseUnsafeHeaderParsing.Size = new System.Drawing.Size(141, 13);
			this.lUseUnsafeHeaderParsing.TabIndex = 38;
			this.lUseUnsafeHeaderParsing.Text = "(по умолчанию отключено)";
			// 
			// lTimeout
			// 
			this.lTimeout.AutoSize = true;
			this.lTimeout.Enabled = false;
			this.lTimeout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lTimeout.Location = new System.Drawing.Point(463, 393);
			this.lTimeout.Name = "lTimeout";
			this.lTimeout.Size = new System.Drawing.Size(105, 13);
			this.lTimeout.TabIndex = 39;
			this.lTimeout.Text = "(по умолчанию 100)";
			// 
			// lPortionSize
			// 
			this.lPortionSize.AutoSize = true;
			this.lPortionSize.Enabled = false;
			this.lPortionSize.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lPortionSize.Location = new System.Drawing.Point(463, 422);
			this.lPortionSize.Name = "lPortionSize";
			this.lPortionSize.Size = new System.Drawing.Size(117, 13);
			this.lPortionSize.TabIndex = 40;
			this.lPortionSize.Text = "(по умолчанию 65535)";
			// 
			// cbTraceNetwork
			// 
			this.cbTraceNetwork.AutoSize = true;
			this.cbTraceNetwork.Location = new System.Drawing.Point(26, 463);
			this.cbTraceNetwork.Name = "cbTraceNetwork";
			this.cbTraceNetwork.Size = new System.Drawing.Size(334, 17);
			this.cbTraceNetwork.TabIndex = 41;
			this.cbTraceNetwork.Text = "Фиксировать обмен информации по сети в журнале работы";
			this.cbTraceNetwork.UseVisualStyleBackColor = true;
			// 
			// linkLabelLoggingPrompt
			// 
			this.linkLabelLoggingPrompt.AutoSize = true;
			this.linkLabelLoggingPrompt.Location = new System.Drawing.Point(354, 464);
			this.linkLabelLoggingPrompt.Name = "linkLabelLoggingPrompt";
			this.linkLabelLoggingPrompt.Size = new System.Drawing.Size(148, 13);
			this.linkLabelLoggingPrompt.TabIndex = 42;
			this.linkLabelLoggingPrompt.TabStop = true;
			this.linkLabelLoggingPrompt.Text = "( только для тестирования )";
			this.linkLabelLoggingPrompt.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLoggingPrompt_LinkClicked);
			// 
			// cbUseEmbeddedXpsViewer
			// 
			this.cbUseEmbeddedXpsViewer.AutoSize = true;
			this.cbUseEmbeddedXpsViewer.Location = new System.Drawing.Point(26, 494);
			this.cbUseEmbeddedXpsViewer.Name = "cbUseEmbeddedXpsViewer";
			this.cbUseEmbeddedXpsViewer.Size = new System.Drawing.Size(379, 17);
			this.cbUseEmbeddedXpsViewer.TabIndex = 43;
			this.cbUseEmbeddedXpsViewer.Text = "Использовать для просмотра XPS документов встроенную програму";
			this.cbUseEmbeddedXpsViewer.UseVisualStyleBackColor = true;
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(612, 561);
			this.Controls.Add(this.cbUseEmbeddedXpsViewer);
			this.Controls.Add(this.linkLabelLoggingPrompt);
			this.Controls.Add(this.cbTraceNetwork);
			this.Controls.Add(this.lPortionSize);
			this.Controls.Add(this.lTimeout);
			this.Controls.Add(this.lUseUnsafeHeaderParsing);
			this.Controls.Add(this.lPreAuthenticate);
			this.Controls.Add(this.lExpect100Continue);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lUseUnsafeHeaderParsing2);
			this.Controls.Add(this.lUseUnsafeHeaderParsing1);
			this.Controls.Add(this.cbUseUnsafeHeaderParsing);
			this.Controls.Add(this.txtPortionSize);
			this.Controls.Add(this.txtTimeout);
			this.Controls.Add(this.lblPortionSizeValue);
			this.Controls.Add(this.lblTimeOutValue);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblTimeout);
			this.Controls.Add(this.lPreAuthenticate3);
			this.Controls.Add(this.lPreAuthenticate2);
			this.Controls.Add(this.lPreAuthenticate1);
			this.Controls.Add(this.cbPreAuthenticate);
			this.Controls.Add(this.btnClearSessions);
			this.Controls.Add(this.lExpect100Continue3);
			this.Controls.Add(this.lExpect100Continue2);
			this.Controls.Add(this.lExpect100Continue1);
			this.Controls.Add(this.cbExpect100Continue);
			this.Controls.Add(this.lPasswordPrompt);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbStoreCredentials);
			this.Controls.Add(this.txtProxyPassword);
			this.Controls.Add(this.txtProxyLogin);
			this.Controls.Add(this.lProxyPassword);
			this.Controls.Add(this.lProxyLogin);
			this.Controls.Add(this.lProxyParams);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройки соединения c интернетом для компонентов КриптоВеб";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
