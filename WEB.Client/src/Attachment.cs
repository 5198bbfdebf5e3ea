namespace WEB.Client.API {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Attachment : NORROTO.Kernel.IAttachment, NORROTO.Kernel.ISigned {
        
        private SignatureList m_Signatures;
        
        private string nameField;
        
        private string fileNameField;
        
        private long sizeField;
        
        private string noteField;
        
        private string attachmentTypeField;
        
        private bool isEncryptField;
        
        private bool isSignField;
        
        private Signature[] signaturesField;
        
        NORROTO.Kernel.ISignatureList NORROTO.Kernel.ISigned.Signatures {
            get {
                if (Signatures == null)
                    return null;
                if (m_Signatures == null)
                    m_Signatures = new SignatureList() { m_Signatures = Signatures };
                return m_Signatures;
            }
        }
        
        public Attachment() {
            this.isEncryptField = true;
            this.isSignField = true;
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public long Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        public string AttachmentType {
            get {
                return this.attachmentTypeField;
            }
            set {
                this.attachmentTypeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsEncrypt {
            get {
                return this.isEncryptField;
            }
            set {
                this.isEncryptField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsSign {
            get {
                return this.isSignField;
            }
            set {
                this.isSignField = value;
            }
        }
        
        public Signature[] Signatures {
            get {
                return this.signaturesField;
            }
            set {
                this.signaturesField = value;
            }
        }
    }
}
