/*
 * Sets up the dialog FormInvoice uses to confirm a document before posting: the icon is fixed, and
 * the recipient lookup is made optional and given a ContactLookupSpecifier.
 */
using NORROTO;
using System.Windows.Forms;
using GALRIRIX.Common.UI;
using GALRIRIX.PostAttachmentXml.UI;
using NORROTO.Mock;

namespace Correspondence
{
    public class FormPostDocumentXml : GALRIRIX.PostAttachmentXml.UI.Properties
    {
        public FormPostDocumentXml()
        {
            FormHelper.FixFormIcon(this);
            Init();
        }

        private void Init()
        {
            ContactLookupSpecifier specifier = new ContactLookupSpecifier();

            lookupToSubject.Required = false;
            lookupToSubject.Specifier = specifier;
        }              
    }
}
