/*
 * Hosts an HTML invoice editor in an embedded browser and exposes the form itself to the page's
 * scripts. DataLoad must run before the form loads. On Load the form opens a local HTML page; once
 * that page finishes loading, it passes the sender, contacts and certificate body to the page's
 * initInvoice script. Subclasses wire the OK button and the participant-id delegate. The data flow
 * needs GetUserBuyer, then GenerateFileName, then GenerateInvoiceXml, because each step reads
 * fields that the previous one sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORROTO;
using GALRIRIX.Common;
using System.IO;
using System.Reflection;
using NORROTO.FO;

namespace GALRIRIX.FormInvoice.UI
{
    public partial class Properties : Form
    {
        #region vars

        protected static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Properties));

        /// <summary>
        /// Holds the XML returned by the page, after GenerateInvoiceXml has put the sender and
        /// buyer participant ids into it.
        /// </summary>
        protected string documentXml;

        protected IUser user_from;
        protected IUser user_to;
        protected System.Collections.IList contacts;
        protected System.Collections.IList users_diadoc;
        protected ICertificate diadocCertificate;

        /// <summary>
        /// Set only by GenerateFileName; until it runs they are null, and GenerateInvoiceXml then
        /// leaves the id attributes empty.
        /// </summary>
        private string from_idFnsParticipant;
        private string to_idFnsParticipant;

        #endregion

        protected WebBrowser webDocument
        {
            get { return this.wbDocument; }
        }

        public Properties()
        {
            InitializeComponent();

            // Lets scripts in the loaded page call this form's public members.
            this.wbDocument.ObjectForScripting = this;
        }

        internal GetIdFnsParticipant delegateGetIdFnsParticipant;
        /// <summary>
        /// Returns the participant id of the given economic member; problems are reported through
        /// the error string.
        /// </summary>
        public delegate string GetIdFnsParticipant(IUser user, IEconomicMember em, ref string error);
        protected void SetGetIdFnsParticipantDelegate(GetIdFnsParticipant d)
        {
            this.delegateGetIdFnsParticipant = d;
        }
        protected void SetButtonOKClick(EventHandler handler)
        {
            this.btnOK.Click += handler;
        }

        public void DataLoad(IUser _sender, System.Collections.IList _contacts, ICertificate _diadocCertificate)
        {
            this.user_from = _sender;
            this.contacts = _contacts;
            this.diadocCertificate = _diadocCertificate;
            // Fetched once here and later handed to the page as the ContactsList.
            this.users_diadoc = UserFO.GetUserForDiadoc();            
        }

        private void LoadHTML(object sender, EventArgs e)
        {
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            string url = string.Format("file:///{0}\\dochtml\\new_invoice.html", path);
            log.Debug("url= " + url);
            this.wbDocument.Navigate(url);
        }

        private void OnDocumentComplete(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            UserInfo userInfo = new UserInfo(this.user_from);
            Contacts contacts_ = new Contacts(this.contacts);
            
            ContactsSource cs = new ContactsSource(this.contacts);
            ContactsList cl = new ContactsList(this.users_diadoc);
            // Reads diadocCertificate.Body, so DataLoad must have supplied a certificate. The
            // argument order must match the parameters of initInvoice in the page.
            this.wbDocument.Document.InvokeScript("initInvoice", new object[] { userInfo, contacts_, cs, cl, this.diadocCertificate.Body });
        }
        
        private string ReadFile(string name)
        {
            // The name is a manifest resource name of this assembly; an unknown name throws.
            Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
            if (s == null)
            {
                throw new Exception("can not view document");
            }

            StreamReader sr = new StreamReader(s);
            return sr.ReadToEnd();
        }

        protected bool GenerateInvoiceXml(string fileName)
        {
            // A null result from the script means the page could not build the document.
            object res = this.wbDocument.Document.InvokeScript("getInvoiceXML", new object[] { fileName });

            if (res == null)
            {
                Alert.Warning(this, "Неудалось сформировать документ!");
                return false;
            }

            this.documentXml = res.ToString();
            // Only attributes that are exactly empty get the ids computed by GenerateFileName;
            // attributes that already hold a value are left as they are.
            this.documentXml = this.documentXml.Replace("ИдОтпр=\"\"", string.Format("ИдОтпр=\"{0}\"", from_idFnsParticipant));
            this.documentXml = this.documentXml.Replace("ИдПок=\"\"", string.Format("ИдПок=\"{0}\"", to_idFnsParticipant));

            return true;
        }

        protected void GetUserBuyer()
        {
            object buyer_ = this.wbDocument.Document.InvokeScript("getBuyer");
            // The object returned by the script has no static type, so title_code is read through
            // a late-bound property get.
            string title_code = (string)buyer_.GetType().InvokeMember("title_code",
                                    System.Reflection.BindingFlags.GetProperty, null,
                                    buyer_, new Object[] { });


            System.Collections.IList users = UserFO.GetUserForDiadoc(title_code);
            // The first matching user becomes the buyer; with no match user_to stays null, and
            // GenerateFileName rejects that.
            this.user_to = (users != null && users.Count > 0) ? users[0] as IUser : null;
        }

        protected string GetSubject()
        {
            object invoice_num = this.wbDocument.Document.InvokeScript("getNumber");
            object invoice_date = this.wbDocument.Document.InvokeScript("getDate");

            // Missing parts are dropped, so number 15 with no date gives "Счет-фактура №15".
            string invoice_num_ = invoice_num != null ? string.Format(" №{0}", invoice_num.ToString()) : "";
            string invoice_date_ = invoice_date != null ? string.Format(" от {0}", invoice_date.ToString()) :"";

            return string.Format("Счет-фактура{0}{1}", invoice_num_, invoice_date_);
        }
        
        protected string GenerateFileName()
        {
            string error = null;
            if (this.user_to == null)
            {
                Alert.Warning(this, "Отправка счет-фактуры невозможна!\r\nПокупатель не найден");
                return string.Empty;
            }
            // Both lookups act as the sender and share one error variable; a non-empty error after
            // them stops the file name.
            this.from_idFnsParticipant = this.delegateGetIdFnsParticipant(this.user_from, this.user_from.Client, ref error);
            this.to_idFnsParticipant = this.delegateGetIdFnsParticipant(this.user_from, this.user_to.Client, ref error);

            if (!string.IsNullOrEmpty(error))
            {
                Alert.Warning(this, string.Format("Отправка счет-фактуры невозможна!\r\n{0}", error));
            }
            else if (string.IsNullOrEmpty(this.from_idFnsParticipant) || string.IsNullOrEmpty(this.to_idFnsParticipant))
            {
                // Names the sender's client when the sender's id is missing, otherwise the
                // buyer's.
                error = string.Format("Отправка счет-фактуры невозможна!\r\nНе задан идентификатор участника документооборота счета-фактуры абонента {0}",
                                                                                                (string.IsNullOrEmpty(this.from_idFnsParticipant) ? this.user_from.Client.GlobalName : this.user_to.Client.GlobalName));
                Alert.Warning(this, error);
            }
            else
            {
                string dd_ = DateTime.Now.ToString("yyyyMMdd");
                string guid_ = System.Guid.NewGuid().ToString();

                // With ids A and B this gives ON_SFAKT_A_B_yyyyMMdd_guid.xml; the new GUID keeps
                // names distinct within one day.
                return string.Format("ON_SFAKT_{0}_{1}_{2}_{3}.xml", this.from_idFnsParticipant, this.to_idFnsParticipant, dd_, guid_);
            }

            // An empty string tells callers that a warning was already shown and no name was
            // produced.
            return string.Empty;
        }
    }
}
