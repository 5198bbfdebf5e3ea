/*
 * Persisted program user, layered on ClientGroupable. It joins personal name fields, the owning
 * client organisation and group memberships. Tax identifiers and the global name come from the
 * Client object, with empty strings when there is none. Group membership changes are written as
 * UserGroup_User link objects through the home's session rather than by editing the Groups list.
 * IsTheSameAs treats two users as equal by UserId alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Пользователь программы
    /// </summary>
    [Serializable]
    public class User : ClientGroupable, IUserProxy
    {
        #region Attributes
        /// <summary>
        /// The three sync and edit stamps start from the same fixed value, parsed from text with
        /// the current culture, and stay there until a sync or edit sets them.
        /// </summary>
        private DateTime? _DateLastSynch = DateTime.Parse("01.01.1976");
        private DateTime? _DateLastEditedLetter = DateTime.Parse("01.01.1976");
        private DateTime? _DateLastEditedDocument = DateTime.Parse("01.01.1976");
        private Guid _userid;
        private string
            _id_User,
            _firstname,
            _middlename,
            _lastname,
            _email,
            _idDiadoc;
        private bool _isAdministrator;
        private IEconomicMember _Client;
        private IList<IGroup> _groups;
        private IList<IClientGroup> _clientgroups;
        private IList<ILetterGroup> _lettergroups;

        public Guid UserId
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }
        public string UserName
        {
            // Display name is computed each time from this user's data by SubjectUtil.NameForList;
            // FullName and GlobalName build on it.
            get { return SubjectUtil.NameForList(this); }
        }
        public string id_User
        {
            get
            {
                return _id_User;
            }
            set
            {
                _id_User = value;
            }
        }

        public bool isAdministrator
        {
            get
            {
                return _isAdministrator;
            }
            set
            {
                _isAdministrator = value;
            }

        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }

        public string id_Diadoc
        {
            get
            {
                return _idDiadoc;
            }
            set
            {
                _idDiadoc = value;
            }

        }
        public override bool isUserGroup
        {
            get
            {
                return false;
            }

        }
        public bool isOperator
        {
            get
            {
                // Operator status depends only on the client's type code being "s", so it needs
                // Client to be set.
                return Client.ClientType == "s";
            }
        }
        public IEconomicMember Client
        {
            get
            {
                return _Client;
            }
            set
            {
                _Client = value;
            }
        }
        #endregion Attributes
        #region IUser implementation
        public string FirstName
        {
            get
            {
                // A null name is turned into an empty string and stored back on first read, so the
                // getter never returns null.
                return _firstname = _firstname != null ? _firstname : string.Empty;
            }
            set
            {
                _firstname = value;
            }
        }

        public string MiddleName
        {
            get
            {
                return _middlename = _middlename != null ? _middlename : string.Empty;
            }
            set
            {
                _middlename = value;
            }
        }

        public string LastName
        {
            get
            {
                return _lastname = _lastname != null ? _lastname : string.Empty;
            }
            set
            {
                _lastname = value;
            }
        }
        public string BirthPlace { get; set; }
        public DateTime BirthDate { get; set; }
        public string Organization { get; set; }
        public string Position { get; set; }

        public override string INN
        {
            get
            {
                // INN, KPP and OGRN are read from the client through IFolderable. Their setters
                // discard values, so these can only change through the Client.
                if (_Client != null)
                {
                    return ((IFolderable)_Client).INN;
                }
                return string.Empty;
            }
            set
            {
            }
        }

        public override string KPP
        {
            get
            {
                if (_Client != null)
                {
                    return ((IFolderable)_Client).KPP;
                }
                return string.Empty;
            }
            set
            {
            }
        }

        public override string OGRN
        {
            get
            {
                if (_Client != null)
                {
                    return ((IFolderable)_Client).OGRN;
                }
                return string.Empty;
            }
            set
            {
            }
        }

        public string UserFolderName
        {
            get
            {
                // Joins the client id and user id with an underscore; client "C1" and user "7"
                // give "C1_7". Client must be set.
                return string.Format("{0}_{1}", Client.id_Client, this.id_User);
            }
        }

        public override string GlobalName
        {
            get
            {
                if (_Client != null)
                {
                    // With a client the result reads "user name - client global name"; without one
                    // it is just the user name.
                    return string.Format("{0} - {1}", SubjectUtil.NameForList(this), ((IFolderable)_Client).GlobalName);
                }
                return SubjectUtil.NameForList(this);
            }
        }

        public override string FullName
        {
            get
            {
                return UserName;
            }
            set
            {
            }
        }
        #endregion

        public Type Type
        {
            get { return typeof(IUser); }
        }
        #region LastSynchronizations
        public virtual DateTime? DateLastSynch
        {
            get { return _DateLastSynch; }
            set { _DateLastSynch = value; }
        }
        public virtual DateTime? DateLastEditedLetter
        {
            get { return _DateLastEditedLetter; }
            set { _DateLastEditedLetter = value; }
        }
        public virtual DateTime? DateLastEditedDocument
        {
            get { return _DateLastEditedDocument; }
            set { _DateLastEditedDocument = value; }
        }

        #endregion
        #region IGroupList implementation

        public IList<IGroup> Groups
        {
            // Created empty on first read so callers can enumerate without a null check.
            // ClientGroups and LetterGroups have no such fallback and can be null.
            get { if (_groups == null) _groups = new List<IGroup>(); return _groups; }
            set { _groups = value; }
        }

        /// <summary>
        /// Adds a link object to the home's session only; the Groups list is not updated here.
        /// </summary>
        public void AddGroup(IHomeBase home, IGroup g)
        {
            UserGroup_User ugu = new UserGroup_User();
            ugu.CreateUserGroup(g, this);
            home.SaveInSession(ugu);
        }

        public void DeleteGroup(IHomeBase home, IGroup g)
        {
            // Looks up the link rows for this group and user and deletes each in the session. An
            // empty or null result does nothing.
            IList ugus = ((home as IHome).GetUserGroupUser(g, this));
            if (ugus != null && ugus.Count > 0)
                foreach (IUserGroup_User ugu in ugus)
                    home.DeleteInSession(ugu);
        }
        #endregion IGroupList implementation
        #region IClientList implementation

        public IList<IClientGroup> ClientGroups
        {
            get { return _clientgroups; }
            set { _clientgroups = value; }
        }
        #endregion IClientList implementation
        #region ILetterList implementation

        public IList<ILetterGroup> LetterGroups
        {
            get { return _lettergroups; }
            set { _lettergroups = value; }
        }

        #endregion ILetterList implementation

        #region IEntityComparable Members

        public bool IsTheSameAs(IEntityComparable item)
        {
            IUser user = item as IUser;
            // Returns false unless item is an IUser that also implements IUserProxy. Matching then
            // depends only on UserId, not on names or client.
            if (user == null || this == null || !(user is IUserProxy))
                return false;

            IUserProxy other = (IUserProxy)user;

            return (UserId == other.UserId);
        }

        #endregion

        #region INoteable implementation
        /// <summary>
        /// A user keeps no address or note. The setters ignore their values; the address read is a blank one
        /// (the person copy fills it and it is dropped).
        /// </summary>
        public IAddress Address
        {
            get { return new NORROTO.Mock.RussianAddress(); }
            set { }
        }
        public string Note
        {
            get { return ""; }
            set { }
        }
        #endregion
    }
}
