/*
 * Abstract in-memory subject, plus a passport value holder. Subject builds on FullDefAddressed for
 * its addresses and keeps note, contacts, phone, email, bank accounts, registration data,
 * numbering settings, sender flag and blocker in fields. Concrete subclasses supply Type. Deletion
 * removes the subject from its home's Subjects list when the home is a Home. Bank accounts and
 * contacts are created through the subject, so they carry it as their owner.
 */
using System;
using System.Collections;

using GALRIRIX.Economic.Subjects.Mock;
using GALRIRIX.BLL;

namespace GALRIRIX.Economic.Subjects.Mock
{
    public abstract class Subject : FullDefAddressed, ISubject, INoteable, IPostAddressed, GALRIRIX.BLL.IDeleteable, GALRIRIX.BLL.IEditable,
        IBankAccounted, IContacted, IEGRSertificated, IPhoned, ISenderable, IFullNumberingSettings, IBlocked
    {
        // Возможно интерфейса вполне достаточно..
        IHome _home;
        bool _isSender = false;

        /// <summary>
        /// Starts as null, unlike the other strings here, which start empty.
        /// </summary>
        private string _blocker;
        public String Blocker
        {
            get { return _blocker; }
            set { _blocker = value; }
        }


        public Subject() { }

        /// <summary>
        /// The home is used only by Delete; the parameterless constructor leaves it null, and
        /// Delete then does nothing.
        /// </summary>
        public Subject(IHome home) 
        {
            _home = home;
        }

        EGRSertificateInfo _EGRSertificateInfo;
        /// <summary>
        /// One lazily created object backs both EGRSertificate and EGRExclusion, so a change made
        /// through one is seen through the other.
        /// </summary>
        private EGRSertificateInfo GetEGRSertificateInfo()
        {
            if (_EGRSertificateInfo == null)
            {
                _EGRSertificateInfo = new EGRSertificateInfo();
            }
            return _EGRSertificateInfo;
        }

        public IEGRSertificateInfo EGRSertificate
        {
            get { return GetEGRSertificateInfo();}
        }

        public IEGRExclusionInfo EGRExclusion
        {
            get { return GetEGRSertificateInfo(); }
        }

        #region INoteable

        private string _note = "";

        public String Note
        {
            get { return _note; }
            set { _note = value; }
        }
        #endregion

        #region ISubject_Base

        public abstract Type Type { get;}
        
        #endregion

        private string _email = "";
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        private string _phone = "";
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        
        public bool IsSender
        {
            get
            {
                return _isSender;
            }
            set
            {
                _isSender = value;
            }
        }
        #region IEditable

        /// <summary>
        /// Nothing needs preparing before an edit here, so the transaction is ignored.
        /// </summary>
        public virtual void StartEdit(ITransaction t)
        {
        }
        #endregion

        #region IDeleteable
        public virtual void Delete(ITransaction t)
        {
            // Only a home of type Home has its Subjects list changed; with any other home, or
            // none, nothing is removed. The transaction is not used.
            Home h = _home as Home;
            if (h != null)
            {
                h.Subjects.Remove(this);
            }
        }
        #endregion

        #region BankAccounted

        #region IBankAccounted
        
        // BEGIN: Внесено, чтобы не объявлять отдельной зависимости
        public IBankAccount AddBankAccount(IBank b)
        {
            //Здесь оно уже откроется как Subject.
            BankAccount ba = new BankAccount(this);
            // The new account is added to BankAccounts but does not become MainBankAccount; that
            // has to be set separately.
            ba._Bank = b;
            _BankAccounts.Add(ba);
            return ba;
        }

        // END Внесено, чтобы не объявлять отдельной зависимости , 

        internal IBankAccount _MainBankAccount = null;

        public IBankAccount MainBankAccount
        {
            get { return _MainBankAccount; }
            set { _MainBankAccount = value; }
        }

        internal ArrayList _BankAccounts = new ArrayList();

        public IList BankAccounts
        {
            get { return _BankAccounts; }
        }
        #endregion

        #endregion
        #region Contacted
        #region IContacted
        internal ArrayList _Contacts = new ArrayList();

        public IList Contacts
        {
            get { return _Contacts; }
        }
        public IContactInfo AddContactInfo(IContactType ct)
        {
            //Здесь оно уже откроется как Subject.
            ContactInfo ci = new ContactInfo(this);
            // The contact is attached to this subject, given the type and appended to Contacts;
            // several contacts of the same type are allowed.
            ci.ContactType = ct;
            _Contacts.Add(ci);
            return ci;
        }
        #endregion
        #endregion

        #region FullNumbered
        #region IFullNumberingSettings
        private INumberingSettings _incomingNumberingSettings;
        private INumberingSettings _originalNumberingSettings;

        /// <summary>
        /// Each settings object is created on first read. OutcomingNumberingSettings is stored in
        /// _originalNumberingSettings.
        /// </summary>
        public INumberingSettings IncomingNumberingSettings
        {
            get
            {
                if (_incomingNumberingSettings == null)
                {
                    _incomingNumberingSettings = new NumberingSettings();
                }
                return _incomingNumberingSettings;
            }
            set
            {
                _incomingNumberingSettings = value;
            }
        }


        public INumberingSettings OutcomingNumberingSettings
        {
            get
            {
                if (_originalNumberingSettings == null)
                {
                    _originalNumberingSettings = new NumberingSettings();
                }
                return _originalNumberingSettings;
            }
            set
            {
                _originalNumberingSettings = value;
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Passport data for a natural person; empty strings and DateTime.MinValue mean a value is not
    /// set.
    /// </summary>
    public class NaturalPersonPassport : INaturalPersonPassportInfo
    {
        public String Series
        {
            get { return _Series; }
            set { _Series = value; }
        }

        public String Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        public DateTime DateOfIssuance
        {
            get { return _DateOfIssuance; }
            set { _DateOfIssuance = value; }
        }

        public String WhoIssued
        {
            get { return _WhoIssued; }
            set { _WhoIssued = value; }
        }

        private String _Series = "";

        private String _Number = "";

        private DateTime _DateOfIssuance = DateTime.MinValue;

        private String _WhoIssued = "";
    }
}
