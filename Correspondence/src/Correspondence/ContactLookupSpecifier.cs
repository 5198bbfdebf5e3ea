/*
 * Adapts contact picking to the lookup-control contract. Search builds a fresh
 * ContactSearchSpecifier, copies this object's display and creation flags into it and runs the
 * modal lookup form; GetStrings and Edit then work on whatever result that lookup produced. A
 * result is either a folderable entity itself or a letter recipient, from which the individual
 * recipient is taken when set and the group otherwise. Flag changes take effect only on the next
 * Search call, because they are copied at that moment.
 */
namespace Correspondence
{
    using NORROTO;
    using NHiber = NORROTO.NHiber;
    using System.Windows.Forms;

    internal class ContactLookupSpecifier : GALRIRIX.Common.UI.ILookUpNestSpecifier
    {
        private ContactSearchSpecifier searchSpecifier;
        private bool isShowClient;
        private bool isShowSender;
        private bool isShowSupervisory;
        /// <summary>
        /// Starts as true, so the lookup offers creation unless a caller turns it off; the search
        /// specifier's own flag starts false and only gets this value when Search copies it across.
        /// </summary>
        private bool allowCreate = true;
        public ContactLookupSpecifier()
        {
        }

        /// <summary>
        /// Result must be an IFolderable or an ILetterRecipient; any other value leaves recipient
        /// null and the property access throws. The chosen entity is reloaded through the session
        /// home before its dialog opens, and the checks run in this order: user groups first, then
        /// users, and every remaining entity is cast to an economic member contact.
        /// </summary>
        public void Edit(IWin32Window owner, object Result, GALRIRIX.BLL.ITransaction transaction)
        {
            IFolderable folderable = null;
            if (Result is IFolderable)
            {
                folderable = Result as IFolderable;
            }
            else
            {
                ILetterRecipient recipient = Result as ILetterRecipient;
                folderable = (recipient.Recipient == null) ? (IFolderable) recipient.Group : recipient.Recipient;
            }
            if (folderable.isUserGroup)
            {
                FormUserGroup group = new FormUserGroup();
                group.DataLoad(((IGetInSessionHome) NHiber.Home.Instance).GetGroupInSession(folderable as IGroup));
                group.ShowOnly = true;
                group.ShowDialog(owner);
            }
            else if (folderable is IUser)
            {
                FormUser user = new FormUser();
                user.DataLoad(((IGetInSessionHome) NHiber.Home.Instance).GetUserInSession(folderable as IUser));
                user.ShowOnly = true;
                user.ShowDialog(owner);
            }
            else
            {
                FormClient client = new FormClient();
                client.DataLoad(((IGetInSessionHome) NHiber.Home.Instance).GetContactInSession(folderable as IEconomicMember));
                client.ShowOnly = true;
                client.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Both outputs receive the same text, the entity's GlobalName; a null result, an
        /// unrecognised type or a recipient with neither member nor group all yield an empty string
        /// instead of throwing.
        /// </summary>
        public void GetStrings(object Result, ref string ActualSearchMask, ref string ActualLabelText)
        {
            IFolderable folderable = null;
            if (Result is IFolderable)
            {
                folderable = Result as IFolderable;
            }
            else
            {
                ILetterRecipient recipient = Result as ILetterRecipient;
                folderable = (recipient != null) ? ((recipient.Recipient == null) ? (IFolderable) recipient.Group : recipient.Recipient) : null;
            }
            ActualSearchMask = ActualLabelText = (folderable == null) ? "" : folderable.GlobalName;
        }

        public bool Search(IWin32Window owner, string SearchMask, GALRIRIX.BLL.ITransaction root_transaction, ref object Result, ref GALRIRIX.BLL.ITransaction nested_transaction)
        {
            // A new specifier is made on each call, so isAddedNewObject below reports only the
            // most recent search.
            this.searchSpecifier = new ContactSearchSpecifier();
            this.searchSpecifier.AllowCreate = this.AllowCreate;
            this.searchSpecifier.IsShowSender = this.IsShowSender;
            this.searchSpecifier.IsShowClient = this.IsShowClient;
            this.searchSpecifier.IsShowSupervisory = this.IsShowSupervisory;
            // The new specifier's ParentObject is passed here, and nothing in this class has set
            // it, so it is null at this point.
            return FormCntrLookup.ShowSearch(owner, this.searchSpecifier, SearchMask, root_transaction, this.searchSpecifier.ParentObject, ref Result, ref nested_transaction);
        }

        public bool AllowCreate
        {
            get
            {
                return this.allowCreate;
            }
            set
            {
                this.allowCreate = value;
            }
        }

        public bool IsShowSender
        {
            get
            {
                return this.isShowSender;
            }
            set
            {
                this.isShowSender = value;
            }
        }

        public bool IsShowClient
        {
            get
            {
                return this.isShowClient;
            }
            set
            {
                this.isShowClient = value;
            }
        }

        public bool IsShowSupervisory
        {
            get
            {
                return this.isShowSupervisory;
            }
            set
            {
                this.isShowSupervisory = value;
            }
        }

        public bool isAddedNewObject
        {
            get
            {
                // False before the first Search, because no specifier exists yet.
                return (this.searchSpecifier != null) && this.searchSpecifier.isAddedNewObject;
            }
        }
    }
}
