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
    [XmlInclude(typeof(Signer))]
    [XmlInclude(typeof(UserClientDetails))]
    [XmlInclude(typeof(User))]
    [XmlInclude(typeof(UserFields))]
    [XmlInclude(typeof(UserDetails))]
    public partial class UserNamedBase : UserBase, NORROTO.Kernel.IUserNamedBase
    {
        private string nameField;

        private string typeField;

        private bool isAdministratorField;

        private bool isManagerField;

        private bool isPublicField;

        private bool isBlockedField;

        public UserNamedBase()
        {
            this.isAdministratorField = false;
            this.isManagerField = false;
            this.isPublicField = true;
            this.isBlockedField = false;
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

        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [DefaultValue(false)]
        public bool isAdministrator
        {
            get
            {
                return this.isAdministratorField;
            }
            set
            {
                this.isAdministratorField = value;
            }
        }

        [DefaultValue(false)]
        public bool isManager
        {
            get
            {
                return this.isManagerField;
            }
            set
            {
                this.isManagerField = value;
            }
        }

        [DefaultValue(true)]
        public bool isPublic
        {
            get
            {
                return this.isPublicField;
            }
            set
            {
                this.isPublicField = value;
            }
        }

        [DefaultValue(false)]
        public bool isBlocked
        {
            get
            {
                return this.isBlockedField;
            }
            set
            {
                this.isBlockedField = value;
            }
        }
    }
}
