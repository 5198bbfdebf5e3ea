/*
 * Shows a modal WinForms dialog that asks the user to confirm installing an X509 certificate into
 * either the personal store or the trusted root store. Confirm creates the form, and DataLoad
 * fills the details box with the subject, issuer, serial number, thumbprint and validity dates,
 * and sets the store wording. ShowDialog then returns Yes from the first button, or Cancel from
 * the second button or the Escape key. The certificate kept by DataLoad is reopened in the system
 * viewer when the link is clicked.
 */
namespace NORROTO.ActiveX
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;

    using Log = log4net.ILog;
    using LogManager = log4net.LogManager;

    public class InstallCertConfirm : Form
    {
        private X509Certificate2 certificate;

        public StoreName StoreName { get; private set; }

        /// <summary>
        /// Text shorter than len - 3 is returned unchanged. Longer text keeps its first len - 3
        /// characters plus " ..", so with len 45 a 60-character subject becomes 42 characters plus
        /// the suffix.
        /// </summary>
        private string TrimText(int len, string txt)
        {
            if (txt.Length < len - 3)
                return txt;

            return txt.Substring(0, len - 3) + " ..";
        }

        public void DataLoad(X509Certificate2 cert, StoreName sname)
        {
            certificate = cert;
            StringBuilder b = new StringBuilder();
            int TXT_LEN = 45;
            b.AppendLine(string.Format("Субъект :       {0}", TrimText(TXT_LEN, cert.Subject)));
            b.AppendLine(string.Format("Издатель:       {0}", TrimText(TXT_LEN, cert.Issuer)));
            b.AppendLine(string.Format("Серийный номер: {0}", cert.SerialNumber));
            b.AppendLine(string.Format("Отпечаток:      {0}", cert.Thumbprint));
            b.AppendLine();
            b.Append(string.Format("Действителен с {0} по {1}", cert.NotBefore.ToLongDateString(), cert.NotAfter.ToLongDateString()));
            txtCertParams.Text = b.ToString();

            // Any store other than My is treated as Root, so StoreName only ever holds these two
            // values.
            if (StoreName.My == sname)
            {
                StoreName = StoreName.My;
                lFooterStoreName.Text = "ЛИЧНОГО сертификата";
            }
            else
            {
                StoreName = StoreName.Root;
                lFooterStoreName.Text = "сертификата ДОВЕРЕННОГО КОРНЕВОГО ЦЕНТРА сертификации";
            }
        }

        public static DialogResult Confirm(X509Certificate2 cert, StoreName sname)
        {
            // The using block disposes the form once ShowDialog returns, because a form closed
            // after a modal ShowDialog is not disposed automatically.
            using (InstallCertConfirm icc = new InstallCertConfirm())
            {
                icc.DataLoad(cert, sname);
                return icc.ShowDialog();
            }
        }

        private void linkCertificate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the certificate stored by DataLoad.
            X509Certificate2UI.DisplayCertificate(certificate);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private Label lHeadPrefix;
        private LinkLabel linkCertificate;
        private Label lHeadPostfix;
        private TextBox txtCertParams;
        private Label lFooter1;
        private Button btnYes;
        private Button btnNo;
        private Label lFooter2;
        private Label lFooterStoreName;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallCertConfirm));
            lHeadPrefix = new Label();
            linkCertificate = new LinkLabel();
            lHeadPostfix = new Label();
            txtCertParams = new TextBox();
            lFooter1 = new Label();
            btnYes = new Button();
            btnNo = new Button();
            lFooter2 = new Label();
            lFooterStoreName = new Label();
            SuspendLayout();
            // 
            // lHeadPrefix
            // 
            lHeadPrefix.AutoSize = true;
            lHeadPrefix.Location = new Point(12, 20);
            lHeadPrefix.Name = "lHeadPrefix";
            lHeadPrefix.Size = new Size(197, 13);
            lHeadPrefix.TabIndex = 0;
            lHeadPrefix.Text = "Вы действительно хотите установить";
            // 
            // linkCertificate
            // 
            linkCertificate.AutoSize = true;
            linkCertificate.Location = new Point(206, 20);
            linkCertificate.Name = "linkCertificate";
            linkCertificate.Size = new Size(67, 13);
            linkCertificate.TabIndex = 1;
            linkCertificate.TabStop = true;
            linkCertificate.Text = "сертификат";
            linkCertificate.LinkClicked += new LinkLabelLinkClickedEventHandler(linkCertificate_LinkClicked);
            // 
            // lHeadPostfix
            // 
            lHeadPostfix.AutoSize = true;
            lHeadPostfix.Location = new Point(271, 20);
            lHeadPostfix.Name = "lHeadPostfix";
            lHeadPostfix.Size = new Size(85, 13);
            lHeadPostfix.TabIndex = 2;
            lHeadPostfix.Text = "с параметрами";
            // 
            // txtCertParams
            // 
            txtCertParams.BackColor = SystemColors.Control;
            txtCertParams.BorderStyle = BorderStyle.None;
            txtCertParams.Font = new Font("Courier New", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(204)));
            txtCertParams.Location = new Point(26, 42);
            txtCertParams.Multiline = true;
            txtCertParams.Name = "txtCertParams";
            txtCertParams.ReadOnly = true;
            txtCertParams.Size = new Size(457, 93);
            txtCertParams.TabIndex = 3;
            txtCertParams.Text = "Субъект:        \r\nПоставщик:      \r\nСерийный номер: \r\nОтпечаток:      \r\n\r\nДействителен с по ";
            // 
            // lFooter1
            // 
            lFooter1.AutoSize = true;
            lFooter1.Location = new Point(12, 136);
            lFooter1.Name = "lFooter1";
            lFooter1.Size = new Size(65, 13);
            lFooter1.TabIndex = 4;
            lFooter1.Text = "в качестве ";
            // 
            // btnYes
            // 
            btnYes.DialogResult = DialogResult.Yes;
            btnYes.Location = new Point(357, 193);
            btnYes.Name = "btnYes";
            btnYes.Size = new Size(75, 23);
            btnYes.TabIndex = 5;
            btnYes.Text = "Да";
            btnYes.UseVisualStyleBackColor = true;
            // 
            // btnNo
            // 
            btnNo.DialogResult = DialogResult.Cancel;
            btnNo.Location = new Point(438, 193);
            btnNo.Name = "btnNo";
            btnNo.Size = new Size(75, 23);
            btnNo.TabIndex = 6;
            btnNo.Text = "Нет";
            btnNo.UseVisualStyleBackColor = true;
            // 
            // lFooter2
            // 
            lFooter2.AutoSize = true;
            lFooter2.Location = new Point(206, 172);
            lFooter2.Name = "lFooter2";
            lFooter2.Size = new Size(156, 13);
            lFooter2.TabIndex = 7;
            lFooter2.Text = "для текущего пользователя?";
            // 
            // lFooterStoreName
            // 
            lFooterStoreName.AutoSize = true;
            lFooterStoreName.Location = new Point(75, 154);
            lFooterStoreName.Name = "lFooterStoreName";
            lFooterStoreName.Size = new Size(130, 13);
            lFooterStoreName.TabIndex = 8;
            lFooterStoreName.Text = "ЛИЧНОГО сертификата";
            // 
            // InstallCertConfirm
            // 
            AcceptButton = btnYes;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnNo;
            ClientSize = new Size(525, 228);
            Controls.Add(lFooterStoreName);
            Controls.Add(lFooter2);
            Controls.Add(btnNo);
            Controls.Add(btnYes);
            Controls.Add(lFooter1);
            Controls.Add(txtCertParams);
            Controls.Add(lHeadPostfix);
            Controls.Add(linkCertificate);
            Controls.Add(lHeadPrefix);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InstallCertConfirm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Подтверждение установки сертификата на локальном компьютере пользователя";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public InstallCertConfirm()
        {
            // The controls must exist before DataLoad writes to txtCertParams and
            // lFooterStoreName.
            InitializeComponent();
        }
    }
}
