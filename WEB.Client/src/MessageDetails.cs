namespace WEB.Client.API
{
    using NORROTO.Kernel;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.8.3761.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class MessageDetails : Message, NORROTO.Kernel.IMessageDetails
    {
        private AttachmentList m_AttachmentList;

        private WorkflowPlan m_WorkflowPlan;

        #region IMessageDetails Members

        private SignatureList _SignatureList;

        #endregion

        private string bodyField;

        private string[] id_GroupsField;

        private byte[] encryptedPackageField;

        private string noteField;

        private bool isArchivedField;

        private bool isIgnoreFMSKField;

        private bool isIgnoreFMSWField;

        private string gostHashField;

        private bool certificateIsValidField;

        private WorkflowPlanItem[] workflowPlanField;

        private Signature[] signaturesField;

        private Attachment[] attachmentsField;

        public MessageDetails()
        {
            this.isIgnoreFMSKField = false;
            this.isIgnoreFMSWField = false;
        }

        #region IMessageDetails Members

        NORROTO.Kernel.IWorkflowPlan NORROTO.Kernel.IMessageDetails.WorkflowPlan
        {
            get
            {
                if (m_WorkflowPlan == null && WorkflowPlan != null && WorkflowPlan.Length > 0)
                    m_WorkflowPlan = new WorkflowPlan() { m_WorkflowPlanItems = WorkflowPlan };
                return m_WorkflowPlan;
            }
            set
            {

            }
        }

        NORROTO.Kernel.IAttachmentList NORROTO.Kernel.IMessageDetails.Attachments
        {
            get
            {
                if (m_AttachmentList == null && attachmentsField != null && attachmentsField.Length > 0)
                    m_AttachmentList = new AttachmentList() { m_Attachments = attachmentsField };
                return m_AttachmentList;
            }
        }

        public IEnumerable<NORROTO.Kernel.ISignature> FindSignaturesForUser(string id_user)
        {
            return NORROTO.Kernel.MessageDetails.FindSignaturesForUser((NORROTO.Kernel.IMessageDetails)this, id_user);
        }

        #endregion

        #region ISigned Members

        NORROTO.Kernel.ISignatureList NORROTO.Kernel.ISigned.Signatures
        {
            get
            {
                if (_SignatureList == null && signaturesField != null && signaturesField.Length > 0)
                    _SignatureList = new SignatureList() { m_Signatures = signaturesField };
                return _SignatureList;
            }
        }

        #endregion

        public string Body
        {
            get
            {
                return this.bodyField;
            }
            set
            {
                this.bodyField = value;
            }
        }

        public string[] id_Groups
        {
            get
            {
                return this.id_GroupsField;
            }
            set
            {
                this.id_GroupsField = value;
            }
        }

        [XmlElement(DataType = "base64Binary")]
        public byte[] EncryptedPackage
        {
            get
            {
                return this.encryptedPackageField;
            }
            set
            {
                this.encryptedPackageField = value;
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

        public bool isArchived
        {
            get
            {
                return this.isArchivedField;
            }
            set
            {
                this.isArchivedField = value;
            }
        }

        [DefaultValue(false)]
        public bool isIgnoreFMSK
        {
            get
            {
                return this.isIgnoreFMSKField;
            }
            set
            {
                this.isIgnoreFMSKField = value;
            }
        }

        [DefaultValue(false)]
        public bool isIgnoreFMSW
        {
            get
            {
                return this.isIgnoreFMSWField;
            }
            set
            {
                this.isIgnoreFMSWField = value;
            }
        }

        public string GostHash
        {
            get
            {
                return this.gostHashField;
            }
            set
            {
                this.gostHashField = value;
            }
        }

        public bool CertificateIsValid
        {
            get
            {
                return this.certificateIsValidField;
            }
            set
            {
                this.certificateIsValidField = value;
            }
        }

        public WorkflowPlanItem[] WorkflowPlan
        {
            get
            {
                return this.workflowPlanField;
            }
            set
            {
                this.workflowPlanField = value;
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

        public Attachment[] Attachments
        {
            get
            {
                return this.attachmentsField;
            }
            set
            {
                this.attachmentsField = value;
            }
        }
    }
}
