/*
 * An in-memory home for subjects, banks and contact types. Add methods create an object, append it
 * to a list at once and ignore the transaction argument. Transactions only call the virtual
 * OnCommit hook, and Rollback undoes nothing. Banks is a view filtered by type over the single
 * subject list. SearchBanks narrows that view further by a name prefix and then pages it.
 * Duplicates are found by comparing SubjectUtil.NameForList strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALRIRIX.BLL;
using GALRIRIX.Common.Lists;

namespace GALRIRIX.Economic.Subjects.Mock
{
    #region FilterByName
    public class FilterByName: GALRIRIX.Common.Lists.IObjectFilter
    {
        private string _txt;

        public FilterByName(string txt)
        {
            // The filter text is upper-cased once here, and each candidate name is upper-cased in
            // IsOkFor, so the prefix match ignores case. A null txt throws NullReferenceException.
            this._txt = txt.ToUpper();
        }
        #region IObjectFilter Members

        public bool IsOkFor(object o)
        {
            ISubject sub = (ISubject)o;
            // An example: txt "sb" becomes "SB" and matches a list name "Sberbank" but not "a Sb".
            return 
                SubjectUtil.NameForList(sub).ToUpper().StartsWith(_txt);
        }

        #endregion
    }
    #endregion

    public class ContactType : IContactType
    {
        string _Name ;
        #region IContactType Members

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        #endregion

        public ContactType()
        {
            _Name = "";
        }

        public ContactType(string n)
        {
            _Name = n;
        }
    
    }

    public class ContactInfo : IContactInfo
    {
        //нужен для Delete
        private Subject _parent;

        /// <summary>
        /// The parent is needed because Delete removes this entry from the parent's internal
        /// contact list. A null parent makes Delete throw.
        /// </summary>
        public ContactInfo(Subject em)
        { _parent = em; }

        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        private string _Note = "";

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        private IContactType _ContactType;

        public IContactType ContactType
        {
            get { return _ContactType; }
            set { _ContactType = value; }
        }

        private bool _IsPublic;

        public bool IsPublic
        {
            get { return _IsPublic; }
            set { _IsPublic = value; }
        }

        public void Delete()
        {
            _parent._Contacts.Remove(this);
        }
    } 
    
    public class Home : IHome
    {

        #region IHome Members

        bool _UseInitialForDuplicates;

        String _BlockerForDuplicates;

        public virtual GALRIRIX.Common.ITimeProvider TimeProvider
        {
	        get
	        {
		        // A new SimpleTimeProvider is created on every read.
		        return new GALRIRIX.Common.SimpleTimeProvider();
	        }
        }

        /// <summary>
        /// Hook called by each committing transaction. Derived homes override it to persist
        /// changes.
        /// </summary>
        public virtual void OnCommit()
        {
        }

        ArrayList _ContactTypes = new ArrayList();

        ArrayList _Subjects = new ArrayList();

        public IList Subjects
        { get { return _Subjects; } }

        #region реализация IHome

        /// <summary>
        /// The subject is appended before the caller fills it in, and a rollback does not remove
        /// it.
        /// </summary>
        public INaturalPerson AddNaturalPerson(ITransaction t)
        { 
            NaturalPerson np = new NaturalPerson();
            _Subjects.Add(np);
            return np;
        }

        public ILegalPerson AddLegalPerson(ITransaction t)
        { 
            LegalPerson lp = new LegalPerson();
            _Subjects.Add(lp);
            return lp;        
        }
        #endregion

        public ITransaction StartTransaction()
        { return new Transaction(this); }

        private class Transaction : ITransaction
        {
            Home m_Home;

            public Transaction(Home home)
            { m_Home = home; }

            #region ITransaction Members

            /// <summary>
            /// Nested transactions from StartTransaction share the same Home, so each Commit runs
            /// OnCommit again.
            /// </summary>
            public void Commit()
            { m_Home.OnCommit(); }

            public void Rollback()
            { }

            /// <summary>
            /// Warnings is always null here.
            /// </summary>
            public IEnumerable Warnings
            { get { return null; } }

            public ITransaction StartTransaction()
            {
                return new Transaction(m_Home);
            }
            #endregion
        }

        public static ISubject FindDuplicate(IHome home, ISubject em)
        {
            // The first subject in the home's order whose list name is exactly equal (ordinal,
            // case-sensitive) is returned. If none matches, the result is null.
            string NameForCompare = SubjectUtil.NameForList(em);

            foreach (ISubject subj in home.Subjects)
            {
                string name = SubjectUtil.NameForList(subj);

                if (name == NameForCompare)
                    return subj;
            }

            return null;
        }

        public bool UseInitialForDuplicates
        {
            get
            {
                return _UseInitialForDuplicates;
            }
            set
            {
                _UseInitialForDuplicates = value;
            }
        }

        public String BlockerForDuplicates
        {
            get
            {
                return _BlockerForDuplicates;
            }
            set
            {
                _BlockerForDuplicates = value;
            }
        }

        #endregion

        #region IHome Members

        public ISubject FindDuplicate(ISubject em)
        {
            return FindDuplicate(this, em);
        }

        #endregion

        #region IHome Members

        public void Clear()
        {
            // Only subjects are cleared. Contact types are kept.
            _Subjects.Clear();
        }

        #endregion

        #region IHome Members

        public IBank AddBank(ITransaction t)
        {
            Bank bank = new Bank();
            _Subjects.Add(bank);
            return bank;
        }

        private IList _Banks;

        public IList Banks
        {
            get
            {
                // The filtered view is built on first read and cached. Bank instances are
                // identified by type, since they share the subject list with people.
                if (this._Banks == null)
                {
                    IObjectFilter filter = new TypeFilter(typeof(IBank));

                    IEnumerable res =
                    new FilteredEnumerable(_Subjects, filter);

                    _Banks = new ListOverEnumerable(res);
                }
                return this._Banks;
            }

        }

        #endregion

        #region IBankHome Members

        public IList SearchBanks(string txt, int PortionSize, int Position, ref int Count)
        {
            // Paging happens after name filtering, so Position and PortionSize count matching
            // banks only.
            IObjectFilter filter = new GALRIRIX.Economic.Subjects.Mock.FilterByName(txt);

            IEnumerable bs =
                new FilteredEnumerable(this.Banks, filter);

            // Count gets the total number of matches before paging, so callers can compute page
            // counts. The filtered sequence is enumerated once for this and again for the page.
            Count = new ListOverEnumerable(bs).Count;

            IEnumerable enm =
                new PagedEnumerable(bs, Position, PortionSize);

            return new ListOverEnumerable(enm);
        }

        #endregion

        #region IContactTypeHome Members

        public IContactType AddContactType(ITransaction t)
        {
            ContactType ct = new ContactType();
            this._ContactTypes.Add(ct);
            return ct;
        }

        public IList ContactTypes
        {
            get { return this._ContactTypes; }
        }

        #endregion
    }
}
