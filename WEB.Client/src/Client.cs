using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Clr = NORROTO.Kernel;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ComponentModel;

namespace WEB.Client.API
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Signer : UserNamedBase, Clr.ISigner
    {
        private ClientSigner clientField;

        #region ISigner Members

        Clr.IClientSigner Clr.ISigner.Client
        {
            get
            {
                return this.Client;
            }
            set
            {
                this.clientField = (ClientSigner)value;
            }
        }

        #endregion

        /// <remarks/>
        public ClientSigner Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ClientSigner : ClientShortIdentity, Clr.IClientSigner
    {
        private string typeField;

        /// <remarks/>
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
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageSignature))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Signature : Clr.ISignature
    {
        public string id_Diadoc { get; set; }

        private Signer signerField;

        private System.Nullable<System.DateTime> timeField;

        private byte[] rawDataField;

        private string thumbprintField;

        private bool certificateIsValidField;

        private bool signartureIsValidField;

        private string id_SignatureField;

        public static Signature CreateForUser()
        {
            Signature s = new Signature();
            s.Signer = new Signer();
            return s;
        }

        #region ISignature Members


        Clr.ISigner Clr.ISignature.Signer
        {
            get
            {
                return this.Signer;
            }
            set
            {
                this.Signer = (Signer)value;
            }
        }

        #endregion

        /// <remarks/>
        public Signer Signer
        {
            get
            {
                return this.signerField;
            }
            set
            {
                this.signerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> Time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] RawData
        {
            get
            {
                return this.rawDataField;
            }
            set
            {
                this.rawDataField = value;
            }
        }

        /// <remarks/>
        public string Thumbprint
        {
            get
            {
                return this.thumbprintField;
            }
            set
            {
                this.thumbprintField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        public bool SignartureIsValid
        {
            get
            {
                return this.signartureIsValidField;
            }
            set
            {
                this.signartureIsValidField = value;
            }
        }

        /// <remarks/>
        public string id_Signature
        {
            get
            {
                return this.id_SignatureField;
            }
            set
            {
                this.id_SignatureField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class MessageSignature : Signature, Clr.IMessageSignature
    {
        private int attachmentNumberField;

        public static new MessageSignature CreateForUser()
        {
            MessageSignature s = new MessageSignature();
            s.Signer = new Signer();
            return s;
        }

        public MessageSignature()
        {
            this.attachmentNumberField = -1;
        }

        [DefaultValue(-1)]
        public int AttachmentNumber
        {
            get
            {
                return this.attachmentNumberField;
            }
            set
            {
                attachmentNumberField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class WorkflowPlanItem : Clr.IWorkflowPlanItem
    {
        private string nameField;

        private string id_SignerField;

        private string serviceDocumentTypeField;

        private System.Nullable<System.DateTime> maxDateField;

        /// <remarks/>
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

        /// <remarks/>
        public string id_Signer
        {
            get
            {
                return this.id_SignerField;
            }
            set
            {
                this.id_SignerField = value;
            }
        }

        /// <remarks/>
        public string ServiceDocumentType
        {
            get
            {
                return this.serviceDocumentTypeField;
            }
            set
            {
                this.serviceDocumentTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<System.DateTime> MaxDate
        {
            get
            {
                return this.maxDateField;
            }
            set
            {
                this.maxDateField = value;
            }
        }
    }

    public class WorkflowPlan : Clr.IWorkflowPlan
    {
        public WorkflowPlanItem[] m_WorkflowPlanItems;

        #region IEnumerable<IWorkflowPlanItem> Members

        public int Count
        {
            get
            {
                return m_WorkflowPlanItems.Length;
            }
        }

        public IEnumerator<Clr.IWorkflowPlanItem> GetEnumerator()
        {
            return m_WorkflowPlanItems.OfType<Clr.IWorkflowPlanItem>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion

        #region IWorkflowPlan Members

        Clr.IWorkflowPlanItem Clr.IWorkflowPlan.this[int index]
        {
            get
            {
                return m_WorkflowPlanItems[index];
            }
        }

        #endregion
    }

    public class SignatureList : Clr.ISignatureList
    {
        public Signature[] m_Signatures;

        #region IEnumerable<ISignature> Members

        public int Count
        {
            get
            {
                if (this.m_Signatures == null)
                    return 0;
                else
                    return this.m_Signatures.Length;
            }
        }

        public IEnumerator<Clr.ISignature> GetEnumerator()
        {
            if (m_Signatures == null)
                return Enumerable.Empty<Clr.ISignature>().GetEnumerator();
            return m_Signatures.OfType<Clr.ISignature>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region ISignatureList Members

        public Clr.ISignature FindForUserAttachment(string id_user, int AttachmentNumber)
        {
            return Clr.SignatureList.FindForUserAttachment(this, id_user, AttachmentNumber);
        }

        #endregion
    }

    public class MessageSignatureList : Clr.IMessageSignatureList
    {
        public MessageSignature[] m_Signatures;

        #region ISignatureList Members

        /// <summary>
        /// Количество подписей в списке.
        /// </summary>
        public int Count
        {
            get
            {
                if (this.m_Signatures == null)
                    return 0;
                else
                    return this.m_Signatures.Length;
            }
        }

        public Clr.ISignature FindForUser(string id_user)
        {
            return (from s in this
                    where s.Signer != null && s.Signer.id_User == id_user
                    select s).FirstOrDefault();
        }

        public Clr.ISignature FindForUserAttachment(string id_user, int AttachmentNumber)
        {
            return Clr.SignatureList.FindForUserAttachment(this, id_user, AttachmentNumber);
        }

        public IEnumerator<Clr.ISignature> GetEnumerator()
        {
            if (m_Signatures == null)
                return Enumerable.Empty<Clr.ISignature>().GetEnumerator();
            return m_Signatures.OfType<Clr.ISignature>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ServiceDocDetails : ServiceDoc, Clr.IServiceDocDetails
    {
        public string id_Diadoc { get; set; }

        #region ISigned Members

        private SignatureList _SignatureList;

        /// <summary>
        /// Список подписей.
        /// </summary>
        Clr.ISignatureList Clr.ISigned.Signatures
        {
            get
            {
                if (_SignatureList == null)
                {
                    _SignatureList = new SignatureList();
                    _SignatureList.m_Signatures = signaturesField;
                }
                return _SignatureList;
            }
        }

        #endregion

        private byte[] rawBodyField;

        private Signature[] signaturesField;

        #region IServiceDocContent Members

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] RawBody
        {
            get
            {
                return this.rawBodyField;
            }
            set
            {
                this.rawBodyField = value;
            }
        }

        /// <remarks/>
        public string Body
        {
            get
            {
                return System.Text.Encoding.UTF8.GetString(this.RawBody);
            }
            set
            {
                this.RawBody = System.Text.Encoding.UTF8.GetBytes(value);
            }


        }

        #endregion

        /// <remarks/>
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

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientFields))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Client : ClientShortIdentity, Clr.IClient
    {
        private string innField;

        private string kppField;

        private bool isBlockedField;

        private string oGRNField;

        private bool cmdEnabledField;

        private string typeField;

        public Client()
        {
            this.isBlockedField = false;
            this.cmdEnabledField = true;
        }

        /// <remarks/>
        public string Inn
        {
            get
            {
                return this.innField;
            }
            set
            {
                this.innField = value;
            }
        }

        /// <remarks/>
        public string Kpp
        {
            get
            {
                return this.kppField;
            }
            set
            {
                this.kppField = value;
            }
        }

        /// <remarks/>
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

        /// <remarks/>
        public string OGRN
        {
            get
            {
                return this.oGRNField;
            }
            set
            {
                this.oGRNField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(true)]
        public bool cmdEnabled
        {
            get
            {
                return this.cmdEnabledField;
            }
            set
            {
                this.cmdEnabledField = value;
            }
        }

        /// <remarks/>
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
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserFields))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class User : UserNamedBase, Clr.IUser
    {
        private Client clientField;

        #region IUser Members

        Clr.IClient Clr.IUser.Client
        {
            get
            {
                return this.Client;
            }
            set
            {
                this.Client = (Client)value;
            }
        }
        #endregion

        /// <remarks/>
        public Client Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class UserDetails : UserFields, Clr.IUserDetails
    {
        public string id_Diadoc { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DiadocCertificateRawData { get; set; }

        private string[] id_GroupsField;

        private byte[] activeCertificateRawDataField;

        private System.DateTime dateLastEditField;

        private CorrespondentAdditionally additionallyField;

        private BlockDetails blockDetailsField;

        /// <remarks/>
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

        #region IUserClientDetails Members

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] ActiveCertificateRawData
        {
            get
            {
                return this.activeCertificateRawDataField;
            }
            set
            {
                this.activeCertificateRawDataField = value;
            }
        }

        /// <remarks/>
        public System.DateTime DateLastEdit
        {
            get
            {
                return this.dateLastEditField;
            }
            set
            {
                this.dateLastEditField = value;
            }
        }

        Clr.ICorrespondentAdditionally Clr.IUserClientDetails.Additionally
        {
            get
            {
                return this.Additionally;
            }
            set
            {
                Additionally = (CorrespondentAdditionally)value;
            }
        }

        /// <remarks/>
        public CorrespondentAdditionally Additionally
        {
            get
            {
                return this.additionallyField;
            }
            set
            {
                this.additionallyField = value;
            }
        }

        #endregion

        #region IBlockableDetails Members

        Clr.IBlockDetails Clr.IBlockableDetails.BlockDetails
        {
            get
            {
                return this.BlockDetails;
            }
            set
            {
            }
        }

        /// <remarks/>
        public BlockDetails BlockDetails
        {
            get
            {
                return this.blockDetailsField;
            }
            set
            {
                this.blockDetailsField = value;
            }
        }

        #endregion
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class UserConditions : FilteredListQueryConditions, Clr.IUserConditions
    {
        private string id_ViewerClientField;

        private string viewerClientTypeField;

        private string nameEqualityField;

        private string iNNEqualityField;

        private string kPPEqualityField;

        private string textPatternField;

        private string iNNPrefixField;

        private string kPPPrefixField;

        private string oGRNPrefixField;

        private string namePrefixField;

        private string id_UserField;

        private string id_GroupField;

        private string clientNameField;

        private string roleField;

        private string id_ViewerUserField;

        private string iNNNPPrefixField;

        private string snilsPrefixField;

        private bool notShowViewerUserField;

        private bool notShowBlockedField;

        private bool orderByNameField;

        private bool orderByInnField;

        private bool orderByKppField;

        private bool orderByOgrnField;

        private bool orderTypeField;

        private bool orderByClientNameField;

        private byte[] certificateRawDataField;

        public UserConditions()
        {
            this.notShowViewerUserField = false;
            this.notShowBlockedField = false;
        }

        #region IUserClientConditions Members

        /// <remarks/>
        public string id_ViewerClient
        {
            get
            {
                return this.id_ViewerClientField;
            }
            set
            {
                this.id_ViewerClientField = value;
            }
        }

        /// <remarks/>
        public string ViewerClientType
        {
            get
            {
                return this.viewerClientTypeField;
            }
            set
            {
                this.viewerClientTypeField = value;
            }
        }

        /// <remarks/>
        public string NameEquality
        {
            get
            {
                return this.nameEqualityField;
            }
            set
            {
                this.nameEqualityField = value;
            }
        }

        /// <remarks/>
        public string INNEquality
        {
            get
            {
                return this.iNNEqualityField;
            }
            set
            {
                this.iNNEqualityField = value;
            }
        }

        /// <remarks/>
        public string KPPEquality
        {
            get
            {
                return this.kPPEqualityField;
            }
            set
            {
                this.kPPEqualityField = value;
            }
        }

        /// <remarks/>
        public string TextPattern
        {
            get
            {
                return this.textPatternField;
            }
            set
            {
                this.textPatternField = value;
            }
        }

        /// <remarks/>
        public string INNPrefix
        {
            get
            {
                return this.iNNPrefixField;
            }
            set
            {
                this.iNNPrefixField = value;
            }
        }

        /// <remarks/>
        public string KPPPrefix
        {
            get
            {
                return this.kPPPrefixField;
            }
            set
            {
                this.kPPPrefixField = value;
            }
        }

        /// <remarks/>
        public string OGRNPrefix
        {
            get
            {
                return this.oGRNPrefixField;
            }
            set
            {
                this.oGRNPrefixField = value;
            }
        }

        /// <remarks/>
        public string NamePrefix
        {
            get
            {
                return this.namePrefixField;
            }
            set
            {
                this.namePrefixField = value;
            }
        }

        /// <remarks/>
        public string id_User
        {
            get
            {
                return this.id_UserField;
            }
            set
            {
                this.id_UserField = value;
            }
        }

        /// <remarks/>
        public string id_Group
        {
            get
            {
                return this.id_GroupField;
            }
            set
            {
                this.id_GroupField = value;
            }
        }

        /// <remarks/>
        public string ClientName
        {
            get
            {
                return this.clientNameField;
            }
            set
            {
                this.clientNameField = value;
            }
        }

        /// <remarks/>
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        /// <remarks/>
        public string id_ViewerUser
        {
            get
            {
                return this.id_ViewerUserField;
            }
            set
            {
                this.id_ViewerUserField = value;
            }
        }

        /// <remarks/>
        public string INNNPPrefix
        {
            get
            {
                return this.iNNNPPrefixField;
            }
            set
            {
                this.iNNNPPrefixField = value;
            }
        }

        /// <remarks/>
        public string SnilsPrefix
        {
            get
            {
                return this.snilsPrefixField;
            }
            set
            {
                this.snilsPrefixField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowViewerUser
        {
            get
            {
                return this.notShowViewerUserField;
            }
            set
            {
                this.notShowViewerUserField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowBlocked
        {
            get
            {
                return this.notShowBlockedField;
            }
            set
            {
                this.notShowBlockedField = value;
            }
        }

        /// <remarks/>
        public bool OrderByName
        {
            get
            {
                return this.orderByNameField;
            }
            set
            {
                this.orderByNameField = value;
            }
        }

        /// <remarks/>
        public bool OrderByInn
        {
            get
            {
                return this.orderByInnField;
            }
            set
            {
                this.orderByInnField = value;
            }
        }

        /// <remarks/>
        public bool OrderByKpp
        {
            get
            {
                return this.orderByKppField;
            }
            set
            {
                this.orderByKppField = value;
            }
        }

        /// <remarks/>
        public bool OrderByOgrn
        {
            get
            {
                return this.orderByOgrnField;
            }
            set
            {
                this.orderByOgrnField = value;
            }
        }

        /// <remarks/>
        public bool OrderType
        {
            get
            {
                return this.orderTypeField;
            }
            set
            {
                this.orderTypeField = value;
            }
        }

        /// <remarks/>
        public bool OrderByClientName
        {
            get
            {
                return this.orderByClientNameField;
            }
            set
            {
                this.orderByClientNameField = value;
            }
        }

        #endregion

        #region IUserConditions Members

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] CertificateRawData
        {
            get
            {
                return this.certificateRawDataField;
            }
            set
            {
                this.certificateRawDataField = value;
            }
        }
        #endregion
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class GroupConditions : ListQueryConditions, Clr.IGroupConditions
    {
        private string id_ClientField;

        private string id_ParentGroupField;

        private string id_GroupField;

        private string id_ServiceBoxInField;

        private string id_ServiceBoxOutField;

        private string id_ServiceBoxCCField;

        private string namePrefixField;

        private string textPatternField;

        private string id_ViewerClientField;

        private string viewerClientTypeField;

        private string roleField;

        private string id_ViewerUserField;

        private bool notShowViewerUserField;

        private bool notShowBlockedField;

        public GroupConditions()
        {
            this.notShowViewerUserField = false;
            this.notShowBlockedField = false;
        }

        /// <remarks/>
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

        /// <remarks/>
        public string id_ParentGroup
        {
            get
            {
                return this.id_ParentGroupField;
            }
            set
            {
                this.id_ParentGroupField = value;
            }
        }

        /// <remarks/>
        public string id_Group
        {
            get
            {
                return this.id_GroupField;
            }
            set
            {
                this.id_GroupField = value;
            }
        }

        /// <remarks/>
        public string id_ServiceBoxIn
        {
            get
            {
                return this.id_ServiceBoxInField;
            }
            set
            {
                this.id_ServiceBoxInField = value;
            }
        }

        /// <remarks/>
        public string id_ServiceBoxOut
        {
            get
            {
                return this.id_ServiceBoxOutField;
            }
            set
            {
                this.id_ServiceBoxOutField = value;
            }
        }

        /// <remarks/>
        public string id_ServiceBoxCC
        {
            get
            {
                return this.id_ServiceBoxCCField;
            }
            set
            {
                this.id_ServiceBoxCCField = value;
            }
        }

        /// <remarks/>
        public string NamePrefix
        {
            get
            {
                return this.namePrefixField;
            }
            set
            {
                this.namePrefixField = value;
            }
        }

        /// <remarks/>
        public string TextPattern
        {
            get
            {
                return this.textPatternField;
            }
            set
            {
                this.textPatternField = value;
            }
        }

        /// <remarks/>
        public string id_ViewerClient
        {
            get
            {
                return this.id_ViewerClientField;
            }
            set
            {
                this.id_ViewerClientField = value;
            }
        }

        /// <remarks/>
        public string ViewerClientType
        {
            get
            {
                return this.viewerClientTypeField;
            }
            set
            {
                this.viewerClientTypeField = value;
            }
        }

        /// <remarks/>
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        /// <remarks/>
        public string id_ViewerUser
        {
            get
            {
                return this.id_ViewerUserField;
            }
            set
            {
                this.id_ViewerUserField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowViewerUser
        {
            get
            {
                return this.notShowViewerUserField;
            }
            set
            {
                this.notShowViewerUserField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowBlocked
        {
            get
            {
                return this.notShowBlockedField;
            }
            set
            {
                this.notShowBlockedField = value;
            }
        }

    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class CorrespondentConditions : ListQueryConditions, Clr.ICorrespondentConditions
    {
        private string textPatternField;

        private string id_ViewerClientField;

        private string viewerClientTypeField;

        private string roleField;

        private string id_ViewerUserField;

        private bool notShowViewerUserField;

        private bool notShowBlockedField;

        public CorrespondentConditions()
        {
            this.notShowViewerUserField = false;
            this.notShowBlockedField = false;
        }

        /// <remarks/>
        public string TextPattern
        {
            get
            {
                return this.textPatternField;
            }
            set
            {
                this.textPatternField = value;
            }
        }

        /// <remarks/>
        public string id_ViewerClient
        {
            get
            {
                return this.id_ViewerClientField;
            }
            set
            {
                this.id_ViewerClientField = value;
            }
        }

        /// <remarks/>
        public string ViewerClientType
        {
            get
            {
                return this.viewerClientTypeField;
            }
            set
            {
                this.viewerClientTypeField = value;
            }
        }

        /// <remarks/>
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        /// <remarks/>
        public string id_ViewerUser
        {
            get
            {
                return this.id_ViewerUserField;
            }
            set
            {
                this.id_ViewerUserField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowViewerUser
        {
            get
            {
                return this.notShowViewerUserField;
            }
            set
            {
                this.notShowViewerUserField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool NotShowBlocked
        {
            get
            {
                return this.notShowBlockedField;
            }
            set
            {
                this.notShowBlockedField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Certificate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CertificateDetails))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CertificateToEncrypt))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceDocRecipient))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserNamedBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Signer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserClientDetails))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(User))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserFields))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDetails))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class UserBase : Clr.IUserBase
    {
        private string id_UserField;

        /// <remarks/>
        public string id_User
        {
            get
            {
                return this.id_UserField;
            }
            set
            {
                this.id_UserField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Group : UserGroupBase, Clr.IGroup
    {
        private Client clientField;

        public Group() { }

        public Group(Clr.IGroup g)
        {
            this.Client = new Client();
            Clr.Group.CopyFromTo(g, this);
        }

        #region IGroup Members

        Clr.IClient Clr.IGroup.Client
        {
            get
            {
                return this.Client;
            }
            set
            {
                this.Client = (Client)value;
            }
        }
        #endregion

        /// <remarks/>
        public Client Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }
    }

    public class ServiceContractList : Clr.IServiceContracts
    {
        public ServiceContract[] m_ServiceContracts;

        public int Count
        {
            get
            {
                if (this.m_ServiceContracts == null)
                    return 0;
                else
                    return this.m_ServiceContracts.Length;
            }
        }

        #region IEnumerable<IServiceContract> Members

        public IEnumerator<Clr.IServiceContract> GetEnumerator()
        {
            if (m_ServiceContracts == null)
                return Enumerable.Empty<Clr.IServiceContract>().GetEnumerator();
            return m_ServiceContracts.OfType<Clr.IServiceContract>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ServiceContract : Contract, Clr.IServiceContract
    {
        private string id_ServiceField;

        private string id_ClientSenderField;

        public ServiceContract() { }

        public ServiceContract(Clr.IServiceContract sr)
        {
            Clr.ServiceContract.CopyFromTo(sr, this);
        }

        /// <remarks/>
        public string id_Service
        {
            get
            {
                return this.id_ServiceField;
            }
            set
            {
                this.id_ServiceField = value;
            }
        }

        /// <remarks/>
        public string id_ClientSender
        {
            get
            {
                return this.id_ClientSenderField;
            }
            set
            {
                this.id_ClientSenderField = value;
            }
        }
    }
}
