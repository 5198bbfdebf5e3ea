/*
 * Group entity derived from ClientGroupable, holding its ids, linked service boxes, an optional
 * client and a list of users. Membership is changed through an IHomeBase session: AddUser saves a
 * new UserGroup_User link and DeleteUser deletes the matching links. Neither touches the Users
 * list. Two groups count as the same when their GroupId values are equal. The address and e-mail
 * members return fixed values and ignore writes.
 */
using System;
using System.Collections.Generic;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;


namespace NORROTO.NHiber
{
    [Serializable]
    public class Group : ClientGroupable, IGroupProxy
    {

        public Group(){}

        #region IGroupProxy Members

        private Guid _groupid;
        public Guid GroupId
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }

        private string _name;
        public virtual string GroupName
        {
            get
            {
                // Turns a null name into an empty string and stores it, so the getter never
                // returns null.
                return _name = _name==null?string.Empty:_name;
            }
            set
            {
                _name = value;
            }
        }

        private string _id_group;

        public string id_Group
        {
          get { return _id_group; }
          set { _id_group = value; }
        }

        /// <summary>
        /// Starts as an empty string, while the other id fields start as null.
        /// </summary>
        private string _id_parentgroup = string.Empty;

        public string id_ParentGroup
        {
            get { return _id_parentgroup; }
            set { _id_parentgroup = value; }
        }
        private string _id_serviceboxin;

        public string id_ServiceBoxIn
        {
          get { return _id_serviceboxin; }
          set { _id_serviceboxin = value; }
        }
        private string _id_serviceboxout;

        public string id_ServiceBoxOut
        {
          get { return _id_serviceboxout; }
          set { _id_serviceboxout = value; }
        }


        private string _note;

        public string Note
        {
          get { return _note; }
          set { _note = value; }
        }



        public override bool isUserGroup
        {
            get { return true; }
        }

        private IEconomicMember _Client;

        public IEconomicMember Client
        {
            get { return _Client; }
            set { _Client = value; }
        }

        public override string GlobalName
        {
            get 
            {
                if (_Client != null)
                {
                    // Example: GroupName "Sales" and client GlobalName "North" give "Sales -
                    // North"; without a client it is just "Sales".
                    return string.Format("{0} - {1}", this.GroupName, _Client.GlobalName);
                }
                else
                {
                    return this.GroupName;
                }
            }
        }

        public override string FullName
        {
            get
            {
                return this.GroupName;
            }
            // Assignments are ignored; FullName always reflects GroupName.
            set
            {
            }
        }

        public Type Type
        {
            // Reports the IGroup interface type, not Group.
            get { return typeof(IGroup); }
        }

        #endregion

        private IList<IUser> _users;
 

        public IList<IUser> Users 
        {
            get
            {
                // Created on demand, so the getter never returns null, even after null is
                // assigned.
                if (this._users == null)
                {
                    _users = new List<IUser>();
                }
                return _users;
            }
            set
            {
                _users = value;
            }
        }

        public void AddUser(IHomeBase home, IUser u)
        {
            UserGroup_User ugu = new UserGroup_User();

            // Only the link record is built and saved into the session; the Users list is left as
            // is.
            ugu.CreateUserGroup(this, u);
            home.SaveInSession(ugu);
        }

        public void DeleteUser(IHomeBase home, IUser u)
        {
            System.Collections.IList ll = home.GetUserGroupUser(this, u);
            // A null or empty result deletes nothing; otherwise every returned link for this group
            // and user is deleted.
            if (ll != null && ll.Count > 0)
            {
                foreach (IUserGroup_User ugu in ll)
                {
                    home.DeleteInSession(ugu);
                }
            }
        }

        #region IEntityComparable Members

        public bool IsTheSameAs(IEntityComparable item)
        {
            IGroup other = item as IGroup;
            // Only objects that implement both IGroup and IGroupProxy can match; anything else
            // compares as different.
            if (other == null || this == null || !(other is IGroupProxy))
            {
                return false;
            }

            IGroupProxy otherProxy = (IGroupProxy)other;
            // Identity rests only on GroupId, so other fields such as the name may differ.
            return this.GroupId == otherProxy.GroupId;
        }

        #endregion

        #region IPostAddressed Members

        public IAddress Address
        {
            get
            {
                // There is no address: the getter returns null and the setter discards the value.
                return null;
            }
            set
            {
            }
        }

        #endregion

        #region IEmailLocateable Members

        public string Email
        {
            get
            {
                // Always an empty string; assigned values are discarded.
                return "";
            }
            set
            {
            }
        }

        #endregion
    }
}
