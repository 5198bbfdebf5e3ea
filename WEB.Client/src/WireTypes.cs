/*
 * Data classes that XmlSerializer writes and reads in the service namespace, paired with thin
 * adapters so kernel and Extra code can use them through interfaces. Wire members hold concrete
 * arrays and types. Explicit interface members present those arrays as kernel collections when
 * read. When set, they take interface values by casting them or by building new wire objects from
 * them. XmlInclude on a base class lets a member typed as that base carry the listed subclasses,
 * marked with xsi:type. The query-condition constructors hand each new object to the kernel Init
 * of the same name before the serializer or the caller fills it, and the second block adds Diadoc
 * members to partial classes of the same namespace.
 */
namespace WEB.Client.API {
    using System.Linq;
    using System.Xml.Serialization;
    using NORROTO.Kernel;

    // The service's wire types that the proxy and the WEB kernel name but that were not generated
    // into this folder: plain XmlSerializer classes in the service namespace, each implementing its
    // kernel interface.

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilteredListQueryConditions))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ListQueryConditions : IListQueryConditions {
        /// <summary>
        /// Passes the new object to the kernel class of the same name, so it starts in whatever
        /// state that Init gives it. XmlSerializer calls this parameterless constructor before it
        /// fills properties from the XML, so values present in a message replace those.
        /// FilteredListQueryConditions and the classes below it run this too.
        /// </summary>
        public ListQueryConditions() { NORROTO.Kernel.ListQueryConditions.Init(this); }

        public int maxSize { get; set; }

        public int position { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class FilteredListQueryConditions : ListQueryConditions, IFilteredListQueryConditions {
        public Condition[] CustomConditions { get; set; }

        /// <summary>
        /// Reading wraps the same CustomConditions array in a ConditionList without building a new
        /// array, and a null array gives null. Writing goes through ConditionList.ToArray, so every
        /// stored element is a wire Condition even when the caller hands in another ICondition
        /// type.
        /// </summary>
        NORROTO.Kernel.CustomFilter.IConditionList IFilteredListQueryConditions.CustomConditions {
            get { return CustomConditions == null ? null : new ConditionList { m_Conditions = CustomConditions }; }
            set { CustomConditions = ConditionList.ToArray(value); }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageConditions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceDocConditions))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class EnvelopeConditions : FilteredListQueryConditions, IEnvelopeConditions {
        /// <summary>
        /// The base constructor runs first, so the kernel ListQueryConditions.Init has already run
        /// on this object when the envelope-level Init runs.
        /// </summary>
        public EnvelopeConditions() { NORROTO.Kernel.EnvelopeConditions.Init(this); }

        public string id_User_Viewer { get; set; }

        public string id_Client_Viewer { get; set; }

        /// <summary>
        /// With IsNullable the serializer writes a null value as an element marked xsi:nil="true";
        /// the nullable dates and revisions below follow the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? ChangedLaterThan { get; set; }

        public bool OrderByChangedAsc { get; set; }

        public bool OrderByChangedDesc { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Condition : NORROTO.Kernel.CustomFilter.ICondition {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor, because declaring the copying
        /// constructor below removes the implicit one.
        /// </summary>
        public Condition() { }

        public Condition(NORROTO.Kernel.CustomFilter.ICondition c) {
            Name = c.Name;
            // A kernel CustomFilter.Condition is built from c only to take its Comparisions as a
            // concrete ComparisionList, the type this class serializes.
            Comparisions = new NORROTO.Kernel.CustomFilter.Condition(c).Comparisions;
        }

        public string Name { get; set; }

        public NORROTO.Kernel.CustomFilter.ComparisionList Comparisions { get; set; }

        NORROTO.Kernel.CustomFilter.IComparisionList NORROTO.Kernel.CustomFilter.ICondition.Comparisions {
            get { return Comparisions; }
            // The cast accepts null and ComparisionList or its subclasses; any other
            // IComparisionList implementation throws InvalidCastException.
            set { Comparisions = (NORROTO.Kernel.CustomFilter.ComparisionList)value; }
        }
    }

    /// <summary>
    /// Kernel-facing view over a wire Condition array. It holds the array itself, so m_Conditions
    /// must be set before Count or enumeration is used, since both throw when it is null.
    /// </summary>
    public class ConditionList : NORROTO.Kernel.CustomFilter.IConditionList {
        public Condition[] m_Conditions;

        public int Count { get { return m_Conditions.Length; } }

        /// <summary>
        /// OfType skips null entries, so an array such as [a, null, b] enumerates a and b only. The
        /// other array views below enumerate the same way.
        /// </summary>
        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.CustomFilter.ICondition> GetEnumerator() { return m_Conditions.OfType<NORROTO.Kernel.CustomFilter.ICondition>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The conditions as the service takes them; null stays null.</summary>
        public static Condition[] ToArray(NORROTO.Kernel.CustomFilter.IConditionList list) {
            // A new wire Condition is built for every entry, even one that already is a wire
            // Condition, so the result shares no elements with the list. An empty list gives an
            // empty array.
            return list == null ? null : list.Select(c => new Condition(c)).ToArray();
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGroupBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserBasedGroup))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GroupBase : IGroupBase {
        public string id_Group { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string id_ParentGroup { get; set; }
    }

    /// <summary>
    /// Here CustomConditions stays a bare array; no kernel interface view is built over it.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContragentGroup))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UserBasedGroup : GroupBase {
        public string id_User { get; set; }

        public string id_System { get; set; }

        public Condition[] CustomConditions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CertificateToEncrypt : Certificate, ICertificateToEncrypt {
        public string id_Certificate { get; set; }
    }

    /// <summary>
    /// The same kind of view as ConditionList, over CertificateToEncrypt entries; m_Certificates
    /// must be set before use.
    /// </summary>
    public class CertificatesToEncryptArray : ICertificatesToEncrypt {
        public CertificateToEncrypt[] m_Certificates;

        public int Count { get { return m_Certificates.Length; } }

        public System.Collections.Generic.IEnumerator<ICertificateToEncrypt> GetEnumerator() { return m_Certificates.OfType<ICertificateToEncrypt>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RecipientsToPostTo : IRecipientsToPostTo {
        public CertificateToEncrypt[] Certificates { get; set; }

        public NORROTO.Kernel.GroupContent[] Groups { get; set; }

        ICertificatesToEncrypt IRecipientsToPostTo.Certificates {
            // Each read wraps the Certificates array itself in a new CertificatesToEncryptArray; a
            // null array gives null.
            get { return Certificates == null ? null : new CertificatesToEncryptArray { m_Certificates = Certificates }; }
            set { }
        }

        IGroupsContent IRecipientsToPostTo.Groups {
            get {
                if (Groups == null)
                    return null;
                // Each read builds a new kernel GroupsContent and fills it from the array through
                // AddRange, so every call returns a different object.
                var res = new NORROTO.Kernel.GroupsContent();
                res.AddRange(Groups);
                return res;
            }
            set { }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CACertificate : ICACertificate {
        public string fileName { get; set; }

        /// <summary>
        /// DataType base64Binary makes the serializer write the bytes as Base64 text inside the
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] content { get; set; }
    }

    /// <summary>
    /// The same array view as ConditionList, here over CACertificate entries for ICACertificates.
    /// </summary>
    public class CertificateInfoList : ICACertificates {
        public CACertificate[] m_Certificates;

        public int Count { get { return m_Certificates.Length; } }

        public System.Collections.Generic.IEnumerator<ICACertificate> GetEnumerator() { return m_Certificates.OfType<ICACertificate>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// The same array view, over CertificateDetails entries for ICertificateList.
    /// </summary>
    public class CertificateList : ICertificateList {
        public CertificateDetails[] m_Certificates;

        public int Count { get { return m_Certificates.Length; } }

        public System.Collections.Generic.IEnumerator<ICertificateDetails> GetEnumerator() { return m_Certificates.OfType<ICertificateDetails>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LogQueryConditions : ListQueryConditions, ILogQueryConditions {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? EarlierThan { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? LaterThan { get; set; }

        public string[] RecordTypes { get; set; }

        public string QueryForDescription { get; set; }

        public string id_Record { get; set; }

        public string id_Actor { get; set; }

        public string id_Object { get; set; }

        /// <summary>
        /// As a plain int this member is always written, as 0 when it was never set, while the
        /// nullable dates above can be null.
        /// </summary>
        public int ElapsedMillisecondsMoreThan { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LogRecord : ILogRecord {
        public string id_Record { get; set; }

        public int RecordType { get; set; }

        public System.DateTime When { get; set; }

        public string Description { get; set; }

        public string id_Object { get; set; }

        public string Reason { get; set; }

        public User Actor { get; set; }

        /// <summary>
        /// The cast accepts null and User or its subclasses; any other IUser implementation throws
        /// InvalidCastException.
        /// </summary>
        IUser ILogRecord.Actor { get { return Actor; } set { Actor = (User)value; } }

        public int ElapsedMilliseconds { get; set; }

        public int ElapsedFromReg { get; set; }

        public int CountOfDeadlocks { get; set; }
    }

    /// <summary>
    /// The same array view, over LogRecord entries; m_Records must be set before use.
    /// </summary>
    public class LogRecordList : ILogRecordList {
        public LogRecord[] m_Records;

        public int Count { get { return m_Records.Length; } }

        public System.Collections.Generic.IEnumerator<ILogRecord> GetEnumerator() { return m_Records.OfType<ILogRecord>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ReceivedAttachmentList : IReceivedAttachmentList {
        public NORROTO.Kernel.ReceivedAttachment[] m_Attachments;

        public int Count { get { return m_Attachments.Length; } }

        /// <summary>
        /// The indexer reads the array directly, so an index outside 0 to Count-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public IReceivedAttachment this[int index] { get { return m_Attachments[index]; } }

        public System.Collections.Generic.IEnumerator<IReceivedAttachment> GetEnumerator() { return m_Attachments.OfType<IReceivedAttachment>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableDescr))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexChangeSetParams))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TableIdentity : NORROTO.Extra.ITableIdentity {
        public TableIdentity() { }

        /// <summary>
        /// The Extra helper fills this object from any ITableIdentity. RowIdentity and
        /// RowConditions use this constructor to turn a foreign implementation into the wire type.
        /// </summary>
        public TableIdentity(NORROTO.Extra.ITableIdentity t) { NORROTO.Extra.TableIdentity.CopyFromTo(t, this); }

        public string Name { get; set; }

        public string id_Supplier { get; set; }
    }

    /// <summary>
    /// As a TableIdentity subclass, a change-set request also carries the table Name and
    /// id_Supplier.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexChangeSet))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexChangeSetParams : TableIdentity {
        public string id_IndexContract { get; set; }

        public string id_TableContract { get; set; }

        public string id_Index { get; set; }

        public long StartRevision { get; set; }

        public long FinalRevision { get; set; }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Row))]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RowIdentity : NORROTO.Extra.IRowIdentity {
        public TableIdentity Table { get; set; }

        NORROTO.Extra.ITableIdentity NORROTO.Extra.IRowIdentity.Table {
            get { return Table; }
            // A wire TableIdentity, including a subclass such as IndexChangeSetParams, is kept as
            // the same object. Any other ITableIdentity gets a new wire TableIdentity built from
            // it, so later changes to the original do not show here. The property therefore only
            // ever holds a type the serializer knows.
            set { Table = value == null ? null : value as TableIdentity ?? new TableIdentity(value); }
        }

        public string id_Row { get; set; }

        public long Revision { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Field : NORROTO.Extra.IField {
        public string Name { get; set; }

        /// <summary>
        /// Because the member is typed object, the serializer marks the written value with
        /// xsi:type, and only types it knows, such as primitives, can go through.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// The same array view, over Field entries; m_Fields must be set before use.
    /// </summary>
    public class FieldSet : NORROTO.Extra.IFieldSet {
        public Field[] m_Fields;

        public int Count { get { return m_Fields.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.IField> GetEnumerator() { return m_Fields.OfType<NORROTO.Extra.IField>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RowConditions : FilteredListQueryConditions, NORROTO.Extra.IRowConditions {
        public Initiator Initiator { get; set; }

        /// <summary>
        /// The cast accepts null and Initiator or its subclasses; any other IInitiator throws
        /// InvalidCastException.
        /// </summary>
        NORROTO.Extra.IInitiator NORROTO.Extra.IRowConditions.Initiator { get { return Initiator; } set { Initiator = (Initiator)value; } }

        public TableIdentity Table { get; set; }

        NORROTO.Extra.ITableIdentity NORROTO.Extra.IRowConditions.Table {
            get { return Table; }
            // Same rule as RowIdentity.Table: a wire TableIdentity is kept as it is, and anything
            // else is rebuilt as one.
            set { Table = value == null ? null : value as TableIdentity ?? new TableIdentity(value); }
        }

        public string[] Keys { get; set; }

        NORROTO.Extra.IKeys NORROTO.Extra.IRowConditions.Keys {
            get {
                if (Keys == null)
                    return null;
                // Each read builds a new NORROTO.Extra.Keys from the array, so changes made to the
                // returned collection do not reach Keys.
                var keys = new NORROTO.Extra.Keys();
                keys.AddRange(Keys);
                return keys;
            }
            // The setter stores the result of the incoming value's ToArray, and null stays null.
            set { Keys = value == null ? null : value.ToArray(); }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? MinRevision { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public long? MaxRevision { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? TimeLastEncryption { get; set; }

        public string CertificatesHash { get; set; }

        public string CertificatesHashNotEqual { get; set; }

        public string isEncryptedTo { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexChunkConditions : FilteredListQueryConditions, NORROTO.Extra.IIndexChunkConditions {
        public string id_IndexContract { get; set; }

        /// <summary>
        /// The same nullable-date rule as ChangedLaterThan: a null value is written with xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.DateTime? TimeLastEncryption { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexDescr : NORROTO.Extra.Identity, NORROTO.Extra.Description.IIndex {
        public string id_Index { get; set; }

        public NORROTO.Extra.Identity[] Fields { get; set; }

        NORROTO.Extra.IIdentities NORROTO.Extra.Description.IIndex.Fields {
            get {
                if (Fields == null)
                    return null;
                // Each read builds a new Identities collection from the array, as
                // RowConditions.Keys does.
                var res = new NORROTO.Extra.Identities();
                res.AddRange(Fields);
                return res;
            }
            // Only Name is carried over: every incoming item becomes a new NORROTO.Extra.Identity
            // with just Name assigned, so any other data on the given items is dropped.
            set { Fields = value == null ? null : value.Select(i => new NORROTO.Extra.Identity { Name = i.Name }).ToArray(); }
        }

        public string id_IndexContract { get; set; }

        public long Revision { get; set; }

        public string id_NextChunk { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class StandardStatisticHelper {
    }
}

namespace WEB.Client.API {
    // The Diadoc ids that the kernel interfaces carry.

    public partial class Attachment {
        public string id_Diadoc { get; set; }
    }

    public partial class AttachmentWithContent {
        public string id_Diadoc { get; set; }
    }

    public partial class MessageDetails {
        public string id_Diadoc { get; set; }
    }

    public partial class ClientFields {
        public string id_Diadoc { get; set; }

        public bool diadocEnabled { get; set; }
    }
}
