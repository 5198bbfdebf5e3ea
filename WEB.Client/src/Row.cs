namespace WEB.Client.API {
    using NORROTO.Extra;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Row : RowIdentity, IRow {
        
        private Field[] fieldsField;
        private bool isEncryptedToClientField;
        private byte[] encryptedToClientField;
        private bool isEncryptedToSupplierField;
        private byte[] encryptedToSupplierField;
        private bool isNewField;
        private bool isDeletedField;
        private System.Nullable<System.DateTime> timeLastEncryptionField;
        private string id_CertificatesHashField;

        public Field[] Fields { get { return this.fieldsField; } set { this.fieldsField = value; } }

        FieldSet m_Fields;
        
        NORROTO.Extra.IFieldSet NORROTO.Extra.IRow.Fields
        {
            get
            {
                if(m_Fields == null)
                {
                    m_Fields = new FieldSet();
                    m_Fields.m_Fields = Fields;
                }

                return m_Fields;
            }

            set
            {
            }
        }

        public bool isEncryptedToClient { get { return this.isEncryptedToClientField; } set { this.isEncryptedToClientField = value; } }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] EncryptedToClient { get { return this.encryptedToClientField; } set { this.encryptedToClientField = value; } }

        public bool isEncryptedToSupplier { get { return this.isEncryptedToSupplierField; } set { this.isEncryptedToSupplierField = value; } }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] EncryptedToSupplier { get { return this.encryptedToSupplierField; } set { this.encryptedToSupplierField = value; } }

        public bool isNew { get { return this.isNewField; } set { this.isNewField = value; } }

        public bool isDeleted { get { return this.isDeletedField; } set { this.isDeletedField = value; } }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> TimeLastEncryption { get { return this.timeLastEncryptionField; } set { this.timeLastEncryptionField = value; } }

        public string id_CertificatesHash { get { return this.id_CertificatesHashField; } set { this.id_CertificatesHashField = value; } }
    }
}
