/*
 * Shows one service document read-only and decides whether the sign button may appear. DataLoad
 * copies the document fields into the controls, parses the signatures XML into signatureList,
 * looks up each signer through home and then re-evaluates the button. The ReadOnly setter also
 * re-evaluates the button, so the button reflects whichever of the two ran last. home must be set
 * before DataLoad is called for a document that has signatures, because each signature row is
 * built from a user fetched through it.
 */
using System;
using System.Windows.Forms;
using NORROTO;
using NORROTO.Mock;

namespace GALRIRIX.Document.UI
{
    /// <summary>
    /// Base form of a service document: type, subject, recipient, sending date, text, the letter it
    /// belongs to and its signatures. The derived form wires the letter link, the signature list
    /// and the buttons, and sets home and canSignDocument. "Подписать" shows only for a document
    /// that asks for a signature and is not signed yet, while signing is allowed and the form is
    /// not read-only.
    /// </summary>
    public class Properties : Form
    {
        protected IHomeBase home;
        protected IDocument document;
        protected ISignatureList signatureList;
        /// <summary>
        /// Read only inside SetButtonSign, so a change made later shows only on the next DataLoad
        /// or ReadOnly set.
        /// </summary>
        protected bool canSignDocument = true;
        private bool readOnly;

        protected Label labelType;
        protected TextBox textSubject;
        protected TextBox textTo;
        protected TextBox textDateSent;
        protected TextBox textBody;
        protected LinkLabel linklabelLetter;
        protected ListBox listboxSignature;
        protected Button buttonSign;
        protected Button buttonClose;
        private Label labelSubject;
        private Label labelTo;
        private Label labelDateSent;
        private Label labelLetter;
        private Label labelSignature;

        public Properties()
        {
            InitializeComponent();
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            // Setting it re-evaluates the button at once. Before any DataLoad the document is
            // null, so the button stays hidden.
            set { readOnly = value; SetButtonSign(); }
        }

        public void DataLoad(IDocument doc)
        {
            document = doc;
            labelType.Text = doc.ReadableType;
            textSubject.Text = doc.Subject;
            textTo.Text = doc.NameTo;
            // A missing date leaves the box empty. Otherwise it shows the date and the time in the
            // current culture's short formats, joined by a space.
            textDateSent.Text = doc.DateSent == null ? "" :
                string.Format("{0} {1}", doc.DateSent.Value.ToShortDateString(), doc.DateSent.Value.ToShortTimeString());
            textBody.Text = doc.Body;
            // With no letter the link is empty and disabled, so it cannot be clicked.
            linklabelLetter.Text = doc.Letter == null ? "" : string.Format("№ {0} {1}", doc.Letter.id_Message, doc.Letter.Subject);
            linklabelLetter.Enabled = doc.Letter != null;

            // Kept in a field so the derived form can reach the parsed signatures. The list box is
            // cleared first so that a second DataLoad does not append to the earlier rows.
            signatureList = SignatureList.ParseXmlString(doc.SignaturesXml);
            listboxSignature.Items.Clear();
            foreach (ISignature sign in signatureList.Signatures)
            {
                // home must implement IGetInSessionHome. Each row gives the user name, the
                // client's global name, the INN and then the signature time.
                IUser us = ((IGetInSessionHome)home).GetUserInSession(sign.UserId);
                listboxSignature.Items.Add(string.Format("{0}, {1}, {2} {3}", us.UserName, us.Client.GlobalName, us.Client.INN, sign.Time));
            }
            SetButtonSign();
        }

        private void SetButtonSign()
        {
            buttonSign.Visible = document != null && document.ToSign && !document.Signed && canSignDocument && !readOnly;
        }

        private void InitializeComponent()
        {
            this.labelType = new System.Windows.Forms.Label();
            this.labelSubject = new System.Windows.Forms.Label();
            this.textSubject = new System.Windows.Forms.TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.textTo = new System.Windows.Forms.TextBox();
            this.labelDateSent = new System.Windows.Forms.Label();
            this.textDateSent = new System.Windows.Forms.TextBox();
            this.labelLetter = new System.Windows.Forms.Label();
            this.linklabelLetter = new System.Windows.Forms.LinkLabel();
            this.textBody = new System.Windows.Forms.TextBox();
            this.labelSignature = new System.Windows.Forms.Label();
            this.listboxSignature = new System.Windows.Forms.ListBox();
            this.buttonSign = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelType.Location = new System.Drawing.Point(12, 9);
            this.labelType.Name = "labelType";
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(12, 38);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Text = "Тема:";
            // 
            // textSubject
            // 
            this.textSubject.Location = new System.Drawing.Point(110, 35);
            this.textSubject.Name = "textSubject";
            this.textSubject.ReadOnly = true;
            this.textSubject.Size = new System.Drawing.Size(370, 20);
            this.textSubject.TabIndex = 0;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(12, 64);
            this.labelTo.Name = "labelTo";
            this.labelTo.Text = "Получатель:";
            // 
            // textTo
            // 
            this.textTo.Location = new System.Drawing.Point(110, 61);
            this.textTo.Name = "textTo";
            this.textTo.ReadOnly = true;
            this.textTo.Size = new System.Drawing.Size(370, 20);
            this.textTo.TabIndex = 1;
            // 
            // labelDateSent
            // 
            this.labelDateSent.AutoSize = true;
            this.labelDateSent.Location = new System.Drawing.Point(12, 90);
            this.labelDateSent.Name = "labelDateSent";
            this.labelDateSent.Text = "Отправлен:";
            // 
            // textDateSent
            // 
            this.textDateSent.Location = new System.Drawing.Point(110, 87);
            this.textDateSent.Name = "textDateSent";
            this.textDateSent.ReadOnly = true;
            this.textDateSent.Size = new System.Drawing.Size(150, 20);
            this.textDateSent.TabIndex = 2;
            // 
            // labelLetter
            // 
            this.labelLetter.AutoSize = true;
            this.labelLetter.Location = new System.Drawing.Point(12, 116);
            this.labelLetter.Name = "labelLetter";
            this.labelLetter.Text = "Сообщение:";
            // 
            // linklabelLetter
            // 
            this.linklabelLetter.AutoSize = true;
            this.linklabelLetter.Location = new System.Drawing.Point(107, 116);
            this.linklabelLetter.Name = "linklabelLetter";
            this.linklabelLetter.TabIndex = 3;
            // 
            // textBody
            // 
            this.textBody.Location = new System.Drawing.Point(15, 139);
            this.textBody.Multiline = true;
            this.textBody.Name = "textBody";
            this.textBody.ReadOnly = true;
            this.textBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBody.Size = new System.Drawing.Size(465, 120);
            this.textBody.TabIndex = 4;
            // 
            // labelSignature
            // 
            this.labelSignature.AutoSize = true;
            this.labelSignature.Location = new System.Drawing.Point(12, 266);
            this.labelSignature.Name = "labelSignature";
            this.labelSignature.Text = "Подписи:";
            // 
            // listboxSignature
            // 
            this.listboxSignature.Location = new System.Drawing.Point(15, 284);
            this.listboxSignature.Name = "listboxSignature";
            this.listboxSignature.Size = new System.Drawing.Size(465, 82);
            this.listboxSignature.TabIndex = 5;
            // 
            // buttonSign
            // 
            this.buttonSign.Location = new System.Drawing.Point(274, 376);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(110, 23);
            this.buttonSign.TabIndex = 6;
            this.buttonSign.Text = "Подписать";
            this.buttonSign.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(390, 376);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // Properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(492, 411);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelSubject);
            this.Controls.Add(this.textSubject);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.textTo);
            this.Controls.Add(this.labelDateSent);
            this.Controls.Add(this.textDateSent);
            this.Controls.Add(this.labelLetter);
            this.Controls.Add(this.linklabelLetter);
            this.Controls.Add(this.textBody);
            this.Controls.Add(this.labelSignature);
            this.Controls.Add(this.listboxSignature);
            this.Controls.Add(this.buttonSign);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Служебный документ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
