namespace WEB.Client.API {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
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
    }
}
