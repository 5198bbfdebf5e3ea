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
    [XmlInclude(typeof(ClientSigner))]
    [XmlInclude(typeof(Client))]
    [XmlInclude(typeof(ClientFields))]
    [XmlInclude(typeof(ClientDetails))]
    public partial class ClientShortIdentity : NORROTO.Kernel.IClientShortIdentity
    {

        private string id_ClientField;

        private string nameField;

        private string shortNameField;

        private bool inAddressBookField;

        private bool hasLettersField;

        private bool hasContractField;

        public ClientShortIdentity()
        {
            this.inAddressBookField = false;
            this.hasLettersField = false;
            this.hasContractField = false;
        }

        public string id_Client
        {
            get
            {
                return this.id_ClientField;
            }
            set
            {
                this.id_ClientField = value;
            }
        }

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

        public string ShortName
        {
            get
            {
                return this.shortNameField;
            }
            set
            {
                this.shortNameField = value;
            }
        }

        [DefaultValue(false)]
        public bool inAddressBook
        {
            get
            {
                return this.inAddressBookField;
            }
            set
            {
                this.inAddressBookField = value;
            }
        }

        [DefaultValue(false)]
        public bool hasLetters
        {
            get
            {
                return this.hasLettersField;
            }
            set
            {
                this.hasLettersField = value;
            }
        }

        [DefaultValue(false)]
        public bool hasContract
        {
            get
            {
                return this.hasContractField;
            }
            set
            {
                this.hasContractField = value;
            }
        }
    }
}
