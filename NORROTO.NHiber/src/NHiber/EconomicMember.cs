/*
 * Base entity for economic members, combining persisted scalar fields, several string identifiers,
 * addresses, and group and user lists. Address, LegalAddress, PostAddress, Groups and Users create
 * their object on read whenever the field is null, so their getters always return a non-null
 * value. em_type selects whether Type reports a natural or a legal person. IsTheSameAs compares
 * members by EconomicMemberId alone.
 */
using System;
using System.Collections.Generic;

using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects;
using System.Collections;

namespace NORROTO.NHiber {
  [Serializable]
  public abstract class EconomicMember : ClientGroupable,
                                         IEconomicMemberProxy, IEconomicMember,
                                         ISubject, INoteable, IPostAddressed,
                                         IDeleteable, IEditable, IPhoned,
                                         IClientGroupable, ILastEdited, IBlocked,
                                         IFolderable, IUserList, IGroupList,
                                         IFullAddress, IEntityComparable,
                                         ILastSynchronization, ILastEditedNote
  {
    protected System.Guid _economicmemberid;
    protected System.Guid _addressid;
    protected string _note;
    protected short _em_type;
    protected string _ClientType;
    protected string _email ;
    protected string _phone;
    protected string _fax;
    protected string _site;
    protected bool _cmdEnabled;
    protected bool _diadocEnabled;
    protected DateTime? _cmdEnabledFrom;
    protected DateTime? _cmdEnabledTill;
    protected DateTime? _diadocEnabledFrom;
    protected DateTime? _diadocEnabledTill;

    protected GALRIRIX.Economic.Subjects.IAddress _address = null;
    protected IRussianAddress _addressLegal;

    protected IRussianAddress _addressPost;

    private string _id_client ;
    private string _id_diadoc ;
    private string _id_FnsParticipant;

    private IList<IGroup> _groups;
    private IList<IUser> _users;

    /// <summary>
    /// Starts at a fixed early date rather than null.
    /// </summary>
    private DateTime? _DateLastSynch = DateTime.Parse("01.01.1976");
    private DateTime? _dateLastEditNote;
    private DateTime? _dateLastSynchNote;

    public EconomicMember() {
    }
    #region PersistProps
    /// <summary>
    /// The PersistProps members are virtual, which NHibernate needs for properties it intercepts
    /// through lazy-loading proxies.
    /// </summary>
    public virtual System.Guid EconomicMemberId {
      get {
        return _economicmemberid;
      }
      set {
        _economicmemberid = value;
      }
    }
    public virtual System.Guid AddressId{
      get {
        return _addressid;
      }
      set {
        _addressid = value;
      }
    }
    public virtual string Note {
      get {
        return _note;
      }
      set {
        _note = value;
      }
    }

    public virtual string Email{
      get {
        return _email;
      }
      set {
        _email = value;
      }
    }
    public virtual string Phone{
      get {
        return _phone;
      }
      set {
        _phone = value;
      }
    }
    public virtual string Fax{
      get {
        return _fax;
      }
      set {
        _fax = value;
      }
    }
    public virtual string Site{
      get {
        return _site;
      }
      set {
        _site = value;
      }
    }

    /// <summary>
    /// Read by Type below; em_type_NaturalPerson and em_type_LegalPerson give the stored codes.
    /// </summary>
    public virtual short em_type {
      get {
        return _em_type;
      }
      set {
        _em_type = value;
      }
    }

    public bool cmdEnabled {
      get {
        return _cmdEnabled;
      }
      set {
        _cmdEnabled = value;
      }
    }

    public bool diadocEnabled {
      get {
        return _diadocEnabled;
      }
      set {
        _diadocEnabled = value;
      }
    }

    public DateTime? cmdEnabledFrom {
      get {
        return _cmdEnabledFrom;
      }
      set {
        _cmdEnabledFrom = value;
      }
    }

    public DateTime? cmdEnabledTill {
      get {
        return _cmdEnabledTill;
      }
      set {
        _cmdEnabledTill = value;
      }
    }

    public DateTime? diadocEnabledFrom {
      get {
        return _diadocEnabledFrom;
      }
      set {
        _diadocEnabledFrom = value;
      }
    }

    public DateTime? diadocEnabledTill {
      get {
        return _diadocEnabledTill;
      }
      set {
        _diadocEnabledTill = value;
      }
    }


    public string ClientType {
      get {
        return _ClientType;
      }
      set {
        _ClientType = value;
      }
    }

    #endregion PersistProps

    #region IClientGroupable Members

    /// <summary>
    /// Fixed false: an economic member is not a user group.
    /// </summary>
    public override bool isUserGroup {
      get {
        return false;
      }
    }

    #endregion

    #region CutomProperties


    public string id_Client {
      get {
        return _id_client;
      }
      set {
        _id_client = value;
      }
    }
    public string id_Diadoc {
      get {
            return _id_diadoc;
      }
      set {
            _id_diadoc = value;
      }
    }  

    public string id_FnsParticipant {
      get {
            return _id_FnsParticipant;
      }
      set {
            _id_FnsParticipant = value;
      }
    }  

    /// <summary>
    /// Codes stored in em_type: 1 marks a natural person and 2 a legal person.
    /// </summary>
    public static short em_type_NaturalPerson {
      get {
        return 1;
      }
    }
    
    public static short em_type_LegalPerson {
      get {
        return 2;
      }
    }

    /// <summary>
    /// Any em_type other than 1 maps to ILegalPerson, so an unset value of 0 also yields
    /// ILegalPerson; only 1 yields INaturalPerson.
    /// </summary>
    public Type Type{
      get{
        return (_em_type != em_type_NaturalPerson)?typeof(ILegalPerson):typeof(INaturalPerson);
      }
    }
    
    /// <summary>
    /// Returns true only when item is an IEconomicMemberProxy with the same EconomicMemberId; no
    /// other field is compared, so separately loaded instances with the same id count as the same.
    /// </summary>
    public bool IsTheSameAs(IEntityComparable item)
    {
        IEconomicMember person = item as IEconomicMember;
        if (person == null || this == null || !(person is IEconomicMemberProxy)) return false;
        
        IEconomicMemberProxy itemProxy = (IEconomicMemberProxy)person;
        return this.EconomicMemberId == itemProxy.EconomicMemberId;
    }

    #endregion


    /// <summary>
    /// Derived from this member by SubjectUtil.NameForList rather than stored.
    /// </summary>
    public override string GlobalName {
      get {
        return SubjectUtil.NameForList(this);
      }
    }

  
    #region IPostAddressed Members
    /// <summary>
    /// Created on read whenever unset, so the getter never returns null.
    /// </summary>
    public virtual GALRIRIX.Economic.Subjects.IAddress Address{
      get {
        if (_address == null) {
          _address = new Address();
        }
        return _address;
      }
      set {
        _address = value;
      }
    }
    /// <summary>
    /// A new legal address is tagged with the legal address type and copies id_Client as it is at
    /// that moment; a later change to id_Client is not carried into it.
    /// </summary>
    public virtual IRussianAddress LegalAddress {
      get {
        if (_addressLegal == null) {
          _addressLegal = new RussianAddress();
          ((IAddressType)_addressLegal).addressType = NORROTO.NHiber.Address.address_type_Legal;
          _addressLegal.id_Client = id_Client;
        }
        return _addressLegal;
      }
      set {
        _addressLegal = value;
      }
    }
    /// <summary>
    /// Same as LegalAddress, but tagged with the postal address type.
    /// </summary>
    public virtual IRussianAddress PostAddress {
      get {
        if (_addressPost == null) {
          _addressPost = new RussianAddress();
          ((IAddressType)_addressPost).addressType = NORROTO.NHiber.Address.address_type_Post;
          _addressPost.id_Client = id_Client;
        }
        return _addressPost;
      }
      set {
        _addressPost = value;
      }
    }

    /// <summary>
    /// Branch addresses are fetched through the given home by id_Client and are not held on the
    /// entity.
    /// </summary>
    public IList AddressesFilial(IHomeBase home) {
      return home.GetAddressFilial(id_Client);
    }

    #endregion 

    #region ILastSynchronization Members

    public virtual DateTime? DateLastSynch {
      get {
        return _DateLastSynch;
      }
      set {
        _DateLastSynch = value;
      }
    }
    #endregion

    #region ISecureObject Members

    /// <summary>
    /// Groups and Users start as empty lists on first read, like the address properties.
    /// </summary>
    public IList<IGroup> Groups {
      get {
        if (_groups == null) {
          _groups = new List<IGroup>();
        }
        return _groups;
      }
      set {
        _groups = value;
      }
    }

    public IList<IUser> Users {
      get {
        if (_users == null) {
          _users = new List<IUser>();
        }
        return _users;
      }
      set {
        _users  = value;
      }
    }

    /// <summary>
    /// Persists a new user-group link through home.SaveInSession; it does not add to this member's
    /// Groups or Users lists.
    /// </summary>
    public void AddUserGroup(IHomeBase home,IUser u,IGroup g) {
      UserGroup_User ug = new UserGroup_User();
      ug.UserId = u;
      ug.GroupId = g;
      home.SaveInSession(ug);
    }

    #endregion

    #region ILastEdited Members


    /// <summary>
    /// Note-related timestamps, kept apart from DateLastSynch.
    /// </summary>
    public DateTime? DateLastEditNote {
      get {
        return _dateLastEditNote;
      }
      set {
        _dateLastEditNote = value;
      }
    }

    public DateTime? DateLastSynchNote {
      get {
        return _dateLastSynchNote;
      }
      set {
        _dateLastSynchNote = value;
      }
    }

    #endregion
  }
}
