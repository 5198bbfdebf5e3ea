namespace WEB.Client.API
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.8.3761.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class AttachmentWithContent : AttachmentContent, NORROTO.Kernel.IAttachment
    {
        private SignatureList m_Signatures;

        private string nameField;

        private long sizeField;

        private string noteField;

        private string fullFileNameField;

        private string attachmentTypeField;

        private bool isEncryptField;

        private bool isSignField;

        private Signature[] signaturesField;

        public static AttachmentWithContent Load(NORROTO.Kernel.IAbsAttachment a, bool loadContent)
        {
            AttachmentWithContent result = new AttachmentWithContent();
            NORROTO.Kernel.Attachment.CopyFromTo((NORROTO.Kernel.IAttachment)a, (NORROTO.Kernel.IAttachment)result);
            if (loadContent)
                result.ReadContent(a.FullFileName);
            return result;
        }
        #region NORROTO.Kernel.ISigned Members

        NORROTO.Kernel.ISignatureList NORROTO.Kernel.ISigned.Signatures
        {
            get
            {
                if (Signatures == null)
                    return null;
                if (m_Signatures == null)
                {
                    m_Signatures = new SignatureList();
                    m_Signatures.m_Signatures = Signatures;
                }
                return m_Signatures;
            }
        }

        #endregion

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public long Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }
        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }

        public string FullFileName
        {
            get
            {
                return this.fullFileNameField;
            }
            set
            {
                this.fullFileNameField = value;
            }
        }

        public string AttachmentType
        {
            get
            {
                return this.attachmentTypeField;
            }
            set
            {
                this.attachmentTypeField = value;
            }
        }

        public bool IsEncrypt
        {
            get
            {
                return this.isEncryptField;
            }
            set
            {
                this.isEncryptField = value;
            }
        }

        public bool IsSign
        {
            get
            {
                return this.isSignField;
            }
            set
            {
                this.isSignField = value;
            }
        }

        public Signature[] Signatures
        {
            get
            {
                return this.signaturesField;
            }
            set
            {
                this.signaturesField = value;
            }
        }
    }
}
