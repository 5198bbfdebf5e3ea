namespace WEB.Client.API
{
    using NORROTO.Kernel;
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
    [XmlInclude(typeof(MessageDetails))]
    public partial class Message : Envelope, NORROTO.Kernel.IMessage
    {
        private string id_ReactionField;

        private string id_MethodOfDeliveryMessagesField;

        private string id_ServiceBoxField;

        private string textFromField;

        private string textToField;

        private string attachmentsCountField;

        private string id_ReplyToField;

        private string stateField;

        private System.Nullable<System.DateTime> activatedField;

        private string id_SenderMessageField;

        private bool toSignField;

        private bool signedField;

        private User fromField;

        private RecipientsInfo toField;

        private string reportFormNameField;

        private System.Nullable<System.DateTime> reportIntervalStartDateField;

        private System.Nullable<System.DateTime> reportIntervalFinishDateField;

        private System.Nullable<int> reportTypeField;

        private bool isWorkflowOwnerField;

        public Message()
        {
            this.isWorkflowOwnerField = true;
        }

        NORROTO.Kernel.IUser NORROTO.Kernel.IMessage.From
        {
            get { return this.From; }
            set {  }
        }

        NORROTO.Kernel.IRecipientsInfo NORROTO.Kernel.IMessage.To
        {
            get { return this.To; }
            set { this.To = (RecipientsInfo)value; }
        }

        public string id_Reaction
        {
            get
            {
                return this.id_ReactionField;
            }
            set
            {
                this.id_ReactionField = value;
            }
        }

        public string id_MethodOfDeliveryMessages
        {
            get
            {
                return this.id_MethodOfDeliveryMessagesField;
            }
            set
            {
                this.id_MethodOfDeliveryMessagesField = value;
            }
        }

        public string id_ServiceBox
        {
            get
            {
                return this.id_ServiceBoxField;
            }
            set
            {
                this.id_ServiceBoxField = value;
            }
        }

        public string TextFrom
        {
            get
            {
                return this.textFromField;
            }
            set
            {
                this.textFromField = value;
            }
        }

        public string TextTo
        {
            get
            {
                return this.textToField;
            }
            set
            {
                this.textToField = value;
            }
        }

        public string AttachmentsCount
        {
            get
            {
                return this.attachmentsCountField;
            }
            set
            {
                this.attachmentsCountField = value;
            }
        }

        public string id_ReplyTo
        {
            get
            {
                return this.id_ReplyToField;
            }
            set
            {
                this.id_ReplyToField = value;
            }
        }

        public string State
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> Activated
        {
            get
            {
                return this.activatedField;
            }
            set
            {
                this.activatedField = value;
            }
        }

        public string id_SenderMessage
        {
            get
            {
                return this.id_SenderMessageField;
            }
            set
            {
                this.id_SenderMessageField = value;
            }
        }

        public bool ToSign
        {
            get
            {
                return this.toSignField;
            }
            set
            {
                this.toSignField = value;
            }
        }

        public bool Signed
        {
            get
            {
                return this.signedField;
            }
            set
            {
                this.signedField = value;
            }
        }

        public User From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }

        public RecipientsInfo To
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }

        public string ReportFormName
        {
            get
            {
                return this.reportFormNameField;
            }
            set
            {
                this.reportFormNameField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> ReportIntervalStartDate
        {
            get
            {
                return this.reportIntervalStartDateField;
            }
            set
            {
                this.reportIntervalStartDateField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> ReportIntervalFinishDate
        {
            get
            {
                return this.reportIntervalFinishDateField;
            }
            set
            {
                this.reportIntervalFinishDateField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<int> ReportType
        {
            get
            {
                return this.reportTypeField;
            }
            set
            {
                this.reportTypeField = value;
            }
        }

        [DefaultValue(true)]
        public bool IsWorkflowOwner
        {
            get
            {
                return this.isWorkflowOwnerField;
            }
            set
            {
                this.isWorkflowOwnerField = value;
            }
        }
    }
}
