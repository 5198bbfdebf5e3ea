namespace WEB.Client.API {
    using System.Linq;
    using System.Xml.Serialization;
    using NORROTO.Kernel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class TokenSessionTimeUsingPolicy : NORROTO.ITokenSessionTimeUsingPolicy {
        
        private long maxTokenAgeField;
        
        private long maxTimeToDecryptField;
        
        private long maxIdleTimeField;
        
        System.TimeSpan NORROTO.ITokenSessionTimeUsingPolicy.MaxTokenAge
        {
            get
            {
                return new System.TimeSpan(MaxTokenAge);
            }
        }
        System.TimeSpan NORROTO.ITokenSessionTimeUsingPolicy.MaxTimeToDecrypt
        {
            get
            {
                return new System.TimeSpan(MaxTimeToDecrypt);
            }
        }
        System.TimeSpan NORROTO.ITokenSessionTimeUsingPolicy.MaxIdleTime
        {
            get
            {
                return new System.TimeSpan(MaxIdleTime);
            }
        }
        
        public long MaxTokenAge {
            get {
                return this.maxTokenAgeField;
            }
            set {
                this.maxTokenAgeField = value;
            }
        }
        
        public long MaxTimeToDecrypt {
            get {
                return this.maxTimeToDecryptField;
            }
            set {
                this.maxTimeToDecryptField = value;
            }
        }
        
        public long MaxIdleTime {
            get {
                return this.maxIdleTimeField;
            }
            set {
                this.maxIdleTimeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Permissions : BasePermissions, NORROTO.Kernel.IPermissions {
        private ServiceContractList _Contracts;
        private ServiceContract[] contractsField;
        
        private string userNameField;
        
        #region NORROTO.Kernel.IPermissions
        NORROTO.Kernel.IServiceContracts NORROTO.Kernel.IPermissions.Contracts 
        { 
            get
            {
                if ((_Contracts == null) && (contractsField != null) && (contractsField.Length > 0))
                {
                    _Contracts = new ServiceContractList() {m_ServiceContracts = contractsField};
                }
                return _Contracts;
            }
        }
        #endregion

        public ServiceContract[] Contracts {
            get {
                return this.contractsField;
            }
            set {
                this.contractsField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CheckedCertificateInfo : NORROTO.Kernel.ICheckedCertificateInfo {
        
        private bool trustedField;
        
        private string typeField;
        
        public bool Trusted {
            get {
                return this.trustedField;
            }
            set {
                this.trustedField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MessageConditions : EnvelopeConditions, NORROTO.Kernel.IMessageConditions {
        
        private bool showIncomingField;
        
        private bool showOutcomingField;
        
        private int showArchivesField;
        
        private bool activeOnlyField;
        
        private bool orderByActivatedAscField;
        
        private string id_MessageField;
        
        private string id_WorkflowField;

        private string id_ReactionField;

        private string fromPrefixField;
        
        private string toPrefixField;
        
        private string themePrefixField;
        
        private System.Nullable<System.DateTime> dateSendStartField;

        private bool orderByFromAscField;

        private bool orderByFromDescField;

        private bool orderByToAscField;
        
        private bool orderByToDescField;

        private bool orderByThemeAscField;

        private bool orderByThemeDescField;

        private bool orderByDateSendAscField;

        private bool orderByDateSendDescField;

        private bool orderBy_id_MessageAscField;

        private string id_MessageGroupField;

        private string stateField;

        private string id_SystemField;

        private string id_SenderMessageField;

        private bool loadDetailsField;

        private string id_ReplyToField;

        private string roleField;


        //Отчеты
        private string reportTypeField;

        private string reportFormPrefixField;

        private System.Nullable<System.DateTime> reportIntervalIncludeField;
        
        private System.Nullable<System.DateTime> intervalStartDateField;

        private System.Nullable<System.DateTime> intervalFinishDateField;

        private int timeServerDiffClientField;

        public MessageConditions()
        {
            this.showIncomingField = true;
            this.showOutcomingField = true;
            this.showArchivesField = 2;
            this.activeOnlyField = false;
            this.orderByActivatedAscField = false;
            this.orderByFromAscField = false;
            this.orderByFromDescField = false;
            this.orderByToAscField = false;
            this.orderByToDescField = false;
            this.orderByThemeAscField = false;
            this.orderByThemeDescField = false;
            this.orderByDateSendAscField = false;
            this.orderByDateSendDescField = false;
            this.orderBy_id_MessageAscField = false;
            this.loadDetailsField = false;
            this.roleField = "a";
            this.reportTypeField = "a";
            this.timeServerDiffClientField = 0;
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowIncoming {
            get {
                return this.showIncomingField;
            }
            set {
                this.showIncomingField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowOutcoming {
            get {
                return this.showOutcomingField;
            }
            set {
                this.showOutcomingField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(2)]
        public int ShowArchives {
            get {
                return this.showArchivesField;
            }
            set {
                this.showArchivesField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ActiveOnly {
            get {
                return this.activeOnlyField;
            }
            set {
                this.activeOnlyField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByActivatedAsc {
            get {
                return this.orderByActivatedAscField;
            }
            set {
                this.orderByActivatedAscField = value;
            }
        }
        
        public string id_Message {
            get {
                return this.id_MessageField;
            }
            set {
                this.id_MessageField = value;
            }
        }
        
        public string id_Workflow {
            get {
                return this.id_WorkflowField;
            }
            set {
                this.id_WorkflowField = value;
            }
        }
        
        public string id_Reaction {
            get {
                return this.id_ReactionField;
            }
            set {
                this.id_ReactionField = value;
            }
        }
        
        public string FromPrefix {
            get {
                return this.fromPrefixField;
            }
            set {
                this.fromPrefixField = value;
            }
        }
        
        public string ToPrefix {
            get {
                return this.toPrefixField;
            }
            set {
                this.toPrefixField = value;
            }
        }
        
        public string ThemePrefix {
            get {
                return this.themePrefixField;
            }
            set {
                this.themePrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DateSendStart {
            get {
                return this.dateSendStartField;
            }
            set {
                this.dateSendStartField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByFromAsc {
            get {
                return this.orderByFromAscField;
            }
            set {
                this.orderByFromAscField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByFromDesc {
            get {
                return this.orderByFromDescField;
            }
            set {
                this.orderByFromDescField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByToAsc {
            get {
                return this.orderByToAscField;
            }
            set {
                this.orderByToAscField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByToDesc {
            get {
                return this.orderByToDescField;
            }
            set {
                this.orderByToDescField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByThemeAsc {
            get {
                return this.orderByThemeAscField;
            }
            set {
                this.orderByThemeAscField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByThemeDesc {
            get {
                return this.orderByThemeDescField;
            }
            set {
                this.orderByThemeDescField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByDateSendAsc {
            get {
                return this.orderByDateSendAscField;
            }
            set {
                this.orderByDateSendAscField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderByDateSendDesc {
            get {
                return this.orderByDateSendDescField;
            }
            set {
                this.orderByDateSendDescField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool OrderBy_id_MessageAsc {
            get {
                return this.orderBy_id_MessageAscField;
            }
            set {
                this.orderBy_id_MessageAscField = value;
            }
        }
        
        public string id_MessageGroup {
            get {
                return this.id_MessageGroupField;
            }
            set {
                this.id_MessageGroupField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string id_System {
            get {
                return this.id_SystemField;
            }
            set {
                this.id_SystemField = value;
            }
        }
        
        public string id_SenderMessage {
            get {
                return this.id_SenderMessageField;
            }
            set {
                this.id_SenderMessageField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool LoadDetails {
            get {
                return this.loadDetailsField;
            }
            set {
                this.loadDetailsField = value;
            }
        }
        
        public string id_ReplyTo {
            get {
                return this.id_ReplyToField;
            }
            set {
                this.id_ReplyToField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("a")]
        public string Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("a")]
        public string ReportType {
            get {
                return this.reportTypeField;
            }
            set {
                this.reportTypeField = value;
            }
        }
        
        public string ReportFormPrefix {
            get {
                return this.reportFormPrefixField;
            }
            set {
                this.reportFormPrefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ReportIntervalInclude {
            get {
                return this.reportIntervalIncludeField;
            }
            set {
                this.reportIntervalIncludeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> IntervalStartDate {
            get {
                return this.intervalStartDateField;
            }
            set {
                this.intervalStartDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> IntervalFinishDate {
            get {
                return this.intervalFinishDateField;
            }
            set {
                this.intervalFinishDateField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int TimeServerDiffClient {
            get {
                return this.timeServerDiffClientField;
            }
            set {
                this.timeServerDiffClientField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class UserRegistrationInfo : NORROTO.Kernel.IUserRegistrationInfo {
        
        private byte[] certificateField;
        
        private string id_UserField;
        
        private string id_ClientField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] certificate {
            get {
                return this.certificateField;
            }
            set {
                this.certificateField = value;
            }
        }
        public string id_User {
            get {
                return this.id_UserField;
            }
            set {
                this.id_UserField = value;
            }
        }
        public string id_Client {
            get {
                return this.id_ClientField;
            }
            set {
                this.id_ClientField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ServiceDocConditions : EnvelopeConditions, NORROTO.Kernel.IServiceDocConditions {
        
        private string id_MessageField;
        
        private bool toSignAndNotSignedOnlyField;
        
        private string serviceDocTypeField;
        
        public ServiceDocConditions()
        {
            NORROTO.Kernel.EnvelopeConditions.Init(this);
        }
        
        public string id_Message {
            get {
                return this.id_MessageField;
            }
            set {
                this.id_MessageField = value;
            }
        }
        
        public bool toSignAndNotSignedOnly {
            get {
                return this.toSignAndNotSignedOnlyField;
            }
            set {
                this.toSignAndNotSignedOnlyField = value;
            }
        }
        
        public string ServiceDocType {
            get {
                return this.serviceDocTypeField;
            }
            set {
                this.serviceDocTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CorrespondentAdditionally : NORROTO.Kernel.ICorrespondentAdditionally {
        
        private int countUnPublicUsersField;
        
        private int countUnPublicGroupsField;
        
        public int CountUnPublicUsers {
            get {
                return this.countUnPublicUsersField;
            }
            set {
                this.countUnPublicUsersField = value;
            }
        }
        
        public int CountUnPublicGroups {
            get {
                return this.countUnPublicGroupsField;
            }
            set {
                this.countUnPublicGroupsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class BlockDetails : BlockInfo, NORROTO.Kernel.IBlockDetails {
        
        private System.Nullable<System.DateTime> blockDateField;
        
        private string blockerNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> BlockDate {
            get {
                return this.blockDateField;
            }
            set {
                this.blockDateField = value;
            }
        }
        
        public string BlockerName {
            get {
                return this.blockerNameField;
            }
            set {
                this.blockerNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ServiceDetails : Service1, NORROTO.Kernel.IServiceDetails {
        
        private string noteField;
        
        private BlockDetails blockDetailsField;
        
        #region IBlockableDetails
        NORROTO.Kernel.IBlockDetails NORROTO.Kernel.IBlockableDetails.BlockDetails { get => BlockDetails; set {} }
        #endregion 

        public ServiceDetails()
        {

        }

        public ServiceDetails(NORROTO.Kernel.IServiceDetails sr)
        {
            NORROTO.Kernel.ServiceDetails.CopyFromTo(sr,this);
        }

        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        public BlockDetails BlockDetails {
            get {
                return this.blockDetailsField;
            }
            set {
                this.blockDetailsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ServiceDocRecipient : UserBase, NORROTO.Kernel.IServiceDocRecipient {
        
        private bool toSignField;
        
        public bool ToSign {
            get {
                return this.toSignField;
            }
            set {
                this.toSignField = value;
            }
        }
    }

    /// <remarks/>
    public partial class RecipientUserList : NORROTO.Kernel.IRecipientUserList {
        public RecipientUser[] m_Users;

        #region ICollection<> внутренности (Autogenerated by VS - shortened)
        public int Count { get { return m_Users.Length; } }

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IRecipientUser> GetEnumerator()
        {
            return m_Users.OfType<NORROTO.Kernel.IRecipientUser>().GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    /// <remarks/>
    public partial class ServiceDocRecipientList : NORROTO.Kernel.IServiceDocRecipientList {
        public ServiceDocRecipient[] m_Recipient;

        #region ICollection<> внутренности(Autogenerated by VS - shortened)
        public int Count { get { return (m_Recipient != null ? m_Recipient.Length : 0); } }

        public System.Collections.Generic.IEnumerator<NORROTO.Kernel.IServiceDocRecipient> GetEnumerator()
        {
            return m_Recipient.OfType<NORROTO.Kernel.IServiceDocRecipient>().GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ReactionServiceDoc : ServiceDocBase, NORROTO.Kernel.IReactionServiceDoc {
        
        private NORROTO.Kernel.ServiceDocRecipientArray m_ServiceDocRecipientArray;
        
        private SignatureList m_SignatureList;
        
        private Signature[] signaturesField;
        
        private ServiceDocRecipient[] recipientsField;
        
        private string bodyField;
        
        public NORROTO.Kernel.ISignature FindSignatureForUser(string id_user)
        {
            if ((this.Signatures != null))
            {
                return ((SignatureList)((NORROTO.Kernel.ISigned)this).Signatures).FindForUser(id_user);
            }
            return null;
        }
        
        #region IReactionServiceDoc
        
        NORROTO.Kernel.IServiceDocRecipientList NORROTO.Kernel.IReactionServiceDoc.Recipients 
        { 
            get
            {
                if ((m_ServiceDocRecipientArray == null))
                {
                    m_ServiceDocRecipientArray = new NORROTO.Kernel.ServiceDocRecipientArray(this.Recipients);
                }
                return m_ServiceDocRecipientArray;
            }
        }

        public bool ToSign
        {
            get
            {
                return Recipients.FirstOrDefault(r => r.ToSign && ((Signatures == null) || (((SignatureList)((NORROTO.Kernel.ISigned)this).Signatures).FindForUser(r.id_User)==null))) != null;
            }
        }
        #endregion IReactionServiceDoc
        
        #region ISigned
        NORROTO.Kernel.ISignatureList NORROTO.Kernel.ISigned.Signatures
        {
            get
            {
                if (m_SignatureList == null)
                {
                    m_SignatureList = new SignatureList()
                    {
                        m_Signatures = this.Signatures
                    };
                }
                return m_SignatureList;
            }
        }
        #endregion

        public Signature[] Signatures {
            get {
                return this.signaturesField;
            }
            set {
                this.signaturesField = value;
            }
        }
        
        public ServiceDocRecipient[] Recipients {
            get {
                return this.recipientsField;
            }
            set {
                this.recipientsField = value;
            }
        }
        
        public string Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }
    }



/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
public partial class ClientConditions : FilteredListQueryConditions, NORROTO.Kernel.IClientConditions {
    
    private string id_ViewerClientField;
    
    private string viewerClientTypeField;
    
    private string nameEqualityField;
    
    private string iNNEqualityField;
    
    private string kPPEqualityField;
    
    private string typeField;
    
    private string textPatternField;
    
    private string iNNPrefixField;
    
    private string kPPPrefixField;
    
    private string namePrefixField;
    
    private string id_ClientField;
    
    private string id_ContragentGroupField;
    
    private string id_SystemField;
    
    private string oGRNPrefixField;
    
    private string roleField;
    
    private string id_ViewerUserField;
    
    private bool notShowViewerUserField;
    
    private bool notShowBlockedField;
    
    private bool orderByNameField;
    
    private bool orderByInnField;
    
    private bool orderByKppField;
    
    private bool orderByOgrnField;
    
    private bool orderTypeField;

    private ClientFields duplicateOfField;

    NORROTO.Kernel.IClientFields NORROTO.Kernel.IClientConditions.DuplicateOf 
    { 
        get => DuplicateOf;
        set => DuplicateOf = (ClientFields)value;
    }

    public ClientConditions() {
        this.notShowViewerUserField = false;
        this.notShowBlockedField = false;
        this.orderByNameField = false;
        this.orderByInnField = false;
        this.orderByKppField = false;
        this.orderByOgrnField = false;
        this.orderTypeField = false;
    }
    
    public string id_ViewerClient {
        get {
            return this.id_ViewerClientField;
        }
        set {
            this.id_ViewerClientField = value;
        }
    }
    
    public string ViewerClientType {
        get {
            return this.viewerClientTypeField;
        }
        set {
            this.viewerClientTypeField = value;
        }
    }
    
    public string NameEquality {
        get {
            return this.nameEqualityField;
        }
        set {
            this.nameEqualityField = value;
        }
    }
    
    public string INNEquality {
        get {
            return this.iNNEqualityField;
        }
        set {
            this.iNNEqualityField = value;
        }
    }
    
    public string KPPEquality {
        get {
            return this.kPPEqualityField;
        }
        set {
            this.kPPEqualityField = value;
        }
    }
    
    public string Type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    public string TextPattern {
        get {
            return this.textPatternField;
        }
        set {
            this.textPatternField = value;
        }
    }
    
    public string INNPrefix {
        get {
            return this.iNNPrefixField;
        }
        set {
            this.iNNPrefixField = value;
        }
    }
    
    public string KPPPrefix {
        get {
            return this.kPPPrefixField;
        }
        set {
            this.kPPPrefixField = value;
        }
    }
    
    public string NamePrefix {
        get {
            return this.namePrefixField;
        }
        set {
            this.namePrefixField = value;
        }
    }
    
    public string id_Client {
        get {
            return this.id_ClientField;
        }
        set {
            this.id_ClientField = value;
        }
    }
    
    public string id_ContragentGroup {
        get {
            return this.id_ContragentGroupField;
        }
        set {
            this.id_ContragentGroupField = value;
        }
    }
    
    public string id_System {
        get {
            return this.id_SystemField;
        }
        set {
            this.id_SystemField = value;
        }
    }
    
    public string OGRNPrefix {
        get {
            return this.oGRNPrefixField;
        }
        set {
            this.oGRNPrefixField = value;
        }
    }
    
    public string Role {
        get {
            return this.roleField;
        }
        set {
            this.roleField = value;
        }
    }
    
    public string id_ViewerUser {
        get {
            return this.id_ViewerUserField;
        }
        set {
            this.id_ViewerUserField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool NotShowViewerUser {
        get {
            return this.notShowViewerUserField;
        }
        set {
            this.notShowViewerUserField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool NotShowBlocked {
        get {
            return this.notShowBlockedField;
        }
        set {
            this.notShowBlockedField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool OrderByName {
        get {
            return this.orderByNameField;
        }
        set {
            this.orderByNameField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool OrderByInn {
        get {
            return this.orderByInnField;
        }
        set {
            this.orderByInnField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool OrderByKpp {
        get {
            return this.orderByKppField;
        }
        set {
            this.orderByKppField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool OrderByOgrn {
        get {
            return this.orderByOgrnField;
        }
        set {
            this.orderByOgrnField = value;
        }
    }
    
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool OrderType {
        get {
            return this.orderTypeField;
        }
        set {
            this.orderTypeField = value;
        }
    }
    
    public ClientFields DuplicateOf 
    {
        get
        {
            return duplicateOfField;
        }
        set
        {
            duplicateOfField = value;
        }
    }
}



    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipientUser : RecipientBaseItem, NORROTO.Kernel.IRecipientUser {
        
        private bool individualField;
        
        private string id_UserField;
        
        private string id_CertificateField;
        
        private bool isDeliveredField;
        
        private bool isProcessedField;
        
        public RecipientUser() {
            this.individualField = true;
            this.isDeliveredField = false;
            this.isProcessedField = false;
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Individual {
            get {
                return this.individualField;
            }
            set {
                this.individualField = value;
            }
        }
        
        public string id_User {
            get {
                return this.id_UserField;
            }
            set {
                this.id_UserField = value;
            }
        }
        
        public string id_Certificate {
            get {
                return this.id_CertificateField;
            }
            set {
                this.id_CertificateField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isDelivered {
            get {
                return this.isDeliveredField;
            }
            set {
                this.isDeliveredField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool isProcessed {
            get {
                return this.isProcessedField;
            }
            set {
                this.isProcessedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipientGroup : RecipientBaseItem, NORROTO.Kernel.IRecipientGroup {
        
        private string id_GroupField;
        
        private string[] id_UsersField;
        
        public string id_Group {
            get {
                return this.id_GroupField;
            }
            set {
                this.id_GroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("id")]
        public string[] id_Users {
            get {
                return this.id_UsersField;
            }
            set {
                this.id_UsersField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipientClient : RecipientBase, NORROTO.Kernel.IRecipientClient {
        
        private string innField;
        
        private string kppField;
        
        private string oGRNField;
        
        public string Inn {
            get {
                return this.innField;
            }
            set {
                this.innField = value;
            }
        }
        
        public string Kpp {
            get {
                return this.kppField;
            }
            set {
                this.kppField = value;
            }
        }
        
        public string OGRN {
            get {
                return this.oGRNField;
            }
            set {
                this.oGRNField = value;
            }
        }
    }
}
