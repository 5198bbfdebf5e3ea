/*
 * Adds actions for the service document in base.document to the document properties form: clearing
 * its new-or-updated flag on close, signing it on the server, opening its letter and showing
 * signature certificates. Signing is enabled only if the application is online when the form is
 * built. A successful signing writes the server's signed state and signature list back to the
 * local record in one transaction.
 */
namespace Correspondence
{
    using NORROTO;
    using NORROTO.Kernel;
    using NORROTO.NHiber;
    using log4net;
    using GALRIRIX.BLL;
    using GALRIRIX.Common;
    using GALRIRIX.Document.UI;
    using System;
    using System.Windows.Forms;
    using Client = global::Client;
    using ISignature = NORROTO.ISignature;

    public class FormDocument : GALRIRIX.Document.UI.Properties
    {
        private ILog log = LogManager.GetLogger(typeof(FormDocument));

        public FormDocument()
        {
            FormHelper.FixFormIcon(this);
            base.home = NORROTO.NHiber.Home.Instance;
            base.linklabelLetter.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linklabelLetter_LinkClicked);
            base.listboxSignature.DoubleClick += new EventHandler(this.listboxSignature_DoubleClick);
            base.buttonSign.Click += new EventHandler(this.buttonSign_Click);
            base.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // The same handler is attached to the close button and to FormClosed, so the flag is
            // cleared however the form closes, including the Close call at the end of signing.
            base.FormClosed += new FormClosedEventHandler(this.buttonClose_Click);
            base.canSignDocument = !Global.OfflineMode;
        }

        /// <summary>
        /// Clears IsNewOrUpdated in its own transaction; on failure it rolls back and rethrows.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            ITransaction transaction = NORROTO.NHiber.Home.Instance.StartTransaction();
            try
            {
                base.document.StartEdit(transaction);
                base.document.IsNewOrUpdated = false;
                transaction.Commit();
            }
            catch (Exception exception)
            {
                transaction.Rollback();
                throw exception;
            }
        }

        /// <summary>
        /// Requires a service document id. After online authentication and a successful server
        /// sign, the details are re-read for the recipient user and the signatures are converted to
        /// XML. The signed state, the signatures and the incoming-letter date are then stored
        /// locally. The form closes with OK in every case, including the missing-id warning and a
        /// failed sign.
        /// </summary>
        private void buttonSign_Click(object sender, EventArgs e)
        {
            if (base.document.id_ServiceDoc == null)
            {
                Alert.Warning(this, "Отсутствует идентификатор у служебного документа");
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                bool flag = Client.Client.AuthenticateOnline(Global.certificate, this, ref Global.OfflineMode);
                if (flag && Client.Client.SignServiceDoc(NORROTO.NHiber.Home.Instance, base.document.id_ServiceDoc, base.document.To, this))
                {
                    IServiceDocDetails serviceDocDetails = Client.Client.connection.GetServiceDocDetails(base.document.id_ServiceDoc, base.document.To.id_User);
                    string str = Client.Converter.ConvertSignatureList(NORROTO.NHiber.Home.Instance, serviceDocDetails.Signatures, null);
                    ITransaction transaction = NORROTO.NHiber.Home.Instance.StartTransaction();
                    try
                    {
                        base.document.StartEdit(transaction);
                        base.document.Signed = serviceDocDetails.Signed;
                        base.document.SignaturesXml = str;
                        base.document.IsNewOrUpdated = false;
                        Client.Client.SetDateIncomingLetter(transaction, base.document, serviceDocDetails);
                        transaction.Commit();
                    }
                    catch (Exception exception)
                    {
                        transaction.Rollback();
                        this.log.Error("Ошибка при обновлении служебного документа", exception);
                        Alert.Error(this, "Ошибка при обновлении служебного документа", exception);
                    }
                }
            }
            this.Cursor = Cursors.Default;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void linklabelLetter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormOutcoming form = new FormOutcoming();
            form.DataLoad(((IGetInSessionHome) NORROTO.NHiber.Home.Instance).GetLetterInSession(base.document.Letter));
            form.ReadOnly = true;
            form.ShowDialog(this);
        }

        private void listboxSignature_DoubleClick(object sender, EventArgs e)
        {
            if (base.listboxSignature.SelectedItem != null)
            {
                // The selected index is used directly, so the list box rows must be in the same
                // order as signatureList.Signatures; the certificate is shown from the signature's
                // raw data.
                ISignature signature = (ISignature) base.signatureList.Signatures[base.listboxSignature.SelectedIndex];
                Client.Client.ShowCertificateInfo(signature.RawData, base.Handle);
            }
        }
    }
}
