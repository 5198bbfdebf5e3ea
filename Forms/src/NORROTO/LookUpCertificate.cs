/*
 * User control that shows one X509 certificate as client and user texts read from its Subject,
 * plus its expiry date. DataLoad fills the labels and stores the certificate, and DataSave hands
 * the stored certificate back. The select link opens FormAutentification in select-only mode over
 * the personal certificates that have private keys, then reloads on OK. The show link opens the
 * system certificate viewer. SetSomethingChanged hooks a handler to the label texts, so the owner
 * is notified when a different certificate is loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;
using System.Collections;

using GALRIRIX.Common;

using NORROTO.NHiber;
using NORROTO.NHiber.Util;

namespace NORROTO
{
    public class LookUpCertificate : System.Windows.Forms.UserControl
    {
        private X509Certificate2 certificate;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel lnkShowCert;
        private System.Windows.Forms.Label lblNotAfter;
        private System.Windows.Forms.Label lblClient;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Panel panelCertificate;
        private System.Windows.Forms.LinkLabel lnkSelectCert;


        /// <summary>
        /// Labels are repositioned after InitializeComponent. lblUser's top is client top + height
        /// + 7 - 9; with a 13-pixel client label that gives 4 + 13 - 2 = 15.
        /// </summary>
        public LookUpCertificate()
        {
            InitializeComponent();
            lblClient.Location = new System.Drawing.Point(5, 4);
            lblNotAfter.Location = new System.Drawing.Point(lblNotAfter.Location.X, 4);
            lblUser.Location = new System.Drawing.Point(6, lblClient.Location.Y + lblClient.Height + 7 - 9);
        }

        #region Работа с данными

        /// <summary>
        /// Загрузка данных базового класса в диалог
        /// </summary>     
        public void DataLoad(X509Certificate2 cert)
        {
            // A null certificate is ignored, so the stored certificate and labels keep their
            // previous values.
            if (cert != null)
            {
                certificate = cert;

                lblNotAfter.Text = string.Format("(срок действия до {0})", certificate.NotAfter.ToShortDateString());
                lblClient.Text = CertificateInfo.GetReadableClient(cert.Subject);
                lblUser.Text = CertificateInfo.GetReadableUser(cert.Subject);

            }
        }


        /// <summary>
        /// Выгрузка данных из диалога в базовый класс
        /// </summary>
        public void DataSave(ref X509Certificate2 cert)
        {
            // Returns whatever DataLoad last stored, or null if nothing was ever loaded.
            cert = certificate;
        }
               
        /// <summary>
        /// Each call adds another subscription, so calling it twice makes the handler fire twice
        /// per text change.
        /// </summary>
        public void SetSomethingChanged(EventHandler SomethingChanged)
        {
            lblClient.TextChanged += SomethingChanged;
            lblUser.TextChanged += SomethingChanged;
            lblNotAfter.TextChanged += SomethingChanged;
        }

        public bool IsSelectedCertificate
        {
            get { return certificate != null; }
        }

        #endregion Работа с данными

        #region Обработчики событий контролов

        private void lblClient_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the expiry label directly after the client label as its auto-sized width
            // changes.
            lblNotAfter.Location = new System.Drawing.Point(lblClient.Location.X + lblClient.Width, lblNotAfter.Location.Y);
        }

        private void lnkShowCert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no certificate, nothing is shown; the control's Handle serves as the owner
            // window.
            X509Certificate2 cert = certificate;
            if (cert != null)
                X509Certificate2UI.DisplayCertificate(cert, Handle);
        
        }

        private void lnkSelectCert_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The current certificate and the candidate list go into the dialog, and settings
            // cannot be opened from it.
            IEnumerable<X509Certificate2> cert = Cryptography.Instance.GetPersonalCertificatesWithPrivateKey();
            FormAutentification autentification = new FormAutentification(Handle);
            autentification.DataLoad(certificate, cert, string.Empty);
            autentification.SetOnlySelectCertificate(); 
            autentification.CanOpenSettings = false;
            autentification.ShowDialog();
            // DialogResult here is a nullable bool. On OK, DataSave writes the chosen certificate
            // into the field, the password is discarded, and DataLoad refreshes the labels.
            if (autentification.DialogResult.Value)
            {
                string pass ="";
                autentification.DataSave(ref certificate, ref pass);
                DataLoad(certificate);
            }
        }
        #endregion Обработчики событий контролов

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lnkShowCert = new System.Windows.Forms.LinkLabel();
            this.lblNotAfter = new System.Windows.Forms.Label();
            this.lblClient = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.panelCertificate = new System.Windows.Forms.Panel();
            this.lnkSelectCert = new System.Windows.Forms.LinkLabel();
            this.panelCertificate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkShowCert
            // 
            this.lnkShowCert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lnkShowCert.AutoSize = true;
            this.lnkShowCert.Location = new System.Drawing.Point(323, 22);
            this.lnkShowCert.Name = "lnkShowCert";
            this.lnkShowCert.Size = new System.Drawing.Size(76, 13);
            this.lnkShowCert.TabIndex = 15;
            this.lnkShowCert.TabStop = true;
            this.lnkShowCert.Text = "Просмотреть \r";
            this.lnkShowCert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowCert_LinkClicked);
            // 
            // lblNotAfter
            // 
            this.lblNotAfter.AutoSize = true;
            this.lblNotAfter.Location = new System.Drawing.Point(151, 4);
            this.lblNotAfter.Name = "lblNotAfter";
            this.lblNotAfter.Size = new System.Drawing.Size(0, 13);
            this.lblNotAfter.TabIndex = 2;
            // 
            // lblClient
            // 
            this.lblClient.AutoSize = true;
            this.lblClient.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblClient.Location = new System.Drawing.Point(5, 4);
            this.lblClient.Name = "lblClient";
            this.lblClient.Size = new System.Drawing.Size(0, 13);
            this.lblClient.TabIndex = 0;
            this.lblClient.SizeChanged += new System.EventHandler(this.lblClient_SizeChanged);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUser.ForeColor = System.Drawing.Color.Gray;
            this.lblUser.Location = new System.Drawing.Point(6, 18);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(0, 11);
            this.lblUser.TabIndex = 1;
            // 
            // panelCertificate
            // 
            this.panelCertificate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelCertificate.BackColor = System.Drawing.SystemColors.Window;
            this.panelCertificate.Controls.Add(this.lblNotAfter);
            this.panelCertificate.Controls.Add(this.lblUser);
            this.panelCertificate.Controls.Add(this.lblClient);
            this.panelCertificate.Location = new System.Drawing.Point(0, 4);
            this.panelCertificate.Name = "panelCertificate";
            this.panelCertificate.Size = new System.Drawing.Size(317, 34);
            this.panelCertificate.TabIndex = 14;
            // 
            // lnkSelectCert
            // 
            this.lnkSelectCert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lnkSelectCert.AutoSize = true;
            this.lnkSelectCert.Location = new System.Drawing.Point(323, 4);
            this.lnkSelectCert.Name = "lnkSelectCert";
            this.lnkSelectCert.Size = new System.Drawing.Size(59, 13);
            this.lnkSelectCert.TabIndex = 13;
            this.lnkSelectCert.TabStop = true;
            this.lnkSelectCert.Text = "Сменить…";
            this.lnkSelectCert.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSelectCert_LinkClicked);
            // 
            // LookUpCertificate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkShowCert);
            this.Controls.Add(this.panelCertificate);
            this.Controls.Add(this.lnkSelectCert);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "LookUpCertificate";
            this.Size = new System.Drawing.Size(403, 42);
            this.panelCertificate.ResumeLayout(false);
            this.panelCertificate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
