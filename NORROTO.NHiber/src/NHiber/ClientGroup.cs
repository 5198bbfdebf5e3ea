/*
 * Models folders of counterparties and the links between groups and clients. Folderable carries
 * INN, KPP and OGRN; ClientGroupable adds edit date, blocking, display name and icon; ClientGroup
 * is a concrete group with a client list, a parent group and a filter; ClientGroup_Client is the
 * link record saved when a client is added to a group. A group's filter is either a built-in one
 * chosen by id_System or the one parsed from FilterXml as soon as that text is assigned.
 */
using System;
using System.Collections.Generic;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Папка является абстрактного базовым классом для любого контрагента
    /// который может находится в локальной группе или сервисной группе
    /// </summary>
    [Serializable]
    public abstract class Folderable : DeleteableEditable, IFolderable
    {
        #region fields
        private String _INN;
        private String _KPP;
        private String _OGRN;
        #endregion

        #region properties
        public virtual String INN
        {
            get { return this._INN; }
            set { this._INN = value; }
        }
        public virtual String KPP
        {
            get { return this._KPP; }
            set { this._KPP = value; }
        }
        public virtual String OGRN
        {
            get { return this._OGRN; }
            set { this._OGRN = value; }
        }

        /// <summary>
        /// Defaults for derived classes: not a user group and an empty global name, which FullName
        /// in ClientGroupable returns unless overridden.
        /// </summary>
        public virtual bool isUserGroup
        {
            get { return false; }
        }

        public virtual string GlobalName
        {
            get { return String.Empty; }
        }
        #endregion
    }

    [Serializable]
    public abstract class ClientGroupable : Folderable, IClientGroupable, ILastEdited
    {
        #region fields
        private Nullable<DateTime> _dateLastEdit;
        private bool _isBlocked;
        #endregion

        #region properties
        /// <summary>
        /// Raw nullable value for persistence; DateLastEdit is the non-null view of the same field.
        /// </summary>
        public virtual Nullable<DateTime> DateLastEditNHiber
        {
            get { return this._dateLastEdit; }
            set { this._dateLastEdit = value; }
        }
        /// <summary>
        /// An unset date reads as DateTime.MinValue, and copying through Ticks yields a DateTime of
        /// Unspecified kind. Setting always stores a value, so MinValue assigned here is kept
        /// rather than read back as unset.
        /// </summary>
        public virtual DateTime DateLastEdit
        {
            get
            {
                if (_dateLastEdit.HasValue)
                    return new DateTime(_dateLastEdit.Value.Ticks);
                else
                    return DateTime.MinValue;
            }
            set { _dateLastEdit = new Nullable<DateTime>(value); }
        }
        /// <summary>
        /// Always the GlobalName of the instance; values assigned here are discarded.
        /// </summary>
        public virtual String FullName
        {
            get
            {
                return GlobalName; 
            }
            set
            {
            }    
        }

        /// <summary>
        /// Picks folder.png for a local group, folder_service.png for any other group and null when
        /// the object is not a group. The casts through object run only after IsGroup has confirmed
        /// that the instance implements IGroupBase.
        /// </summary>
        public virtual System.Drawing.Image Image
        {
            get 
            {
                if (IsGroup && ((IGroupBase)(object)this).isLocalGroup)
                {
                    return NORROTO.UIBase.Icons.IconList.GetImage("folder.png");
                }
                else if(IsGroup && ! ((IGroupBase)(object)this).isLocalGroup)
                {
                    return NORROTO.UIBase.Icons.IconList.GetImage("folder_service.png");
                }
                else
                {
                    return null;
                }

            }
        }
        public virtual bool IsGroup
        {
            get{ return (this is IGroupBase); }
        }
        #region IBlocked Members

        public bool isBlocked
        {
            get
            {
                return _isBlocked;
            }
            set
            {
                _isBlocked = value;
            }
        }

        #endregion
        #endregion
    }
 
    /// <summary>
    /// Группа клиентов
    /// </summary>
    [Serializable]
    public class ClientGroup : ClientGroupable, IClientGroupProxy, IClientGroup
    {
        #region Fields
        private Guid _ClientGroupId;
        private String _GroupName;
        private String _Note;
        /// <summary>
        /// id_Group and id_ParentGroup start as empty strings, not null.
        /// </summary>
        private String _id_Group = String.Empty;
        private String _idParentGroup = String.Empty;
        private String _FilterXml;
        private String _idSystem;
        private bool _isLocalGroup;        
        private IUser _User;
        private IList<IEconomicMember> _Clients;
        private IClientGroup _ParentGroup;


        /// <summary>
        /// Parsed form of _FilterXml, kept in step with it by the FilterXml setter.
        /// </summary>
        private GALRIRIX.Filters.Interface.CustomDBFilter _Filter;
        #endregion

        #region Constructors

        public ClientGroup()
        {

        }
        #endregion

        #region Properties

        public Guid ClientGroupId
        {
            get { return this._ClientGroupId; }
            set { _ClientGroupId = value; }
        }
        public String GroupName
        {
            get { return this._GroupName; }
            set { this._GroupName = value; }
        }
        public String Note
        {
            get { return this._Note; }
            set { this._Note = value; }
        }
        
        public String id_ParentGroup
        {
            get { return _idParentGroup; }
            set { _idParentGroup = value; }
        }
        public String id_Group
        {
            get { return _id_Group; }
            set { _id_Group = value; }
        }

        public string id_System
        {
            get { return _idSystem; }
            set { _idSystem = value; }
        }

        public Boolean isLocalGroup
        {
            get { return _isLocalGroup; }
            set { this._isLocalGroup = value; }
        }

        public IUser User
        {
            get { return this._User; }
            set { this._User = value; }
        }
        public IClientGroup ParentGroup
        {
            get { return _ParentGroup; }
            set { _ParentGroup = value; }
        }

        public bool isUserOrSystemLocalGroup
        {
            get { return _isLocalGroup && String.IsNullOrEmpty(id_System); }
        }

        /// <summary>
        /// Created empty on first read when unset, so callers can add to it directly, as AddClient
        /// does.
        /// </summary>
        public IList<IEconomicMember> Clients
        {
            get
            {
                if (_Clients == null)
                {
                    _Clients = new List<IEconomicMember>();
                }
                return _Clients;
            }
            set { _Clients = value; }
        }

        public override string GlobalName
        {
            get
            {
                return this.GroupName;
            }
        }
        #endregion

        #region properties for Filter

        /// <summary>
        /// Parsing happens in the setter, so _Filter always matches the last assigned text. Null or
        /// empty clears it; text starting with "&lt;SOAP" goes to
        /// CustomFieldFilters.ReadFromXmlString with AllLetterFO.F; any other text is read as a
        /// ConditionList and converted with ContragentFO.F.
        /// </summary>
        public string FilterXml
        {
            get { return _FilterXml; }
            set 
            {
                _FilterXml = value;

                if (_FilterXml == null || _FilterXml == String.Empty)
                {
                    _Filter = null;
                    return;
                }

                if (_FilterXml.StartsWith("<SOAP"))
                {
                    _Filter = FO.CustomFieldFilters.ReadFromXmlString(_FilterXml, NORROTO.FO.AllLetterFO.F);
                }
                else
                {
                    NORROTO.Kernel.CustomFilter.IConditionList cl = 
                        NORROTO.Kernel.CustomFilter.ConditionList.ReadFromXmlString(_FilterXml);

                    _Filter = FO.ConditionList.ToCustomDBFilter(cl, NORROTO.FO.ContragentFO.F);
                }
            }
        }


        /// <summary>
        /// For id_System "s", "a" and "c" a filter is built by ContragentFO on each read and
        /// FilterXml is not used; any other id_System, including null, returns the filter parsed
        /// from FilterXml, which is null when none was set.
        /// </summary>
        public GALRIRIX.Filters.Interface.CustomDBFilter Filter
        {
            get
            {
                if (_idSystem == "s" )
                    return NORROTO.FO.ContragentFO.GetFilterForSTO();
                
                if (_idSystem == "a")
                    return NORROTO.FO.ContragentFO.GetFilterForSupervisory();
                
                if (_idSystem == "c")
                    return NORROTO.FO.ContragentFO.GetFilterForContragent();
                
                return _Filter;
            }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// The link record is created and saved in the session before the client is added to the
        /// in-memory list, so if saving throws the list stays unchanged.
        /// </summary>
        public void AddClient(IEconomicMember em, IHomeBase home)
        {
            ClientGroup_Client gc = new ClientGroup_Client();
            gc.Create(this, em);
            home.SaveInSession(gc);
            Clients.Add(em);
        }
        
        /// <summary>
        /// Looks up the stored links between this group and the client and deletes the first one in
        /// the session; when no link is found nothing is deleted.
        /// </summary>
        public void DeleteClient(IEconomicMember em, IHomeBase home)
        {
            System.Collections.IList links = ((home as IHome) as IHomeBase).GetClientGroupClient(em, this);
            if (links != null && links.Count > 0)
            {
                IClientGroup_Client gc = links[0] as IClientGroup_Client;
                home.DeleteInSession(gc);
            }
        }

        #region IEntityComparable Members

        /// <summary>
        /// Identity is by ClientGroupId: the same object, or any IClientGroupProxy with an equal
        /// id, matches; null and other types do not.
        /// </summary>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (object.ReferenceEquals(o, this))
                return true;
            if (object.ReferenceEquals(o, null))
                return false;
            if (this == null)
                return false;
            if (!(o is IClientGroupProxy))
                return false;
            IClientGroupProxy item = (IClientGroupProxy)o;
            return this.ClientGroupId.Equals(item.ClientGroupId);
        }

        #endregion

        #endregion
    }
    /// <summary>
    /// Ссылка на клиента в группе
    /// </summary>
    [Serializable]
    public class ClientGroup_Client : DeleteableEditable, IClientGroup_Client
    {
        #region Fields
        private IClientGroup _ClientGroup;
        private IEconomicMember _Client;
        #endregion

        #region Methods
        /// <summary>
        /// Fills both ends of the link; AddClient calls it before saving the record.
        /// </summary>
        public virtual void Create(IClientGroup group, IEconomicMember client)
        {
            _ClientGroup = group;
            _Client = client;
        }

        #endregion

        #region Properties
        public virtual IClientGroup ClientGroup
        {
            get { return _ClientGroup; }
            set { _ClientGroup = value; }
        }
        public virtual IEconomicMember Client
        {
            get { return _Client; }
            set { _Client = value; }
        }
        /// <summary>
        /// Equality is by reference, since neither this class nor DeleteableEditable defines
        /// operator ==; GetHashCode stays with the base so it agrees with this.
        /// </summary>
        public override bool Equals(object o)
        {
            return (this == o);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
