/*
 * Models a legal entity as a mock ILegalPerson whose state lives only in private fields, with no
 * storage behind the edit, delete and group hooks. Name strings and lists turn null into an empty
 * value when read and keep that value. Addresses are created on first read, and the legal and
 * postal ones are tagged with their type constant and the current client id. GlobalName and
 * FullName come from SubjectUtil.NameForList, and one nullable field backs both DateLastEdit and
 * DateLastEditNHiber.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using NORROTO.Kernel;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;
using IAddress = GALRIRIX.Economic.Subjects.IAddress;

namespace NORROTO.Mock
{
	public class LegalPerson : ILegalPerson
	{
		/// <summary>
		/// _id
		/// </summary>
		protected Guid _economicmemberid;
		private string _id_client;
		private string _id_diadoc;
		private string _id_FnsParticipant;
		private string _name;
		private string _shortname;
		private string _INN;
		private string _KPP;
		private string _OGRN;
		private string _note;
		private short _em_type;
		private string _ClientType;
		private string _email;
		private string _phone;
		private string _fax;
		private string _site;
		private bool _isBlocked;
		private DateTime? _dateLastEdit;
		private DateTime? _dateLastEditNote;
		private DateTime? _dateLastSynchNote;
		private bool _cmdEnabled;
		private bool _diadocEnabled;
		private DateTime? _cmdEnabledFrom;
		private DateTime? _cmdEnabledTill;
		private DateTime? _diadocEnabledFrom;
		private DateTime? _diadocEnabledTill;
		private IAddress _address;
		private IRussianAddress _addressLegal;
		private IRussianAddress _addressPost;
		private IList<IGroup> _groups;
		private IList<IUser> _users;
		/// <summary>
		/// Unlike Name and ShortName, this starts as an empty string rather than null.
		/// </summary>
		private string _nameTo = string.Empty;
		/// <summary>
		/// Branch addresses, appended by AddAddressesFilial and returned as this same list
		/// instance.
		/// </summary>
		private IList _addressesFilial = new System.Collections.ArrayList();
		/// <summary>
		/// Parsed from text using the current culture when the object is built, so DateLastSynch
		/// has a value before any caller sets it.
		/// </summary>
		private DateTime? _DateLastSynch = DateTime.Parse("01.01.1976");

		public LegalPerson()
		{
		}

		public Guid EconomicMemberId
		{
			get
			{
				return _economicmemberid;
			}
			set
			{
				_economicmemberid = value;
			}
		}

		public string Name
		{
			get
			{
				// Writes the empty default back, so after the first read the field itself is no
				// longer null.
				return _name = _name != null ? _name : string.Empty;
			}
			set
			{
				_name = value;
			}
		}

		public string ShortName
		{
			get
			{
				return _shortname = _shortname != null ? _shortname : string.Empty;
			}
			set
			{
				_shortname = value;
			}
		}

		public string NameTo
		{
			get
			{
				return _nameTo = _nameTo != null ? _nameTo : string.Empty;
			}
			set
			{
				_nameTo = value;
			}
		}

		public static string NameForList(ILegalPerson lp)
		{
			// Compares with the empty string only: ShortName "" and Name "X" give "X", while a
			// ShortName made of spaces is returned as it is.
			return lp.ShortName != string.Empty ? lp.ShortName : lp.Name;
		}

		public string INN
		{
			get
			{
				return _INN;
			}
			set
			{
				_INN = value;
			}
		}

		public string KPP
		{
			get
			{
				return _KPP;
			}
			set
			{
				_KPP = value;
			}
		}

		public string OGRN
		{
			get
			{
				return _OGRN;
			}
			set
			{
				_OGRN = value;
			}
		}

		public string Note
		{
			get
			{
				return _note;
			}
			set
			{
				_note = value;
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

		public string Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				_phone = value;
			}
		}

		public string Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				_fax = value;
			}
		}

		public string Site
		{
			get
			{
				return _site;
			}
			set
			{
				_site = value;
			}
		}

		public short em_type
		{
			get
			{
				return _em_type;
			}
			set
			{
				_em_type = value;
			}
		}

		public string ClientType
		{
			get
			{
				return _ClientType;
			}
			set
			{
				_ClientType = value;
			}
		}

		/// <summary>
		/// Always false, so Letter_Recipient takes its non-group branch for this object.
		/// </summary>
		public bool isUserGroup
		{
			get
			{
				return false;
			}
		}

		public string id_Client
		{
			get
			{
				return _id_client;
			}
			set
			{
				_id_client = value;
			}
		}

		public string id_Diadoc
		{
			get
			{
				return _id_diadoc;
			}
			set
			{
				_id_diadoc = value;
			}
		}
		public string id_FnsParticipant { get { return _id_FnsParticipant; } set { _id_FnsParticipant = value; } }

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

		public bool cmdEnabled
		{
			get
			{
				return _cmdEnabled;
			}
			set
			{
				_cmdEnabled = value;
			}
		}

		public bool diadocEnabled
		{
			get
			{
				return _diadocEnabled;
			}
			set
			{
				_diadocEnabled = value;
			}
		}

		public DateTime? cmdEnabledFrom
		{
			get
			{
				return _cmdEnabledFrom;
			}
			set
			{
				_cmdEnabledFrom = value;
			}
		}

		public DateTime? cmdEnabledTill
		{
			get
			{
				return _cmdEnabledTill;
			}
			set
			{
				_cmdEnabledTill = value;
			}
		}

		public DateTime? diadocEnabledFrom
		{
			get
			{
				return _diadocEnabledFrom;
			}
			set
			{
				_diadocEnabledFrom = value;
			}
		}

		public DateTime? diadocEnabledTill
		{
			get
			{
				return _diadocEnabledTill;
			}
			set
			{
				_diadocEnabledTill = value;
			}
		}

		public Type Type
		{
			get
			{
				return typeof(ILegalPerson);
			}
		}

		public string GlobalName
		{
			get
			{
				return SubjectUtil.NameForList(this);
			}
		}

		public IAddress Address
		{
			get
			{
				// Created on demand with no type tag or client id, unlike the legal and postal
				// addresses below.
				return _address = _address != null ? _address : new RussianAddress();
			}
			set
			{
				_address = value;
			}
		}

		public IRussianAddress LegalAddress
		{
			get
			{
				if (_addressLegal == null)
				{
					// Tagged through IAddressType as address_type_Legal, which is 1.
					_addressLegal = new RussianAddress();
					((IAddressType)_addressLegal).addressType = RussianAddress.address_type_Legal;
					// The client id is copied once, at creation, so changing id_Client later does
					// not update an address that already exists.
					_addressLegal.id_Client = id_Client;
				}

				return _addressLegal;
			}
			set
			{
				_addressLegal = value;
			}
		}
		
		public IRussianAddress PostAddress
		{
			get
			{
				if (_addressPost == null)
				{
					// Built the same way as the legal address but tagged address_type_Post, which
					// is 2.
					_addressPost = new RussianAddress();
					((IAddressType)_addressPost).addressType = RussianAddress.address_type_Post;
					_addressPost.id_Client = id_Client;
				}

				return _addressPost;
			}
			set
			{
				_addressPost = value;
			}
		}

		public IList AddressesFilial(IHomeBase home)
		{
			// home is not used. The stored list itself is returned, so any change a caller makes
			// to it shows up in later calls.
			return _addressesFilial;
		}

		public void AddAddressesFilial(IRussianAddress addr)
		{
			// There is no duplicate check, so the same address added twice appears twice.
			_addressesFilial.Add(addr);
		}
		
		public virtual DateTime? DateLastSynch
		{
			get
			{
				return _DateLastSynch;
			}
			set
			{
				_DateLastSynch = value;
				return;
			}
		}

		public DateTime? DateLastEditNote
		{
			get
			{
				return _dateLastEditNote;
			}
			set
			{
				_dateLastEditNote = value;
			}
		}

		public DateTime? DateLastSynchNote
		{
			get
			{
				return _dateLastSynchNote;
			}
			set
			{
				_dateLastSynchNote = value;
			}
		}

		public IList<IGroup> Groups
		{
			get
			{
				return _groups = _groups != null ? _groups : new List<IGroup>();
			}
			set
			{
				_groups = value;
			}
		}

		public IList<IUser> Users
		{
			get
			{
				return _users = _users != null ? _users : new List<IUser>();
			}
			set
			{
				_users = value;
			}
		}

		public void AddUserGroup(IHomeBase home, IUser u, IGroup g)
		{
		}

		public DateTime? DateLastEditNHiber
		{
			get
			{
				return _dateLastEdit;
			}
			set
			{
				_dateLastEdit = value;
			}
		}

		public DateTime DateLastEdit
		{
			get
			{
				// A missing value reads as DateTime.MinValue. A present value is rebuilt from its
				// ticks, so it comes back with DateTimeKind.Unspecified whatever kind was stored.
				return _dateLastEdit.HasValue ? new DateTime(_dateLastEdit.Value.Ticks) : DateTime.MinValue;
			}
			set
			{
				// Shares its field with DateLastEditNHiber, which then reads this value as
				// non-null.
				_dateLastEdit = value;
			}
		}

		#region IFolderable Members

		public string FullName
		{
			get
			{
				if (this == null)
				{
					return this is IGroupBase ? ((IGroupBase)this).GroupName : string.Empty;
				}

				// Returns GlobalName, and the setter below discards any value it is given.
				return this.GlobalName;
			}
			set
			{
			}
		}

		System.Drawing.Image _Image;

		public System.Drawing.Image Image
		{
			get
			{
				return _Image;
			}
		}

		public bool IsGroup
		{
			get
			{
				// True only when the runtime object implements IGroupBase.
				return this is IGroupBase;
			}
		}
		#endregion

		#region IEditable Members

		public virtual void StartEdit(ITransaction t)
		{
		}

		#endregion

		#region IDeleteable Members

		public virtual void Delete(ITransaction t)
		{
		}

		#endregion

		#region IEntityComparable Members

		public bool IsTheSameAs(IEntityComparable o)
		{
			if (o == null) return false;
			if (this == null) return false;

			// Compares references only, as in Document.
			return this == o;
		}

		#endregion
	}
}
