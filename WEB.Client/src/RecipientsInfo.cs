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
    public partial class RecipientsInfo : NORROTO.Kernel.IRecipientsInfo
    {
        private RecipientUser[] usersField;

        private RecipientGroup[] groupsField;

        private RecipientClient[] clientsField;

        NORROTO.Kernel.IRecipientUserList NORROTO.Kernel.IRecipientsInfo.Users 
        {
            get { return Users == null || Users.Length == 0 ? null : new RecipientUserList() { m_Users = Users }; }
            set {  }
        }

        NORROTO.Kernel.IRecipientGroupList NORROTO.Kernel.IRecipientsInfo.Groups
        {
            get { return Groups == null || Groups.Length == 0 ? null : new RecipientGroupList() { m_Groups = Groups }; }
            set {  }
        }

        NORROTO.Kernel.IRecipientClientList NORROTO.Kernel.IRecipientsInfo.Clients
        {
            get { return Clients == null || Clients.Length == 0 ? null : new RecipientClientList() { m_Clients = Clients }; }
            set {  }
        }

        public RecipientUser[] Users
        {
            get
            {
                return this.usersField;
            }
            set
            {
                this.usersField = value;
            }
        }

        public RecipientGroup[] Groups
        {
            get
            {
                return this.groupsField;
            }
            set
            {
                this.groupsField = value;
            }
        }

        public RecipientClient[] Clients
        {
            get
            {
                return this.clientsField;
            }
            set
            {
                this.clientsField = value;
            }
        }
    }
}
