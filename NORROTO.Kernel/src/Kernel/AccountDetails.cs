/*
 * Holds a client's details as plain properties and exposes them through interfaces, along with
 * list types and a small counter record, and round-trips them through XML. Each interface-typed
 * property reads the concrete backing property, and its setter casts the value to the concrete
 * type, so both views always hold the same object. ClientDetails is read from and written to
 * files, and CorrespondentAdditionally to and from strings. Each call takes a serializer from its
 * type's static SerializerFabric through Use() and disposes it when done.
 */
using NORROTO.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace NORROTO.Kernel
{
    [Serializable]
    public class ClientDetails : ClientFields, IClientDetails
    {
        public DateTime DateLastEdit { get; set; }
        public String Note { get; set; }

        public CorrespondentAdditionally Additionally { get; set; }
        /// <summary>
        /// Setting through the interface with any ICorrespondentAdditionally that is not a
        /// CorrespondentAdditionally throws InvalidCastException, while null passes the cast and
        /// clears the property; the other explicit members below follow the same rule.
        /// </summary>
        ICorrespondentAdditionally IClientDetails.Additionally
        {
            get { return Additionally; }
            set { Additionally = (CorrespondentAdditionally)value; }
        }

        public BlockDetails BlockDetails { get; set; }
        IBlockDetails IBlockableDetails.BlockDetails
        {
            get { return BlockDetails; }
            set { BlockDetails = (BlockDetails)value; }
        }

        public UserClientList Users { get; set; }
        IUserClientList IClientDetails.Users
        {
            get { return Users; }
            set { Users = (UserClientList)value; }
        }

        public UserGroupBaseList Groups { get; set; }
        IGroupBaseList IClientDetails.Groups
        {
            get { return Groups; }
            set { Groups = (UserGroupBaseList)value; }
        }

        public AddressList Addresses { get; set; }
        IAddressList IClientDetails.Addresses
        {
            get { return Addresses; }
            set { Addresses = (AddressList)value; }
        }

        public Contract ContractToPostSimpleMessage { get; set; }
        IContract IClientDetails.ContractToPostSimpleMessage
        {
            get { return ContractToPostSimpleMessage; }
            set { ContractToPostSimpleMessage = (Contract)value; }
        }

        public Contract ContractToToPostDiasocMessage { get; set; }
        IContract IClientDetails.ContractToToPostDiasocMessage
        {
            get { return ContractToToPostDiasocMessage; }
            set { ContractToToPostDiasocMessage = (Contract)value; }
        }

        /// <summary>
        /// Built once per type and shared by every read and write of ClientDetails; the type array
        /// names Client, group and address types next to the root type.
        /// </summary>
        static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(ClientDetails), new Type[] {
                typeof(ClientFields)
                , typeof(Client)
                , typeof(GroupList)
                , typeof(Group)
                , typeof(GroupBase)
                , typeof(AddressList)
                , typeof(Address) });

        public static ClientDetails ReadFromXmlFile(String xml_file_name)
        {
            // The file must exist, since StreamReader throws when it does not; the serializer is
            // disposed before the reader, in reverse order of the using statements.
            using (TextReader reader = new StreamReader(xml_file_name))
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
                return (ClientDetails)serializer_disp.serializer.Deserialize(reader);
        }

        public void WriteToXmlFile(String xml_file_name)
        {
            // StreamWriter creates the file or overwrites an existing one; Flush pushes buffered
            // text out before the using blocks dispose the serializer and then the writer.
            using (TextWriter writer = new StreamWriter(xml_file_name))
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
            {
                serializer_disp.serializer.Serialize(writer, this);
                writer.Flush();
            }
        }
    }

    [Serializable]
    public class UserGroupBaseList : List<UserGroupBase>, IGroupBaseList
    {
        /// <summary>
        /// OfType both casts and filters, so null entries are skipped and enumeration through the
        /// interface can yield fewer items than Count; the other list types here enumerate the same
        /// way.
        /// </summary>
        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator() { return this.OfType<IGroupBase>().GetEnumerator(); }
    }

    [Serializable]
    public class GroupList : List<Group>, IGroupList
    {
        IEnumerator<IGroup> IEnumerable<IGroup>.GetEnumerator() { return this.OfType<IGroup>().GetEnumerator(); }
        IEnumerator<IGroupBase> IEnumerable<IGroupBase>.GetEnumerator() { return this.OfType<IGroupBase>().GetEnumerator(); }
        /// <summary>
        /// Index access through IGroupList goes to the list's own indexer, so an out-of-range index
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        IGroup IGroupList.this[int index] { get { return this[index]; } }
    }

    #region AddressList

    [Serializable]
    public class AddressList : System.Collections.Generic.List<Address>, IAddressList
    {
        System.Collections.Generic.IEnumerator<IAddress> System.Collections.Generic.IEnumerable<IAddress>.GetEnumerator()
        {
            return this.OfType<IAddress>().GetEnumerator();
        }

    }

    #endregion

    #region ClientList

    [Serializable]
    public class ClientList :System.Collections.Generic.List<Client>, IClientList
    {
        System.Collections.Generic.IEnumerator<IClient> System.Collections.Generic.IEnumerable<IClient>.GetEnumerator()
        {
            return this.OfType<IClient>().GetEnumerator();
        }
    }

    #endregion

    #region CorrespondentAdditionally

    [Serializable]
    public class CorrespondentAdditionally : ICorrespondentAdditionally
    {
        public int CountUnPublicUsers { get; set; }
        public int CountUnPublicGroups { get; set; }

        /// <summary>
        /// Serializes only this type; ToXmlString and FromXmlString share it, so text written by
        /// one reads back with the other.
        /// </summary>
        static SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(CorrespondentAdditionally));

        public string ToXmlString()
        {
            using (StringWriter writer = new StringWriter())
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
            {
                serializer_disp.serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static CorrespondentAdditionally FromXmlString(string xml_string)
        {
            using (StringReader reader = new StringReader(xml_string))
            using (SerializerFabric.Disposable serializer_disp = xml_serizlizer_fabric.Use())
                return (CorrespondentAdditionally)serializer_disp.serializer.Deserialize(reader);
        }
    }

    #endregion

}
