/*
 * Adds NORROTO.Kernel interfaces to the XML-serializable data classes of WEB.Client.API and
 * supplies array-backed list adapters for them. Copy constructors take a kernel interface instance
 * and hand the field-by-field transfer to the matching kernel CopyFromTo helper, turning a kernel
 * object into one the serializer can write. In the other direction, ClientDetails, MessageGroup
 * and ContragentGroup expose their arrays to kernel code through list wrappers that are built
 * lazily and cached. Each list class reads a public array field that must be assigned before Count
 * or enumeration is used. Interface setters that store a value cast it to the concrete class.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Kernel;
using WEB.Client.API;

namespace WEB.Client.API
{
    public partial class Service1 : IService
    {
        /// <summary>
        /// Does not chain to the parameterless constructor, so before the copy the three flags hold
        /// C# defaults; isExistReport starts as false here rather than true.
        /// </summary>
        public Service1(IService sr)
        {
            // The kernel helper fills every property of this instance from the source service.
            NORROTO.Kernel.Service.CopyFromTo(sr, this);
        }
    }

    public partial class ClientFields : IClientFields
    {
        public ClientFields()
        {
        }

        /// <summary>
        /// Builds a serializable copy of a kernel client record.
        /// </summary>
        public ClientFields(IClientFields client)
        {
            NORROTO.Kernel.ClientFields.CopyFromTo(client, this);
        }
    }

    public partial class UserFields : IUserFields
    {
        public UserFields()
        {
        }

        /// <summary>
        /// Requires user.Client to be non-null; if it is null, reading its id_Client throws
        /// NullReferenceException before anything is copied.
        /// </summary>
        public UserFields(IUserFields user)
        {
            // The inherited Client reference starts out null in a fresh instance, so it is created
            // here to give id_Client somewhere to go.
            if (Client == null)
            {
                Client = new Client();
            }
            // Only the client identifier is carried over, not the rest of the client object, and
            // it is set before the kernel copy runs.
            Client.id_Client = user.Client.id_Client;
            NORROTO.Kernel.UserFields.CopyFromTo(user, this);
        }
    }

    public partial class Address : IAddress
    {
        public Address()
        {
        }

        /// <summary>
        /// Builds a serializable address from any kernel address implementation.
        /// </summary>
        public Address(IAddress a)
        {
            NORROTO.Kernel.Address.CopyFromTo(a, this);
        }
    }

    public partial class ClientDetails : IClientDetails
    {
        /// <summary>
        /// Cached wrappers built lazily by the explicit interface getters below; each keeps the
        /// array that was current on its first read.
        /// </summary>
        private UserClientList _UserList;
        private GroupBaseList _GroupList;
        private AddressList _AddressList;

        public ClientDetails()
        {
        }

        /// <summary>
        /// Kernel view of Users, created on the first read and reused after that, so later reads
        /// return the same wrapper object.
        /// </summary>
        IUserClientList IClientDetails.Users
        {
            get
            {
                if (_UserList == null)
                {
                    // If Users is null here, the wrapper is still created, but its Count and
                    // enumeration then throw NullReferenceException.
                    _UserList = new UserClientList() { m_Users = Users };
                }
                return _UserList;
            }
            set
            {
            }
        }

        IGroupBaseList IClientDetails.Groups
        {
            get
            {
                if (_GroupList == null)
                {
                    _GroupList = new GroupBaseList() { m_Groups = Groups };
                }
                return _GroupList;
            }
            set
            {
            }
        }
        IAddressList IClientDetails.Addresses
        {
            get
            {
                if (_AddressList == null)
                {
                    _AddressList = new AddressList() { m_addresses = Addresses };
                }
                return _AddressList;
            }
            set
            {
            }
        }
        /// <summary>
        /// Exposes the serializable contract through the kernel interface.
        /// </summary>
        IContract IClientDetails.ContractToPostSimpleMessage 
        { 
            get
            { 
                return ContractToPostSimpleMessage; 
            } 
            set
            {
                // Any IContract that is not a Contract throws InvalidCastException, while a null
                // value is stored as null.
                ContractToPostSimpleMessage = (Contract)value;
            }
        }
        IContract IClientDetails.ContractToToPostDiasocMessage
        {
            get
            {
                return ContractToToPostDiasocMessage;
            }
            set
            {
                ContractToToPostDiasocMessage = (Contract)value;
            }
        }
        /// <summary>
        /// Returns the concrete BlockDetails object typed as the kernel block interface.
        /// </summary>
        IBlockDetails IBlockableDetails.BlockDetails
        {
            get
            {
                return this.BlockDetails;
            }
            set
            {
            }
        }

        /// <summary>
        /// Works like the contract properties: the getter returns the stored object and the setter
        /// casts the incoming value to CorrespondentAdditionally.
        /// </summary>
        ICorrespondentAdditionally IClientDetails.Additionally
        {
            get
            {
                return Additionally;
            }
            set
            {
                Additionally = (CorrespondentAdditionally)value;
            }
        }
    }

    public partial class ServiceConditions : IServiceConditions
    {
        /// <summary>
        /// The kernel helper sets up the inherited list query settings so that every new conditions
        /// object starts from the same state.
        /// </summary>
        public ServiceConditions()
        {
            NORROTO.Kernel.ListQueryConditions.Init(this);
        }
    }

    public partial class Contract : IContract
    {
        /// <summary>
        /// Matches DefaultValue(false) on isExistReport; XmlSerializer omits a value equal to its
        /// DefaultValue, so a mismatch here would change what an omitted element reads back as.
        /// </summary>
        public Contract()
        {
            isExistReport = false;
        }
    }

    public partial class UserGroupBase : IUserGroupBase
    {
        ICorrespondentAdditionally IUserGroupBase.Additionally
        {
            get
            {
                return Additionally;
            }
            set
            {
                Additionally = (CorrespondentAdditionally)value;
            }
        }
        /// <summary>
        /// Sets isPublic to true, matching its DefaultValue(true), so that an omitted element
        /// deserializes as true.
        /// </summary>
        public UserGroupBase()
        {
            isPublicField = true;
        }
    }

    /// <summary>
    /// Wraps the UserGroupBase array of a ClientDetails as a kernel group list.
    /// </summary>
    public class GroupBaseList : IGroupBaseList
    {
        public UserGroupBase[] m_Groups;

        public int Count
        {
            get
            {
                // Counts null entries as well, so for an array [g1, null, g2] Count is 3.
                return m_Groups.Length;
            }
        }

        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator()
        {
            // OfType skips null elements, so the same array enumerates only g1 and g2.
            return m_Groups.OfType<IGroupBase>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            // Unlike the typed enumerator, this returns the array's own enumerator, which yields
            // null entries too.
            return m_Groups.GetEnumerator();
        }
    }
    public class GroupList : IGroupList
    {
        public Group[] m_group;

        public int Count
        {
            get
            {
                return m_group.Length;
            }
        }
        public IEnumerator<IGroup> GetEnumerator()
        {
            return m_group.OfType<IGroup>().GetEnumerator();
        }
        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator()
        {
            return m_group.OfType<IGroupBase>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        IGroup IGroupList.this[int index]
        {
            // Indexes the raw array, so an out-of-range index throws IndexOutOfRangeException and
            // a null slot comes back as null.
            get { return  m_group[index]; }
        }
    }

    /// <summary>
    /// Each of the list classes below follows the same pattern: Count is the array length and
    /// enumeration filters through OfType.
    /// </summary>
    public class AddressList : IAddressList
    {
        public Address[] m_addresses;

        public int Count
        {
            get
            {
                return m_addresses.Length;
            }
        }
        public IEnumerator<IAddress> GetEnumerator()
        {
            return m_addresses.OfType<IAddress>().GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            // Delegates to the typed enumerator, so this path skips nulls as well.
            return GetEnumerator();
        }
    }

    public partial class MessageGroup : IMessageGroup
    {
        /// <summary>
        /// Built on demand from CustomConditions by the interface getter below.
        /// </summary>
        private ConditionList _ConditionList;

        public MessageGroup()
        {
        }

        /// <summary>
        /// Copies the common group fields through the kernel, then the fields that helper does not
        /// carry: GroupIndex and the custom conditions.
        /// </summary>
        public MessageGroup(IMessageGroup g)
        {
            NORROTO.Kernel.UserBasedGroup.CopyFromTo(g, this);
            GroupIndex = g.GroupIndex;
            // Turns the kernel condition list into the array form stored by the serializable base
            // class.
            CustomConditions = ConditionList.ToArray(g.CustomConditions);
        }
        NORROTO.Kernel.CustomFilter.IConditionList IUserBasedGroup.CustomConditions
        {
            get
            {
                // A wrapper is made only for a non-empty array; with a null or zero-length
                // CustomConditions the getter returns null, and it checks again on each read until
                // conditions appear.
                if (_ConditionList == null && CustomConditions != null && CustomConditions.Length != 0)
                {
                    _ConditionList = new ConditionList() { m_Conditions = CustomConditions };
                }
                return _ConditionList;
            }
            set
            {
            }
        }
    }
    public partial class ContragentGroup : IContragentGroup
    {
        private ConditionList _ConditionList;

        public ContragentGroup()
        { }

        /// <summary>
        /// Same copy as in MessageGroup, except that there is no GroupIndex to carry.
        /// </summary>
        public ContragentGroup(IContragentGroup g)
        {
            NORROTO.Kernel.UserBasedGroup.CopyFromTo(g, this);
            CustomConditions = ConditionList.ToArray(g.CustomConditions);
        }
        NORROTO.Kernel.CustomFilter.IConditionList IUserBasedGroup.CustomConditions
        {
            get
            {
                // Same rule as in MessageGroup: a null or empty array gives null, and the first
                // non-empty one is wrapped and cached.
                if (_ConditionList == null && CustomConditions != null && CustomConditions.Length != 0)
                {
                    _ConditionList = new ConditionList() { m_Conditions = CustomConditions };
                }
                return _ConditionList;
            }
            set
            {
            }
        }

    }
    public class MessageGroupList : IMessageGroupList
    {
        public MessageGroup[] m_group;

        public int Count
        {
            get
            {
                return m_group.Length;
            }
        }
        public IEnumerator<IMessageGroup> GetEnumerator()
        {
            return m_group.OfType<IMessageGroup>().GetEnumerator();
        }
        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator()
        {
            return m_group.OfType<IGroupBase>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// Returns the group at the given array position, typed as the kernel message group
        /// interface.
        /// </summary>
        IMessageGroup IMessageGroupList.this[int index]
        {
            get { return m_group[index]; }
        }
    }
    public class ContragentGroupList : IContragentGroupList
    {
        public ContragentGroup[] m_group;

        public int Count
        {
            get
            {
                return m_group.Length;
            }
        }
        public IEnumerator<IContragentGroup> GetEnumerator()
        {
            return m_group.OfType<IContragentGroup>().GetEnumerator();
        }
        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator()
        {
            return m_group.OfType<IGroupBase>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        IContragentGroup IContragentGroupList.this[int index]
        {
            get { return m_group[index]; }
        }
    }

    public partial class UserClientDetails : IUserClientDetails
    {
        ICorrespondentAdditionally IUserClientDetails.Additionally
        {
            get
            {
                return Additionally;
            }
            // Casts to CorrespondentAdditionally, so a different implementation of the interface
            // throws InvalidCastException.
            set
            {
                Additionally = (CorrespondentAdditionally)value;
            }
        }
    }

    public class UserList : IUserList
    {
        public User[] m_Users;

        public int Count
        {
            get
            {
                return m_Users.Length;
            }
        }
        public IEnumerator<IUser> GetEnumerator()
        {
            return m_Users.OfType<IUser>().GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Serves as the kernel view of ClientDetails.Users; m_Users is the same array the client
    /// object holds.
    /// </summary>
    public class UserClientList : IUserClientList
    {
        public UserClientDetails[] m_Users;

        public int Count
        {
            get
            {
                return m_Users.Length;
            }
        }
        public IEnumerator<IUserClientDetails> GetEnumerator()
        {
            return m_Users.OfType<IUserClientDetails>().GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ClientList : IClientList
    {
        public Client[] m_Clients;

        public int Count
        {
            get
            {
                return m_Clients.Length;
            }
        }
        public IEnumerator<IClient> GetEnumerator()
        {
            return m_Clients.OfType<IClient>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }

    /// <summary>
    /// Presents an array of serializable services as a kernel service list.
    /// </summary>
    public class ServiceArray : IServiceList
    {
        public Service1[] m_Services;

        public int Count
        {
            get
            {
                return m_Services.Length;
            }
        }
        public IEnumerator<IService> GetEnumerator()
        {
            return m_Services.OfType<IService>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
    
    /// <summary>
    /// Presents service contracts to kernel code; Count and enumeration need m_ServiceContract to
    /// be set first.
    /// </summary>
    public class ServiceContractArray : NORROTO.Kernel.IServiceContracts
    {
        public ServiceContract[] m_ServiceContract;

        public int Count
        {
            get
            {
                return m_ServiceContract.Length;
            }
        }
        public IEnumerator<IServiceContract> GetEnumerator()
        {
            return m_ServiceContract.OfType<IServiceContract>().GetEnumerator();
        }
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }


    public partial class CertificateDetails : ICertificateDetails
    {
    }
}
