/*
 * Defines the serializable records for users and their groups: a user's details, a group hierarchy
 * (group, user group tied to service boxes and a client, user-based group tied to a user and a
 * system code), and two list types. Each group level has a static CopyFromTo that calls the level
 * above it first and then copies its own fields, and the copy constructors use these methods.
 * UserDetails and Group are written to and read back from XML files through a per-type serializer
 * factory. MessageGroup maps its one-letter system codes to captions, sort indexes and fixed sets
 * of subgroup codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NORROTO.Kernel
{
    [Serializable]
    public class UserDetails : UserFields, IUserDetails
    {
        public string[] id_Groups { get; set; }
        public byte[] ActiveCertificateRawData { get; set; }
        public string id_Diadoc { get; set; }
        public byte[] DiadocCertificateRawData { get; set; }
        public System.DateTime DateLastEdit { get; set; }
        public CorrespondentAdditionally Additionally { get; set; }
        /// <summary>
        /// The setter casts to the concrete class, so assigning a different
        /// ICorrespondentAdditionally implementation throws InvalidCastException. Null passes
        /// through the cast unchanged.
        /// </summary>
        ICorrespondentAdditionally IUserClientDetails.Additionally
        {
            get { return Additionally; }
            set { Additionally = (CorrespondentAdditionally)value; }
        }
        public BlockDetails BlockDetails {get;set;}
        /// <summary>
        /// Same cast pattern as Additionally: only a BlockDetails instance or null can be assigned
        /// through the interface.
        /// </summary>
        IBlockDetails IBlockableDetails.BlockDetails
        {
            get { return BlockDetails; }
            set { BlockDetails = (BlockDetails)value; }
        }

        /// <summary>
        /// One factory per type, created once when the class is initialized. Each read or write
        /// takes a serializer from it inside a using block and releases it when the block ends.
        /// </summary>
        private static NORROTO.Xml.SerializerFabric xml_serizlizer_fabric
            = new Xml.SerializerFabric(typeof(UserDetails));
        /// <summary>
        /// A missing file makes the StreamReader constructor throw before any serializer is taken.
        /// The deserialized object is cast to UserDetails, so XML for another root type fails here.
        /// </summary>
        public static UserDetails ReadFromXmlFile(string xml_file_name)
        {
            using (TextReader reader = new StreamReader(xml_file_name))
            using (var fabric = xml_serizlizer_fabric.Use())
                return (UserDetails)fabric.serializer.Deserialize(reader);
        }
        /// <summary>
        /// StreamWriter creates the file or overwrites it from the start.
        /// </summary>
        public void WriteToXmlFile(string xml_file_name)
        {
            using (TextWriter text_writer = new StreamWriter(xml_file_name))
            using (var fabric = xml_serizlizer_fabric.Use())
            {
                fabric.serializer.Serialize(text_writer, this);
                // Pushes the buffered text to the file while the serializer scope is still open;
                // the writer is then disposed by the outer using.
                text_writer.Flush();
            }
        }
    }

    [Serializable]
    public class GroupBase : IGroupBase
    {
        public string id_Group { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string id_ParentGroup { get; set; }

        /// <summary>
        /// Plain field-by-field assignment of the four shared group fields. Derived CopyFromTo
        /// methods call this first so that every level copies them.
        /// </summary>
        public static void CopyFromTo(IGroupBase from, IGroupBase to)
        {
            to.id_Group = from.id_Group;
            to.Name = from.Name;
            to.Note = from.Note;
            to.id_ParentGroup = from.id_ParentGroup;
        }
        public GroupBase() { }
        public GroupBase(IGroupBase g) { CopyFromTo(g, this); }
    }

    [Serializable]
    public class UserGroupBase : GroupBase, IUserGroupBase
    {
        public string id_ServiceBoxIn { get; set; }
        public string id_ServiceBoxOut { get; set; }
        public string id_ServiceBoxCC { get; set; }
        /// <summary>
        /// With serializers that honor DefaultValue, true is left out on write and a missing
        /// element keeps the constructor's value. The parameterless constructor therefore has to
        /// set true for a round trip to restore it.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool isPublic { get; set; }
        public CorrespondentAdditionally Additionally { get; set; }
        ICorrespondentAdditionally IUserGroupBase.Additionally
        {
            get { return Additionally; }
            set { Additionally = (CorrespondentAdditionally)value; }
        }

        /// <summary>
        /// Runs GroupBase.CopyFromTo first, then copies the three service-box ids and isPublic.
        /// </summary>
        public static void CopyFromTo(IUserGroupBase from, IUserGroupBase to)
        {
            GroupBase.CopyFromTo(from, to);
            to.id_ServiceBoxIn = from.id_ServiceBoxIn;
            to.id_ServiceBoxOut = from.id_ServiceBoxOut;
            to.id_ServiceBoxCC = from.id_ServiceBoxCC;
            to.isPublic = from.isPublic;
        }
        public UserGroupBase() { isPublic = true; }
        /// <summary>
        /// isPublic comes from the source object here, not from the default set by the
        /// parameterless constructor.
        /// </summary>
        public UserGroupBase(IUserGroupBase g) { CopyFromTo(g, this); }

        /// <summary>
        /// Writes a plain-text dump of a group to the writer: id with a "ug_" prefix, name, public
        /// flag, one service-box line and an optional parent line.
        /// </summary>
        public static void Trace(IGroup g, TextWriter writer)
        {
            writer.WriteLine("ug_" + g.id_Group);
            writer.WriteLine("Группа: " + g.Name);
            writer.WriteLine("Публичная?: {0}", g.isPublic);
            // The branches form an else-if chain, so at most one service-box line is written, with
            // In before Out before CC. For example, a group with In empty and both Out "7" and CC
            // "9" prints only the Out line "srv_7".
            if (!string.IsNullOrEmpty(g.id_ServiceBoxIn))
                writer.WriteLine(" - обслуживает srv_{0}", g.id_ServiceBoxIn);
            else if (!string.IsNullOrEmpty(g.id_ServiceBoxOut))
                writer.WriteLine(" - использует srv_{0}", g.id_ServiceBoxOut);
            else if (!string.IsNullOrEmpty(g.id_ServiceBoxCC))
                writer.WriteLine(" - просматривает srv_{0}", g.id_ServiceBoxCC);
            if (!string.IsNullOrEmpty(g.id_ParentGroup))
                writer.WriteLine("родительская ug_" + g.id_ParentGroup);
        }

    }

    [Serializable]
    public class Group : UserGroupBase, IGroup
    {
        public Client Client { get; set; }
        IClient IGroup.Client
        {
            get { return this.Client; }
            set { this.Client = (Client)value; }
        }

        /// <summary>
        /// Copies the user-group fields first and then handles the client reference in one of three
        /// ways.
        /// </summary>
        public static void CopyFromTo(IGroup from, IGroup to)
        {
            UserGroupBase.CopyFromTo(from, to);

            // A null source client clears the target's client. If the target has no client yet, a
            // new Client is built from the source one. Otherwise the target keeps its existing
            // Client instance and its fields are overwritten in place.
            if (from.Client == null)
                to.Client = null;
            else
                if (to.Client == null)
                    to.Client = new Client(from.Client);
                else
                    Client.CopyFromTo(from.Client, to.Client);
        }
        public Group() : base() { }
        public Group(IGroup g) { CopyFromTo(g, this); }

        /// <summary>
        /// Separate factory from the one in UserDetails, because it is created for typeof(Group).
        /// </summary>
        private static NORROTO.Xml.SerializerFabric xml_serizlizer_fabric
            = new Xml.SerializerFabric(typeof(Group));
        public static Group ReadFromXmlFile(string xml_file_name)
        {
            using (TextReader reader = new StreamReader(xml_file_name))
            using (var fabric = xml_serizlizer_fabric.Use())
                return (Group)fabric.serializer.Deserialize(reader);
        }
        public void WriteToXmlFile(string xml_file_name)
        {
            using (TextWriter text_writer = new StreamWriter(xml_file_name))
            using (var fabric = xml_serizlizer_fabric.Use())
            {
                fabric.serializer.Serialize(text_writer, this);
                text_writer.Flush();
            }
        }
        /// <summary>
        /// Produces "client name : group name", for example "Acme : Sales". Client must be
        /// non-null, because its Name is read without a check.
        /// </summary>
        public static string ToReadableString(IGroup group)
        {
            return string.Format("{0} : {1}", group.Client.Name,group.Name);
        }
    }

    [Serializable]
    public class UserBasedGroup : GroupBase, IUserBasedGroup
    {
        public string id_User { get; set; }
        public string id_System { get; set; }
        public NORROTO.Kernel.CustomFilter.ConditionList CustomConditions { get; set; }
        NORROTO.Kernel.CustomFilter.IConditionList IUserBasedGroup.CustomConditions
        {
            get { return CustomConditions; }
            set { CustomConditions = (NORROTO.Kernel.CustomFilter.ConditionList)value; }
        }

        /// <summary>
        /// Runs GroupBase.CopyFromTo first, then copies id_User and id_System.
        /// </summary>
        public static void CopyFromTo(IUserBasedGroup from, IUserBasedGroup to)
        {
            GroupBase.CopyFromTo(from, to);
            to.id_User = from.id_User;
            to.id_System = from.id_System;
        }
        public UserBasedGroup(){ }
        public UserBasedGroup(IUserBasedGroup g) { CopyFromTo(g, this); }

    }

    [Serializable]
    public class MessageGroup : UserBasedGroup, IMessageGroup
    {
        /// <summary>
        /// One-letter system codes stored in id_System. Codes are unique only within this class, so
        /// comparisons elsewhere must also know the group type.
        /// </summary>
        public const string id_System_Incoming = "i";
        public const string id_System_Outcoming = "o";
        public const string id_System_ToSign = "s";
        public const string id_System_Archive = "a";

        public const string id_System_Reports = "r";
        public const string id_System_Appeals = "p";

        public const string id_System_Message = "l";
        public const string id_System_Message_Incoming = "c";
        public const string id_System_Message_Outcoming = "b";
        public const string id_System_Message_Signed = "g";
        public const string id_System_Message_ToSign = "y";
        public const string id_System_Message_All = "m";
        public const string id_System_Message_Archive = "h";

        public const string id_System_Report = "q";
        public const string id_System_Report_Outcoming = "u";
        public const string id_System_Report_Incoming = "n";
        public const string id_System_Report_Received = "e";
        public const string id_System_Report_UnReceived = "d";
        public const string id_System_Report_Finished = "f";
        public const string id_System_Report_ToSign = "x";
        public const string id_System_Report_All = "t";
        public const string id_System_Report_Archive = "v";

        public const string id_System_FMS_ToCorrect = "k";
        public const string id_System_FMS_ToUnreg = "z";
        public const string id_System_FMS_OverdueFinishDate = "w";

        public const int DaysToArchive = 365;

        public MessageGroup()
        {
        }
        /// <summary>
        /// The inherited CopyFromTo copies base and user-based fields. GroupIndex is declared on
        /// this class, so it is copied separately.
        /// </summary>
        public MessageGroup(IMessageGroup g)
        {
            CopyFromTo(g, this);
            this.GroupIndex = g.GroupIndex;
        }
        public int? GroupIndex { get; set; }
        /// <summary>
        /// Maps a system code to a Russian display caption. The top-level codes (Incoming,
        /// Outcoming, ToSign, Archive, Reports, Appeals) have no case, so they fall through to the
        /// empty string, as do null and unknown codes.
        /// </summary>
        public static string ReadableType(string t)
        {
            switch(t)
            {
                case id_System_Message: return "Письма";

                case id_System_Message_Incoming: return "Входящие";
                case id_System_Message_Outcoming: return "Отправленные";
                case id_System_Message_Signed: return "Подписанные";
                case id_System_Message_ToSign: return "На подпись";
                case id_System_Message_All: return "Все письма";
                case id_System_Message_Archive: return "Архив писем";

                case id_System_Report: return "Отчеты";

                case id_System_Report_Outcoming: return "Отправленные";
                case id_System_Report_Incoming: return "Полученные";
                case id_System_Report_Received: return "Принятые";
                case id_System_Report_UnReceived: return "Не принятые";
                case id_System_Report_Finished: return "Завершенные";
                case id_System_Report_ToSign: return "На подпись";
                case id_System_Report_All: return "Все отчеты";
                case id_System_Report_Archive: return "Архив отчетов";

                case id_System_FMS_ToCorrect: return "На корректировку";
                case id_System_FMS_ToUnreg: return "На убытие ИГ";
                case id_System_FMS_OverdueFinishDate: return "Срок убытия истек";
        }
            return "";
        }
        /// <summary>
        /// Gives a sort order: each parent code comes just before its children, so Message=1
        /// precedes its subgroups 2–7, and Report=8 precedes 9–16. FMS subgroups take 17–19.
        /// </summary>
        public static int GetGroupIndex(string id_System)
        {
            switch(id_System)
            {
                case id_System_Message: return 1;
                case id_System_Message_Incoming: return 2;
                case id_System_Message_Outcoming: return 3;
                case id_System_Message_Signed: return 4;
                case id_System_Message_ToSign: return 5;
                case id_System_Message_All: return 6;
                case id_System_Message_Archive: return 7;
                case id_System_Report: return 8;
                case id_System_Report_Outcoming: return 9;
                case id_System_Report_Incoming: return 10;
                case id_System_Report_Received: return 11;
                case id_System_Report_UnReceived: return 12;
                case id_System_Report_Finished: return 13;
                case id_System_Report_ToSign: return 14;
                case id_System_Report_All: return 15;
                case id_System_Report_Archive: return 16;
                case id_System_FMS_ToCorrect: return 17;
                case id_System_FMS_ToUnreg: return 18;
                case id_System_FMS_OverdueFinishDate: return 19;
            }
            // Any code not listed, including null and the top-level codes such as
            // id_System_Incoming, gets 20 and sorts after all known groups.
            return 20;
        }
        /// <summary>
        /// Iterator method: each call yields a fresh sequence. It holds the six message subgroups,
        /// not the parent id_System_Message code.
        /// </summary>
        public static IEnumerable<string> PossibleGroupsMessage()
        {
            yield return id_System_Message_Incoming;
            yield return id_System_Message_Outcoming;
            yield return id_System_Message_Signed;
            yield return id_System_Message_ToSign;
            yield return id_System_Message_All;
            yield return id_System_Message_Archive;
        }
        /// <summary>
        /// Differs from PossibleGroupsReportOrganization only in its first item: Report_Incoming
        /// here, Report_Outcoming there. The other six report codes are the same and in the same
        /// order.
        /// </summary>
        public static IEnumerable<string> PossibleGroupsReportSA()
        {
            yield return id_System_Report_Incoming;
            yield return id_System_Report_Received;
            yield return id_System_Report_UnReceived;
            yield return id_System_Report_Finished;
            yield return id_System_Report_ToSign;
            yield return id_System_Report_All;
            yield return id_System_Report_Archive;
        }
        public static IEnumerable<string> PossibleGroupsReportOrganization()
        {
            yield return id_System_Report_Outcoming;
            yield return id_System_Report_Received;
            yield return id_System_Report_UnReceived;
            yield return id_System_Report_Finished;
            yield return id_System_Report_ToSign;
            yield return id_System_Report_All;
            yield return id_System_Report_Archive;
        }
        public static IEnumerable<string> PossibleGroupsFMS()
        {
            yield return id_System_FMS_ToCorrect;
            yield return id_System_FMS_ToUnreg;
            yield return id_System_FMS_OverdueFinishDate;
        }

        /// <summary>
        /// True for the three archive codes: id_System_Archive, id_System_Message_Archive and
        /// id_System_Report_Archive. Any other value, including null, gives false.
        /// </summary>
        public static bool isArchive_id_System(string id_System)
        {
            return id_System_Archive == id_System
                || id_System_Message_Archive == id_System
                || id_System_Report_Archive == id_System;
        }
    }

    [Serializable]
    public class ContragentGroup : UserBasedGroup, IContragentGroup
    {
        public const string id_System_SТО = "s";
        public const string id_System_SA = "a";
        public const string id_System_Contragent = "c";
        public ContragentGroup() { }
        /// <summary>
        /// The inherited UserBasedGroup.CopyFromTo does the copying, because this class adds no
        /// instance fields.
        /// </summary>
        public ContragentGroup(IContragentGroup g) { CopyFromTo(g, this); }
    }

    [Serializable]
    public class UserList : List<User>, IUserList
    {
        /// <summary>
        /// OfType&lt;IUser&gt; skips null elements, so enumerating through IUser can yield fewer
        /// items than Count. The List&lt;User&gt; enumerator still returns every element, nulls
        /// included.
        /// </summary>
        IEnumerator<IUser> IEnumerable<IUser>.GetEnumerator() { return this.OfType<IUser>().GetEnumerator(); }
    }

    [Serializable]
    public class UserClientList : List<UserClientDetails>, IUserClientList
    {
        /// <summary>
        /// Same pattern as UserList: enumerating through IUserClientDetails drops null entries.
        /// </summary>
        IEnumerator<IUserClientDetails> IEnumerable<IUserClientDetails>.GetEnumerator() { return this.OfType<IUserClientDetails>().GetEnumerator(); }
    }
}
