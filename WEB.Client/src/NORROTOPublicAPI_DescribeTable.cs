namespace WEB.Client.API {
    using NORROTO.Extra;
    using System.Linq;
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class FieldDescr : Identity, NORROTO.Extra.Description.IField {
        private string typeField;
        private bool encryptedToClientField;
        private bool encryptedToSupplierField;
        private bool readOnlyField;

        public string Type { get { return this.typeField; } set { this.typeField = value; } }

        public bool EncryptedToClient { get { return this.encryptedToClientField; } set { this.encryptedToClientField = value; } }

        public bool EncryptedToSupplier { get { return this.encryptedToSupplierField; } set { this.encryptedToSupplierField = value; } }

        public bool ReadOnly { get { return this.readOnlyField; } set { this.readOnlyField = value; } }
    }

    public class FieldSetDescr : NORROTO.Extra.Description.IFieldSet {
        public FieldDescr[] m_Fields;

        public int Count { get { return m_Fields.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.Description.IField> GetEnumerator() { return m_Fields.OfType<NORROTO.Extra.Description.IField>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator();}
    }

    public class IndexSetDescr : NORROTO.Extra.Description.IIndexSet {
        public IndexDescr[] m_Indexes;

        public int Count { get { return m_Indexes.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Extra.Description.IIndex> GetEnumerator() { return m_Indexes.OfType<NORROTO.Extra.Description.IIndex>().GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TableDescr : TableIdentity, NORROTO.Extra.Description.ITable {
        
        private bool encryptedField;
        private FieldDescr[] fieldsField;
        private IndexDescr[] indexesField;
        private string id_ServiceBoxField;
        private string realTableNameField;
        private string nameServiceField;
        private string nameSAField;
        private string descriptionField;
        private string id_ExtraTableField;
        private long revisionField;
        private string id_TableContractField;

        public FieldDescr[] Fields { get { return this.fieldsField; } set { this.fieldsField = value; } }
        
        public IndexDescr[] Indexes { get { return this.indexesField; } set { this.indexesField = value; } }
    
        FieldSetDescr m_Fields;

        IndexSetDescr m_Indexes;
    
        NORROTO.Extra.Description.IFieldSet NORROTO.Extra.Description.ITable.Fields {
            get {
                if(this.m_Fields == null)
                {
                    this.m_Fields = new FieldSetDescr();
                    this.m_Fields.m_Fields = Fields;
                }

                return this.m_Fields;
            }
            set {
            }
        }
        
        NORROTO.Extra.Description.IIndexSet NORROTO.Extra.Description.ITable.Indexes {
            get {
                if (this.Indexes == null)
                    return null;

                if(this.m_Indexes == null)
                {
                    this.m_Indexes = new IndexSetDescr();
                    this.m_Indexes.m_Indexes = Indexes;
                }

                return this.m_Indexes;
            }
            set {
            }
        }

        public bool Encrypted { get { return this.encryptedField; } set { this.encryptedField = value; } }

        public string id_ServiceBox { get { return this.id_ServiceBoxField; } set { this.id_ServiceBoxField = value; } }

        public string RealTableName { get { return this.realTableNameField; } set { this.realTableNameField = value; } }

        public string NameService { get { return this.nameServiceField; } set { this.nameServiceField = value; } }

        public string NameSA { get { return this.nameSAField; } set { this.nameSAField = value; } }

        public string Description { get { return this.descriptionField; } set { this.descriptionField = value; } }

        public string id_ExtraTable { get { return this.id_ExtraTableField; } set { this.id_ExtraTableField = value; } }

        public long Revision { get { return this.revisionField; } set { this.revisionField = value; } }

        public string id_TableContract { get { return this.id_TableContractField; } set { this.id_TableContractField = value; } }
    }
}
