namespace WEB.Client.API {
    using System.Xml.Serialization;
    using System.Linq;
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Initiator : NORROTO.Extra.IInitiator {
        
        private string id_ClientField;
        
        private string id_UserField;

        public string id_Client { get { return this.id_ClientField; } set { this.id_ClientField = value; } }

        public string id_User { get { return this.id_UserField; } set { this.id_UserField = value; } }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexChunk))]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexChunkIdentity : NORROTO.Extra.IIndexChunkIdentity {
        
        private string id_ChunkField;
        
        private string id_IndexContractField;

        public IndexChunkIdentity()
        {}
        
        public IndexChunkIdentity( NORROTO.Extra.IIndexChunkIdentity i)     { NORROTO.Extra.IndexChunkIdentity.CopyFromTo(i, this);}        

        public string id_Chunk { get { return this.id_ChunkField; } set { this.id_ChunkField = value; } }

        public string id_IndexContract { get { return this.id_IndexContractField; } set { this.id_IndexContractField = value; } }
    } 
   
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexChangeSet : IndexChangeSetParams, NORROTO.Extra.IIndexChangeSetParams {
        
        private IndexChunk[] chunksField;

        public IndexChunk[] Chunks { get { return this.chunksField; } set { this.chunksField = value; } }

        public override int GetHashCode() { return id_Index.GetHashCode(); }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class IndexChunk : IndexChunkIdentity, NORROTO.Extra.IIndexChunk {
        
        private long revisionField;
        private byte[] rawDataField;
        private bool isDeletedField;
        private bool isNewField;
        private System.Nullable<System.DateTime> timeLastEncryptionField;
        private string id_CertificatesHashField;

        public IndexChunk()
        {}

        public IndexChunk( NORROTO.Extra.IIndexChunk i )    { NORROTO.Extra.IndexChunk.CopyFromTo(i, this); id_CertificatesHash = i.id_CertificatesHash; TimeLastEncryption = i.TimeLastEncryption; }

        public long Revision { get { return this.revisionField; } set { this.revisionField = value; } }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RawData { get { return this.rawDataField; } set { this.rawDataField = value; } }

        public bool isDeleted { get { return this.isDeletedField; } set { this.isDeletedField = value; } }

        public bool isNew { get { return this.isNewField; } set { this.isNewField = value; } }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> TimeLastEncryption { get { return this.timeLastEncryptionField; } set { this.timeLastEncryptionField = value; } }

        public string id_CertificatesHash { get { return this.id_CertificatesHashField; } set { this.id_CertificatesHashField = value; } }
    }

    public class IndexChunks : NORROTO.Extra.IIndexChunks {
        public IndexChunk[] m_IndexChunks;

        public int Count { get { return m_IndexChunks.Length; }}

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.IIndexChunk> GetEnumerator() { return m_IndexChunks.OfType < NORROTO.Extra.IIndexChunk > ().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator();}
    }

    public class ExtraTableList : NORROTO.Extra.Description.ITableList {
        public TableDescr[] m_Tables;

        public int Count{ get { return m_Tables.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.Description.ITable> GetEnumerator() { return m_Tables.OfType<NORROTO.Extra.Description.ITable>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class CertificatesToEncryptTo : NORROTO.Extra.ICertificatesToEncryptTo {
        
        private CertificateToEncrypt[] toClientField;
        
        private CertificateToEncrypt[] toSupplierField;

        public CertificateToEncrypt[] ToClient { get { return this.toClientField; } set { this.toClientField = value; } }
        
        public CertificateToEncrypt[] ToSupplier { get { return this.toSupplierField; } set { this.toSupplierField = value; } }

        CertificatesToEncryptArray m_ToClient;
        
        CertificatesToEncryptArray m_ToSupplier;

        NORROTO.Kernel.ICertificatesToEncrypt NORROTO.Extra.ICertificatesToEncryptTo.ToClient
        {
            get
            {
                if (this.ToClient == null)
                    return null;

                if(this.m_ToClient == null)
                {
                    this.m_ToClient = new CertificatesToEncryptArray();
                    this.m_ToClient.m_Certificates = ToClient;
                }

                return this.m_ToClient;
            }

            set
            {
            }
        }

        NORROTO.Kernel.ICertificatesToEncrypt NORROTO.Extra.ICertificatesToEncryptTo.ToSupplier
        {
            get
            {
                if (this.ToSupplier == null)
                    return null;

                if(this.m_ToSupplier == null)
                {
                    this.m_ToSupplier = new CertificatesToEncryptArray();
                    this.m_ToSupplier.m_Certificates = ToSupplier;
                }

                return this.m_ToSupplier;
            }

            set
            {
            }
        }
    }
}
