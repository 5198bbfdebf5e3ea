namespace WEB.Client.API {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    using NORROTO.Kernel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BasePermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StandardStatisticHelper))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecipientBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientShortIdentity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListQueryConditions))]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ClearContragentAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIdMessagesForGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetIdClientsForGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserBlockedOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetClientBlockedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogRecordsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogRecordsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreNoteForMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreNoteForClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostMessageAttachmentPartOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelPostMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateWorkflowOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConfirmPostMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReceivedAttachmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ArchiveMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMessageBlockedOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApplyBlockMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetGroupUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApplySystemProfileToUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateServiceDocOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddClientToAddressBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveClientFromAddressBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckCertificateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCACertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServiceDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback AddServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeServiceOperationCompleted;

        private System.Threading.SendOrPostCallback RemoveServiceOperationCompleted;

        private System.Threading.SendOrPostCallback SetServiceBlockedOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetServiceExtraTablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetContractsForClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContractsForClientOperationCompleted;

        private System.Threading.SendOrPostCallback GetExtraRowsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraRowsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraTableDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraTableStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearUnnecessaryExtraRowRevisionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllExtraTablesOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertExtraRowOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteExtraRowOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrevExtraRowDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraRowDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExtraRowOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExtraRowEncryptedDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraIndexChunkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetExtraIndexChunksOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveExtraIndexChunksOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExtraIndexChunkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCertificatesForExtraTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback LinkExtraTableToServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteExtraRowsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCustomQueriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExecuteCustomQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrepareCustomQueryParametersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientExtensionProfileOperationCompleted;

        private System.Threading.SendOrPostCallback ChangeClientExtensionProfileOperationCompleted;

        private System.Threading.SendOrPostCallback HelloWorldOperationCompleted;

        private System.Threading.SendOrPostCallback SingalExtraTableCacheDeprecateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted;

        private System.Threading.SendOrPostCallback StartProcessorOperationCompleted;
        
        private System.Threading.SendOrPostCallback StopProcessorOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProcessPortionOfReactionsOperationCompleted;

        private System.Threading.SendOrPostCallback GetStatisticOperationCompleted;

        private System.Threading.SendOrPostCallback ClearProcessorOperationCompleted;

        private System.Threading.SendOrPostCallback UseTestTimerOperationCompleted;

        private System.Threading.SendOrPostCallback GetInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetURLforUIOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSOSCertificateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSessionsInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback StopUserSessionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RestoreBackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback UseRealTimerOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetTestTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetEnableGrantsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetEnableGrantsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogReadEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetLogReadEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCountWorkflowInQueueOperationCompleted;

        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;

        private System.Threading.SendOrPostCallback AuthorizeOperationCompleted;

        private System.Threading.SendOrPostCallback WhoAmIOperationCompleted;
        
        private System.Threading.SendOrPostCallback WhereAmIOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyContractsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessagesCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllMessagesCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCorrespondentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCorrespondentsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsersCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserDetailsIfChangedSinceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessageDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetGroupsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientDetailsIfChangedSinceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAttachmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAttachmentPartOperationCompleted;

        private System.Threading.SendOrPostCallback PostOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionOperationCompleted;

        private System.Threading.SendOrPostCallback GetServiceDocsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServiceDocsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServiceDocDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostSignatureOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostSignaturesForMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback PostSignaturesForMessageAndReplyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRecipientsToPostToOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeClientFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddClientUserAndCreateCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddClientUserAndCreateCertificateProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUserAndCreateCertificateRawOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeUserFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUserCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetActiveUserCertificateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllUserCertificatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckCertificateForSignSTOOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSTOCertificateManagerOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddUserGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeUserGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetUserGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMessageGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddMessageGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddMessageToGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveMessageFromGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeMessageGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMessageGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContragentGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddContragentGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddContragentToGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveContragentFromGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeContragentGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteContragentGroupOperationCompleted;

        private System.Threading.SendOrPostCallback StoreContragentAddressOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Service() {
            this.Url = global::WEB.Client.Properties.Settings.Default.WEB_Client_local_NORROTO_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event ClearContragentAddressCompletedEventHandler ClearContragentAddressCompleted;
        
        public event GetIdMessagesForGroupCompletedEventHandler GetIdMessagesForGroupCompleted;
        
        public event GetIdClientsForGroupCompletedEventHandler GetIdClientsForGroupCompleted;

        public event SetUserBlockedCompletedEventHandler SetUserBlockedCompleted;

        public event SetClientBlockedCompletedEventHandler SetClientBlockedCompleted;
        
        public event GetLogRecordsCompletedEventHandler GetLogRecordsCompleted;

        public event GetLogRecordsCountCompletedEventHandler GetLogRecordsCountCompleted;
        
        public event StoreNoteForMessageCompletedEventHandler StoreNoteForMessageCompleted;
        
        public event StoreNoteForClientCompletedEventHandler StoreNoteForClientCompleted;
        
        public event PostMessageAttachmentPartCompletedEventHandler PostMessageAttachmentPartCompleted;
        
        public event CancelPostMessageCompletedEventHandler CancelPostMessageCompleted;
        
        public event ActivateWorkflowCompletedEventHandler ActivateWorkflowCompleted;
        
        public event ConfirmPostMessageCompletedEventHandler ConfirmPostMessageCompleted;
        
        public event GetReceivedAttachmentsCompletedEventHandler GetReceivedAttachmentsCompleted;
        
        public event ArchiveMessageCompletedEventHandler ArchiveMessageCompleted;
        
        public event SetMessageBlockedCompletedEventHandler SetMessageBlockedCompleted;
        
        public event ApplyBlockMessagesCompletedEventHandler ApplyBlockMessagesCompleted;
        
        public event SetGroupUsersCompletedEventHandler SetGroupUsersCompleted;
        
        public event ApplySystemProfileToUserCompletedEventHandler ApplySystemProfileToUserCompleted;
        
        public event CreateServiceDocCompletedEventHandler CreateServiceDocCompleted;
        
        public event AddClientToAddressBookCompletedEventHandler AddClientToAddressBookCompleted;
        
        public event RemoveClientFromAddressBookCompletedEventHandler RemoveClientFromAddressBookCompleted;
        
        public event CheckCertificateCompletedEventHandler CheckCertificateCompleted;
        
        public event CheckCertificateInfoCompletedEventHandler CheckCertificateInfoCompleted;
        
        public event GetCACertificatesCompletedEventHandler GetCACertificatesCompleted;
        
        public event GetServicesCompletedEventHandler GetServicesCompleted;
        
        public event GetServiceDetailsCompletedEventHandler GetServiceDetailsCompleted;
        
        public event AddServiceCompletedEventHandler AddServiceCompleted;
        
        public event ChangeServiceCompletedEventHandler ChangeServiceCompleted;
        
        public event RemoveServiceCompletedEventHandler RemoveServiceCompleted;

        public event SetServiceBlockedCompletedEventHandler SetServiceBlockedCompleted;
        
        public event SetServiceExtraTablesCompletedEventHandler SetServiceExtraTablesCompleted;
        
        public event SetContractsForClientCompletedEventHandler SetContractsForClientCompleted;
        
        public event GetContractsForClientCompletedEventHandler GetContractsForClientCompleted;

        public event GetExtraRowsCompletedEventHandler GetExtraRowsCompleted;
        
        public event GetExtraRowsCountCompletedEventHandler GetExtraRowsCountCompleted;
        
        public event GetExtraTableDescriptionCompletedEventHandler GetExtraTableDescriptionCompleted;
        
        public event GetExtraTableStateCompletedEventHandler GetExtraTableStateCompleted;
        
        public event ClearUnnecessaryExtraRowRevisionsCompletedEventHandler ClearUnnecessaryExtraRowRevisionsCompleted;
        
        public event GetAllExtraTablesCompletedEventHandler GetAllExtraTablesCompleted;
        
        public event InsertExtraRowCompletedEventHandler InsertExtraRowCompleted;
        
        public event DeleteExtraRowCompletedEventHandler DeleteExtraRowCompleted;
        
        public event GetPrevExtraRowDetailsCompletedEventHandler GetPrevExtraRowDetailsCompleted;
        
        public event GetExtraRowDetailsCompletedEventHandler GetExtraRowDetailsCompleted;
        
        public event UpdateExtraRowCompletedEventHandler UpdateExtraRowCompleted;
        
        public event UpdateExtraRowEncryptedDataCompletedEventHandler UpdateExtraRowEncryptedDataCompleted;
        
        public event GetExtraIndexChunkCompletedEventHandler GetExtraIndexChunkCompleted;
        
        public event GetExtraIndexChunksCompletedEventHandler GetExtraIndexChunksCompleted;
        
        public event SaveExtraIndexChunksCompletedEventHandler SaveExtraIndexChunksCompleted;
        
        public event UpdateExtraIndexChunkCompletedEventHandler UpdateExtraIndexChunkCompleted;
        
        public event GetCertificatesForExtraTableCompletedEventHandler GetCertificatesForExtraTableCompleted;
        
        public event LinkExtraTableToServiceCompletedEventHandler LinkExtraTableToServiceCompleted;
        
        public event ExecuteExtraRowsCompletedEventHandler ExecuteExtraRowsCompleted;
        
        public event GetCustomQueriesCompletedEventHandler GetCustomQueriesCompleted;
        
        public event ExecuteCustomQueryCompletedEventHandler ExecuteCustomQueryCompleted;
        
        public event PrepareCustomQueryParametersCompletedEventHandler PrepareCustomQueryParametersCompleted;
        
        public event GetClientExtensionProfileCompletedEventHandler GetClientExtensionProfileCompleted;

        public event ChangeClientExtensionProfileCompletedEventHandler ChangeClientExtensionProfileCompleted;

        public event HelloWorldCompletedEventHandler HelloWorldCompleted;

        public event SingalExtraTableCacheDeprecateCompletedEventHandler SingalExtraTableCacheDeprecateCompleted;
        
        public event SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventHandler SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted;
        
        public event ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventHandler ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted;

        public event StartProcessorCompletedEventHandler StartProcessorCompleted;
        
        public event StopProcessorCompletedEventHandler StopProcessorCompleted;
        
        public event ProcessPortionOfReactionsCompletedEventHandler ProcessPortionOfReactionsCompleted;
        
        public event GetStatisticCompletedEventHandler GetStatisticCompleted;

        public event ClearProcessorCompletedEventHandler ClearProcessorCompleted;

        public event UseTestTimerCompletedEventHandler UseTestTimerCompleted;

        public event GetInfoCompletedEventHandler GetInfoCompleted;

        public event GetURLforUICompletedEventHandler GetURLforUICompleted;
        
        public event GetSOSCertificateInfoCompletedEventHandler GetSOSCertificateInfoCompleted;
        
        public event GetSessionsInfoCompletedEventHandler GetSessionsInfoCompleted;
        
        public event StopUserSessionsCompletedEventHandler StopUserSessionsCompleted;
        
        public event RestoreBackupCompletedEventHandler RestoreBackupCompleted;
        
        public event UseRealTimerCompletedEventHandler UseRealTimerCompleted;
        
        public event SetTestTimeCompletedEventHandler SetTestTimeCompleted;
        
        public event GetEnableGrantsCompletedEventHandler GetEnableGrantsCompleted;
        
        public event SetEnableGrantsCompletedEventHandler SetEnableGrantsCompleted;
        
        public event GetLogReadEventsCompletedEventHandler GetLogReadEventsCompleted;
        
        public event SetLogReadEventsCompletedEventHandler SetLogReadEventsCompleted;
        
        public event GetCountWorkflowInQueueCompletedEventHandler GetCountWorkflowInQueueCompleted;

        public event AuthenticateCompletedEventHandler AuthenticateCompleted;

        public event AuthorizeCompletedEventHandler AuthorizeCompleted;

        public event WhoAmICompletedEventHandler WhoAmICompleted;
        
        public event WhereAmICompletedEventHandler WhereAmICompleted;
        
        public event GetMyContractsCompletedEventHandler GetMyContractsCompleted;
        
        public event GetAllMessagesCompletedEventHandler GetAllMessagesCompleted;
        
        public event GetMessagesCompletedEventHandler GetMessagesCompleted;
        
        public event GetMessagesCountCompletedEventHandler GetMessagesCountCompleted;
        
        public event GetAllMessagesCountCompletedEventHandler GetAllMessagesCountCompleted;
        
        public event GetCorrespondentsCompletedEventHandler GetCorrespondentsCompleted;
        
        public event GetCorrespondentsCountCompletedEventHandler GetCorrespondentsCountCompleted;
        
        public event GetUsersCompletedEventHandler GetUsersCompleted;
        
        public event GetUsersCountCompletedEventHandler GetUsersCountCompleted;
        
        public event GetUserDetailsCompletedEventHandler GetUserDetailsCompleted;
        
        public event GetUserDetailsIfChangedSinceCompletedEventHandler GetUserDetailsIfChangedSinceCompleted;
        
        public event GetMessageDetailsCompletedEventHandler GetMessageDetailsCompleted;
        
        public event GetClientsCompletedEventHandler GetClientsCompleted;
        
        public event GetClientsCountCompletedEventHandler GetClientsCountCompleted;
        
        public event GetGroupsCompletedEventHandler GetGroupsCompleted;
        
        public event GetGroupsCountCompletedEventHandler GetGroupsCountCompleted;
        
        public event GetClientDetailsCompletedEventHandler GetClientDetailsCompleted;
        
        public event GetClientDetailsIfChangedSinceCompletedEventHandler GetClientDetailsIfChangedSinceCompleted;
        
        public event GetAttachmentsCompletedEventHandler GetAttachmentsCompleted;
        
        public event GetAttachmentPartCompletedEventHandler GetAttachmentPartCompleted;

        public event PostCompletedEventHandler PostCompleted;
        
        public event GetVersionCompletedEventHandler GetVersionCompleted;

        public event GetServiceDocsCompletedEventHandler GetServiceDocsCompleted;
        
        public event GetServiceDocsCountCompletedEventHandler GetServiceDocsCountCompleted;
        
        public event GetServiceDocDetailsCompletedEventHandler GetServiceDocDetailsCompleted;
        
        public event PostSignatureCompletedEventHandler PostSignatureCompleted;
        
        public event PostSignaturesForMessageCompletedEventHandler PostSignaturesForMessageCompleted;
        
        public event PostSignaturesForMessageAndReplyCompletedEventHandler PostSignaturesForMessageAndReplyCompleted;
        
        public event GetRecipientsToPostToCompletedEventHandler GetRecipientsToPostToCompleted;
        
        public event AddClientCompletedEventHandler AddClientCompleted;
        
        public event DeleteClientCompletedEventHandler DeleteClientCompleted;
        
        public event ChangeClientFieldsCompletedEventHandler ChangeClientFieldsCompleted;
        
        public event AddUserCompletedEventHandler AddUserCompleted;
        
        public event AddClientUserAndCreateCertificateCompletedEventHandler AddClientUserAndCreateCertificateCompleted;
        
        public event AddClientUserAndCreateCertificateProfileCompletedEventHandler AddClientUserAndCreateCertificateProfileCompleted;
        
        public event AddUserAndCreateCertificateRawCompletedEventHandler AddUserAndCreateCertificateRawCompleted;
        
        public event DeleteUserCompletedEventHandler DeleteUserCompleted;
        
        public event ChangeUserFieldsCompletedEventHandler ChangeUserFieldsCompleted;
        
        public event AddUserCertificateCompletedEventHandler AddUserCertificateCompleted;
        
        public event DeleteUserCertificateCompletedEventHandler DeleteUserCertificateCompleted;
        
        public event SetActiveUserCertificateCompletedEventHandler SetActiveUserCertificateCompleted;
        
        public event GetAllUserCertificatesCompletedEventHandler GetAllUserCertificatesCompleted;
        
        public event CheckCertificateForSignSTOCompletedEventHandler CheckCertificateForSignSTOCompleted;
        
        public event SetSTOCertificateManagerCompletedEventHandler SetSTOCertificateManagerCompleted;
        
        public event AddUserGroupCompletedEventHandler AddUserGroupCompleted;
        
        public event ChangeUserGroupCompletedEventHandler ChangeUserGroupCompleted;
        
        public event DeleteUserGroupCompletedEventHandler DeleteUserGroupCompleted;
        
        public event SetUserGroupsCompletedEventHandler SetUserGroupsCompleted;
        
        public event GetMessageGroupsCompletedEventHandler GetMessageGroupsCompleted;
        
        public event AddMessageGroupCompletedEventHandler AddMessageGroupCompleted;
        
        public event AddMessageToGroupCompletedEventHandler AddMessageToGroupCompleted;
        
        public event RemoveMessageFromGroupCompletedEventHandler RemoveMessageFromGroupCompleted;
        
        public event ChangeMessageGroupCompletedEventHandler ChangeMessageGroupCompleted;
        
        public event DeleteMessageGroupCompletedEventHandler DeleteMessageGroupCompleted;
        
        public event GetContragentGroupsCompletedEventHandler GetContragentGroupsCompleted;
        
        public event AddContragentGroupCompletedEventHandler AddContragentGroupCompleted;
        
        public event AddContragentToGroupCompletedEventHandler AddContragentToGroupCompleted;
        
        public event RemoveContragentFromGroupCompletedEventHandler RemoveContragentFromGroupCompleted;
        
        public event ChangeContragentGroupCompletedEventHandler ChangeContragentGroupCompleted;
        
        public event DeleteContragentGroupCompletedEventHandler DeleteContragentGroupCompleted;
        
        public event StoreContragentAddressCompletedEventHandler StoreContragentAddressCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearContragentAddress", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ClearContragentAddress(string authToken, string id_Client, string id_Address) {
            object[] results = this.Invoke("ClearContragentAddress", new object[] {
                        authToken,
                        id_Client,
                        id_Address});
            return ((bool)(results[0]));
        }
        
        public void ClearContragentAddressAsync(string authToken, string id_Client, string id_Address) {
            this.ClearContragentAddressAsync(authToken, id_Client, id_Address, null);
        }
        
        public void ClearContragentAddressAsync(string authToken, string id_Client, string id_Address, object userState) {
            if ((this.ClearContragentAddressOperationCompleted == null)) {
                this.ClearContragentAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearContragentAddressOperationCompleted);
            }
            this.InvokeAsync("ClearContragentAddress", new object[] {
                        authToken,
                        id_Client,
                        id_Address}, this.ClearContragentAddressOperationCompleted, userState);
        }
        
        private void OnClearContragentAddressOperationCompleted(object arg) {
            if ((this.ClearContragentAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearContragentAddressCompleted(this, new ClearContragentAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetIdMessagesForGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetIdMessagesForGroup(string authToken, string id_User, string id_MessageGroup) {
            object[] results = this.Invoke("GetIdMessagesForGroup", new object[] {
                        authToken,
                        id_User,
                        id_MessageGroup});
            return ((string[])(results[0]));
        }
        
        public void GetIdMessagesForGroupAsync(string authToken, string id_User, string id_MessageGroup) {
            this.GetIdMessagesForGroupAsync(authToken, id_User, id_MessageGroup, null);
        }
        
        public void GetIdMessagesForGroupAsync(string authToken, string id_User, string id_MessageGroup, object userState) {
            if ((this.GetIdMessagesForGroupOperationCompleted == null)) {
                this.GetIdMessagesForGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIdMessagesForGroupOperationCompleted);
            }
            this.InvokeAsync("GetIdMessagesForGroup", new object[] {
                        authToken,
                        id_User,
                        id_MessageGroup}, this.GetIdMessagesForGroupOperationCompleted, userState);
        }
        
        private void OnGetIdMessagesForGroupOperationCompleted(object arg) {
            if ((this.GetIdMessagesForGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIdMessagesForGroupCompleted(this, new GetIdMessagesForGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetIdClientsForGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetIdClientsForGroup(string authToken, string id_User, string id_ContragentGroup) {
            object[] results = this.Invoke("GetIdClientsForGroup", new object[] {
                        authToken,
                        id_User,
                        id_ContragentGroup});
            return ((string[])(results[0]));
        }
        
        public void GetIdClientsForGroupAsync(string authToken, string id_User, string id_ContragentGroup) {
            this.GetIdClientsForGroupAsync(authToken, id_User, id_ContragentGroup, null);
        }
        
        public void GetIdClientsForGroupAsync(string authToken, string id_User, string id_ContragentGroup, object userState) {
            if ((this.GetIdClientsForGroupOperationCompleted == null)) {
                this.GetIdClientsForGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetIdClientsForGroupOperationCompleted);
            }
            this.InvokeAsync("GetIdClientsForGroup", new object[] {
                        authToken,
                        id_User,
                        id_ContragentGroup}, this.GetIdClientsForGroupOperationCompleted, userState);
        }
        
        private void OnGetIdClientsForGroupOperationCompleted(object arg) {
            if ((this.GetIdClientsForGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetIdClientsForGroupCompleted(this, new GetIdClientsForGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetUserBlocked", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetUserBlocked(string authToken, string id_Client, string id_User, bool isBlocked, string BlockReason, string id_Blocker) {
            this.Invoke("SetUserBlocked", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        isBlocked,
                        BlockReason,
                        id_Blocker});
        }
        
        public void SetUserBlockedAsync(string authToken, string id_Client, string id_User, bool isBlocked, string BlockReason, string id_Blocker) {
            this.SetUserBlockedAsync(authToken, id_Client, id_User, isBlocked, BlockReason, id_Blocker, null);
        }
        
        public void SetUserBlockedAsync(string authToken, string id_Client, string id_User, bool isBlocked, string BlockReason, string id_Blocker, object userState) {
            if ((this.SetUserBlockedOperationCompleted == null)) {
                this.SetUserBlockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetUserBlockedOperationCompleted);
            }
            this.InvokeAsync("SetUserBlocked", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        isBlocked,
                        BlockReason,
                        id_Blocker}, this.SetUserBlockedOperationCompleted, userState);
        }
        
        private void OnSetUserBlockedOperationCompleted(object arg) {
            if ((this.SetUserBlockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetUserBlockedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetClientBlocked", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetClientBlocked(string authToken, string id_Client, bool isBlocked, string BlockReason, string id_Blocker) {
            this.Invoke("SetClientBlocked", new object[] {
                        authToken,
                        id_Client,
                        isBlocked,
                        BlockReason,
                        id_Blocker});
        }
        
        public void SetClientBlockedAsync(string authToken, string id_Client, bool isBlocked, string BlockReason, string id_Blocker) {
            this.SetClientBlockedAsync(authToken, id_Client, isBlocked, BlockReason, id_Blocker, null);
        }
        
        public void SetClientBlockedAsync(string authToken, string id_Client, bool isBlocked, string BlockReason, string id_Blocker, object userState) {
            if ((this.SetClientBlockedOperationCompleted == null)) {
                this.SetClientBlockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetClientBlockedOperationCompleted);
            }
            this.InvokeAsync("SetClientBlocked", new object[] {
                        authToken,
                        id_Client,
                        isBlocked,
                        BlockReason,
                        id_Blocker}, this.SetClientBlockedOperationCompleted, userState);
        }
        
        private void OnSetClientBlockedOperationCompleted(object arg) {
            if ((this.SetClientBlockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetClientBlockedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLogRecords", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LogRecord[] GetLogRecords(string authToken, LogQueryConditions cond) {
            object[] results = this.Invoke("GetLogRecords", new object[] {
                        authToken,
                        cond});
            return ((LogRecord[])(results[0]));
        }
        
        public void GetLogRecordsAsync(string authToken, LogQueryConditions cond) {
            this.GetLogRecordsAsync(authToken, cond, null);
        }
        
        public void GetLogRecordsAsync(string authToken, LogQueryConditions cond, object userState) {
            if ((this.GetLogRecordsOperationCompleted == null)) {
                this.GetLogRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLogRecordsOperationCompleted);
            }
            this.InvokeAsync("GetLogRecords", new object[] {
                        authToken,
                        cond}, this.GetLogRecordsOperationCompleted, userState);
        }
        
        private void OnGetLogRecordsOperationCompleted(object arg) {
            if ((this.GetLogRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLogRecordsCompleted(this, new GetLogRecordsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLogRecordsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LogRecord[] GetLogRecordsCount(string authToken, LogQueryConditions cond, out int maxCount) {
            object[] results = this.Invoke("GetLogRecordsCount", new object[] {
                        authToken,
                        cond});
            maxCount = ((int)(results[1]));
            return ((LogRecord[])(results[0]));
        }
        
        public void GetLogRecordsCountAsync(string authToken, LogQueryConditions cond) {
            this.GetLogRecordsCountAsync(authToken, cond, null);
        }
        
        public void GetLogRecordsCountAsync(string authToken, LogQueryConditions cond, object userState) {
            if ((this.GetLogRecordsCountOperationCompleted == null)) {
                this.GetLogRecordsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLogRecordsCountOperationCompleted);
            }
            this.InvokeAsync("GetLogRecordsCount", new object[] {
                        authToken,
                        cond}, this.GetLogRecordsCountOperationCompleted, userState);
        }
        
        private void OnGetLogRecordsCountOperationCompleted(object arg) {
            if ((this.GetLogRecordsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLogRecordsCountCompleted(this, new GetLogRecordsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StoreNoteForMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreNoteForMessage(string authToken, string id_User, string id_Message, string note) {
            this.Invoke("StoreNoteForMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        note});
        }
        
        public void StoreNoteForMessageAsync(string authToken, string id_User, string id_Message, string note) {
            this.StoreNoteForMessageAsync(authToken, id_User, id_Message, note, null);
        }
        
        public void StoreNoteForMessageAsync(string authToken, string id_User, string id_Message, string note, object userState) {
            if ((this.StoreNoteForMessageOperationCompleted == null)) {
                this.StoreNoteForMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreNoteForMessageOperationCompleted);
            }
            this.InvokeAsync("StoreNoteForMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        note}, this.StoreNoteForMessageOperationCompleted, userState);
        }
        
        private void OnStoreNoteForMessageOperationCompleted(object arg) {
            if ((this.StoreNoteForMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreNoteForMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StoreNoteForClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StoreNoteForClient(string authToken, string id_ClientNoter, string id_Client, string note) {
            this.Invoke("StoreNoteForClient", new object[] {
                        authToken,
                        id_ClientNoter,
                        id_Client,
                        note});
        }
        
        public void StoreNoteForClientAsync(string authToken, string id_ClientNoter, string id_Client, string note) {
            this.StoreNoteForClientAsync(authToken, id_ClientNoter, id_Client, note, null);
        }
        
        public void StoreNoteForClientAsync(string authToken, string id_ClientNoter, string id_Client, string note, object userState) {
            if ((this.StoreNoteForClientOperationCompleted == null)) {
                this.StoreNoteForClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreNoteForClientOperationCompleted);
            }
            this.InvokeAsync("StoreNoteForClient", new object[] {
                        authToken,
                        id_ClientNoter,
                        id_Client,
                        note}, this.StoreNoteForClientOperationCompleted, userState);
        }
        
        private void OnStoreNoteForClientOperationCompleted(object arg) {
            if ((this.StoreNoteForClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreNoteForClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PostMessageAttachmentPart", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostMessageAttachmentPart(string authToken, string id_User, string id_Message, int AttachmentNumber, long Position, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] Content) {
            object[] results = this.Invoke("PostMessageAttachmentPart", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        AttachmentNumber,
                        Position,
                        Content});
            return ((bool)(results[0]));
        }
        
        public void PostMessageAttachmentPartAsync(string authToken, string id_User, string id_Message, int AttachmentNumber, long Position, byte[] Content) {
            this.PostMessageAttachmentPartAsync(authToken, id_User, id_Message, AttachmentNumber, Position, Content, null);
        }
        
        public void PostMessageAttachmentPartAsync(string authToken, string id_User, string id_Message, int AttachmentNumber, long Position, byte[] Content, object userState) {
            if ((this.PostMessageAttachmentPartOperationCompleted == null)) {
                this.PostMessageAttachmentPartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostMessageAttachmentPartOperationCompleted);
            }
            this.InvokeAsync("PostMessageAttachmentPart", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        AttachmentNumber,
                        Position,
                        Content}, this.PostMessageAttachmentPartOperationCompleted, userState);
        }
        
        private void OnPostMessageAttachmentPartOperationCompleted(object arg) {
            if ((this.PostMessageAttachmentPartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostMessageAttachmentPartCompleted(this, new PostMessageAttachmentPartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CancelPostMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CancelPostMessage(string authToken, string id_User, string id_Message) {
            object[] results = this.Invoke("CancelPostMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message});
            return ((bool)(results[0]));
        }
        
        public void CancelPostMessageAsync(string authToken, string id_User, string id_Message) {
            this.CancelPostMessageAsync(authToken, id_User, id_Message, null);
        }
        
        public void CancelPostMessageAsync(string authToken, string id_User, string id_Message, object userState) {
            if ((this.CancelPostMessageOperationCompleted == null)) {
                this.CancelPostMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCancelPostMessageOperationCompleted);
            }
            this.InvokeAsync("CancelPostMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message}, this.CancelPostMessageOperationCompleted, userState);
        }
        
        private void OnCancelPostMessageOperationCompleted(object arg) {
            if ((this.CancelPostMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CancelPostMessageCompleted(this, new CancelPostMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateWorkflow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ActivateWorkflow(string authToken, string id_User, string id_Workflow) {
            object[] results = this.Invoke("ActivateWorkflow", new object[] {
                        authToken,
                        id_User,
                        id_Workflow});
            return ((bool)(results[0]));
        }
        
        public void ActivateWorkflowAsync(string authToken, string id_User, string id_Workflow) {
            this.ActivateWorkflowAsync(authToken, id_User, id_Workflow, null);
        }
        
        public void ActivateWorkflowAsync(string authToken, string id_User, string id_Workflow, object userState) {
            if ((this.ActivateWorkflowOperationCompleted == null)) {
                this.ActivateWorkflowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivateWorkflowOperationCompleted);
            }
            this.InvokeAsync("ActivateWorkflow", new object[] {
                        authToken,
                        id_User,
                        id_Workflow}, this.ActivateWorkflowOperationCompleted, userState);
        }
        
        private void OnActivateWorkflowOperationCompleted(object arg) {
            if ((this.ActivateWorkflowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivateWorkflowCompleted(this, new ActivateWorkflowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ConfirmPostMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ConfirmPostMessage(string authToken, string id_User, string id_Message) {
            object[] results = this.Invoke("ConfirmPostMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message});
            return ((bool)(results[0]));
        }
        
        public void ConfirmPostMessageAsync(string authToken, string id_User, string id_Message) {
            this.ConfirmPostMessageAsync(authToken, id_User, id_Message, null);
        }
        
        public void ConfirmPostMessageAsync(string authToken, string id_User, string id_Message, object userState) {
            if ((this.ConfirmPostMessageOperationCompleted == null)) {
                this.ConfirmPostMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfirmPostMessageOperationCompleted);
            }
            this.InvokeAsync("ConfirmPostMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message}, this.ConfirmPostMessageOperationCompleted, userState);
        }
        
        private void OnConfirmPostMessageOperationCompleted(object arg) {
            if ((this.ConfirmPostMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConfirmPostMessageCompleted(this, new ConfirmPostMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetReceivedAttachments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public NORROTO.Kernel.ReceivedAttachment[] GetReceivedAttachments(string authToken, string id_User, string id_Message) {
            object[] results = this.Invoke("GetReceivedAttachments", new object[] {
                        authToken,
                        id_User,
                        id_Message});
            return ((NORROTO.Kernel.ReceivedAttachment[])(results[0]));
        }
        
        public void GetReceivedAttachmentsAsync(string authToken, string id_User, string id_Message) {
            this.GetReceivedAttachmentsAsync(authToken, id_User, id_Message, null);
        }
        
        public void GetReceivedAttachmentsAsync(string authToken, string id_User, string id_Message, object userState) {
            if ((this.GetReceivedAttachmentsOperationCompleted == null)) {
                this.GetReceivedAttachmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetReceivedAttachmentsOperationCompleted);
            }
            this.InvokeAsync("GetReceivedAttachments", new object[] {
                        authToken,
                        id_User,
                        id_Message}, this.GetReceivedAttachmentsOperationCompleted, userState);
        }
        
        private void OnGetReceivedAttachmentsOperationCompleted(object arg) {
            if ((this.GetReceivedAttachmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetReceivedAttachmentsCompleted(this, new GetReceivedAttachmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ArchiveMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ArchiveMessage(string authToken, string id_User, string id_Message, bool isArchived) {
            this.Invoke("ArchiveMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        isArchived});
        }
        
        public void ArchiveMessageAsync(string authToken, string id_User, string id_Message, bool isArchived) {
            this.ArchiveMessageAsync(authToken, id_User, id_Message, isArchived, null);
        }
        
        public void ArchiveMessageAsync(string authToken, string id_User, string id_Message, bool isArchived, object userState) {
            if ((this.ArchiveMessageOperationCompleted == null)) {
                this.ArchiveMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnArchiveMessageOperationCompleted);
            }
            this.InvokeAsync("ArchiveMessage", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        isArchived}, this.ArchiveMessageOperationCompleted, userState);
        }
        
        private void OnArchiveMessageOperationCompleted(object arg) {
            if ((this.ArchiveMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ArchiveMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMessageBlocked", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMessageBlocked(string authToken, string id_Message, bool isBlocked, string BlockReason, string id_Blocker, string BlockType) {
            this.Invoke("SetMessageBlocked", new object[] {
                        authToken,
                        id_Message,
                        isBlocked,
                        BlockReason,
                        id_Blocker,
                        BlockType});
        }
        
        public void SetMessageBlockedAsync(string authToken, string id_Message, bool isBlocked, string BlockReason, string id_Blocker, string BlockType) {
            this.SetMessageBlockedAsync(authToken, id_Message, isBlocked, BlockReason, id_Blocker, BlockType, null);
        }
        
        public void SetMessageBlockedAsync(string authToken, string id_Message, bool isBlocked, string BlockReason, string id_Blocker, string BlockType, object userState) {
            if ((this.SetMessageBlockedOperationCompleted == null)) {
                this.SetMessageBlockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetMessageBlockedOperationCompleted);
            }
            this.InvokeAsync("SetMessageBlocked", new object[] {
                        authToken,
                        id_Message,
                        isBlocked,
                        BlockReason,
                        id_Blocker,
                        BlockType}, this.SetMessageBlockedOperationCompleted, userState);
        }
        
        private void OnSetMessageBlockedOperationCompleted(object arg) {
            if ((this.SetMessageBlockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetMessageBlockedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ApplyBlockMessages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ApplyBlockMessages(string authToken, string id_User, string ProfileName, int TimeServerDiffClient) {
            this.Invoke("ApplyBlockMessages", new object[] {
                        authToken,
                        id_User,
                        ProfileName,
                        TimeServerDiffClient});
        }
        
        public void ApplyBlockMessagesAsync(string authToken, string id_User, string ProfileName, int TimeServerDiffClient) {
            this.ApplyBlockMessagesAsync(authToken, id_User, ProfileName, TimeServerDiffClient, null);
        }
        
        public void ApplyBlockMessagesAsync(string authToken, string id_User, string ProfileName, int TimeServerDiffClient, object userState) {
            if ((this.ApplyBlockMessagesOperationCompleted == null)) {
                this.ApplyBlockMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyBlockMessagesOperationCompleted);
            }
            this.InvokeAsync("ApplyBlockMessages", new object[] {
                        authToken,
                        id_User,
                        ProfileName,
                        TimeServerDiffClient}, this.ApplyBlockMessagesOperationCompleted, userState);
        }
        
        private void OnApplyBlockMessagesOperationCompleted(object arg) {
            if ((this.ApplyBlockMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyBlockMessagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetGroupUsers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetGroupUsers(string authToken, string id_Client, string id_Group, string[] id_Users) {
            object[] results = this.Invoke("SetGroupUsers", new object[] {
                        authToken,
                        id_Client,
                        id_Group,
                        id_Users});
            return ((bool)(results[0]));
        }
        
        public void SetGroupUsersAsync(string authToken, string id_Client, string id_Group, string[] id_Users) {
            this.SetGroupUsersAsync(authToken, id_Client, id_Group, id_Users, null);
        }
        
        public void SetGroupUsersAsync(string authToken, string id_Client, string id_Group, string[] id_Users, object userState) {
            if ((this.SetGroupUsersOperationCompleted == null)) {
                this.SetGroupUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetGroupUsersOperationCompleted);
            }
            this.InvokeAsync("SetGroupUsers", new object[] {
                        authToken,
                        id_Client,
                        id_Group,
                        id_Users}, this.SetGroupUsersOperationCompleted, userState);
        }
        
        private void OnSetGroupUsersOperationCompleted(object arg) {
            if ((this.SetGroupUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetGroupUsersCompleted(this, new SetGroupUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ApplySystemProfileToUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ApplySystemProfileToUser(string authToken, string id_User, string ProfileName) {
            object[] results = this.Invoke("ApplySystemProfileToUser", new object[] {
                        authToken,
                        id_User,
                        ProfileName});
            return ((bool)(results[0]));
        }
        
        public void ApplySystemProfileToUserAsync(string authToken, string id_User, string ProfileName) {
            this.ApplySystemProfileToUserAsync(authToken, id_User, ProfileName, null);
        }
        
        public void ApplySystemProfileToUserAsync(string authToken, string id_User, string ProfileName, object userState) {
            if ((this.ApplySystemProfileToUserOperationCompleted == null)) {
                this.ApplySystemProfileToUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplySystemProfileToUserOperationCompleted);
            }
            this.InvokeAsync("ApplySystemProfileToUser", new object[] {
                        authToken,
                        id_User,
                        ProfileName}, this.ApplySystemProfileToUserOperationCompleted, userState);
        }
        
        private void OnApplySystemProfileToUserOperationCompleted(object arg) {
            if ((this.ApplySystemProfileToUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplySystemProfileToUserCompleted(this, new ApplySystemProfileToUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateServiceDoc", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReactionServiceDoc CreateServiceDoc(string authToken, string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, ServiceDocRecipient[] recipients, string id_User, string creationDate) {
            object[] results = this.Invoke("CreateServiceDoc", new object[] {
                        authToken,
                        type,
                        title,
                        text,
                        SignedBySTO,
                        RawData,
                        id_Workflow,
                        id_Message,
                        recipients,
                        id_User,
                        creationDate});
            return ((ReactionServiceDoc)(results[0]));
        }
        
        public void CreateServiceDocAsync(string authToken, string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, ServiceDocRecipient[] recipients, string id_User, string creationDate) {
            this.CreateServiceDocAsync(authToken, type, title, text, SignedBySTO, RawData, id_Workflow, id_Message, recipients, id_User, creationDate, null);
        }
        
        public void CreateServiceDocAsync(string authToken, string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, ServiceDocRecipient[] recipients, string id_User, string creationDate, object userState) {
            if ((this.CreateServiceDocOperationCompleted == null)) {
                this.CreateServiceDocOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateServiceDocOperationCompleted);
            }
            this.InvokeAsync("CreateServiceDoc", new object[] {
                        authToken,
                        type,
                        title,
                        text,
                        SignedBySTO,
                        RawData,
                        id_Workflow,
                        id_Message,
                        recipients,
                        id_User,
                        creationDate}, this.CreateServiceDocOperationCompleted, userState);
        }
        
        private void OnCreateServiceDocOperationCompleted(object arg) {
            if ((this.CreateServiceDocCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateServiceDocCompleted(this, new CreateServiceDocCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddClientToAddressBook", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddClientToAddressBook(string authToken, string id_ClientViewer, string id_Client) {
            object[] results = this.Invoke("AddClientToAddressBook", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_Client});
            return ((bool)(results[0]));
        }
        
        public void AddClientToAddressBookAsync(string authToken, string id_ClientViewer, string id_Client) {
            this.AddClientToAddressBookAsync(authToken, id_ClientViewer, id_Client, null);
        }
        
        public void AddClientToAddressBookAsync(string authToken, string id_ClientViewer, string id_Client, object userState) {
            if ((this.AddClientToAddressBookOperationCompleted == null)) {
                this.AddClientToAddressBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddClientToAddressBookOperationCompleted);
            }
            this.InvokeAsync("AddClientToAddressBook", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_Client}, this.AddClientToAddressBookOperationCompleted, userState);
        }
        
        private void OnAddClientToAddressBookOperationCompleted(object arg) {
            if ((this.AddClientToAddressBookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddClientToAddressBookCompleted(this, new AddClientToAddressBookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveClientFromAddressBook", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveClientFromAddressBook(string authToken, string id_ClientViewer, string id_Client) {
            object[] results = this.Invoke("RemoveClientFromAddressBook", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_Client});
            return ((bool)(results[0]));
        }
        
        public void RemoveClientFromAddressBookAsync(string authToken, string id_ClientViewer, string id_Client) {
            this.RemoveClientFromAddressBookAsync(authToken, id_ClientViewer, id_Client, null);
        }
        
        public void RemoveClientFromAddressBookAsync(string authToken, string id_ClientViewer, string id_Client, object userState) {
            if ((this.RemoveClientFromAddressBookOperationCompleted == null)) {
                this.RemoveClientFromAddressBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveClientFromAddressBookOperationCompleted);
            }
            this.InvokeAsync("RemoveClientFromAddressBook", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_Client}, this.RemoveClientFromAddressBookOperationCompleted, userState);
        }
        
        private void OnRemoveClientFromAddressBookOperationCompleted(object arg) {
            if ((this.RemoveClientFromAddressBookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveClientFromAddressBookCompleted(this, new RemoveClientFromAddressBookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckCertificate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckCertificate(string certData) {
            object[] results = this.Invoke("CheckCertificate", new object[] {
                        certData});
            return ((bool)(results[0]));
        }
        
        public void CheckCertificateAsync(string certData) {
            this.CheckCertificateAsync(certData, null);
        }
        
        public void CheckCertificateAsync(string certData, object userState) {
            if ((this.CheckCertificateOperationCompleted == null)) {
                this.CheckCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCertificateOperationCompleted);
            }
            this.InvokeAsync("CheckCertificate", new object[] {
                        certData}, this.CheckCertificateOperationCompleted, userState);
        }
        
        private void OnCheckCertificateOperationCompleted(object arg) {
            if ((this.CheckCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCertificateCompleted(this, new CheckCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckCertificateInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CheckedCertificateInfo CheckCertificateInfo(string certData) {
            object[] results = this.Invoke("CheckCertificateInfo", new object[] {
                        certData});
            return ((CheckedCertificateInfo)(results[0]));
        }
        
        public void CheckCertificateInfoAsync(string certData) {
            this.CheckCertificateInfoAsync(certData, null);
        }
        
        public void CheckCertificateInfoAsync(string certData, object userState) {
            if ((this.CheckCertificateInfoOperationCompleted == null)) {
                this.CheckCertificateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCertificateInfoOperationCompleted);
            }
            this.InvokeAsync("CheckCertificateInfo", new object[] {
                        certData}, this.CheckCertificateInfoOperationCompleted, userState);
        }
        
        private void OnCheckCertificateInfoOperationCompleted(object arg) {
            if ((this.CheckCertificateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCertificateInfoCompleted(this, new CheckCertificateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCACertificates", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CACertificate[] GetCACertificates() {
            object[] results = this.Invoke("GetCACertificates", new object[0]);
            return ((CACertificate[])(results[0]));
        }
        
        public void GetCACertificatesAsync() {
            this.GetCACertificatesAsync(null);
        }
        
        public void GetCACertificatesAsync(object userState) {
            if ((this.GetCACertificatesOperationCompleted == null)) {
                this.GetCACertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCACertificatesOperationCompleted);
            }
            this.InvokeAsync("GetCACertificates", new object[0], this.GetCACertificatesOperationCompleted, userState);
        }
        
        private void OnGetCACertificatesOperationCompleted(object arg) {
            if ((this.GetCACertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCACertificatesCompleted(this, new GetCACertificatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServices", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Service1[] GetServices(string authToken, ServiceConditions conditions) {
            object[] results = this.Invoke("GetServices", new object[] {
                        authToken,
                        conditions});
            return ((Service1[])(results[0]));
        }
        
        public void GetServicesAsync(string authToken, ServiceConditions conditions) {
            this.GetServicesAsync(authToken, conditions, null);
        }
        
        public void GetServicesAsync(string authToken, ServiceConditions conditions, object userState) {
            if ((this.GetServicesOperationCompleted == null)) {
                this.GetServicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServicesOperationCompleted);
            }
            this.InvokeAsync("GetServices", new object[] {
                        authToken,
                        conditions}, this.GetServicesOperationCompleted, userState);
        }
        
        private void OnGetServicesOperationCompleted(object arg) {
            if ((this.GetServicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServicesCompleted(this, new GetServicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServiceDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceDetails GetServiceDetails(string authToken, string id_Service) {
            object[] results = this.Invoke("GetServiceDetails", new object[] {
                        authToken,
                        id_Service});
            return ((ServiceDetails)(results[0]));
        }
        
        public void GetServiceDetailsAsync(string authToken, string id_Service) {
            this.GetServiceDetailsAsync(authToken, id_Service, null);
        }
        
        public void GetServiceDetailsAsync(string authToken, string id_Service, object userState) {
            if ((this.GetServiceDetailsOperationCompleted == null)) {
                this.GetServiceDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceDetailsOperationCompleted);
            }
            this.InvokeAsync("GetServiceDetails", new object[] {
                        authToken,
                        id_Service}, this.GetServiceDetailsOperationCompleted, userState);
        }
        
        private void OnGetServiceDetailsOperationCompleted(object arg) {
            if ((this.GetServiceDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServiceDetailsCompleted(this, new GetServiceDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddService", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddService(string authToken, ServiceDetails s) {
            object[] results = this.Invoke("AddService", new object[] {
                        authToken,
                        s});
            return ((string)(results[0]));
        }
        
        public void AddServiceAsync(string authToken, ServiceDetails s) {
            this.AddServiceAsync(authToken, s, null);
        }
        
        public void AddServiceAsync(string authToken, ServiceDetails s, object userState) {
            if ((this.AddServiceOperationCompleted == null)) {
                this.AddServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddServiceOperationCompleted);
            }
            this.InvokeAsync("AddService", new object[] {
                        authToken,
                        s}, this.AddServiceOperationCompleted, userState);
        }
        
        private void OnAddServiceOperationCompleted(object arg) {
            if ((this.AddServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddServiceCompleted(this, new AddServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeService", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeService(string authToken, ServiceDetails s) {
            object[] results = this.Invoke("ChangeService", new object[] {
                        authToken,
                        s});
            return ((bool)(results[0]));
        }
        
        public void ChangeServiceAsync(string authToken, ServiceDetails s) {
            this.ChangeServiceAsync(authToken, s, null);
        }
        
        public void ChangeServiceAsync(string authToken, ServiceDetails s, object userState) {
            if ((this.ChangeServiceOperationCompleted == null)) {
                this.ChangeServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeServiceOperationCompleted);
            }
            this.InvokeAsync("ChangeService", new object[] {
                        authToken,
                        s}, this.ChangeServiceOperationCompleted, userState);
        }
        
        private void OnChangeServiceOperationCompleted(object arg) {
            if ((this.ChangeServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeServiceCompleted(this, new ChangeServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveService", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveService(string authToken, string id_Client, string id_Service) {
            object[] results = this.Invoke("RemoveService", new object[] {
                        authToken,
                        id_Client,
                        id_Service});
            return ((bool)(results[0]));
        }
        
        public void RemoveServiceAsync(string authToken, string id_Client, string id_Service) {
            this.RemoveServiceAsync(authToken, id_Client, id_Service, null);
        }
        
        public void RemoveServiceAsync(string authToken, string id_Client, string id_Service, object userState) {
            if ((this.RemoveServiceOperationCompleted == null)) {
                this.RemoveServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveServiceOperationCompleted);
            }
            this.InvokeAsync("RemoveService", new object[] {
                        authToken,
                        id_Client,
                        id_Service}, this.RemoveServiceOperationCompleted, userState);
        }
        
        private void OnRemoveServiceOperationCompleted(object arg) {
            if ((this.RemoveServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveServiceCompleted(this, new RemoveServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetServiceBlocked", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetServiceBlocked(string authToken, string id_Client, string id_Service, bool isBlocked, string BlockReason, string id_Blocker) {
            this.Invoke("SetServiceBlocked", new object[] {
                        authToken,
                        id_Client,
                        id_Service,
                        isBlocked,
                        BlockReason,
                        id_Blocker});
        }
        
        public void SetServiceBlockedAsync(string authToken, string id_Client, string id_Service, bool isBlocked, string BlockReason, string id_Blocker) {
            this.SetServiceBlockedAsync(authToken, id_Client, id_Service, isBlocked, BlockReason, id_Blocker, null);
        }
        
        public void SetServiceBlockedAsync(string authToken, string id_Client, string id_Service, bool isBlocked, string BlockReason, string id_Blocker, object userState) {
            if ((this.SetServiceBlockedOperationCompleted == null)) {
                this.SetServiceBlockedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetServiceBlockedOperationCompleted);
            }
            this.InvokeAsync("SetServiceBlocked", new object[] {
                        authToken,
                        id_Client,
                        id_Service,
                        isBlocked,
                        BlockReason,
                        id_Blocker}, this.SetServiceBlockedOperationCompleted, userState);
        }
        
        private void OnSetServiceBlockedOperationCompleted(object arg) {
            if ((this.SetServiceBlockedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetServiceBlockedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetServiceExtraTables", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetServiceExtraTables(string authToken, string id_Service, string[] id_ExtraTables) {
            object[] results = this.Invoke("SetServiceExtraTables", new object[] {
                        authToken,
                        id_Service,
                        id_ExtraTables});
            return ((bool)(results[0]));
        }
        
        public void SetServiceExtraTablesAsync(string authToken, string id_Service, string[] id_ExtraTables) {
            this.SetServiceExtraTablesAsync(authToken, id_Service, id_ExtraTables, null);
        }
        
        public void SetServiceExtraTablesAsync(string authToken, string id_Service, string[] id_ExtraTables, object userState) {
            if ((this.SetServiceExtraTablesOperationCompleted == null)) {
                this.SetServiceExtraTablesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetServiceExtraTablesOperationCompleted);
            }
            this.InvokeAsync("SetServiceExtraTables", new object[] {
                        authToken,
                        id_Service,
                        id_ExtraTables}, this.SetServiceExtraTablesOperationCompleted, userState);
        }
        
        private void OnSetServiceExtraTablesOperationCompleted(object arg) {
            if ((this.SetServiceExtraTablesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetServiceExtraTablesCompleted(this, new SetServiceExtraTablesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetContractsForClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetContractsForClient(string authToken, string id_Client, string id_Actor, ServiceContract[] contracts, string Reason) {
            object[] results = this.Invoke("SetContractsForClient", new object[] {
                        authToken,
                        id_Client,
                        id_Actor,
                        contracts,
                        Reason});
            return ((bool)(results[0]));
        }
        
        public void SetContractsForClientAsync(string authToken, string id_Client, string id_Actor, ServiceContract[] contracts, string Reason) {
            this.SetContractsForClientAsync(authToken, id_Client, id_Actor, contracts, Reason, null);
        }
        
        public void SetContractsForClientAsync(string authToken, string id_Client, string id_Actor, ServiceContract[] contracts, string Reason, object userState) {
            if ((this.SetContractsForClientOperationCompleted == null)) {
                this.SetContractsForClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetContractsForClientOperationCompleted);
            }
            this.InvokeAsync("SetContractsForClient", new object[] {
                        authToken,
                        id_Client,
                        id_Actor,
                        contracts,
                        Reason}, this.SetContractsForClientOperationCompleted, userState);
        }
        
        private void OnSetContractsForClientOperationCompleted(object arg) {
            if ((this.SetContractsForClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetContractsForClientCompleted(this, new SetContractsForClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetContractsForClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceContract[] GetContractsForClient(string authToken, string id_Client) {
            object[] results = this.Invoke("GetContractsForClient", new object[] {
                        authToken,
                        id_Client});
            return ((ServiceContract[])(results[0]));
        }
        
        public void GetContractsForClientAsync(string authToken, string id_Client) {
            this.GetContractsForClientAsync(authToken, id_Client, null);
        }
        
        public void GetContractsForClientAsync(string authToken, string id_Client, object userState) {
            if ((this.GetContractsForClientOperationCompleted == null)) {
                this.GetContractsForClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContractsForClientOperationCompleted);
            }
            this.InvokeAsync("GetContractsForClient", new object[] {
                        authToken,
                        id_Client}, this.GetContractsForClientOperationCompleted, userState);
        }
        
        private void OnGetContractsForClientOperationCompleted(object arg) {
            if ((this.GetContractsForClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetContractsForClientCompleted(this, new GetContractsForClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraRows", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Row[] GetExtraRows(string authToken, RowConditions conditions) {
            object[] results = this.Invoke("GetExtraRows", new object[] {
                        authToken,
                        conditions});
            return ((Row[])(results[0]));
        }
        
        public void GetExtraRowsAsync(string authToken, RowConditions conditions) {
            this.GetExtraRowsAsync(authToken, conditions, null);
        }
        
        public void GetExtraRowsAsync(string authToken, RowConditions conditions, object userState) {
            if ((this.GetExtraRowsOperationCompleted == null)) {
                this.GetExtraRowsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraRowsOperationCompleted);
            }
            this.InvokeAsync("GetExtraRows", new object[] {
                        authToken,
                        conditions}, this.GetExtraRowsOperationCompleted, userState);
        }
        
        private void OnGetExtraRowsOperationCompleted(object arg) {
            if ((this.GetExtraRowsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraRowsCompleted(this, new GetExtraRowsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraRowsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Row[] GetExtraRowsCount(string authToken, RowConditions conditions, out int maxCount) {
            object[] results = this.Invoke("GetExtraRowsCount", new object[] {
                        authToken,
                        conditions});
            maxCount = ((int)(results[1]));
            return ((Row[])(results[0]));
        }
        
        public void GetExtraRowsCountAsync(string authToken, RowConditions conditions) {
            this.GetExtraRowsCountAsync(authToken, conditions, null);
        }
        
        public void GetExtraRowsCountAsync(string authToken, RowConditions conditions, object userState) {
            if ((this.GetExtraRowsCountOperationCompleted == null)) {
                this.GetExtraRowsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraRowsCountOperationCompleted);
            }
            this.InvokeAsync("GetExtraRowsCount", new object[] {
                        authToken,
                        conditions}, this.GetExtraRowsCountOperationCompleted, userState);
        }
        
        private void OnGetExtraRowsCountOperationCompleted(object arg) {
            if ((this.GetExtraRowsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraRowsCountCompleted(this, new GetExtraRowsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraTableDescription", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TableDescr GetExtraTableDescription(string authToken, Initiator initiator, TableIdentity table) {
            object[] results = this.Invoke("GetExtraTableDescription", new object[] {
                        authToken,
                        initiator,
                        table});
            return ((TableDescr)(results[0]));
        }
        
        public void GetExtraTableDescriptionAsync(string authToken, Initiator initiator, TableIdentity table) {
            this.GetExtraTableDescriptionAsync(authToken, initiator, table, null);
        }
        
        public void GetExtraTableDescriptionAsync(string authToken, Initiator initiator, TableIdentity table, object userState) {
            if ((this.GetExtraTableDescriptionOperationCompleted == null)) {
                this.GetExtraTableDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraTableDescriptionOperationCompleted);
            }
            this.InvokeAsync("GetExtraTableDescription", new object[] {
                        authToken,
                        initiator,
                        table}, this.GetExtraTableDescriptionOperationCompleted, userState);
        }
        
        private void OnGetExtraTableDescriptionOperationCompleted(object arg) {
            if ((this.GetExtraTableDescriptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraTableDescriptionCompleted(this, new GetExtraTableDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraTableState", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TableDescr GetExtraTableState(string authToken, Initiator initiator, TableIdentity table) {
            object[] results = this.Invoke("GetExtraTableState", new object[] {
                        authToken,
                        initiator,
                        table});
            return ((TableDescr)(results[0]));
        }
        
        public void GetExtraTableStateAsync(string authToken, Initiator initiator, TableIdentity table) {
            this.GetExtraTableStateAsync(authToken, initiator, table, null);
        }
        
        public void GetExtraTableStateAsync(string authToken, Initiator initiator, TableIdentity table, object userState) {
            if ((this.GetExtraTableStateOperationCompleted == null)) {
                this.GetExtraTableStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraTableStateOperationCompleted);
            }
            this.InvokeAsync("GetExtraTableState", new object[] {
                        authToken,
                        initiator,
                        table}, this.GetExtraTableStateOperationCompleted, userState);
        }
        
        private void OnGetExtraTableStateOperationCompleted(object arg) {
            if ((this.GetExtraTableStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraTableStateCompleted(this, new GetExtraTableStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearUnnecessaryExtraRowRevisions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ClearUnnecessaryExtraRowRevisions(string authToken, TableIdentity table) {
            object[] results = this.Invoke("ClearUnnecessaryExtraRowRevisions", new object[] {
                        authToken,
                        table});
            return ((int)(results[0]));
        }
        
        public void ClearUnnecessaryExtraRowRevisionsAsync(string authToken, TableIdentity table) {
            this.ClearUnnecessaryExtraRowRevisionsAsync(authToken, table, null);
        }
        
        public void ClearUnnecessaryExtraRowRevisionsAsync(string authToken, TableIdentity table, object userState) {
            if ((this.ClearUnnecessaryExtraRowRevisionsOperationCompleted == null)) {
                this.ClearUnnecessaryExtraRowRevisionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearUnnecessaryExtraRowRevisionsOperationCompleted);
            }
            this.InvokeAsync("ClearUnnecessaryExtraRowRevisions", new object[] {
                        authToken,
                        table}, this.ClearUnnecessaryExtraRowRevisionsOperationCompleted, userState);
        }
        
        private void OnClearUnnecessaryExtraRowRevisionsOperationCompleted(object arg) {
            if ((this.ClearUnnecessaryExtraRowRevisionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearUnnecessaryExtraRowRevisionsCompleted(this, new ClearUnnecessaryExtraRowRevisionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllExtraTables", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TableDescr[] GetAllExtraTables(string authToken) {
            object[] results = this.Invoke("GetAllExtraTables", new object[] {
                        authToken});
            return ((TableDescr[])(results[0]));
        }
        
        public void GetAllExtraTablesAsync(string authToken) {
            this.GetAllExtraTablesAsync(authToken, null);
        }
        
        public void GetAllExtraTablesAsync(string authToken, object userState) {
            if ((this.GetAllExtraTablesOperationCompleted == null)) {
                this.GetAllExtraTablesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllExtraTablesOperationCompleted);
            }
            this.InvokeAsync("GetAllExtraTables", new object[] {
                        authToken}, this.GetAllExtraTablesOperationCompleted, userState);
        }
        
        private void OnGetAllExtraTablesOperationCompleted(object arg) {
            if ((this.GetAllExtraTablesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllExtraTablesCompleted(this, new GetAllExtraTablesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertExtraRow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertExtraRow(string authToken, Initiator initiator, Row row) {
            object[] results = this.Invoke("InsertExtraRow", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((string)(results[0]));
        }
        
        public void InsertExtraRowAsync(string authToken, Initiator initiator, Row row) {
            this.InsertExtraRowAsync(authToken, initiator, row, null);
        }
        
        public void InsertExtraRowAsync(string authToken, Initiator initiator, Row row, object userState) {
            if ((this.InsertExtraRowOperationCompleted == null)) {
                this.InsertExtraRowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInsertExtraRowOperationCompleted);
            }
            this.InvokeAsync("InsertExtraRow", new object[] {
                        authToken,
                        initiator,
                        row}, this.InsertExtraRowOperationCompleted, userState);
        }
        
        private void OnInsertExtraRowOperationCompleted(object arg) {
            if ((this.InsertExtraRowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InsertExtraRowCompleted(this, new InsertExtraRowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteExtraRow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteExtraRow(string authToken, Initiator initiator, RowIdentity row) {
            object[] results = this.Invoke("DeleteExtraRow", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((bool)(results[0]));
        }
        
        public void DeleteExtraRowAsync(string authToken, Initiator initiator, RowIdentity row) {
            this.DeleteExtraRowAsync(authToken, initiator, row, null);
        }
        
        public void DeleteExtraRowAsync(string authToken, Initiator initiator, RowIdentity row, object userState) {
            if ((this.DeleteExtraRowOperationCompleted == null)) {
                this.DeleteExtraRowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteExtraRowOperationCompleted);
            }
            this.InvokeAsync("DeleteExtraRow", new object[] {
                        authToken,
                        initiator,
                        row}, this.DeleteExtraRowOperationCompleted, userState);
        }
        
        private void OnDeleteExtraRowOperationCompleted(object arg) {
            if ((this.DeleteExtraRowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteExtraRowCompleted(this, new DeleteExtraRowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPrevExtraRowDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Row GetPrevExtraRowDetails(string authToken, Initiator initiator, RowIdentity row) {
            object[] results = this.Invoke("GetPrevExtraRowDetails", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((Row)(results[0]));
        }
        
        public void GetPrevExtraRowDetailsAsync(string authToken, Initiator initiator, RowIdentity row) {
            this.GetPrevExtraRowDetailsAsync(authToken, initiator, row, null);
        }
        
        public void GetPrevExtraRowDetailsAsync(string authToken, Initiator initiator, RowIdentity row, object userState) {
            if ((this.GetPrevExtraRowDetailsOperationCompleted == null)) {
                this.GetPrevExtraRowDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPrevExtraRowDetailsOperationCompleted);
            }
            this.InvokeAsync("GetPrevExtraRowDetails", new object[] {
                        authToken,
                        initiator,
                        row}, this.GetPrevExtraRowDetailsOperationCompleted, userState);
        }
        
        private void OnGetPrevExtraRowDetailsOperationCompleted(object arg) {
            if ((this.GetPrevExtraRowDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPrevExtraRowDetailsCompleted(this, new GetPrevExtraRowDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraRowDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Row GetExtraRowDetails(string authToken, Initiator initiator, RowIdentity row) {
            object[] results = this.Invoke("GetExtraRowDetails", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((Row)(results[0]));
        }
        
        public void GetExtraRowDetailsAsync(string authToken, Initiator initiator, RowIdentity row) {
            this.GetExtraRowDetailsAsync(authToken, initiator, row, null);
        }
        
        public void GetExtraRowDetailsAsync(string authToken, Initiator initiator, RowIdentity row, object userState) {
            if ((this.GetExtraRowDetailsOperationCompleted == null)) {
                this.GetExtraRowDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraRowDetailsOperationCompleted);
            }
            this.InvokeAsync("GetExtraRowDetails", new object[] {
                        authToken,
                        initiator,
                        row}, this.GetExtraRowDetailsOperationCompleted, userState);
        }
        
        private void OnGetExtraRowDetailsOperationCompleted(object arg) {
            if ((this.GetExtraRowDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraRowDetailsCompleted(this, new GetExtraRowDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateExtraRow", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateExtraRow(string authToken, Initiator initiator, Row row) {
            object[] results = this.Invoke("UpdateExtraRow", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((bool)(results[0]));
        }
        
        public void UpdateExtraRowAsync(string authToken, Initiator initiator, Row row) {
            this.UpdateExtraRowAsync(authToken, initiator, row, null);
        }
        
        public void UpdateExtraRowAsync(string authToken, Initiator initiator, Row row, object userState) {
            if ((this.UpdateExtraRowOperationCompleted == null)) {
                this.UpdateExtraRowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExtraRowOperationCompleted);
            }
            this.InvokeAsync("UpdateExtraRow", new object[] {
                        authToken,
                        initiator,
                        row}, this.UpdateExtraRowOperationCompleted, userState);
        }
        
        private void OnUpdateExtraRowOperationCompleted(object arg) {
            if ((this.UpdateExtraRowCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExtraRowCompleted(this, new UpdateExtraRowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateExtraRowEncryptedData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateExtraRowEncryptedData(string authToken, Initiator initiator, Row row) {
            object[] results = this.Invoke("UpdateExtraRowEncryptedData", new object[] {
                        authToken,
                        initiator,
                        row});
            return ((bool)(results[0]));
        }
        
        public void UpdateExtraRowEncryptedDataAsync(string authToken, Initiator initiator, Row row) {
            this.UpdateExtraRowEncryptedDataAsync(authToken, initiator, row, null);
        }
        
        public void UpdateExtraRowEncryptedDataAsync(string authToken, Initiator initiator, Row row, object userState) {
            if ((this.UpdateExtraRowEncryptedDataOperationCompleted == null)) {
                this.UpdateExtraRowEncryptedDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExtraRowEncryptedDataOperationCompleted);
            }
            this.InvokeAsync("UpdateExtraRowEncryptedData", new object[] {
                        authToken,
                        initiator,
                        row}, this.UpdateExtraRowEncryptedDataOperationCompleted, userState);
        }
        
        private void OnUpdateExtraRowEncryptedDataOperationCompleted(object arg) {
            if ((this.UpdateExtraRowEncryptedDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExtraRowEncryptedDataCompleted(this, new UpdateExtraRowEncryptedDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraIndexChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IndexChunk GetExtraIndexChunk(string authToken, Initiator initiator, IndexChunkIdentity chunk) {
            object[] results = this.Invoke("GetExtraIndexChunk", new object[] {
                        authToken,
                        initiator,
                        chunk});
            return ((IndexChunk)(results[0]));
        }
        
        public void GetExtraIndexChunkAsync(string authToken, Initiator initiator, IndexChunkIdentity chunk) {
            this.GetExtraIndexChunkAsync(authToken, initiator, chunk, null);
        }
        
        public void GetExtraIndexChunkAsync(string authToken, Initiator initiator, IndexChunkIdentity chunk, object userState) {
            if ((this.GetExtraIndexChunkOperationCompleted == null)) {
                this.GetExtraIndexChunkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraIndexChunkOperationCompleted);
            }
            this.InvokeAsync("GetExtraIndexChunk", new object[] {
                        authToken,
                        initiator,
                        chunk}, this.GetExtraIndexChunkOperationCompleted, userState);
        }
        
        private void OnGetExtraIndexChunkOperationCompleted(object arg) {
            if ((this.GetExtraIndexChunkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraIndexChunkCompleted(this, new GetExtraIndexChunkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExtraIndexChunks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IndexChunk[] GetExtraIndexChunks(string authToken, Initiator initiator, IndexChunkConditions conditions) {
            object[] results = this.Invoke("GetExtraIndexChunks", new object[] {
                        authToken,
                        initiator,
                        conditions});
            return ((IndexChunk[])(results[0]));
        }
        
        public void GetExtraIndexChunksAsync(string authToken, Initiator initiator, IndexChunkConditions conditions) {
            this.GetExtraIndexChunksAsync(authToken, initiator, conditions, null);
        }
        
        public void GetExtraIndexChunksAsync(string authToken, Initiator initiator, IndexChunkConditions conditions, object userState) {
            if ((this.GetExtraIndexChunksOperationCompleted == null)) {
                this.GetExtraIndexChunksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExtraIndexChunksOperationCompleted);
            }
            this.InvokeAsync("GetExtraIndexChunks", new object[] {
                        authToken,
                        initiator,
                        conditions}, this.GetExtraIndexChunksOperationCompleted, userState);
        }
        
        private void OnGetExtraIndexChunksOperationCompleted(object arg) {
            if ((this.GetExtraIndexChunksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetExtraIndexChunksCompleted(this, new GetExtraIndexChunksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveExtraIndexChunks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SaveExtraIndexChunks(string authToken, Initiator initiator, IndexChangeSet cset) {
            object[] results = this.Invoke("SaveExtraIndexChunks", new object[] {
                        authToken,
                        initiator,
                        cset});
            return ((bool)(results[0]));
        }
        
        public void SaveExtraIndexChunksAsync(string authToken, Initiator initiator, IndexChangeSet cset) {
            this.SaveExtraIndexChunksAsync(authToken, initiator, cset, null);
        }
        
        public void SaveExtraIndexChunksAsync(string authToken, Initiator initiator, IndexChangeSet cset, object userState) {
            if ((this.SaveExtraIndexChunksOperationCompleted == null)) {
                this.SaveExtraIndexChunksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveExtraIndexChunksOperationCompleted);
            }
            this.InvokeAsync("SaveExtraIndexChunks", new object[] {
                        authToken,
                        initiator,
                        cset}, this.SaveExtraIndexChunksOperationCompleted, userState);
        }
        
        private void OnSaveExtraIndexChunksOperationCompleted(object arg) {
            if ((this.SaveExtraIndexChunksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveExtraIndexChunksCompleted(this, new SaveExtraIndexChunksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateExtraIndexChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateExtraIndexChunk(string authToken, Initiator initiator, IndexChunk chunk) {
            object[] results = this.Invoke("UpdateExtraIndexChunk", new object[] {
                        authToken,
                        initiator,
                        chunk});
            return ((bool)(results[0]));
        }
        
        public void UpdateExtraIndexChunkAsync(string authToken, Initiator initiator, IndexChunk chunk) {
            this.UpdateExtraIndexChunkAsync(authToken, initiator, chunk, null);
        }
        
        public void UpdateExtraIndexChunkAsync(string authToken, Initiator initiator, IndexChunk chunk, object userState) {
            if ((this.UpdateExtraIndexChunkOperationCompleted == null)) {
                this.UpdateExtraIndexChunkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExtraIndexChunkOperationCompleted);
            }
            this.InvokeAsync("UpdateExtraIndexChunk", new object[] {
                        authToken,
                        initiator,
                        chunk}, this.UpdateExtraIndexChunkOperationCompleted, userState);
        }
        
        private void OnUpdateExtraIndexChunkOperationCompleted(object arg) {
            if ((this.UpdateExtraIndexChunkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExtraIndexChunkCompleted(this, new UpdateExtraIndexChunkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCertificatesForExtraTable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CertificatesToEncryptTo GetCertificatesForExtraTable(string authToken, Initiator initiator, TableIdentity table, bool toClient, bool toSupplier) {
            object[] results = this.Invoke("GetCertificatesForExtraTable", new object[] {
                        authToken,
                        initiator,
                        table,
                        toClient,
                        toSupplier});
            return ((CertificatesToEncryptTo)(results[0]));
        }
        
        public void GetCertificatesForExtraTableAsync(string authToken, Initiator initiator, TableIdentity table, bool toClient, bool toSupplier) {
            this.GetCertificatesForExtraTableAsync(authToken, initiator, table, toClient, toSupplier, null);
        }
        
        public void GetCertificatesForExtraTableAsync(string authToken, Initiator initiator, TableIdentity table, bool toClient, bool toSupplier, object userState) {
            if ((this.GetCertificatesForExtraTableOperationCompleted == null)) {
                this.GetCertificatesForExtraTableOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCertificatesForExtraTableOperationCompleted);
            }
            this.InvokeAsync("GetCertificatesForExtraTable", new object[] {
                        authToken,
                        initiator,
                        table,
                        toClient,
                        toSupplier}, this.GetCertificatesForExtraTableOperationCompleted, userState);
        }
        
        private void OnGetCertificatesForExtraTableOperationCompleted(object arg) {
            if ((this.GetCertificatesForExtraTableCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCertificatesForExtraTableCompleted(this, new GetCertificatesForExtraTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LinkExtraTableToService", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool LinkExtraTableToService(string authToken, string id_ExtraTable, string id_ServiceBox) {
            object[] results = this.Invoke("LinkExtraTableToService", new object[] {
                        authToken,
                        id_ExtraTable,
                        id_ServiceBox});
            return ((bool)(results[0]));
        }
        
        public void LinkExtraTableToServiceAsync(string authToken, string id_ExtraTable, string id_ServiceBox) {
            this.LinkExtraTableToServiceAsync(authToken, id_ExtraTable, id_ServiceBox, null);
        }
        
        public void LinkExtraTableToServiceAsync(string authToken, string id_ExtraTable, string id_ServiceBox, object userState) {
            if ((this.LinkExtraTableToServiceOperationCompleted == null)) {
                this.LinkExtraTableToServiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLinkExtraTableToServiceOperationCompleted);
            }
            this.InvokeAsync("LinkExtraTableToService", new object[] {
                        authToken,
                        id_ExtraTable,
                        id_ServiceBox}, this.LinkExtraTableToServiceOperationCompleted, userState);
        }
        
        private void OnLinkExtraTableToServiceOperationCompleted(object arg) {
            if ((this.LinkExtraTableToServiceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LinkExtraTableToServiceCompleted(this, new LinkExtraTableToServiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteExtraRows", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExecuteExtraRows(string authToken, Initiator initiator, Row[] rows) {
            object[] results = this.Invoke("ExecuteExtraRows", new object[] {
                        authToken,
                        initiator,
                        rows});
            return ((bool)(results[0]));
        }
        
        public void ExecuteExtraRowsAsync(string authToken, Initiator initiator, Row[] rows) {
            this.ExecuteExtraRowsAsync(authToken, initiator, rows, null);
        }
        
        public void ExecuteExtraRowsAsync(string authToken, Initiator initiator, Row[] rows, object userState) {
            if ((this.ExecuteExtraRowsOperationCompleted == null)) {
                this.ExecuteExtraRowsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteExtraRowsOperationCompleted);
            }
            this.InvokeAsync("ExecuteExtraRows", new object[] {
                        authToken,
                        initiator,
                        rows}, this.ExecuteExtraRowsOperationCompleted, userState);
        }
        
        private void OnExecuteExtraRowsOperationCompleted(object arg) {
            if ((this.ExecuteExtraRowsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteExtraRowsCompleted(this, new ExecuteExtraRowsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCustomQueries", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CustomQuery[] GetCustomQueries(string authToken) {
            object[] results = this.Invoke("GetCustomQueries", new object[] {
                        authToken});
            return ((CustomQuery[])(results[0]));
        }
        
        public void GetCustomQueriesAsync(string authToken) {
            this.GetCustomQueriesAsync(authToken, null);
        }
        
        public void GetCustomQueriesAsync(string authToken, object userState) {
            if ((this.GetCustomQueriesOperationCompleted == null)) {
                this.GetCustomQueriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCustomQueriesOperationCompleted);
            }
            this.InvokeAsync("GetCustomQueries", new object[] {
                        authToken}, this.GetCustomQueriesOperationCompleted, userState);
        }
        
        private void OnGetCustomQueriesOperationCompleted(object arg) {
            if ((this.GetCustomQueriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCustomQueriesCompleted(this, new GetCustomQueriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExecuteCustomQuery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ResultSet[] ExecuteCustomQuery(string authToken, string title, Row p, string query) {
            object[] results = this.Invoke("ExecuteCustomQuery", new object[] {
                        authToken,
                        title,
                        p,
                        query});
            return ((ResultSet[])(results[0]));
        }
        
        public void ExecuteCustomQueryAsync(string authToken, string title, Row p, string query) {
            this.ExecuteCustomQueryAsync(authToken, title, p, query, null);
        }
        
        public void ExecuteCustomQueryAsync(string authToken, string title, Row p, string query, object userState) {
            if ((this.ExecuteCustomQueryOperationCompleted == null)) {
                this.ExecuteCustomQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteCustomQueryOperationCompleted);
            }
            this.InvokeAsync("ExecuteCustomQuery", new object[] {
                        authToken,
                        title,
                        p,
                        query}, this.ExecuteCustomQueryOperationCompleted, userState);
        }
        
        private void OnExecuteCustomQueryOperationCompleted(object arg) {
            if ((this.ExecuteCustomQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExecuteCustomQueryCompleted(this, new ExecuteCustomQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PrepareCustomQueryParameters", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldDescr[] PrepareCustomQueryParameters(string authToken, string query) {
            object[] results = this.Invoke("PrepareCustomQueryParameters", new object[] {
                        authToken,
                        query});
            return ((FieldDescr[])(results[0]));
        }
        
        public void PrepareCustomQueryParametersAsync(string authToken, string query) {
            this.PrepareCustomQueryParametersAsync(authToken, query, null);
        }
        
        public void PrepareCustomQueryParametersAsync(string authToken, string query, object userState) {
            if ((this.PrepareCustomQueryParametersOperationCompleted == null)) {
                this.PrepareCustomQueryParametersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPrepareCustomQueryParametersOperationCompleted);
            }
            this.InvokeAsync("PrepareCustomQueryParameters", new object[] {
                        authToken,
                        query}, this.PrepareCustomQueryParametersOperationCompleted, userState);
        }
        
        private void OnPrepareCustomQueryParametersOperationCompleted(object arg) {
            if ((this.PrepareCustomQueryParametersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PrepareCustomQueryParametersCompleted(this, new PrepareCustomQueryParametersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClientExtensionProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClientExtensionProfile(string authToken, string extension_key) {
            object[] results = this.Invoke("GetClientExtensionProfile", new object[] {
                        authToken,
                        extension_key});
            return ((string)(results[0]));
        }
        
        public void GetClientExtensionProfileAsync(string authToken, string extension_key) {
            this.GetClientExtensionProfileAsync(authToken, extension_key, null);
        }
        
        public void GetClientExtensionProfileAsync(string authToken, string extension_key, object userState) {
            if ((this.GetClientExtensionProfileOperationCompleted == null)) {
                this.GetClientExtensionProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientExtensionProfileOperationCompleted);
            }
            this.InvokeAsync("GetClientExtensionProfile", new object[] {
                        authToken,
                        extension_key}, this.GetClientExtensionProfileOperationCompleted, userState);
        }
        
        private void OnGetClientExtensionProfileOperationCompleted(object arg) {
            if ((this.GetClientExtensionProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientExtensionProfileCompleted(this, new GetClientExtensionProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeClientExtensionProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeClientExtensionProfile(string authToken, string extension_key, string profile) {
            object[] results = this.Invoke("ChangeClientExtensionProfile", new object[] {
                        authToken,
                        extension_key,
                        profile});
            return ((bool)(results[0]));
        }
        
        public void ChangeClientExtensionProfileAsync(string authToken, string extension_key, string profile) {
            this.ChangeClientExtensionProfileAsync(authToken, extension_key, profile, null);
        }
        
        public void ChangeClientExtensionProfileAsync(string authToken, string extension_key, string profile, object userState) {
            if ((this.ChangeClientExtensionProfileOperationCompleted == null)) {
                this.ChangeClientExtensionProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeClientExtensionProfileOperationCompleted);
            }
            this.InvokeAsync("ChangeClientExtensionProfile", new object[] {
                        authToken,
                        extension_key,
                        profile}, this.ChangeClientExtensionProfileOperationCompleted, userState);
        }
        
        private void OnChangeClientExtensionProfileOperationCompleted(object arg) {
            if ((this.ChangeClientExtensionProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeClientExtensionProfileCompleted(this, new ChangeClientExtensionProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetAutoClearUnnecessaryExtraRowRevisionsMinPause", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetAutoClearUnnecessaryExtraRowRevisionsMinPause(int seconds) {
            object[] results = this.Invoke("SetAutoClearUnnecessaryExtraRowRevisionsMinPause", new object[] {
                        seconds});
            return ((int)(results[0]));
        }
        
        public void SetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync(int seconds) {
            this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync(seconds, null);
        }
        
        public void SetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync(int seconds, object userState) {
            if ((this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted == null)) {
                this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted);
            }
            this.InvokeAsync("SetAutoClearUnnecessaryExtraRowRevisionsMinPause", new object[] {
                        seconds}, this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted, userState);
        }
        
        private void OnSetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted(object arg) {
            if ((this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted(this, new SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ResetAutoClearUnnecessaryExtraRowRevisionsMinPause", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause() {
            this.Invoke("ResetAutoClearUnnecessaryExtraRowRevisionsMinPause", new object[0]);
        }
        
        public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync() {
            this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync(null);
        }
        
        public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseAsync(object userState) {
            if ((this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted == null)) {
                this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted);
            }
            this.InvokeAsync("ResetAutoClearUnnecessaryExtraRowRevisionsMinPause", new object[0], this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted, userState);
        }
        
        private void OnResetAutoClearUnnecessaryExtraRowRevisionsMinPauseOperationCompleted(object arg) {
            if ((this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ProcessPortionOfReactions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ProcessPortionOfReactions(bool reload_processor) {
            object[] results = this.Invoke("ProcessPortionOfReactions", new object[] {
                        reload_processor});
            return ((string)(results[0]));
        }
        
        public void ProcessPortionOfReactionsAsync(bool reload_processor) {
            this.ProcessPortionOfReactionsAsync(reload_processor, null);
        }
        
        public void ProcessPortionOfReactionsAsync(bool reload_processor, object userState) {
            if ((this.ProcessPortionOfReactionsOperationCompleted == null)) {
                this.ProcessPortionOfReactionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProcessPortionOfReactionsOperationCompleted);
            }
            this.InvokeAsync("ProcessPortionOfReactions", new object[] {
                        reload_processor}, this.ProcessPortionOfReactionsOperationCompleted, userState);
        }
        
        private void OnProcessPortionOfReactionsOperationCompleted(object arg) {
            if ((this.ProcessPortionOfReactionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProcessPortionOfReactionsCompleted(this, new ProcessPortionOfReactionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetStatistic", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Statistic GetStatistic() {
            object[] results = this.Invoke("GetStatistic", new object[0]);
            return ((Statistic)(results[0]));
        }
        
        public void GetStatisticAsync() {
            this.GetStatisticAsync(null);
        }
        
        public void GetStatisticAsync(object userState) {
            if ((this.GetStatisticOperationCompleted == null)) {
                this.GetStatisticOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetStatisticOperationCompleted);
            }
            this.InvokeAsync("GetStatistic", new object[0], this.GetStatisticOperationCompleted, userState);
        }
        
        private void OnGetStatisticOperationCompleted(object arg) {
            if ((this.GetStatisticCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetStatisticCompleted(this, new GetStatisticCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearProcessor", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ClearProcessor() {
            this.Invoke("ClearProcessor", new object[0]);
        }
        
        public void ClearProcessorAsync() {
            this.ClearProcessorAsync(null);
        }
        
        public void ClearProcessorAsync(object userState) {
            if ((this.ClearProcessorOperationCompleted == null)) {
                this.ClearProcessorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearProcessorOperationCompleted);
            }
            this.InvokeAsync("ClearProcessor", new object[0], this.ClearProcessorOperationCompleted, userState);
        }
        
        private void OnClearProcessorOperationCompleted(object arg) {
            if ((this.ClearProcessorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearProcessorCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UseTestTimer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UseTestTimer() {
            this.Invoke("UseTestTimer", new object[0]);
        }
        
        public void UseTestTimerAsync() {
            this.UseTestTimerAsync(null);
        }
        
        public void UseTestTimerAsync(object userState) {
            if ((this.UseTestTimerOperationCompleted == null)) {
                this.UseTestTimerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUseTestTimerOperationCompleted);
            }
            this.InvokeAsync("UseTestTimer", new object[0], this.UseTestTimerOperationCompleted, userState);
        }
        
        private void OnUseTestTimerOperationCompleted(object arg) {
            if ((this.UseTestTimerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UseTestTimerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetURLforUI", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetURLforUI() {
            object[] results = this.Invoke("GetURLforUI", new object[0]);
            return ((string)(results[0]));
        }
        
        public void GetURLforUIAsync() {
            this.GetURLforUIAsync(null);
        }
        
        public void GetURLforUIAsync(object userState) {
            if ((this.GetURLforUIOperationCompleted == null)) {
                this.GetURLforUIOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetURLforUIOperationCompleted);
            }
            this.InvokeAsync("GetURLforUI", new object[0], this.GetURLforUIOperationCompleted, userState);
        }
        
        private void OnGetURLforUIOperationCompleted(object arg) {
            if ((this.GetURLforUICompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetURLforUICompleted(this, new GetURLforUICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSOSCertificateInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSOSCertificateInfo(string authToken) {
            object[] results = this.Invoke("GetSOSCertificateInfo", new object[] {
                        authToken});
            return ((string)(results[0]));
        }
        
        public void GetSOSCertificateInfoAsync(string authToken) {
            this.GetSOSCertificateInfoAsync(authToken, null);
        }
        
        public void GetSOSCertificateInfoAsync(string authToken, object userState) {
            if ((this.GetSOSCertificateInfoOperationCompleted == null)) {
                this.GetSOSCertificateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSOSCertificateInfoOperationCompleted);
            }
            this.InvokeAsync("GetSOSCertificateInfo", new object[] {
                        authToken}, this.GetSOSCertificateInfoOperationCompleted, userState);
        }
        
        private void OnGetSOSCertificateInfoOperationCompleted(object arg) {
            if ((this.GetSOSCertificateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSOSCertificateInfoCompleted(this, new GetSOSCertificateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSessionsInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSessionsInfo(string authToken, string id_User) {
            object[] results = this.Invoke("GetSessionsInfo", new object[] {
                        authToken,
                        id_User});
            return ((string)(results[0]));
        }
        
        public void GetSessionsInfoAsync(string authToken, string id_User) {
            this.GetSessionsInfoAsync(authToken, id_User, null);
        }
        
        public void GetSessionsInfoAsync(string authToken, string id_User, object userState) {
            if ((this.GetSessionsInfoOperationCompleted == null)) {
                this.GetSessionsInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSessionsInfoOperationCompleted);
            }
            this.InvokeAsync("GetSessionsInfo", new object[] {
                        authToken,
                        id_User}, this.GetSessionsInfoOperationCompleted, userState);
        }
        
        private void OnGetSessionsInfoOperationCompleted(object arg) {
            if ((this.GetSessionsInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSessionsInfoCompleted(this, new GetSessionsInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StopUserSessions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void StopUserSessions(string authToken, string id_User) {
            this.Invoke("StopUserSessions", new object[] {
                        authToken,
                        id_User});
        }
        
        public void StopUserSessionsAsync(string authToken, string id_User) {
            this.StopUserSessionsAsync(authToken, id_User, null);
        }
        
        public void StopUserSessionsAsync(string authToken, string id_User, object userState) {
            if ((this.StopUserSessionsOperationCompleted == null)) {
                this.StopUserSessionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStopUserSessionsOperationCompleted);
            }
            this.InvokeAsync("StopUserSessions", new object[] {
                        authToken,
                        id_User}, this.StopUserSessionsOperationCompleted, userState);
        }
        
        private void OnStopUserSessionsOperationCompleted(object arg) {
            if ((this.StopUserSessionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StopUserSessionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RestoreBackup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RestoreBackup(string name) {
            this.Invoke("RestoreBackup", new object[] {
                        name});
        }
        
        public void RestoreBackupAsync(string name) {
            this.RestoreBackupAsync(name, null);
        }
        
        public void RestoreBackupAsync(string name, object userState) {
            if ((this.RestoreBackupOperationCompleted == null)) {
                this.RestoreBackupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRestoreBackupOperationCompleted);
            }
            this.InvokeAsync("RestoreBackup", new object[] {
                        name}, this.RestoreBackupOperationCompleted, userState);
        }
        
        private void OnRestoreBackupOperationCompleted(object arg) {
            if ((this.RestoreBackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RestoreBackupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UseRealTimer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UseRealTimer() {
            this.Invoke("UseRealTimer", new object[0]);
        }
        
        public void UseRealTimerAsync() {
            this.UseRealTimerAsync(null);
        }
        
        public void UseRealTimerAsync(object userState) {
            if ((this.UseRealTimerOperationCompleted == null)) {
                this.UseRealTimerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUseRealTimerOperationCompleted);
            }
            this.InvokeAsync("UseRealTimer", new object[0], this.UseRealTimerOperationCompleted, userState);
        }
        
        private void OnUseRealTimerOperationCompleted(object arg) {
            if ((this.UseRealTimerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UseRealTimerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetTestTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetTestTime(System.DateTime dt) {
            this.Invoke("SetTestTime", new object[] {
                        dt});
        }
        
        public void SetTestTimeAsync(System.DateTime dt) {
            this.SetTestTimeAsync(dt, null);
        }
        
        public void SetTestTimeAsync(System.DateTime dt, object userState) {
            if ((this.SetTestTimeOperationCompleted == null)) {
                this.SetTestTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetTestTimeOperationCompleted);
            }
            this.InvokeAsync("SetTestTime", new object[] {
                        dt}, this.SetTestTimeOperationCompleted, userState);
        }
        
        private void OnSetTestTimeOperationCompleted(object arg) {
            if ((this.SetTestTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetTestTimeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetEnableGrants", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetEnableGrants() {
            object[] results = this.Invoke("GetEnableGrants", new object[0]);
            return ((bool)(results[0]));
        }
        
        public void GetEnableGrantsAsync() {
            this.GetEnableGrantsAsync(null);
        }
        
        public void GetEnableGrantsAsync(object userState) {
            if ((this.GetEnableGrantsOperationCompleted == null)) {
                this.GetEnableGrantsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetEnableGrantsOperationCompleted);
            }
            this.InvokeAsync("GetEnableGrants", new object[0], this.GetEnableGrantsOperationCompleted, userState);
        }
        
        private void OnGetEnableGrantsOperationCompleted(object arg) {
            if ((this.GetEnableGrantsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetEnableGrantsCompleted(this, new GetEnableGrantsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetEnableGrants", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetEnableGrants(bool value) {
            this.Invoke("SetEnableGrants", new object[] {
                        value});
        }
        
        public void SetEnableGrantsAsync(bool value) {
            this.SetEnableGrantsAsync(value, null);
        }
        
        public void SetEnableGrantsAsync(bool value, object userState) {
            if ((this.SetEnableGrantsOperationCompleted == null)) {
                this.SetEnableGrantsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetEnableGrantsOperationCompleted);
            }
            this.InvokeAsync("SetEnableGrants", new object[] {
                        value}, this.SetEnableGrantsOperationCompleted, userState);
        }
        
        private void OnSetEnableGrantsOperationCompleted(object arg) {
            if ((this.SetEnableGrantsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetEnableGrantsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLogReadEvents", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetLogReadEvents() {
            object[] results = this.Invoke("GetLogReadEvents", new object[0]);
            return ((bool)(results[0]));
        }
        
        public void GetLogReadEventsAsync() {
            this.GetLogReadEventsAsync(null);
        }
        
        public void GetLogReadEventsAsync(object userState) {
            if ((this.GetLogReadEventsOperationCompleted == null)) {
                this.GetLogReadEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLogReadEventsOperationCompleted);
            }
            this.InvokeAsync("GetLogReadEvents", new object[0], this.GetLogReadEventsOperationCompleted, userState);
        }
        
        private void OnGetLogReadEventsOperationCompleted(object arg) {
            if ((this.GetLogReadEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLogReadEventsCompleted(this, new GetLogReadEventsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetLogReadEvents", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetLogReadEvents(bool value) {
            this.Invoke("SetLogReadEvents", new object[] {
                        value});
        }
        
        public void SetLogReadEventsAsync(bool value) {
            this.SetLogReadEventsAsync(value, null);
        }
        
        public void SetLogReadEventsAsync(bool value, object userState) {
            if ((this.SetLogReadEventsOperationCompleted == null)) {
                this.SetLogReadEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetLogReadEventsOperationCompleted);
            }
            this.InvokeAsync("SetLogReadEvents", new object[] {
                        value}, this.SetLogReadEventsOperationCompleted, userState);
        }
        
        private void OnSetLogReadEventsOperationCompleted(object arg) {
            if ((this.SetLogReadEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetLogReadEventsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCountWorkflowInQueue", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ulong GetCountWorkflowInQueue() {
            object[] results = this.Invoke("GetCountWorkflowInQueue", new object[0]);
            return ((ulong)(results[0]));
        }
        
        public void GetCountWorkflowInQueueAsync() {
            this.GetCountWorkflowInQueueAsync(null);
        }
        
        public void GetCountWorkflowInQueueAsync(object userState) {
            if ((this.GetCountWorkflowInQueueOperationCompleted == null)) {
                this.GetCountWorkflowInQueueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCountWorkflowInQueueOperationCompleted);
            }
            this.InvokeAsync("GetCountWorkflowInQueue", new object[0], this.GetCountWorkflowInQueueOperationCompleted, userState);
        }
        
        private void OnGetCountWorkflowInQueueOperationCompleted(object arg) {
            if ((this.GetCountWorkflowInQueueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCountWorkflowInQueueCompleted(this, new GetCountWorkflowInQueueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Authenticate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Authenticate(string certData) {
            object[] results = this.Invoke("Authenticate", new object[] {
                        certData});
            return ((byte[])(results[0]));
        }
        
        public void AuthenticateAsync(string certData) {
            this.AuthenticateAsync(certData, null);
        }
        
        public void AuthenticateAsync(string certData, object userState) {
            if ((this.AuthenticateOperationCompleted == null)) {
                this.AuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            this.InvokeAsync("Authenticate", new object[] {
                        certData}, this.AuthenticateOperationCompleted, userState);
        }
        
        private void OnAuthenticateOperationCompleted(object arg) {
            if ((this.AuthenticateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Authorize", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Permissions Authorize([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] token) {
            object[] results = this.Invoke("Authorize", new object[] {
                        token});
            return ((Permissions)(results[0]));
        }
        
        public void AuthorizeAsync(byte[] token) {
            this.AuthorizeAsync(token, null);
        }
        
        public void AuthorizeAsync(byte[] token, object userState) {
            if ((this.AuthorizeOperationCompleted == null)) {
                this.AuthorizeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthorizeOperationCompleted);
            }
            this.InvokeAsync("Authorize", new object[] {
                        token}, this.AuthorizeOperationCompleted, userState);
        }
        
        private void OnAuthorizeOperationCompleted(object arg) {
            if ((this.AuthorizeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AuthorizeCompleted(this, new AuthorizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WhoAmI", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WhoAmI(string authToken) {
            object[] results = this.Invoke("WhoAmI", new object[] {
                        authToken});
            return ((string)(results[0]));
        }
        
        public void WhoAmIAsync(string authToken) {
            this.WhoAmIAsync(authToken, null);
        }
        
        public void WhoAmIAsync(string authToken, object userState) {
            if ((this.WhoAmIOperationCompleted == null)) {
                this.WhoAmIOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWhoAmIOperationCompleted);
            }
            this.InvokeAsync("WhoAmI", new object[] {
                        authToken}, this.WhoAmIOperationCompleted, userState);
        }
        
        private void OnWhoAmIOperationCompleted(object arg) {
            if ((this.WhoAmICompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WhoAmICompleted(this, new WhoAmICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WhereAmI", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User WhereAmI(string authToken) {
            object[] results = this.Invoke("WhereAmI", new object[] {
                        authToken});
            return ((User)(results[0]));
        }
        
        public void WhereAmIAsync(string authToken) {
            this.WhereAmIAsync(authToken, null);
        }
        
        public void WhereAmIAsync(string authToken, object userState) {
            if ((this.WhereAmIOperationCompleted == null)) {
                this.WhereAmIOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWhereAmIOperationCompleted);
            }
            this.InvokeAsync("WhereAmI", new object[] {
                        authToken}, this.WhereAmIOperationCompleted, userState);
        }
        
        private void OnWhereAmIOperationCompleted(object arg) {
            if ((this.WhereAmICompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WhereAmICompleted(this, new WhereAmICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyContracts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceContract[] GetMyContracts(string authToken) {
            object[] results = this.Invoke("GetMyContracts", new object[] {
                        authToken});
            return ((ServiceContract[])(results[0]));
        }
        
        public void GetMyContractsAsync(string authToken) {
            this.GetMyContractsAsync(authToken, null);
        }
        
        public void GetMyContractsAsync(string authToken, object userState) {
            if ((this.GetMyContractsOperationCompleted == null)) {
                this.GetMyContractsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMyContractsOperationCompleted);
            }
            this.InvokeAsync("GetMyContracts", new object[] {
                        authToken}, this.GetMyContractsOperationCompleted, userState);
        }
        
        private void OnGetMyContractsOperationCompleted(object arg) {
            if ((this.GetMyContractsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMyContractsCompleted(this, new GetMyContractsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllMessages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] GetAllMessages(string authToken, MessageConditions cond) {
            object[] results = this.Invoke("GetAllMessages", new object[] {
                        authToken,
                        cond});
            return ((Message[])(results[0]));
        }
        
        public void GetAllMessagesAsync(string authToken, MessageConditions cond) {
            this.GetAllMessagesAsync(authToken, cond, null);
        }
        
        public void GetAllMessagesAsync(string authToken, MessageConditions cond, object userState) {
            if ((this.GetAllMessagesOperationCompleted == null)) {
                this.GetAllMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllMessagesOperationCompleted);
            }
            this.InvokeAsync("GetAllMessages", new object[] {
                        authToken,
                        cond}, this.GetAllMessagesOperationCompleted, userState);
        }
        
        private void OnGetAllMessagesOperationCompleted(object arg) {
            if ((this.GetAllMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllMessagesCompleted(this, new GetAllMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] GetMessages(string authToken, MessageConditions cond) {
            object[] results = this.Invoke("GetMessages", new object[] {
                        authToken,
                        cond});
            return ((Message[])(results[0]));
        }
        
        public void GetMessagesAsync(string authToken, MessageConditions cond) {
            this.GetMessagesAsync(authToken, cond, null);
        }
        
        public void GetMessagesAsync(string authToken, MessageConditions cond, object userState) {
            if ((this.GetMessagesOperationCompleted == null)) {
                this.GetMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessagesOperationCompleted);
            }
            this.InvokeAsync("GetMessages", new object[] {
                        authToken,
                        cond}, this.GetMessagesOperationCompleted, userState);
        }
        
        private void OnGetMessagesOperationCompleted(object arg) {
            if ((this.GetMessagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessagesCompleted(this, new GetMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessagesCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] GetMessagesCount(string authToken, MessageConditions cond, out int maxCount) {
            object[] results = this.Invoke("GetMessagesCount", new object[] {
                        authToken,
                        cond});
            maxCount = ((int)(results[1]));
            return ((Message[])(results[0]));
        }
        
        public void GetMessagesCountAsync(string authToken, MessageConditions cond) {
            this.GetMessagesCountAsync(authToken, cond, null);
        }
        
        public void GetMessagesCountAsync(string authToken, MessageConditions cond, object userState) {
            if ((this.GetMessagesCountOperationCompleted == null)) {
                this.GetMessagesCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessagesCountOperationCompleted);
            }
            this.InvokeAsync("GetMessagesCount", new object[] {
                        authToken,
                        cond}, this.GetMessagesCountOperationCompleted, userState);
        }
        
        private void OnGetMessagesCountOperationCompleted(object arg) {
            if ((this.GetMessagesCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessagesCountCompleted(this, new GetMessagesCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllMessagesCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] GetAllMessagesCount(string authToken, MessageConditions cond, out int maxCount) {
            object[] results = this.Invoke("GetAllMessagesCount", new object[] {
                        authToken,
                        cond});
            maxCount = ((int)(results[1]));
            return ((Message[])(results[0]));
        }
        
        public void GetAllMessagesCountAsync(string authToken, MessageConditions cond) {
            this.GetAllMessagesCountAsync(authToken, cond, null);
        }
        
        public void GetAllMessagesCountAsync(string authToken, MessageConditions cond, object userState) {
            if ((this.GetAllMessagesCountOperationCompleted == null)) {
                this.GetAllMessagesCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllMessagesCountOperationCompleted);
            }
            this.InvokeAsync("GetAllMessagesCount", new object[] {
                        authToken,
                        cond}, this.GetAllMessagesCountOperationCompleted, userState);
        }
        
        private void OnGetAllMessagesCountOperationCompleted(object arg) {
            if ((this.GetAllMessagesCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllMessagesCountCompleted(this, new GetAllMessagesCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorrespondents", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Group[] GetCorrespondents(string authToken, CorrespondentConditions conditions, out User[] users) {
            object[] results = this.Invoke("GetCorrespondents", new object[] {
                        authToken,
                        conditions});
            users = ((User[])(results[1]));
            return ((Group[])(results[0]));
        }
        
        public void GetCorrespondentsAsync(string authToken, CorrespondentConditions conditions) {
            this.GetCorrespondentsAsync(authToken, conditions, null);
        }
        
        public void GetCorrespondentsAsync(string authToken, CorrespondentConditions conditions, object userState) {
            if ((this.GetCorrespondentsOperationCompleted == null)) {
                this.GetCorrespondentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCorrespondentsOperationCompleted);
            }
            this.InvokeAsync("GetCorrespondents", new object[] {
                        authToken,
                        conditions}, this.GetCorrespondentsOperationCompleted, userState);
        }
        
        private void OnGetCorrespondentsOperationCompleted(object arg) {
            if ((this.GetCorrespondentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCorrespondentsCompleted(this, new GetCorrespondentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCorrespondentsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Group[] GetCorrespondentsCount(string authToken, CorrespondentConditions conditions, out User[] users, out int maxCount) {
            object[] results = this.Invoke("GetCorrespondentsCount", new object[] {
                        authToken,
                        conditions});
            users = ((User[])(results[1]));
            maxCount = ((int)(results[2]));
            return ((Group[])(results[0]));
        }
        
        public void GetCorrespondentsCountAsync(string authToken, CorrespondentConditions conditions) {
            this.GetCorrespondentsCountAsync(authToken, conditions, null);
        }
        
        public void GetCorrespondentsCountAsync(string authToken, CorrespondentConditions conditions, object userState) {
            if ((this.GetCorrespondentsCountOperationCompleted == null)) {
                this.GetCorrespondentsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCorrespondentsCountOperationCompleted);
            }
            this.InvokeAsync("GetCorrespondentsCount", new object[] {
                        authToken,
                        conditions}, this.GetCorrespondentsCountOperationCompleted, userState);
        }
        
        private void OnGetCorrespondentsCountOperationCompleted(object arg) {
            if ((this.GetCorrespondentsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCorrespondentsCountCompleted(this, new GetCorrespondentsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUsers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User[] GetUsers(string authToken, UserConditions conditions) {
            object[] results = this.Invoke("GetUsers", new object[] {
                        authToken,
                        conditions});
            return ((User[])(results[0]));
        }
        
        public void GetUsersAsync(string authToken, UserConditions conditions) {
            this.GetUsersAsync(authToken, conditions, null);
        }
        
        public void GetUsersAsync(string authToken, UserConditions conditions, object userState) {
            if ((this.GetUsersOperationCompleted == null)) {
                this.GetUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersOperationCompleted);
            }
            this.InvokeAsync("GetUsers", new object[] {
                        authToken,
                        conditions}, this.GetUsersOperationCompleted, userState);
        }
        
        private void OnGetUsersOperationCompleted(object arg) {
            if ((this.GetUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUsersCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public User[] GetUsersCount(string authToken, UserConditions conditions, out int maxCount) {
            object[] results = this.Invoke("GetUsersCount", new object[] {
                        authToken,
                        conditions});
            maxCount = ((int)(results[1]));
            return ((User[])(results[0]));
        }
        
        public void GetUsersCountAsync(string authToken, UserConditions conditions) {
            this.GetUsersCountAsync(authToken, conditions, null);
        }
        
        public void GetUsersCountAsync(string authToken, UserConditions conditions, object userState) {
            if ((this.GetUsersCountOperationCompleted == null)) {
                this.GetUsersCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersCountOperationCompleted);
            }
            this.InvokeAsync("GetUsersCount", new object[] {
                        authToken,
                        conditions}, this.GetUsersCountOperationCompleted, userState);
        }
        
        private void OnGetUsersCountOperationCompleted(object arg) {
            if ((this.GetUsersCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsersCountCompleted(this, new GetUsersCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserDetails GetUserDetails(string authToken, string id_user) {
            object[] results = this.Invoke("GetUserDetails", new object[] {
                        authToken,
                        id_user});
            return ((UserDetails)(results[0]));
        }
        
        public void GetUserDetailsAsync(string authToken, string id_user) {
            this.GetUserDetailsAsync(authToken, id_user, null);
        }
        
        public void GetUserDetailsAsync(string authToken, string id_user, object userState) {
            if ((this.GetUserDetailsOperationCompleted == null)) {
                this.GetUserDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserDetailsOperationCompleted);
            }
            this.InvokeAsync("GetUserDetails", new object[] {
                        authToken,
                        id_user}, this.GetUserDetailsOperationCompleted, userState);
        }
        
        private void OnGetUserDetailsOperationCompleted(object arg) {
            if ((this.GetUserDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserDetailsCompleted(this, new GetUserDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserDetailsIfChangedSince", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserDetails GetUserDetailsIfChangedSince(string authToken, string id_user, System.DateTime dt) {
            object[] results = this.Invoke("GetUserDetailsIfChangedSince", new object[] {
                        authToken,
                        id_user,
                        dt});
            return ((UserDetails)(results[0]));
        }
        
        public void GetUserDetailsIfChangedSinceAsync(string authToken, string id_user, System.DateTime dt) {
            this.GetUserDetailsIfChangedSinceAsync(authToken, id_user, dt, null);
        }
        
        public void GetUserDetailsIfChangedSinceAsync(string authToken, string id_user, System.DateTime dt, object userState) {
            if ((this.GetUserDetailsIfChangedSinceOperationCompleted == null)) {
                this.GetUserDetailsIfChangedSinceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserDetailsIfChangedSinceOperationCompleted);
            }
            this.InvokeAsync("GetUserDetailsIfChangedSince", new object[] {
                        authToken,
                        id_user,
                        dt}, this.GetUserDetailsIfChangedSinceOperationCompleted, userState);
        }
        
        private void OnGetUserDetailsIfChangedSinceOperationCompleted(object arg) {
            if ((this.GetUserDetailsIfChangedSinceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserDetailsIfChangedSinceCompleted(this, new GetUserDetailsIfChangedSinceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessageDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageDetails GetMessageDetails(string authToken, string id_User, string id_message) {
            object[] results = this.Invoke("GetMessageDetails", new object[] {
                        authToken,
                        id_User,
                        id_message});
            return ((MessageDetails)(results[0]));
        }
        
        public void GetMessageDetailsAsync(string authToken, string id_User, string id_message) {
            this.GetMessageDetailsAsync(authToken, id_User, id_message, null);
        }
        
        public void GetMessageDetailsAsync(string authToken, string id_User, string id_message, object userState) {
            if ((this.GetMessageDetailsOperationCompleted == null)) {
                this.GetMessageDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessageDetailsOperationCompleted);
            }
            this.InvokeAsync("GetMessageDetails", new object[] {
                        authToken,
                        id_User,
                        id_message}, this.GetMessageDetailsOperationCompleted, userState);
        }
        
        private void OnGetMessageDetailsOperationCompleted(object arg) {
            if ((this.GetMessageDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessageDetailsCompleted(this, new GetMessageDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClients", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Client[] GetClients(string authToken, ClientConditions conditions) {
            object[] results = this.Invoke("GetClients", new object[] {
                        authToken,
                        conditions});
            return ((Client[])(results[0]));
        }
        
        public void GetClientsAsync(string authToken, ClientConditions conditions) {
            this.GetClientsAsync(authToken, conditions, null);
        }
        
        public void GetClientsAsync(string authToken, ClientConditions conditions, object userState) {
            if ((this.GetClientsOperationCompleted == null)) {
                this.GetClientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientsOperationCompleted);
            }
            this.InvokeAsync("GetClients", new object[] {
                        authToken,
                        conditions}, this.GetClientsOperationCompleted, userState);
        }
        
        private void OnGetClientsOperationCompleted(object arg) {
            if ((this.GetClientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientsCompleted(this, new GetClientsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClientsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Client[] GetClientsCount(string authToken, ClientConditions conditions, out int maxCount) {
            object[] results = this.Invoke("GetClientsCount", new object[] {
                        authToken,
                        conditions});
            maxCount = ((int)(results[1]));
            return ((Client[])(results[0]));
        }
        
        public void GetClientsCountAsync(string authToken, ClientConditions conditions) {
            this.GetClientsCountAsync(authToken, conditions, null);
        }
        
        public void GetClientsCountAsync(string authToken, ClientConditions conditions, object userState) {
            if ((this.GetClientsCountOperationCompleted == null)) {
                this.GetClientsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientsCountOperationCompleted);
            }
            this.InvokeAsync("GetClientsCount", new object[] {
                        authToken,
                        conditions}, this.GetClientsCountOperationCompleted, userState);
        }
        
        private void OnGetClientsCountOperationCompleted(object arg) {
            if ((this.GetClientsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientsCountCompleted(this, new GetClientsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Group[] GetGroups(string authToken, GroupConditions conditions) {
            object[] results = this.Invoke("GetGroups", new object[] {
                        authToken,
                        conditions});
            return ((Group[])(results[0]));
        }
        
        public void GetGroupsAsync(string authToken, GroupConditions conditions) {
            this.GetGroupsAsync(authToken, conditions, null);
        }
        
        public void GetGroupsAsync(string authToken, GroupConditions conditions, object userState) {
            if ((this.GetGroupsOperationCompleted == null)) {
                this.GetGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupsOperationCompleted);
            }
            this.InvokeAsync("GetGroups", new object[] {
                        authToken,
                        conditions}, this.GetGroupsOperationCompleted, userState);
        }
        
        private void OnGetGroupsOperationCompleted(object arg) {
            if ((this.GetGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGroupsCompleted(this, new GetGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGroupsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Group[] GetGroupsCount(string authToken, GroupConditions conditions, out int maxCount) {
            object[] results = this.Invoke("GetGroupsCount", new object[] {
                        authToken,
                        conditions});
            maxCount = ((int)(results[1]));
            return ((Group[])(results[0]));
        }
        
        public void GetGroupsCountAsync(string authToken, GroupConditions conditions) {
            this.GetGroupsCountAsync(authToken, conditions, null);
        }
        
        public void GetGroupsCountAsync(string authToken, GroupConditions conditions, object userState) {
            if ((this.GetGroupsCountOperationCompleted == null)) {
                this.GetGroupsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetGroupsCountOperationCompleted);
            }
            this.InvokeAsync("GetGroupsCount", new object[] {
                        authToken,
                        conditions}, this.GetGroupsCountOperationCompleted, userState);
        }
        
        private void OnGetGroupsCountOperationCompleted(object arg) {
            if ((this.GetGroupsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetGroupsCountCompleted(this, new GetGroupsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClientDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ClientDetails GetClientDetails(string authToken, string id_ClientViewer, string id_client) {
            object[] results = this.Invoke("GetClientDetails", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_client});
            return ((ClientDetails)(results[0]));
        }
        
        public void GetClientDetailsAsync(string authToken, string id_ClientViewer, string id_client) {
            this.GetClientDetailsAsync(authToken, id_ClientViewer, id_client, null);
        }
        
        public void GetClientDetailsAsync(string authToken, string id_ClientViewer, string id_client, object userState) {
            if ((this.GetClientDetailsOperationCompleted == null)) {
                this.GetClientDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientDetailsOperationCompleted);
            }
            this.InvokeAsync("GetClientDetails", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_client}, this.GetClientDetailsOperationCompleted, userState);
        }
        
        private void OnGetClientDetailsOperationCompleted(object arg) {
            if ((this.GetClientDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientDetailsCompleted(this, new GetClientDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClientDetailsIfChangedSince", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ClientDetails GetClientDetailsIfChangedSince(string authToken, string id_ClientViewer, string id_client, System.DateTime dt) {
            object[] results = this.Invoke("GetClientDetailsIfChangedSince", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_client,
                        dt});
            return ((ClientDetails)(results[0]));
        }
        
        public void GetClientDetailsIfChangedSinceAsync(string authToken, string id_ClientViewer, string id_client, System.DateTime dt) {
            this.GetClientDetailsIfChangedSinceAsync(authToken, id_ClientViewer, id_client, dt, null);
        }
        
        public void GetClientDetailsIfChangedSinceAsync(string authToken, string id_ClientViewer, string id_client, System.DateTime dt, object userState) {
            if ((this.GetClientDetailsIfChangedSinceOperationCompleted == null)) {
                this.GetClientDetailsIfChangedSinceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientDetailsIfChangedSinceOperationCompleted);
            }
            this.InvokeAsync("GetClientDetailsIfChangedSince", new object[] {
                        authToken,
                        id_ClientViewer,
                        id_client,
                        dt}, this.GetClientDetailsIfChangedSinceOperationCompleted, userState);
        }
        
        private void OnGetClientDetailsIfChangedSinceOperationCompleted(object arg) {
            if ((this.GetClientDetailsIfChangedSinceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientDetailsIfChangedSinceCompleted(this, new GetClientDetailsIfChangedSinceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAttachments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentWithContent[] GetAttachments(string authToken, string id_User, string id_Message, int num) {
            object[] results = this.Invoke("GetAttachments", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        num});
            return ((AttachmentWithContent[])(results[0]));
        }
        
        public void GetAttachmentsAsync(string authToken, string id_User, string id_Message, int num) {
            this.GetAttachmentsAsync(authToken, id_User, id_Message, num, null);
        }
        
        public void GetAttachmentsAsync(string authToken, string id_User, string id_Message, int num, object userState) {
            if ((this.GetAttachmentsOperationCompleted == null)) {
                this.GetAttachmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAttachmentsOperationCompleted);
            }
            this.InvokeAsync("GetAttachments", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        num}, this.GetAttachmentsOperationCompleted, userState);
        }
        
        private void OnGetAttachmentsOperationCompleted(object arg) {
            if ((this.GetAttachmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAttachmentsCompleted(this, new GetAttachmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAttachmentPart", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttachmentContent GetAttachmentPart(string authToken, string id_User, string id_Message, int num, long Position, int PortionSize) {
            object[] results = this.Invoke("GetAttachmentPart", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        num,
                        Position,
                        PortionSize});
            return ((AttachmentContent)(results[0]));
        }
        
        public void GetAttachmentPartAsync(string authToken, string id_User, string id_Message, int num, long Position, int PortionSize) {
            this.GetAttachmentPartAsync(authToken, id_User, id_Message, num, Position, PortionSize, null);
        }
        
        public void GetAttachmentPartAsync(string authToken, string id_User, string id_Message, int num, long Position, int PortionSize, object userState) {
            if ((this.GetAttachmentPartOperationCompleted == null)) {
                this.GetAttachmentPartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAttachmentPartOperationCompleted);
            }
            this.InvokeAsync("GetAttachmentPart", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        num,
                        Position,
                        PortionSize}, this.GetAttachmentPartOperationCompleted, userState);
        }
        
        private void OnGetAttachmentPartOperationCompleted(object arg) {
            if ((this.GetAttachmentPartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAttachmentPartCompleted(this, new GetAttachmentPartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Post", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message Post(string authToken, Message msg, string Body, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] EncryptedPackage, AttachmentWithContent[] atts) {
            object[] results = this.Invoke("Post", new object[] {
                        authToken,
                        msg,
                        Body,
                        EncryptedPackage,
                        atts});
            return ((Message)(results[0]));
        }
        
        public void PostAsync(string authToken, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts) {
            this.PostAsync(authToken, msg, Body, EncryptedPackage, atts, null);
        }
        
        public void PostAsync(string authToken, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts, object userState) {
            if ((this.PostOperationCompleted == null)) {
                this.PostOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostOperationCompleted);
            }
            this.InvokeAsync("Post", new object[] {
                        authToken,
                        msg,
                        Body,
                        EncryptedPackage,
                        atts}, this.PostOperationCompleted, userState);
        }
        
        private void OnPostOperationCompleted(object arg) {
            if ((this.PostCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostCompleted(this, new PostCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServiceDocs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceDoc[] GetServiceDocs(string authToken, ServiceDocConditions cond) {
            object[] results = this.Invoke("GetServiceDocs", new object[] {
                        authToken,
                        cond});
            return ((ServiceDoc[])(results[0]));
        }
        
        public void GetServiceDocsAsync(string authToken, ServiceDocConditions cond) {
            this.GetServiceDocsAsync(authToken, cond, null);
        }
        
        public void GetServiceDocsAsync(string authToken, ServiceDocConditions cond, object userState) {
            if ((this.GetServiceDocsOperationCompleted == null)) {
                this.GetServiceDocsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceDocsOperationCompleted);
            }
            this.InvokeAsync("GetServiceDocs", new object[] {
                        authToken,
                        cond}, this.GetServiceDocsOperationCompleted, userState);
        }
        
        private void OnGetServiceDocsOperationCompleted(object arg) {
            if ((this.GetServiceDocsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServiceDocsCompleted(this, new GetServiceDocsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServiceDocsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceDoc[] GetServiceDocsCount(string authToken, ServiceDocConditions cond, out int maxCount) {
            object[] results = this.Invoke("GetServiceDocsCount", new object[] {
                        authToken,
                        cond});
            maxCount = ((int)(results[1]));
            return ((ServiceDoc[])(results[0]));
        }
        
        public void GetServiceDocsCountAsync(string authToken, ServiceDocConditions cond) {
            this.GetServiceDocsCountAsync(authToken, cond, null);
        }
        
        public void GetServiceDocsCountAsync(string authToken, ServiceDocConditions cond, object userState) {
            if ((this.GetServiceDocsCountOperationCompleted == null)) {
                this.GetServiceDocsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceDocsCountOperationCompleted);
            }
            this.InvokeAsync("GetServiceDocsCount", new object[] {
                        authToken,
                        cond}, this.GetServiceDocsCountOperationCompleted, userState);
        }
        
        private void OnGetServiceDocsCountOperationCompleted(object arg) {
            if ((this.GetServiceDocsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServiceDocsCountCompleted(this, new GetServiceDocsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServiceDocDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ServiceDocDetails GetServiceDocDetails(string authToken, string id_ServiceDoc, string id_User) {
            object[] results = this.Invoke("GetServiceDocDetails", new object[] {
                        authToken,
                        id_ServiceDoc,
                        id_User});
            return ((ServiceDocDetails)(results[0]));
        }
        
        public void GetServiceDocDetailsAsync(string authToken, string id_ServiceDoc, string id_User) {
            this.GetServiceDocDetailsAsync(authToken, id_ServiceDoc, id_User, null);
        }
        
        public void GetServiceDocDetailsAsync(string authToken, string id_ServiceDoc, string id_User, object userState) {
            if ((this.GetServiceDocDetailsOperationCompleted == null)) {
                this.GetServiceDocDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServiceDocDetailsOperationCompleted);
            }
            this.InvokeAsync("GetServiceDocDetails", new object[] {
                        authToken,
                        id_ServiceDoc,
                        id_User}, this.GetServiceDocDetailsOperationCompleted, userState);
        }
        
        private void OnGetServiceDocDetailsOperationCompleted(object arg) {
            if ((this.GetServiceDocDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServiceDocDetailsCompleted(this, new GetServiceDocDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PostSignature", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostSignature(string authToken, string id_Workflow, string id_Message, string id_ServiceDoc, Signature signature) {
            object[] results = this.Invoke("PostSignature", new object[] {
                        authToken,
                        id_Workflow,
                        id_Message,
                        id_ServiceDoc,
                        signature});
            return ((bool)(results[0]));
        }
        
        public void PostSignatureAsync(string authToken, string id_Workflow, string id_Message, string id_ServiceDoc, Signature signature) {
            this.PostSignatureAsync(authToken, id_Workflow, id_Message, id_ServiceDoc, signature, null);
        }
        
        public void PostSignatureAsync(string authToken, string id_Workflow, string id_Message, string id_ServiceDoc, Signature signature, object userState) {
            if ((this.PostSignatureOperationCompleted == null)) {
                this.PostSignatureOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostSignatureOperationCompleted);
            }
            this.InvokeAsync("PostSignature", new object[] {
                        authToken,
                        id_Workflow,
                        id_Message,
                        id_ServiceDoc,
                        signature}, this.PostSignatureOperationCompleted, userState);
        }
        
        private void OnPostSignatureOperationCompleted(object arg) {
            if ((this.PostSignatureCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostSignatureCompleted(this, new PostSignatureCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PostSignaturesForMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostSignaturesForMessage(string authToken, string id_Workflow, string id_Message, string id_User, MessageSignature[] signatures) {
            object[] results = this.Invoke("PostSignaturesForMessage", new object[] {
                        authToken,
                        id_Workflow,
                        id_Message,
                        id_User,
                        signatures});
            return ((bool)(results[0]));
        }
        
        public void PostSignaturesForMessageAsync(string authToken, string id_Workflow, string id_Message, string id_User, MessageSignature[] signatures) {
            this.PostSignaturesForMessageAsync(authToken, id_Workflow, id_Message, id_User, signatures, null);
        }
        
        public void PostSignaturesForMessageAsync(string authToken, string id_Workflow, string id_Message, string id_User, MessageSignature[] signatures, object userState) {
            if ((this.PostSignaturesForMessageOperationCompleted == null)) {
                this.PostSignaturesForMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostSignaturesForMessageOperationCompleted);
            }
            this.InvokeAsync("PostSignaturesForMessage", new object[] {
                        authToken,
                        id_Workflow,
                        id_Message,
                        id_User,
                        signatures}, this.PostSignaturesForMessageOperationCompleted, userState);
        }
        
        private void OnPostSignaturesForMessageOperationCompleted(object arg) {
            if ((this.PostSignaturesForMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostSignaturesForMessageCompleted(this, new PostSignaturesForMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PostSignaturesForMessageAndReply", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message PostSignaturesForMessageAndReply(string authToken, MessageSignature[] signatures, Message msg, string Body, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] EncryptedPackage, AttachmentWithContent[] atts) {
            object[] results = this.Invoke("PostSignaturesForMessageAndReply", new object[] {
                        authToken,
                        signatures,
                        msg,
                        Body,
                        EncryptedPackage,
                        atts});
            return ((Message)(results[0]));
        }
        
        public void PostSignaturesForMessageAndReplyAsync(string authToken, MessageSignature[] signatures, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts) {
            this.PostSignaturesForMessageAndReplyAsync(authToken, signatures, msg, Body, EncryptedPackage, atts, null);
        }
        
        public void PostSignaturesForMessageAndReplyAsync(string authToken, MessageSignature[] signatures, Message msg, string Body, byte[] EncryptedPackage, AttachmentWithContent[] atts, object userState) {
            if ((this.PostSignaturesForMessageAndReplyOperationCompleted == null)) {
                this.PostSignaturesForMessageAndReplyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPostSignaturesForMessageAndReplyOperationCompleted);
            }
            this.InvokeAsync("PostSignaturesForMessageAndReply", new object[] {
                        authToken,
                        signatures,
                        msg,
                        Body,
                        EncryptedPackage,
                        atts}, this.PostSignaturesForMessageAndReplyOperationCompleted, userState);
        }
        
        private void OnPostSignaturesForMessageAndReplyOperationCompleted(object arg) {
            if ((this.PostSignaturesForMessageAndReplyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PostSignaturesForMessageAndReplyCompleted(this, new PostSignaturesForMessageAndReplyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRecipientsToPostTo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RecipientsToPostTo GetRecipientsToPostTo(string authToken, string[] id_Users, string[] id_Groups) {
            object[] results = this.Invoke("GetRecipientsToPostTo", new object[] {
                        authToken,
                        id_Users,
                        id_Groups});
            return ((RecipientsToPostTo)(results[0]));
        }
        
        public void GetRecipientsToPostToAsync(string authToken, string[] id_Users, string[] id_Groups) {
            this.GetRecipientsToPostToAsync(authToken, id_Users, id_Groups, null);
        }
        
        public void GetRecipientsToPostToAsync(string authToken, string[] id_Users, string[] id_Groups, object userState) {
            if ((this.GetRecipientsToPostToOperationCompleted == null)) {
                this.GetRecipientsToPostToOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRecipientsToPostToOperationCompleted);
            }
            this.InvokeAsync("GetRecipientsToPostTo", new object[] {
                        authToken,
                        id_Users,
                        id_Groups}, this.GetRecipientsToPostToOperationCompleted, userState);
        }
        
        private void OnGetRecipientsToPostToOperationCompleted(object arg) {
            if ((this.GetRecipientsToPostToCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRecipientsToPostToCompleted(this, new GetRecipientsToPostToCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddClient(string authToken, ClientFields client) {
            object[] results = this.Invoke("AddClient", new object[] {
                        authToken,
                        client});
            return ((string)(results[0]));
        }
        
        public void AddClientAsync(string authToken, ClientFields client) {
            this.AddClientAsync(authToken, client, null);
        }
        
        public void AddClientAsync(string authToken, ClientFields client, object userState) {
            if ((this.AddClientOperationCompleted == null)) {
                this.AddClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddClientOperationCompleted);
            }
            this.InvokeAsync("AddClient", new object[] {
                        authToken,
                        client}, this.AddClientOperationCompleted, userState);
        }
        
        private void OnAddClientOperationCompleted(object arg) {
            if ((this.AddClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddClientCompleted(this, new AddClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteClient", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteClient(string authToken, string id_Client) {
            object[] results = this.Invoke("DeleteClient", new object[] {
                        authToken,
                        id_Client});
            return ((bool)(results[0]));
        }
        
        public void DeleteClientAsync(string authToken, string id_Client) {
            this.DeleteClientAsync(authToken, id_Client, null);
        }
        
        public void DeleteClientAsync(string authToken, string id_Client, object userState) {
            if ((this.DeleteClientOperationCompleted == null)) {
                this.DeleteClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteClientOperationCompleted);
            }
            this.InvokeAsync("DeleteClient", new object[] {
                        authToken,
                        id_Client}, this.DeleteClientOperationCompleted, userState);
        }
        
        private void OnDeleteClientOperationCompleted(object arg) {
            if ((this.DeleteClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteClientCompleted(this, new DeleteClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeClientFields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeClientFields(string authToken, ClientFields client) {
            object[] results = this.Invoke("ChangeClientFields", new object[] {
                        authToken,
                        client});
            return ((bool)(results[0]));
        }
        
        public void ChangeClientFieldsAsync(string authToken, ClientFields client) {
            this.ChangeClientFieldsAsync(authToken, client, null);
        }
        
        public void ChangeClientFieldsAsync(string authToken, ClientFields client, object userState) {
            if ((this.ChangeClientFieldsOperationCompleted == null)) {
                this.ChangeClientFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeClientFieldsOperationCompleted);
            }
            this.InvokeAsync("ChangeClientFields", new object[] {
                        authToken,
                        client}, this.ChangeClientFieldsOperationCompleted, userState);
        }
        
        private void OnChangeClientFieldsOperationCompleted(object arg) {
            if ((this.ChangeClientFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeClientFieldsCompleted(this, new ChangeClientFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddUser(string authToken, UserFields usr) {
            object[] results = this.Invoke("AddUser", new object[] {
                        authToken,
                        usr});
            return ((string)(results[0]));
        }
        
        public void AddUserAsync(string authToken, UserFields usr) {
            this.AddUserAsync(authToken, usr, null);
        }
        
        public void AddUserAsync(string authToken, UserFields usr, object userState) {
            if ((this.AddUserOperationCompleted == null)) {
                this.AddUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserOperationCompleted);
            }
            this.InvokeAsync("AddUser", new object[] {
                        authToken,
                        usr}, this.AddUserOperationCompleted, userState);
        }
        
        private void OnAddUserOperationCompleted(object arg) {
            if ((this.AddUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUserCompleted(this, new AddUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddClientUserAndCreateCertificate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] AddClientUserAndCreateCertificate(ClientFields client, UserFields user) {
            object[] results = this.Invoke("AddClientUserAndCreateCertificate", new object[] {
                        client,
                        user});
            return ((byte[])(results[0]));
        }
        
        public void AddClientUserAndCreateCertificateAsync(ClientFields client, UserFields user) {
            this.AddClientUserAndCreateCertificateAsync(client, user, null);
        }
        
        public void AddClientUserAndCreateCertificateAsync(ClientFields client, UserFields user, object userState) {
            if ((this.AddClientUserAndCreateCertificateOperationCompleted == null)) {
                this.AddClientUserAndCreateCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddClientUserAndCreateCertificateOperationCompleted);
            }
            this.InvokeAsync("AddClientUserAndCreateCertificate", new object[] {
                        client,
                        user}, this.AddClientUserAndCreateCertificateOperationCompleted, userState);
        }
        
        private void OnAddClientUserAndCreateCertificateOperationCompleted(object arg) {
            if ((this.AddClientUserAndCreateCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddClientUserAndCreateCertificateCompleted(this, new AddClientUserAndCreateCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddClientUserAndCreateCertificateProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] AddClientUserAndCreateCertificateProfile(ClientFields client, UserFields user, string profile) {
            object[] results = this.Invoke("AddClientUserAndCreateCertificateProfile", new object[] {
                        client,
                        user,
                        profile});
            return ((byte[])(results[0]));
        }
        
        public void AddClientUserAndCreateCertificateProfileAsync(ClientFields client, UserFields user, string profile) {
            this.AddClientUserAndCreateCertificateProfileAsync(client, user, profile, null);
        }
        
        public void AddClientUserAndCreateCertificateProfileAsync(ClientFields client, UserFields user, string profile, object userState) {
            if ((this.AddClientUserAndCreateCertificateProfileOperationCompleted == null)) {
                this.AddClientUserAndCreateCertificateProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddClientUserAndCreateCertificateProfileOperationCompleted);
            }
            this.InvokeAsync("AddClientUserAndCreateCertificateProfile", new object[] {
                        client,
                        user,
                        profile}, this.AddClientUserAndCreateCertificateProfileOperationCompleted, userState);
        }
        
        private void OnAddClientUserAndCreateCertificateProfileOperationCompleted(object arg) {
            if ((this.AddClientUserAndCreateCertificateProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddClientUserAndCreateCertificateProfileCompleted(this, new AddClientUserAndCreateCertificateProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddUserAndCreateCertificateRaw", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserRegistrationInfo AddUserAndCreateCertificateRaw(string authToken, UserFields user) {
            object[] results = this.Invoke("AddUserAndCreateCertificateRaw", new object[] {
                        authToken,
                        user});
            return ((UserRegistrationInfo)(results[0]));
        }
        
        public void AddUserAndCreateCertificateRawAsync(string authToken, UserFields user) {
            this.AddUserAndCreateCertificateRawAsync(authToken, user, null);
        }
        
        public void AddUserAndCreateCertificateRawAsync(string authToken, UserFields user, object userState) {
            if ((this.AddUserAndCreateCertificateRawOperationCompleted == null)) {
                this.AddUserAndCreateCertificateRawOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserAndCreateCertificateRawOperationCompleted);
            }
            this.InvokeAsync("AddUserAndCreateCertificateRaw", new object[] {
                        authToken,
                        user}, this.AddUserAndCreateCertificateRawOperationCompleted, userState);
        }
        
        private void OnAddUserAndCreateCertificateRawOperationCompleted(object arg) {
            if ((this.AddUserAndCreateCertificateRawCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUserAndCreateCertificateRawCompleted(this, new AddUserAndCreateCertificateRawCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteUser(string authToken, string id_Client, string id_User) {
            object[] results = this.Invoke("DeleteUser", new object[] {
                        authToken,
                        id_Client,
                        id_User});
            return ((bool)(results[0]));
        }
        
        public void DeleteUserAsync(string authToken, string id_Client, string id_User) {
            this.DeleteUserAsync(authToken, id_Client, id_User, null);
        }
        
        public void DeleteUserAsync(string authToken, string id_Client, string id_User, object userState) {
            if ((this.DeleteUserOperationCompleted == null)) {
                this.DeleteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserOperationCompleted);
            }
            this.InvokeAsync("DeleteUser", new object[] {
                        authToken,
                        id_Client,
                        id_User}, this.DeleteUserOperationCompleted, userState);
        }
        
        private void OnDeleteUserOperationCompleted(object arg) {
            if ((this.DeleteUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteUserCompleted(this, new DeleteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeUserFields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeUserFields(string authToken, bool adminMode, UserFields usr) {
            object[] results = this.Invoke("ChangeUserFields", new object[] {
                        authToken,
                        adminMode,
                        usr});
            return ((bool)(results[0]));
        }
        
        public void ChangeUserFieldsAsync(string authToken, bool adminMode, UserFields usr) {
            this.ChangeUserFieldsAsync(authToken, adminMode, usr, null);
        }
        
        public void ChangeUserFieldsAsync(string authToken, bool adminMode, UserFields usr, object userState) {
            if ((this.ChangeUserFieldsOperationCompleted == null)) {
                this.ChangeUserFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeUserFieldsOperationCompleted);
            }
            this.InvokeAsync("ChangeUserFields", new object[] {
                        authToken,
                        adminMode,
                        usr}, this.ChangeUserFieldsOperationCompleted, userState);
        }
        
        private void OnChangeUserFieldsOperationCompleted(object arg) {
            if ((this.ChangeUserFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeUserFieldsCompleted(this, new ChangeUserFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddUserCertificate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddUserCertificate(string authToken, string id_Client, string id_User, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] cert) {
            object[] results = this.Invoke("AddUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert});
            return ((bool)(results[0]));
        }
        
        public void AddUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert) {
            this.AddUserCertificateAsync(authToken, id_Client, id_User, cert, null);
        }
        
        public void AddUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert, object userState) {
            if ((this.AddUserCertificateOperationCompleted == null)) {
                this.AddUserCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserCertificateOperationCompleted);
            }
            this.InvokeAsync("AddUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert}, this.AddUserCertificateOperationCompleted, userState);
        }
        
        private void OnAddUserCertificateOperationCompleted(object arg) {
            if ((this.AddUserCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUserCertificateCompleted(this, new AddUserCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteUserCertificate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteUserCertificate(string authToken, string id_Client, string id_User, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] cert) {
            object[] results = this.Invoke("DeleteUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert});
            return ((bool)(results[0]));
        }
        
        public void DeleteUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert) {
            this.DeleteUserCertificateAsync(authToken, id_Client, id_User, cert, null);
        }
        
        public void DeleteUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert, object userState) {
            if ((this.DeleteUserCertificateOperationCompleted == null)) {
                this.DeleteUserCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserCertificateOperationCompleted);
            }
            this.InvokeAsync("DeleteUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert}, this.DeleteUserCertificateOperationCompleted, userState);
        }
        
        private void OnDeleteUserCertificateOperationCompleted(object arg) {
            if ((this.DeleteUserCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteUserCertificateCompleted(this, new DeleteUserCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetActiveUserCertificate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetActiveUserCertificate(string authToken, string id_Client, string id_User, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] cert) {
            object[] results = this.Invoke("SetActiveUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert});
            return ((bool)(results[0]));
        }
        
        public void SetActiveUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert) {
            this.SetActiveUserCertificateAsync(authToken, id_Client, id_User, cert, null);
        }
        
        public void SetActiveUserCertificateAsync(string authToken, string id_Client, string id_User, byte[] cert, object userState) {
            if ((this.SetActiveUserCertificateOperationCompleted == null)) {
                this.SetActiveUserCertificateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetActiveUserCertificateOperationCompleted);
            }
            this.InvokeAsync("SetActiveUserCertificate", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        cert}, this.SetActiveUserCertificateOperationCompleted, userState);
        }
        
        private void OnSetActiveUserCertificateOperationCompleted(object arg) {
            if ((this.SetActiveUserCertificateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetActiveUserCertificateCompleted(this, new SetActiveUserCertificateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllUserCertificates", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CertificateDetails[] GetAllUserCertificates(string authToken, string id_Client, string id_User) {
            object[] results = this.Invoke("GetAllUserCertificates", new object[] {
                        authToken,
                        id_Client,
                        id_User});
            return ((CertificateDetails[])(results[0]));
        }
        
        public void GetAllUserCertificatesAsync(string authToken, string id_Client, string id_User) {
            this.GetAllUserCertificatesAsync(authToken, id_Client, id_User, null);
        }
        
        public void GetAllUserCertificatesAsync(string authToken, string id_Client, string id_User, object userState) {
            if ((this.GetAllUserCertificatesOperationCompleted == null)) {
                this.GetAllUserCertificatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllUserCertificatesOperationCompleted);
            }
            this.InvokeAsync("GetAllUserCertificates", new object[] {
                        authToken,
                        id_Client,
                        id_User}, this.GetAllUserCertificatesOperationCompleted, userState);
        }
        
        private void OnGetAllUserCertificatesOperationCompleted(object arg) {
            if ((this.GetAllUserCertificatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAllUserCertificatesCompleted(this, new GetAllUserCertificatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckCertificateForSignSTO", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckCertificateForSignSTO(string authToken, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] cert) {
            object[] results = this.Invoke("CheckCertificateForSignSTO", new object[] {
                        authToken,
                        cert});
            return ((bool)(results[0]));
        }
        
        public void CheckCertificateForSignSTOAsync(string authToken, byte[] cert) {
            this.CheckCertificateForSignSTOAsync(authToken, cert, null);
        }
        
        public void CheckCertificateForSignSTOAsync(string authToken, byte[] cert, object userState) {
            if ((this.CheckCertificateForSignSTOOperationCompleted == null)) {
                this.CheckCertificateForSignSTOOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCertificateForSignSTOOperationCompleted);
            }
            this.InvokeAsync("CheckCertificateForSignSTO", new object[] {
                        authToken,
                        cert}, this.CheckCertificateForSignSTOOperationCompleted, userState);
        }
        
        private void OnCheckCertificateForSignSTOOperationCompleted(object arg) {
            if ((this.CheckCertificateForSignSTOCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckCertificateForSignSTOCompleted(this, new CheckCertificateForSignSTOCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetSTOCertificateManager", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetSTOCertificateManager(string authToken, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] cert) {
            object[] results = this.Invoke("SetSTOCertificateManager", new object[] {
                        authToken,
                        cert});
            return ((bool)(results[0]));
        }
        
        public void SetSTOCertificateManagerAsync(string authToken, byte[] cert) {
            this.SetSTOCertificateManagerAsync(authToken, cert, null);
        }
        
        public void SetSTOCertificateManagerAsync(string authToken, byte[] cert, object userState) {
            if ((this.SetSTOCertificateManagerOperationCompleted == null)) {
                this.SetSTOCertificateManagerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSTOCertificateManagerOperationCompleted);
            }
            this.InvokeAsync("SetSTOCertificateManager", new object[] {
                        authToken,
                        cert}, this.SetSTOCertificateManagerOperationCompleted, userState);
        }
        
        private void OnSetSTOCertificateManagerOperationCompleted(object arg) {
            if ((this.SetSTOCertificateManagerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSTOCertificateManagerCompleted(this, new SetSTOCertificateManagerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddUserGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddUserGroup(string authToken, Group g) {
            object[] results = this.Invoke("AddUserGroup", new object[] {
                        authToken,
                        g});
            return ((string)(results[0]));
        }
        
        public void AddUserGroupAsync(string authToken, Group g) {
            this.AddUserGroupAsync(authToken, g, null);
        }
        
        public void AddUserGroupAsync(string authToken, Group g, object userState) {
            if ((this.AddUserGroupOperationCompleted == null)) {
                this.AddUserGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddUserGroupOperationCompleted);
            }
            this.InvokeAsync("AddUserGroup", new object[] {
                        authToken,
                        g}, this.AddUserGroupOperationCompleted, userState);
        }
        
        private void OnAddUserGroupOperationCompleted(object arg) {
            if ((this.AddUserGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddUserGroupCompleted(this, new AddUserGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeUserGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeUserGroup(string authToken, Group g) {
            object[] results = this.Invoke("ChangeUserGroup", new object[] {
                        authToken,
                        g});
            return ((bool)(results[0]));
        }
        
        public void ChangeUserGroupAsync(string authToken, Group g) {
            this.ChangeUserGroupAsync(authToken, g, null);
        }
        
        public void ChangeUserGroupAsync(string authToken, Group g, object userState) {
            if ((this.ChangeUserGroupOperationCompleted == null)) {
                this.ChangeUserGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeUserGroupOperationCompleted);
            }
            this.InvokeAsync("ChangeUserGroup", new object[] {
                        authToken,
                        g}, this.ChangeUserGroupOperationCompleted, userState);
        }
        
        private void OnChangeUserGroupOperationCompleted(object arg) {
            if ((this.ChangeUserGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeUserGroupCompleted(this, new ChangeUserGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteUserGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteUserGroup(string authToken, string id_Client, string id_Group) {
            object[] results = this.Invoke("DeleteUserGroup", new object[] {
                        authToken,
                        id_Client,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void DeleteUserGroupAsync(string authToken, string id_Client, string id_Group) {
            this.DeleteUserGroupAsync(authToken, id_Client, id_Group, null);
        }
        
        public void DeleteUserGroupAsync(string authToken, string id_Client, string id_Group, object userState) {
            if ((this.DeleteUserGroupOperationCompleted == null)) {
                this.DeleteUserGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserGroupOperationCompleted);
            }
            this.InvokeAsync("DeleteUserGroup", new object[] {
                        authToken,
                        id_Client,
                        id_Group}, this.DeleteUserGroupOperationCompleted, userState);
        }
        
        private void OnDeleteUserGroupOperationCompleted(object arg) {
            if ((this.DeleteUserGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteUserGroupCompleted(this, new DeleteUserGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetUserGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetUserGroups(string authToken, string id_Client, string id_User, string[] id_Groups) {
            object[] results = this.Invoke("SetUserGroups", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        id_Groups});
            return ((bool)(results[0]));
        }
        
        public void SetUserGroupsAsync(string authToken, string id_Client, string id_User, string[] id_Groups) {
            this.SetUserGroupsAsync(authToken, id_Client, id_User, id_Groups, null);
        }
        
        public void SetUserGroupsAsync(string authToken, string id_Client, string id_User, string[] id_Groups, object userState) {
            if ((this.SetUserGroupsOperationCompleted == null)) {
                this.SetUserGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetUserGroupsOperationCompleted);
            }
            this.InvokeAsync("SetUserGroups", new object[] {
                        authToken,
                        id_Client,
                        id_User,
                        id_Groups}, this.SetUserGroupsOperationCompleted, userState);
        }
        
        private void OnSetUserGroupsOperationCompleted(object arg) {
            if ((this.SetUserGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetUserGroupsCompleted(this, new SetUserGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMessageGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageGroup[] GetMessageGroups(string authToken, string id_User) {
            object[] results = this.Invoke("GetMessageGroups", new object[] {
                        authToken,
                        id_User});
            return ((MessageGroup[])(results[0]));
        }
        
        public void GetMessageGroupsAsync(string authToken, string id_User) {
            this.GetMessageGroupsAsync(authToken, id_User, null);
        }
        
        public void GetMessageGroupsAsync(string authToken, string id_User, object userState) {
            if ((this.GetMessageGroupsOperationCompleted == null)) {
                this.GetMessageGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMessageGroupsOperationCompleted);
            }
            this.InvokeAsync("GetMessageGroups", new object[] {
                        authToken,
                        id_User}, this.GetMessageGroupsOperationCompleted, userState);
        }
        
        private void OnGetMessageGroupsOperationCompleted(object arg) {
            if ((this.GetMessageGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetMessageGroupsCompleted(this, new GetMessageGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddMessageGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddMessageGroup(string authToken, MessageGroup group) {
            object[] results = this.Invoke("AddMessageGroup", new object[] {
                        authToken,
                        group});
            return ((string)(results[0]));
        }
        
        public void AddMessageGroupAsync(string authToken, MessageGroup group) {
            this.AddMessageGroupAsync(authToken, group, null);
        }
        
        public void AddMessageGroupAsync(string authToken, MessageGroup group, object userState) {
            if ((this.AddMessageGroupOperationCompleted == null)) {
                this.AddMessageGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddMessageGroupOperationCompleted);
            }
            this.InvokeAsync("AddMessageGroup", new object[] {
                        authToken,
                        group}, this.AddMessageGroupOperationCompleted, userState);
        }
        
        private void OnAddMessageGroupOperationCompleted(object arg) {
            if ((this.AddMessageGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddMessageGroupCompleted(this, new AddMessageGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddMessageToGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddMessageToGroup(string authToken, string id_User, string id_Message, string id_Group) {
            object[] results = this.Invoke("AddMessageToGroup", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void AddMessageToGroupAsync(string authToken, string id_User, string id_Message, string id_Group) {
            this.AddMessageToGroupAsync(authToken, id_User, id_Message, id_Group, null);
        }
        
        public void AddMessageToGroupAsync(string authToken, string id_User, string id_Message, string id_Group, object userState) {
            if ((this.AddMessageToGroupOperationCompleted == null)) {
                this.AddMessageToGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddMessageToGroupOperationCompleted);
            }
            this.InvokeAsync("AddMessageToGroup", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        id_Group}, this.AddMessageToGroupOperationCompleted, userState);
        }
        
        private void OnAddMessageToGroupOperationCompleted(object arg) {
            if ((this.AddMessageToGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddMessageToGroupCompleted(this, new AddMessageToGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveMessageFromGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveMessageFromGroup(string authToken, string id_User, string id_Message, string id_Group) {
            object[] results = this.Invoke("RemoveMessageFromGroup", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void RemoveMessageFromGroupAsync(string authToken, string id_User, string id_Message, string id_Group) {
            this.RemoveMessageFromGroupAsync(authToken, id_User, id_Message, id_Group, null);
        }
        
        public void RemoveMessageFromGroupAsync(string authToken, string id_User, string id_Message, string id_Group, object userState) {
            if ((this.RemoveMessageFromGroupOperationCompleted == null)) {
                this.RemoveMessageFromGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveMessageFromGroupOperationCompleted);
            }
            this.InvokeAsync("RemoveMessageFromGroup", new object[] {
                        authToken,
                        id_User,
                        id_Message,
                        id_Group}, this.RemoveMessageFromGroupOperationCompleted, userState);
        }
        
        private void OnRemoveMessageFromGroupOperationCompleted(object arg) {
            if ((this.RemoveMessageFromGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveMessageFromGroupCompleted(this, new RemoveMessageFromGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeMessageGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeMessageGroup(string authToken, MessageGroup group) {
            object[] results = this.Invoke("ChangeMessageGroup", new object[] {
                        authToken,
                        group});
            return ((bool)(results[0]));
        }
        
        public void ChangeMessageGroupAsync(string authToken, MessageGroup group) {
            this.ChangeMessageGroupAsync(authToken, group, null);
        }
        
        public void ChangeMessageGroupAsync(string authToken, MessageGroup group, object userState) {
            if ((this.ChangeMessageGroupOperationCompleted == null)) {
                this.ChangeMessageGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeMessageGroupOperationCompleted);
            }
            this.InvokeAsync("ChangeMessageGroup", new object[] {
                        authToken,
                        group}, this.ChangeMessageGroupOperationCompleted, userState);
        }
        
        private void OnChangeMessageGroupOperationCompleted(object arg) {
            if ((this.ChangeMessageGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeMessageGroupCompleted(this, new ChangeMessageGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteMessageGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteMessageGroup(string authToken, string id_User, string id_Group) {
            object[] results = this.Invoke("DeleteMessageGroup", new object[] {
                        authToken,
                        id_User,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void DeleteMessageGroupAsync(string authToken, string id_User, string id_Group) {
            this.DeleteMessageGroupAsync(authToken, id_User, id_Group, null);
        }
        
        public void DeleteMessageGroupAsync(string authToken, string id_User, string id_Group, object userState) {
            if ((this.DeleteMessageGroupOperationCompleted == null)) {
                this.DeleteMessageGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteMessageGroupOperationCompleted);
            }
            this.InvokeAsync("DeleteMessageGroup", new object[] {
                        authToken,
                        id_User,
                        id_Group}, this.DeleteMessageGroupOperationCompleted, userState);
        }
        
        private void OnDeleteMessageGroupOperationCompleted(object arg) {
            if ((this.DeleteMessageGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteMessageGroupCompleted(this, new DeleteMessageGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetContragentGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContragentGroup[] GetContragentGroups(string authToken, string id_User) {
            object[] results = this.Invoke("GetContragentGroups", new object[] {
                        authToken,
                        id_User});
            return ((ContragentGroup[])(results[0]));
        }
        
        public void GetContragentGroupsAsync(string authToken, string id_User) {
            this.GetContragentGroupsAsync(authToken, id_User, null);
        }
        
        public void GetContragentGroupsAsync(string authToken, string id_User, object userState) {
            if ((this.GetContragentGroupsOperationCompleted == null)) {
                this.GetContragentGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContragentGroupsOperationCompleted);
            }
            this.InvokeAsync("GetContragentGroups", new object[] {
                        authToken,
                        id_User}, this.GetContragentGroupsOperationCompleted, userState);
        }
        
        private void OnGetContragentGroupsOperationCompleted(object arg) {
            if ((this.GetContragentGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetContragentGroupsCompleted(this, new GetContragentGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddContragentGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AddContragentGroup(string authToken, ContragentGroup group) {
            object[] results = this.Invoke("AddContragentGroup", new object[] {
                        authToken,
                        group});
            return ((string)(results[0]));
        }
        
        public void AddContragentGroupAsync(string authToken, ContragentGroup group) {
            this.AddContragentGroupAsync(authToken, group, null);
        }
        
        public void AddContragentGroupAsync(string authToken, ContragentGroup group, object userState) {
            if ((this.AddContragentGroupOperationCompleted == null)) {
                this.AddContragentGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddContragentGroupOperationCompleted);
            }
            this.InvokeAsync("AddContragentGroup", new object[] {
                        authToken,
                        group}, this.AddContragentGroupOperationCompleted, userState);
        }
        
        private void OnAddContragentGroupOperationCompleted(object arg) {
            if ((this.AddContragentGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddContragentGroupCompleted(this, new AddContragentGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddContragentToGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddContragentToGroup(string authToken, string id_User, string id_Client, string id_Group) {
            object[] results = this.Invoke("AddContragentToGroup", new object[] {
                        authToken,
                        id_User,
                        id_Client,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void AddContragentToGroupAsync(string authToken, string id_User, string id_Client, string id_Group) {
            this.AddContragentToGroupAsync(authToken, id_User, id_Client, id_Group, null);
        }
        
        public void AddContragentToGroupAsync(string authToken, string id_User, string id_Client, string id_Group, object userState) {
            if ((this.AddContragentToGroupOperationCompleted == null)) {
                this.AddContragentToGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddContragentToGroupOperationCompleted);
            }
            this.InvokeAsync("AddContragentToGroup", new object[] {
                        authToken,
                        id_User,
                        id_Client,
                        id_Group}, this.AddContragentToGroupOperationCompleted, userState);
        }
        
        private void OnAddContragentToGroupOperationCompleted(object arg) {
            if ((this.AddContragentToGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddContragentToGroupCompleted(this, new AddContragentToGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveContragentFromGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveContragentFromGroup(string authToken, string id_User, string id_Client, string id_Group) {
            object[] results = this.Invoke("RemoveContragentFromGroup", new object[] {
                        authToken,
                        id_User,
                        id_Client,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void RemoveContragentFromGroupAsync(string authToken, string id_User, string id_Client, string id_Group) {
            this.RemoveContragentFromGroupAsync(authToken, id_User, id_Client, id_Group, null);
        }
        
        public void RemoveContragentFromGroupAsync(string authToken, string id_User, string id_Client, string id_Group, object userState) {
            if ((this.RemoveContragentFromGroupOperationCompleted == null)) {
                this.RemoveContragentFromGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveContragentFromGroupOperationCompleted);
            }
            this.InvokeAsync("RemoveContragentFromGroup", new object[] {
                        authToken,
                        id_User,
                        id_Client,
                        id_Group}, this.RemoveContragentFromGroupOperationCompleted, userState);
        }
        
        private void OnRemoveContragentFromGroupOperationCompleted(object arg) {
            if ((this.RemoveContragentFromGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoveContragentFromGroupCompleted(this, new RemoveContragentFromGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ChangeContragentGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeContragentGroup(string authToken, ContragentGroup group) {
            object[] results = this.Invoke("ChangeContragentGroup", new object[] {
                        authToken,
                        group});
            return ((bool)(results[0]));
        }
        
        public void ChangeContragentGroupAsync(string authToken, ContragentGroup group) {
            this.ChangeContragentGroupAsync(authToken, group, null);
        }
        
        public void ChangeContragentGroupAsync(string authToken, ContragentGroup group, object userState) {
            if ((this.ChangeContragentGroupOperationCompleted == null)) {
                this.ChangeContragentGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnChangeContragentGroupOperationCompleted);
            }
            this.InvokeAsync("ChangeContragentGroup", new object[] {
                        authToken,
                        group}, this.ChangeContragentGroupOperationCompleted, userState);
        }
        
        private void OnChangeContragentGroupOperationCompleted(object arg) {
            if ((this.ChangeContragentGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ChangeContragentGroupCompleted(this, new ChangeContragentGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteContragentGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteContragentGroup(string authToken, string id_User, string id_Group) {
            object[] results = this.Invoke("DeleteContragentGroup", new object[] {
                        authToken,
                        id_User,
                        id_Group});
            return ((bool)(results[0]));
        }
        
        public void DeleteContragentGroupAsync(string authToken, string id_User, string id_Group) {
            this.DeleteContragentGroupAsync(authToken, id_User, id_Group, null);
        }
        
        public void DeleteContragentGroupAsync(string authToken, string id_User, string id_Group, object userState) {
            if ((this.DeleteContragentGroupOperationCompleted == null)) {
                this.DeleteContragentGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteContragentGroupOperationCompleted);
            }
            this.InvokeAsync("DeleteContragentGroup", new object[] {
                        authToken,
                        id_User,
                        id_Group}, this.DeleteContragentGroupOperationCompleted, userState);
        }
        
        private void OnDeleteContragentGroupOperationCompleted(object arg) {
            if ((this.DeleteContragentGroupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteContragentGroupCompleted(this, new DeleteContragentGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StoreContragentAddress", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StoreContragentAddress(string authToken, string id_Client, Address address) {
            object[] results = this.Invoke("StoreContragentAddress", new object[] {
                        authToken,
                        id_Client,
                        address});
            return ((bool)(results[0]));
        }
        
        public void StoreContragentAddressAsync(string authToken, string id_Client, Address address) {
            this.StoreContragentAddressAsync(authToken, id_Client, address, null);
        }
        
        public void StoreContragentAddressAsync(string authToken, string id_Client, Address address, object userState) {
            if ((this.StoreContragentAddressOperationCompleted == null)) {
                this.StoreContragentAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OnStoreContragentAddressOperationCompleted);
            }
            this.InvokeAsync("StoreContragentAddress", new object[] {
                        authToken,
                        id_Client,
                        address}, this.StoreContragentAddressOperationCompleted, userState);
        }
        
        private void OnStoreContragentAddressOperationCompleted(object arg) {
            if ((this.StoreContragentAddressCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.StoreContragentAddressCompleted(this, new StoreContragentAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StoreDiadocData", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StoreDiadocData(string authToken, string id_Message, string id_DiadocMessage, string status, string[] id_DiadocAttachments, string[] id_DiadocSignatures, System.DateTime[] signatureDates) {
            object[] results = this.Invoke("StoreDiadocData", new object[] {
                        authToken,
                        id_Message,
                        id_DiadocMessage,
                        status,
                        id_DiadocAttachments,
                        id_DiadocSignatures,
                        signatureDates});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StoreDiadocDataForServiceDoc", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StoreDiadocDataForServiceDoc(string authToken, string id_ServiceDoc, string id_Diadoc, string[] id_DiadocSignatures, string[] id_Signers) {
            object[] results = this.Invoke("StoreDiadocDataForServiceDoc", new object[] {
                        authToken,
                        id_ServiceDoc,
                        id_Diadoc,
                        id_DiadocSignatures,
                        id_Signers});
            return ((bool)(results[0]));
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ClearContragentAddressCompletedEventHandler(object sender, ClearContragentAddressCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ClearContragentAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ClearContragentAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetIdMessagesForGroupCompletedEventHandler(object sender, GetIdMessagesForGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetIdMessagesForGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetIdMessagesForGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetIdClientsForGroupCompletedEventHandler(object sender, GetIdClientsForGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetIdClientsForGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetIdClientsForGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetUserBlockedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetClientBlockedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetLogRecordsCompletedEventHandler(object sender, GetLogRecordsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLogRecordsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLogRecordsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public LogRecord[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LogRecord[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetLogRecordsCountCompletedEventHandler(object sender, GetLogRecordsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLogRecordsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLogRecordsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public LogRecord[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LogRecord[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StoreNoteForMessageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StoreNoteForClientCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PostMessageAttachmentPartCompletedEventHandler(object sender, PostMessageAttachmentPartCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostMessageAttachmentPartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostMessageAttachmentPartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void CancelPostMessageCompletedEventHandler(object sender, CancelPostMessageCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CancelPostMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CancelPostMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ActivateWorkflowCompletedEventHandler(object sender, ActivateWorkflowCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ActivateWorkflowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ActivateWorkflowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ConfirmPostMessageCompletedEventHandler(object sender, ConfirmPostMessageCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConfirmPostMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ConfirmPostMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetReceivedAttachmentsCompletedEventHandler(object sender, GetReceivedAttachmentsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetReceivedAttachmentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetReceivedAttachmentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public NORROTO.Kernel.ReceivedAttachment[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((NORROTO.Kernel.ReceivedAttachment[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ArchiveMessageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetMessageBlockedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ApplyBlockMessagesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetGroupUsersCompletedEventHandler(object sender, SetGroupUsersCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetGroupUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetGroupUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ApplySystemProfileToUserCompletedEventHandler(object sender, ApplySystemProfileToUserCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ApplySystemProfileToUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ApplySystemProfileToUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void CreateServiceDocCompletedEventHandler(object sender, CreateServiceDocCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateServiceDocCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateServiceDocCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ReactionServiceDoc Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ReactionServiceDoc)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddClientToAddressBookCompletedEventHandler(object sender, AddClientToAddressBookCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddClientToAddressBookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddClientToAddressBookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void RemoveClientFromAddressBookCompletedEventHandler(object sender, RemoveClientFromAddressBookCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RemoveClientFromAddressBookCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RemoveClientFromAddressBookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void CheckCertificateCompletedEventHandler(object sender, CheckCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void CheckCertificateInfoCompletedEventHandler(object sender, CheckCertificateInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckCertificateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCertificateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CheckedCertificateInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CheckedCertificateInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCACertificatesCompletedEventHandler(object sender, GetCACertificatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCACertificatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCACertificatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CACertificate[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CACertificate[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetServicesCompletedEventHandler(object sender, GetServicesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetServicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Service1[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Service1[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetServiceDetailsCompletedEventHandler(object sender, GetServiceDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetServiceDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddServiceCompletedEventHandler(object sender, AddServiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeServiceCompletedEventHandler(object sender, ChangeServiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void RemoveServiceCompletedEventHandler(object sender, RemoveServiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RemoveServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RemoveServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetServiceBlockedCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetServiceExtraTablesCompletedEventHandler(object sender, SetServiceExtraTablesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetServiceExtraTablesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetServiceExtraTablesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetContractsForClientCompletedEventHandler(object sender, SetContractsForClientCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetContractsForClientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetContractsForClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetContractsForClientCompletedEventHandler(object sender, GetContractsForClientCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetContractsForClientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetContractsForClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceContract[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceContract[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraRowsCompletedEventHandler(object sender, GetExtraRowsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraRowsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraRowsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Row[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Row[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraRowsCountCompletedEventHandler(object sender, GetExtraRowsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraRowsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraRowsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Row[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Row[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraTableDescriptionCompletedEventHandler(object sender, GetExtraTableDescriptionCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraTableDescriptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraTableDescriptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TableDescr Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TableDescr)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraTableStateCompletedEventHandler(object sender, GetExtraTableStateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraTableStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraTableStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TableDescr Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TableDescr)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ClearUnnecessaryExtraRowRevisionsCompletedEventHandler(object sender, ClearUnnecessaryExtraRowRevisionsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ClearUnnecessaryExtraRowRevisionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ClearUnnecessaryExtraRowRevisionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAllExtraTablesCompletedEventHandler(object sender, GetAllExtraTablesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAllExtraTablesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllExtraTablesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TableDescr[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((TableDescr[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void InsertExtraRowCompletedEventHandler(object sender, InsertExtraRowCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InsertExtraRowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InsertExtraRowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteExtraRowCompletedEventHandler(object sender, DeleteExtraRowCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteExtraRowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteExtraRowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetPrevExtraRowDetailsCompletedEventHandler(object sender, GetPrevExtraRowDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetPrevExtraRowDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetPrevExtraRowDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Row Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Row)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraRowDetailsCompletedEventHandler(object sender, GetExtraRowDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraRowDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraRowDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Row Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Row)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void UpdateExtraRowCompletedEventHandler(object sender, UpdateExtraRowCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateExtraRowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateExtraRowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void UpdateExtraRowEncryptedDataCompletedEventHandler(object sender, UpdateExtraRowEncryptedDataCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateExtraRowEncryptedDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateExtraRowEncryptedDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraIndexChunkCompletedEventHandler(object sender, GetExtraIndexChunkCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraIndexChunkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraIndexChunkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IndexChunk Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IndexChunk)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetExtraIndexChunksCompletedEventHandler(object sender, GetExtraIndexChunksCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetExtraIndexChunksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetExtraIndexChunksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IndexChunk[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((IndexChunk[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SaveExtraIndexChunksCompletedEventHandler(object sender, SaveExtraIndexChunksCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SaveExtraIndexChunksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveExtraIndexChunksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void UpdateExtraIndexChunkCompletedEventHandler(object sender, UpdateExtraIndexChunkCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateExtraIndexChunkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateExtraIndexChunkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCertificatesForExtraTableCompletedEventHandler(object sender, GetCertificatesForExtraTableCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCertificatesForExtraTableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCertificatesForExtraTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CertificatesToEncryptTo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CertificatesToEncryptTo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void LinkExtraTableToServiceCompletedEventHandler(object sender, LinkExtraTableToServiceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LinkExtraTableToServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LinkExtraTableToServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ExecuteExtraRowsCompletedEventHandler(object sender, ExecuteExtraRowsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExecuteExtraRowsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExecuteExtraRowsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCustomQueriesCompletedEventHandler(object sender, GetCustomQueriesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCustomQueriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCustomQueriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CustomQuery[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CustomQuery[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ExecuteCustomQueryCompletedEventHandler(object sender, ExecuteCustomQueryCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExecuteCustomQueryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExecuteCustomQueryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ResultSet[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResultSet[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PrepareCustomQueryParametersCompletedEventHandler(object sender, PrepareCustomQueryParametersCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PrepareCustomQueryParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PrepareCustomQueryParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public FieldDescr[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((FieldDescr[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetClientExtensionProfileCompletedEventHandler(object sender, GetClientExtensionProfileCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientExtensionProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientExtensionProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeClientExtensionProfileCompletedEventHandler(object sender, ChangeClientExtensionProfileCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeClientExtensionProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeClientExtensionProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void HelloWorldCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SingalExtraTableCacheDeprecateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventHandler(object sender, SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ResetAutoClearUnnecessaryExtraRowRevisionsMinPauseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StartProcessorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StopProcessorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ProcessPortionOfReactionsCompletedEventHandler(object sender, ProcessPortionOfReactionsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProcessPortionOfReactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ProcessPortionOfReactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetStatisticCompletedEventHandler(object sender, GetStatisticCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetStatisticCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetStatisticCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Statistic Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Statistic)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ClearProcessorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void UseTestTimerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetURLforUICompletedEventHandler(object sender, GetURLforUICompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetURLforUICompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetURLforUICompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetSOSCertificateInfoCompletedEventHandler(object sender, GetSOSCertificateInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSOSCertificateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSOSCertificateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetSessionsInfoCompletedEventHandler(object sender, GetSessionsInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetSessionsInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSessionsInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StopUserSessionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void RestoreBackupCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void UseRealTimerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetTestTimeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetEnableGrantsCompletedEventHandler(object sender, GetEnableGrantsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetEnableGrantsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetEnableGrantsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetEnableGrantsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetLogReadEventsCompletedEventHandler(object sender, GetLogReadEventsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetLogReadEventsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetLogReadEventsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetLogReadEventsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCountWorkflowInQueueCompletedEventHandler(object sender, GetCountWorkflowInQueueCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCountWorkflowInQueueCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCountWorkflowInQueueCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ulong Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ulong)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AuthenticateCompletedEventHandler(object sender, AuthenticateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthenticateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AuthorizeCompletedEventHandler(object sender, AuthorizeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthorizeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AuthorizeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Permissions Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Permissions)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void WhoAmICompletedEventHandler(object sender, WhoAmICompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WhoAmICompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal WhoAmICompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void WhereAmICompletedEventHandler(object sender, WhereAmICompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WhereAmICompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal WhereAmICompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public User Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetMyContractsCompletedEventHandler(object sender, GetMyContractsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMyContractsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMyContractsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceContract[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceContract[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAllMessagesCompletedEventHandler(object sender, GetAllMessagesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAllMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetMessagesCompletedEventHandler(object sender, GetMessagesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetMessagesCountCompletedEventHandler(object sender, GetMessagesCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessagesCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessagesCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAllMessagesCountCompletedEventHandler(object sender, GetAllMessagesCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAllMessagesCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllMessagesCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCorrespondentsCompletedEventHandler(object sender, GetCorrespondentsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCorrespondentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCorrespondentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Group[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Group[])(this.results[0]));
            }
        }
        
        public User[] users {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User[])(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetCorrespondentsCountCompletedEventHandler(object sender, GetCorrespondentsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetCorrespondentsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetCorrespondentsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Group[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Group[])(this.results[0]));
            }
        }
        
        public User[] users {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User[])(this.results[1]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetUsersCompletedEventHandler(object sender, GetUsersCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public User[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetUsersCountCompletedEventHandler(object sender, GetUsersCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUsersCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUsersCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public User[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((User[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetUserDetailsCompletedEventHandler(object sender, GetUserDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUserDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUserDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UserDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetUserDetailsIfChangedSinceCompletedEventHandler(object sender, GetUserDetailsIfChangedSinceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetUserDetailsIfChangedSinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetUserDetailsIfChangedSinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UserDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetMessageDetailsCompletedEventHandler(object sender, GetMessageDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessageDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessageDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MessageDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MessageDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetClientsCompletedEventHandler(object sender, GetClientsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Client[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Client[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetClientsCountCompletedEventHandler(object sender, GetClientsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Client[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Client[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetGroupsCompletedEventHandler(object sender, GetGroupsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Group[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Group[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetGroupsCountCompletedEventHandler(object sender, GetGroupsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetGroupsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetGroupsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Group[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Group[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetClientDetailsCompletedEventHandler(object sender, GetClientDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ClientDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ClientDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetClientDetailsIfChangedSinceCompletedEventHandler(object sender, GetClientDetailsIfChangedSinceCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetClientDetailsIfChangedSinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetClientDetailsIfChangedSinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ClientDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ClientDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAttachmentsCompletedEventHandler(object sender, GetAttachmentsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAttachmentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAttachmentsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AttachmentWithContent[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AttachmentWithContent[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAttachmentPartCompletedEventHandler(object sender, GetAttachmentPartCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAttachmentPartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAttachmentPartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public AttachmentContent Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AttachmentContent)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PostCompletedEventHandler(object sender, PostCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetVersionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetServiceDocsCompletedEventHandler(object sender, GetServiceDocsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceDocsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetServiceDocsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceDoc[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceDoc[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetServiceDocsCountCompletedEventHandler(object sender, GetServiceDocsCountCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceDocsCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetServiceDocsCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceDoc[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceDoc[])(this.results[0]));
            }
        }
        
        public int maxCount {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetServiceDocDetailsCompletedEventHandler(object sender, GetServiceDocDetailsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceDocDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetServiceDocDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceDocDetails Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceDocDetails)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PostSignatureCompletedEventHandler(object sender, PostSignatureCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostSignatureCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostSignatureCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PostSignaturesForMessageCompletedEventHandler(object sender, PostSignaturesForMessageCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostSignaturesForMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostSignaturesForMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void PostSignaturesForMessageAndReplyCompletedEventHandler(object sender, PostSignaturesForMessageAndReplyCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PostSignaturesForMessageAndReplyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal PostSignaturesForMessageAndReplyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Message Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Message)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetRecipientsToPostToCompletedEventHandler(object sender, GetRecipientsToPostToCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetRecipientsToPostToCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetRecipientsToPostToCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RecipientsToPostTo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RecipientsToPostTo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddClientCompletedEventHandler(object sender, AddClientCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddClientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteClientCompletedEventHandler(object sender, DeleteClientCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteClientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteClientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeClientFieldsCompletedEventHandler(object sender, ChangeClientFieldsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeClientFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeClientFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddUserCompletedEventHandler(object sender, AddUserCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddClientUserAndCreateCertificateCompletedEventHandler(object sender, AddClientUserAndCreateCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddClientUserAndCreateCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddClientUserAndCreateCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddClientUserAndCreateCertificateProfileCompletedEventHandler(object sender, AddClientUserAndCreateCertificateProfileCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddClientUserAndCreateCertificateProfileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddClientUserAndCreateCertificateProfileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddUserAndCreateCertificateRawCompletedEventHandler(object sender, AddUserAndCreateCertificateRawCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddUserAndCreateCertificateRawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddUserAndCreateCertificateRawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UserRegistrationInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserRegistrationInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteUserCompletedEventHandler(object sender, DeleteUserCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeUserFieldsCompletedEventHandler(object sender, ChangeUserFieldsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeUserFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeUserFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddUserCertificateCompletedEventHandler(object sender, AddUserCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddUserCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddUserCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteUserCertificateCompletedEventHandler(object sender, DeleteUserCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteUserCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteUserCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetActiveUserCertificateCompletedEventHandler(object sender, SetActiveUserCertificateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetActiveUserCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetActiveUserCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetAllUserCertificatesCompletedEventHandler(object sender, GetAllUserCertificatesCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAllUserCertificatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAllUserCertificatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public CertificateDetails[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CertificateDetails[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void CheckCertificateForSignSTOCompletedEventHandler(object sender, CheckCertificateForSignSTOCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckCertificateForSignSTOCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckCertificateForSignSTOCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetSTOCertificateManagerCompletedEventHandler(object sender, SetSTOCertificateManagerCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetSTOCertificateManagerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetSTOCertificateManagerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddUserGroupCompletedEventHandler(object sender, AddUserGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddUserGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddUserGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeUserGroupCompletedEventHandler(object sender, ChangeUserGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeUserGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeUserGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteUserGroupCompletedEventHandler(object sender, DeleteUserGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteUserGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteUserGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void SetUserGroupsCompletedEventHandler(object sender, SetUserGroupsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetUserGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SetUserGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetMessageGroupsCompletedEventHandler(object sender, GetMessageGroupsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetMessageGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetMessageGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MessageGroup[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MessageGroup[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddMessageGroupCompletedEventHandler(object sender, AddMessageGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddMessageGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddMessageGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddMessageToGroupCompletedEventHandler(object sender, AddMessageToGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddMessageToGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddMessageToGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void RemoveMessageFromGroupCompletedEventHandler(object sender, RemoveMessageFromGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RemoveMessageFromGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RemoveMessageFromGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeMessageGroupCompletedEventHandler(object sender, ChangeMessageGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeMessageGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeMessageGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteMessageGroupCompletedEventHandler(object sender, DeleteMessageGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteMessageGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteMessageGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void GetContragentGroupsCompletedEventHandler(object sender, GetContragentGroupsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetContragentGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetContragentGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ContragentGroup[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ContragentGroup[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddContragentGroupCompletedEventHandler(object sender, AddContragentGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddContragentGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddContragentGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void AddContragentToGroupCompletedEventHandler(object sender, AddContragentToGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddContragentToGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddContragentToGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void RemoveContragentFromGroupCompletedEventHandler(object sender, RemoveContragentFromGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RemoveContragentFromGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RemoveContragentFromGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void ChangeContragentGroupCompletedEventHandler(object sender, ChangeContragentGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ChangeContragentGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ChangeContragentGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void DeleteContragentGroupCompletedEventHandler(object sender, DeleteContragentGroupCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeleteContragentGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteContragentGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    public delegate void StoreContragentAddressCompletedEventHandler(object sender, StoreContragentAddressCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StoreContragentAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoreContragentAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
