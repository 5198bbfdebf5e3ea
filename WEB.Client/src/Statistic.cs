namespace WEB.Client.API
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using NORROTO;
    using NORROTO.Kernel;



    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.8.3761.0")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://tempuri.org/")]
    public partial class Statistic : StandardStatistic, NORROTO.Kernel.IStatistic
    {
        private ulong countAuthorisedUsersField;

        private ulong countMessagesField;

        private ulong countAttachmentsField;

        private ulong sizeOfAttachmentsField;

        private ulong countServiceDocumentsField;

        private ulong countConfirmationsField;

        private ulong countReceiptsField;

        private ulong countNotificationsField;

        private ulong countActiveWorkflowField;

        private ulong countUnfinishedWorkflowsField;

        private ulong countUndeliveredMessagesField;

        private ulong countUploadingMessagesField;

        private ulong countWorkflowInMemoryField;

        private ulong countWorkflowInQueueField;

        private ulong countWorkflowEventsField;

        private ulong countWorkflowEventsNewField;

        private ulong countWorkflowEventsSignField;

        private ulong countWorkflowEventsInQueueField;

        private ulong countWorkflowEventsInMemoryField;

        private System.Nullable<System.DateTime> minTimeOfActivationField;

        private System.Nullable<System.DateTime> maxTimeOfActivationField;

        private System.Nullable<System.DateTime> minTimeOfUnfinishedField;

        private TokenSessionTimeUsingPolicy tokenSessionTimeUsingPolicyField;

        private string autoChangeCertOptionsField;

        NORROTO.ITokenSessionTimeUsingPolicy NORROTO.Kernel.IStatistic.TokenSessionTimeUsingPolicy
        {
            get { return this.TokenSessionTimeUsingPolicy; }
            set { this.TokenSessionTimeUsingPolicy = (TokenSessionTimeUsingPolicy)value; }
        }

        public ulong CountAuthorisedUsers
        {
            get
            {
                return this.countAuthorisedUsersField;
            }
            set
            {
                this.countAuthorisedUsersField = value;
            }
        }

        public ulong CountMessages
        {
            get
            {
                return this.countMessagesField;
            }
            set
            {
                this.countMessagesField = value;
            }
        }

        public ulong CountAttachments
        {
            get
            {
                return this.countAttachmentsField;
            }
            set
            {
                this.countAttachmentsField = value;
            }
        }

        public ulong SizeOfAttachments
        {
            get
            {
                return this.sizeOfAttachmentsField;
            }
            set
            {
                this.sizeOfAttachmentsField = value;
            }
        }

        public ulong CountServiceDocuments
        {
            get
            {
                return this.countServiceDocumentsField;
            }
            set
            {
                this.countServiceDocumentsField = value;
            }
        }

        public ulong CountConfirmations
        {
            get
            {
                return this.countConfirmationsField;
            }
            set
            {
                this.countConfirmationsField = value;
            }
        }

        public ulong CountReceipts
        {
            get
            {
                return this.countReceiptsField;
            }
            set
            {
                this.countReceiptsField = value;
            }
        }

        public ulong CountNotifications
        {
            get
            {
                return this.countNotificationsField;
            }
            set
            {
                this.countNotificationsField = value;
            }
        }

        public ulong CountActiveWorkflow
        {
            get
            {
                return this.countActiveWorkflowField;
            }
            set
            {
                this.countActiveWorkflowField = value;
            }
        }

        public ulong CountUnfinishedWorkflows
        {
            get
            {
                return this.countUnfinishedWorkflowsField;
            }
            set
            {
                this.countUnfinishedWorkflowsField = value;
            }
        }

        public ulong CountUndeliveredMessages
        {
            get
            {
                return this.countUndeliveredMessagesField;
            }
            set
            {
                this.countUndeliveredMessagesField = value;
            }
        }

        public ulong CountUploadingMessages
        {
            get
            {
                return this.countUploadingMessagesField;
            }
            set
            {
                this.countUploadingMessagesField = value;
            }
        }

        public ulong CountWorkflowInMemory
        {
            get
            {
                return this.countWorkflowInMemoryField;
            }
            set
            {
                this.countWorkflowInMemoryField = value;
            }
        }

        public ulong CountWorkflowInQueue
        {
            get
            {
                return this.countWorkflowInQueueField;
            }
            set
            {
                this.countWorkflowInQueueField = value;
            }
        }

        public ulong CountWorkflowEvents
        {
            get
            {
                return this.countWorkflowEventsField;
            }
            set
            {
                this.countWorkflowEventsField = value;
            }
        }

        public ulong CountWorkflowEventsNew
        {
            get
            {
                return this.countWorkflowEventsNewField;
            }
            set
            {
                this.countWorkflowEventsNewField = value;
            }
        }

        public ulong CountWorkflowEventsSign
        {
            get
            {
                return this.countWorkflowEventsSignField;
            }
            set
            {
                this.countWorkflowEventsSignField = value;
            }
        }

        public ulong CountWorkflowEventsInQueue
        {
            get
            {
                return this.countWorkflowEventsInQueueField;
            }
            set
            {
                this.countWorkflowEventsInQueueField = value;
            }
        }

        public ulong CountWorkflowEventsInMemory
        {
            get
            {
                return this.countWorkflowEventsInMemoryField;
            }
            set
            {
                this.countWorkflowEventsInMemoryField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> MinTimeOfActivation
        {
            get
            {
                return this.minTimeOfActivationField;
            }
            set
            {
                this.minTimeOfActivationField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> MaxTimeOfActivation
        {
            get
            {
                return this.maxTimeOfActivationField;
            }
            set
            {
                this.maxTimeOfActivationField = value;
            }
        }

        [XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> MinTimeOfUnfinished
        {
            get
            {
                return this.minTimeOfUnfinishedField;
            }
            set
            {
                this.minTimeOfUnfinishedField = value;
            }
        }

        public TokenSessionTimeUsingPolicy TokenSessionTimeUsingPolicy
        {
            get
            {
                return this.tokenSessionTimeUsingPolicyField;
            }
            set
            {
                this.tokenSessionTimeUsingPolicyField = value;
            }
        }

        public string AutoChangeCertOptions
        {
            get
            {
                return this.autoChangeCertOptionsField;
            }
            set
            {
                this.autoChangeCertOptionsField = value;
            }
        }
    }
}
