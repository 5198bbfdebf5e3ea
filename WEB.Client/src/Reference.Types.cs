namespace WEB.Client.API
{
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Service", Namespace = "http://tempuri.org/")]
    public partial class Service1
    {
        private string id_ServiceField;
        private string id_ClientField;
        private string nameField;
        private string id_ReactionField;
        private string nameSAField;
        private string formNameField;
        private string internalNameField;
        private string periodTypeField;
        private string appendScansField;
        private bool isBlockedField;
        private bool isExistReportField;
        private bool isMultiPostField;

        public Service1()
        {
            this.isBlockedField = false;
            this.isExistReportField = true;
            this.isMultiPostField = false;
        }

        public string id_Service
        {
            get { return this.id_ServiceField; }
            set { this.id_ServiceField = value; }
        }

        public string id_Client
        {
            get { return this.id_ClientField; }
            set { this.id_ClientField = value; }
        }

        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public string id_Reaction
        {
            get { return this.id_ReactionField; }
            set { this.id_ReactionField = value; }
        }

        public string NameSA
        {
            get { return this.nameSAField; }
            set { this.nameSAField = value; }
        }

        public string FormName
        {
            get { return this.formNameField; }
            set { this.formNameField = value; }
        }

        public string InternalName
        {
            get { return this.internalNameField; }
            set { this.internalNameField = value; }
        }

        public string PeriodType
        {
            get { return this.periodTypeField; }
            set { this.periodTypeField = value; }
        }

        public string AppendScans
        {
            get { return this.appendScansField; }
            set { this.appendScansField = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isBlocked
        {
            get { return this.isBlockedField; }
            set { this.isBlockedField = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool isExistReport
        {
            get { return this.isExistReportField; }
            set { this.isExistReportField = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isMultiPost
        {
            get { return this.isMultiPostField; }
            set { this.isMultiPostField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ServiceConditions : ListQueryConditions
    {
        private string id_ClientField;
        private string id_ServiceField;

        public string id_Client
        {
            get { return this.id_ClientField; }
            set { this.id_ClientField = value; }
        }

        public string id_Service
        {
            get { return this.id_ServiceField; }
            set { this.id_ServiceField = value; }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ClientFields : Client
    {
        private string phoneField;
        private string faxField;
        private string mailField;
        private string siteField;
        private string id_FnsParticipantField;
        private string formIncorporationField;
        private string oKVEDField;

        public string phone
        {
            get { return this.phoneField; }
            set { this.phoneField = value; }
        }

        public string fax
        {
            get { return this.faxField; }
            set { this.faxField = value; }
        }

        public string mail
        {
            get { return this.mailField; }
            set { this.mailField = value; }
        }

        public string site
        {
            get { return this.siteField; }
            set { this.siteField = value; }
        }

        public string id_FnsParticipant
        {
            get { return this.id_FnsParticipantField; }
            set { this.id_FnsParticipantField = value; }
        }

        public string formIncorporation
        {
            get { return this.formIncorporationField; }
            set { this.formIncorporationField = value; }
        }

        public string OKVED
        {
            get { return this.oKVEDField; }
            set { this.oKVEDField = value; }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class UserFields : User
    {
        private string firstNameField;
        private string lastNameField;
        private string middleNameField;
        private string emailField;
        private string innField;
        private string snilsField;
        private string jobTitleField;
        private System.Nullable<System.DateTime> activeCertificateTillField;

        public string FirstName
        {
            get { return this.firstNameField; }
            set { this.firstNameField = value; }
        }

        public string LastName
        {
            get { return this.lastNameField; }
            set { this.lastNameField = value; }
        }

        public string MiddleName
        {
            get { return this.middleNameField; }
            set { this.middleNameField = value; }
        }

        public string Email
        {
            get { return this.emailField; }
            set { this.emailField = value; }
        }

        public string Inn
        {
            get { return this.innField; }
            set { this.innField = value; }
        }

        public string Snils
        {
            get { return this.snilsField; }
            set { this.snilsField = value; }
        }

        public string JobTitle
        {
            get { return this.jobTitleField; }
            set { this.jobTitleField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> ActiveCertificateTill
        {
            get { return this.activeCertificateTillField; }
            set { this.activeCertificateTillField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class Address
    {
        private string typeField;
        private string zipIndexField;
        private string provinceField;
        private string areaField;
        private string cityField;
        private string localityField;
        private string streetField;
        private string houseNumberField;
        private string housingNumberField;
        private string flatNumberField;
        private string countryField;
        private string addressTextField;
        private string affiliateField;
        private string id_AddressField;

        public string Type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        public string ZipIndex
        {
            get { return this.zipIndexField; }
            set { this.zipIndexField = value; }
        }

        public string Province
        {
            get { return this.provinceField; }
            set { this.provinceField = value; }
        }

        public string Area
        {
            get { return this.areaField; }
            set { this.areaField = value; }
        }

        public string City
        {
            get { return this.cityField; }
            set { this.cityField = value; }
        }

        public string Locality
        {
            get { return this.localityField; }
            set { this.localityField = value; }
        }

        public string Street
        {
            get { return this.streetField; }
            set { this.streetField = value; }
        }

        public string HouseNumber
        {
            get { return this.houseNumberField; }
            set { this.houseNumberField = value; }
        }

        public string HousingNumber
        {
            get { return this.housingNumberField; }
            set { this.housingNumberField = value; }
        }

        public string FlatNumber
        {
            get { return this.flatNumberField; }
            set { this.flatNumberField = value; }
        }

        public string Country
        {
            get { return this.countryField; }
            set { this.countryField = value; }
        }

        public string AddressText
        {
            get { return this.addressTextField; }
            set { this.addressTextField = value; }
        }

        public string Affiliate
        {
            get { return this.affiliateField; }
            set { this.affiliateField = value; }
        }

        public string id_Address
        {
            get { return this.id_AddressField; }
            set { this.id_AddressField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ClientDetails : ClientFields
    {
        private System.DateTime dateLastEditField;
        private string noteField;
        private CorrespondentAdditionally additionallyField;
        private BlockDetails blockDetailsField;
        private UserClientDetails[] usersField;
        private UserGroupBase[] groupsField;
        private Address[] addressesField;
        private Contract contractToPostSimpleMessageField;
        private Contract contractToToPostDiasocMessageField;

        public System.DateTime DateLastEdit
        {
            get { return this.dateLastEditField; }
            set { this.dateLastEditField = value; }
        }

        public string Note
        {
            get { return this.noteField; }
            set { this.noteField = value; }
        }

        public CorrespondentAdditionally Additionally
        {
            get { return this.additionallyField; }
            set { this.additionallyField = value; }
        }

        public BlockDetails BlockDetails
        {
            get { return this.blockDetailsField; }
            set { this.blockDetailsField = value; }
        }

        public UserClientDetails[] Users
        {
            get { return this.usersField; }
            set { this.usersField = value; }
        }

        public UserGroupBase[] Groups
        {
            get { return this.groupsField; }
            set { this.groupsField = value; }
        }

        public Address[] Addresses
        {
            get { return this.addressesField; }
            set { this.addressesField = value; }
        }

        public Contract ContractToPostSimpleMessage
        {
            get { return this.contractToPostSimpleMessageField; }
            set { this.contractToPostSimpleMessageField = value; }
        }

        public Contract ContractToToPostDiasocMessage
        {
            get { return this.contractToToPostDiasocMessageField; }
            set { this.contractToToPostDiasocMessageField = value; }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceContract))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class Contract
    {
        private System.Nullable<System.DateTime> dateStartField;
        private System.Nullable<System.DateTime> dateFinishField;
        private bool isBlockedField;
        private bool isMultiPostReportField;
        private string internalNameField;
        private string periodTypeField;
        private string serviceFormField;
        private bool isExistReportField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DateStart
        {
            get { return this.dateStartField; }
            set { this.dateStartField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> DateFinish
        {
            get { return this.dateFinishField; }
            set { this.dateFinishField = value; }
        }

        public bool isBlocked
        {
            get { return this.isBlockedField; }
            set { this.isBlockedField = value; }
        }

        public bool isMultiPostReport
        {
            get { return this.isMultiPostReportField; }
            set { this.isMultiPostReportField = value; }
        }

        public string InternalName
        {
            get { return this.internalNameField; }
            set { this.internalNameField = value; }
        }

        public string PeriodType
        {
            get { return this.periodTypeField; }
            set { this.periodTypeField = value; }
        }

        public string ServiceForm
        {
            get { return this.serviceFormField; }
            set { this.serviceFormField = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isExistReport
        {
            get { return this.isExistReportField; }
            set { this.isExistReportField = value; }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Group))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class UserGroupBase : GroupBase
    {
        private string id_ServiceBoxInField;
        private string id_ServiceBoxOutField;
        private string id_ServiceBoxCCField;
        private bool isPublicField;
        private CorrespondentAdditionally additionallyField;

        public string id_ServiceBoxIn
        {
            get { return this.id_ServiceBoxInField; }
            set { this.id_ServiceBoxInField = value; }
        }

        public string id_ServiceBoxOut
        {
            get { return this.id_ServiceBoxOutField; }
            set { this.id_ServiceBoxOutField = value; }
        }

        public string id_ServiceBoxCC
        {
            get { return this.id_ServiceBoxCCField; }
            set { this.id_ServiceBoxCCField = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool isPublic
        {
            get { return this.isPublicField; }
            set { this.isPublicField = value; }
        }

        public CorrespondentAdditionally Additionally
        {
            get { return this.additionallyField; }
            set { this.additionallyField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class MessageGroup : UserBasedGroup
    {
        private System.Nullable<int> groupIndexField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> GroupIndex
        {
            get { return this.groupIndexField; }
            set { this.groupIndexField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ContragentGroup : UserBasedGroup
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class UserClientDetails : UserNamedBase
    {
        private string[] id_GroupsField;
        private System.Nullable<System.DateTime> activeCertificateTillField;
        private CorrespondentAdditionally additionallyField;

        public string[] id_Groups
        {
            get { return this.id_GroupsField; }
            set { this.id_GroupsField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> ActiveCertificateTill
        {
            get { return this.activeCertificateTillField; }
            set { this.activeCertificateTillField = value; }
        }

        public CorrespondentAdditionally Additionally
        {
            get { return this.additionallyField; }
            set { this.additionallyField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class CertificateDetails : Certificate
    {
        private bool isActiveField;

        public bool isActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }
    }
}
