/*
 * Maps the NORROTO kernel interfaces onto one API.Service client object. The outer Kernel class
 * covers calls that carry no session token, plus setup and test hooks, and it owns the single
 * Service instance, which it creates lazily. Typical use: Authenticate with an X509 certificate to
 * get a token, then GetSession(token) returns a nested Session. That Session base64-encodes the
 * token and sends it with most of its calls. Incoming interface objects are either cast to the API
 * classes or copied field by field into new API objects. Arrays that come back are wrapped in API
 * list classes by assigning their backing field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using log4net;
using API = global::WEB.Client.API;

namespace NORROTO.WEB
{
    /// <summary>
    /// Implements many kernel "home" interfaces at once, so one object can be handed to code that
    /// expects any of them. Every member reaches the server through the lazily created service
    /// property.
    /// </summary>
    public class Kernel : IKernel, NORROTO.Kernel.ITestHome, NORROTO.Kernel.IStatefullTetstHome, ITestTimeHome, IDisposable, NORROTO.Kernel.IStatisticHome, NORROTO.Kernel.IAPIHome, NORROTO.Kernel.IKernelLoggedHome
    {
        /// <summary>
        /// One logger is shared by Kernel and by the nested Session, which calls it from
        /// ResetAutoClearUnnecessaryExtraRowRevisionsMinPause.
        /// </summary>
        static ILog log = LogManager.GetLogger(typeof(Kernel));

        /// <summary>
        /// Stays null until the service property is first read, and is set back to null by Dispose.
        /// Sessions never hold their own copy; they read it through their Kernel on each call.
        /// </summary>
        API.Service m_Service = null;

        /// <summary>
        /// Creates the Service on first access and returns the same instance afterwards. After
        /// Dispose, the next access builds a new instance. Reading any forwarding property, such as
        /// Timeout, is enough to create it.
        /// </summary>
        public API.Service service
        {
            get
            {
                if (m_Service == null)
                {
                    log.Debug("m_Service= new Service();");
                    m_Service = new API.Service();
                }

                return m_Service;
            }
        }

        /// <summary>
        /// Disposes the Service only if it was created. A second call does nothing, because the
        /// field is then null. Sessions built from this kernel keep working afterwards, since their
        /// next call goes through service and creates a fresh instance.
        /// </summary>
        public void Dispose()
        {
            if (m_Service != null)
            {
                m_Service.Dispose();
                m_Service = null;
            }
        }

        /// <summary>
        /// Passes straight through to the Service, with no local copy. Setting it before any other
        /// call also creates the Service.
        /// </summary>
        public bool PreAuthenticate
        {
            get
            {
                return service.PreAuthenticate;
            }
            set
            {
                service.PreAuthenticate = value;
            }
        }

        /// <summary>
        /// Passes straight through to the Service's Timeout, so the value and its units are
        /// whatever the Service uses. A value set here survives only until Dispose, because Dispose
        /// drops the instance.
        /// </summary>
        public int Timeout
        {
            get
            {
                return service.Timeout;
            }
            set
            {
                service.Timeout = value;
            }
        }

        /// <summary>
        /// Switches the Service to its test clock. This pairs with SetTestTime, which sets the time
        /// that clock reports.
        /// </summary>
        public void UseTestTimer()
        {
            service.UseTestTimer();
        }

        public void UseRealTimer()
        {
            service.UseRealTimer();
        }

        public string GetURLforUI()
        {
            return service.GetURLforUI();
        }

        /// <summary>
        /// Passes a null token. Session.GetSOSCertificateInfo calls the same service method with
        /// the session's token instead.
        /// </summary>
        public string GetSOSCertificateInfo()
        {
            return service.GetSOSCertificateInfo(null);
        }

        public void SetTestTime(DateTime dt)
        {
            service.SetTestTime(dt);
        }

        public void ClearProcessor()
        {
            service.ClearProcessor();
        }

        /// <summary>
        /// Replaces the Service's proxy only when a different proxy object is given, and logs the
        /// old proxy's type and its ToString value before the swap.
        /// </summary>
        public void SetProxy(IWebProxy proxy)
        {
            log.Debug("SetProxy {");
            IWebProxy old_proxy = service.Proxy;
            // The == on two IWebProxy values compares object references, not settings. Passing the
            // very same instance skips the assignment, while an equal but separate proxy object is
            // still assigned.
            if (old_proxy == proxy)
            {
                log.Debug("old_proxy == proxy");
            }
            else
            {
                if (old_proxy == null)
                {
                    log.Debug("old_proxy==null");
                }
                else
                {
                    log.DebugFormat("old_proxy.GetType().FullName.Proxy={0}", old_proxy.GetType().FullName);
                    log.DebugFormat("old_proxy={0}", old_proxy);
                }

                log.Debug("set service.Proxy");
                service.Proxy = proxy;
            }
            log.Debug("SetProxy }");
        }

        /// <summary>
        /// Sends the certificate's DER bytes as a base64 string and returns the service's answer as
        /// raw bytes. That byte array is what GetSession and Authorize expect as a token.
        /// </summary>
        public byte[] Authenticate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            string certData = Convert.ToBase64String(cert.RawData);
            return service.Authenticate(certData);
        }

        /// <summary>
        /// A null token is not sent to the service. It is logged as an error and the method returns
        /// null, so callers must check for a null result.
        /// </summary>
        public NORROTO.Kernel.IPermissions Authorize(byte[] token)
        {
            if (token != null)
                return service.Authorize(token);

            log.Error("Authorize(token:null)");
            return null;
        }

        /// <summary>
        /// Uses the same base64 encoding of cert.RawData as Authenticate, so the service receives
        /// the identical string for the same certificate.
        /// </summary>
        public Boolean CheckCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            string certData = Convert.ToBase64String(cert.RawData);
            return service.CheckCertificate(certData);
        }

        public NORROTO.Kernel.ICheckedCertificateInfo CheckCertificateInfo(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
        {
            string certData = Convert.ToBase64String(cert.RawData);
            return service.CheckCertificateInfo(certData);
        }

        /// <summary>
        /// Wraps the array returned by the service in a CertificateInfoList without copying it. A
        /// null array is wrapped as it is.
        /// </summary>
        public NORROTO.Kernel.ICACertificates GetCACertificates()
        {
            var info = service.GetCACertificates();
            return new API.CertificateInfoList { m_Certificates = info };
        }

        /// <summary>
        /// The session keeps a reference to this kernel, not to the Service. Disposing the kernel
        /// therefore resets the connection for every session made from it.
        /// </summary>
        public NORROTO.Kernel.ISession GetSession(byte[] authToken)
        {
            return new Session(authToken, this);
        }

        /// <summary>
        /// Builds a session with no token. Its authToken property then calls
        /// Convert.ToBase64String(null), which throws ArgumentNullException. On such a session only
        /// members that never read authToken can run, for example the Create* factories,
        /// AddClientUserAndCreateCertificate and SetAutoClearUnnecessaryExtraRowRevisionsMinPause.
        /// </summary>
        public NORROTO.Kernel.ISession GetAnonimSession()
        {
            return new Session(this);
        }

        /// <summary>
        /// Formats a credential for logs and diagnostics, replacing each password character with
        /// '?'. Example: user "bob" with password "abc" gives: login "bob" and password "???". A
        /// null password is passed to String.Format as null, which prints as an empty string,
        /// giving password "".
        /// </summary>
        public static string NetworkCredentialToString(NetworkCredential nc)
        {
            return String.Format("login \"{0}\" and password \"{1}\"", nc.UserName, nc.Password == null ? null : new String('?', nc.Password.Length));
        }

        /// <summary>
        /// Builds a multi-line, indented description of the connection settings. Any exception
        /// stops the listing at that point: the text gathered so far is kept, the error message is
        /// appended, and the exception is logged, so the method returns a string instead of
        /// throwing.
        /// </summary>
        public String GetInfo()
        {
            System.Text.StringBuilder bld = new System.Text.StringBuilder();
            try
            {
                // The URL is read once and reused below to build the Uri for the proxy lookup. If
                // it is null or not a valid absolute URI, new Uri throws there, and the catch
                // block records the error.
                string url = service.Url;
                bld.AppendFormat("  URL=\"{0}\"", url);
                bld.AppendLine();
                bld.AppendFormat("  AllowAutoRedirect=\"{0}\"", service.AllowAutoRedirect);
                bld.AppendLine();
                bld.AppendFormat("  UnsafeAuthenticatedConnectionSharing=\"{0}\"", service.UnsafeAuthenticatedConnectionSharing);
                bld.AppendLine();
                bld.AppendFormat("  UserAgent=\"{0}\"", service.UserAgent);
                bld.AppendLine();

                IWebProxy proxy = service.Proxy;
                if (proxy != null)
                {
                    // GetProxy reports which proxy address would be used for this particular URL.
                    // This can differ from the proxy's own configured address, for example when
                    // the URL is bypassed.
                    bld.AppendFormat("  Proxy=\"{0}\"", proxy.GetProxy(new Uri(url)));
                    bld.AppendLine();
                    ICredentials cred = proxy.Credentials;
                    if (cred != null)
                    {
                        bld.AppendLine("    with Credentials..");
                        // Only NetworkCredential values are printed, and their password is masked
                        // by NetworkCredentialToString. Other ICredentials types produce only the
                        // "with Credentials.." line.
                        var netcred = cred as NetworkCredential;
                        if (netcred != null)
                        {
                            bld.AppendFormat("    {0}", NetworkCredentialToString(netcred));
                            bld.AppendLine();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The "\n" here is a fixed newline, while the lines above use AppendLine, which
                // uses Environment.NewLine.
                bld.AppendFormat("Service return exception \"{0}\"\n", ex.Message);
                log.Error("Error in GetInfo", ex);
            }
            return bld.ToString();
        }

        public void RestoreBackup(string name)
        {
            service.RestoreBackup(name);
        }

        public string ProcessPortionOfReactions(bool reload_processor)
        {
            return service.ProcessPortionOfReactions(reload_processor);
        }

        public NORROTO.Kernel.IStatistic GetStatistic()
        {
            return service.GetStatistic();
        }

        public ulong GetCountWorkflowInQueue()
        {
            return service.GetCountWorkflowInQueue();
        }

        /// <summary>
        /// Each get and each set calls the service's GetEnableGrants or SetEnableGrants method. No
        /// value is cached here.
        /// </summary>
        public Boolean EnableGrants
        {
            get
            {
                return service.GetEnableGrants();
            }
            set
            {
                service.SetEnableGrants(value);
            }
        }

        /// <summary>
        /// Works like EnableGrants: every get and set is forwarded directly to the service, with no
        /// local caching.
        /// </summary>
        public Boolean LogReadEvents
        {
            get
            {
                return service.GetLogReadEvents();
            }
            set
            {
                service.SetLogReadEvents(value);
            }
        }


        /// <summary>
        /// Kernel-level log query with a null token. Session.GetLogRecords runs the same query
        /// under the session's token. cond must be an API.LogQueryConditions, such as the one
        /// Session.CreateLogQueryConditions returns; any other implementation throws
        /// InvalidCastException.
        /// </summary>
        public NORROTO.Kernel.ILogRecordList GetLogRecords(NORROTO.Kernel.ILogQueryConditions cond)
        {
            var records = service.GetLogRecords(null, (API.LogQueryConditions)cond);
            return new API.LogRecordList { m_Records = records };
        }

        /// <summary>
        /// maxCount is filled in directly by the service call through its out parameter. Only the
        /// returned record array is wrapped.
        /// </summary>
        public NORROTO.Kernel.ILogRecordList GetLogRecordsCount(NORROTO.Kernel.ILogQueryConditions cond, out int maxCount)
        {
            var records = service.GetLogRecordsCount(null, (API.LogQueryConditions)cond, out maxCount);
            return new API.LogRecordList { m_Records = records };
        }

        /// <summary>
        /// Takes the token as raw bytes and base64-encodes it here, the same encoding
        /// Session.authToken uses. A null authToken throws ArgumentNullException from
        /// Convert.ToBase64String before anything is sent.
        /// </summary>
        public bool StoreDiadocData(byte[] authToken, string id_Message, string id_DiadocMessage, string status, string[] id_DiadocAttachments, string[] id_DiadocSignatures, DateTime[] signatureDates)
        {
            return service.StoreDiadocData(Convert.ToBase64String(authToken), id_Message, id_DiadocMessage, status, id_DiadocAttachments, id_DiadocSignatures, signatureDates);
        }

        /// <summary>
        /// Encodes the token the same way as StoreDiadocData. The arrays are passed on as they are,
        /// without copying.
        /// </summary>
        public bool StoreDiadocDataForServiceDoc(byte[] authToken, string id_ServiceDoc, string id_Diadoc, string[] id_DiadocSignatures, string[] id_Signers)
        {
            return service.StoreDiadocDataForServiceDoc(Convert.ToBase64String(authToken), id_ServiceDoc, id_Diadoc, id_DiadocSignatures, id_Signers);
        }

        /// <summary>
        /// Runs calls under one authentication token. Almost every method forwards to the kernel's
        /// Service, adding authToken as the first argument, and converts between NORROTO interfaces
        /// and API classes. Conditions, signature lists, recipient lists and similar inputs must be
        /// the API objects made by this class's Create* factories, because the methods cast them.
        /// </summary>
        class Session : NORROTO.Kernel.ISession, NORROTO.Kernel.IMessageHome, NORROTO.Kernel.IMessageHomeBase, NORROTO.Kernel.IUserHome, NORROTO.Kernel.IClientHome, NORROTO.Kernel.IServiceDocHome, NORROTO.Kernel.IServiceDocHomeBase, NORROTO.Kernel.ILoggedHome, NORROTO.Kernel.IKernelLoggedHome, NORROTO.Extra.ITableHome, ITimeForExtraTablesHome, NORROTO.Kernel.ICustomQueryHome
        {
            /// <summary>
            /// Owner of the shared Service. The session never disposes it.
            /// </summary>
            Kernel m_Kernel;
            /// <summary>
            /// Raw token bytes as given to GetSession. The field stays null for an anonymous
            /// session.
            /// </summary>
            byte[] m_authToken;

            /// <summary>
            /// Always goes through the kernel, so a session sees whatever Service instance the
            /// kernel currently holds, including a new one created after Dispose.
            /// </summary>
            API.Service service
            {
                get
                {
                    return m_Kernel.service;
                }
            }

            /// <summary>
            /// Re-encodes the token to base64 on every read, which means on every call that sends
            /// it. If m_authToken is null, Convert.ToBase64String throws ArgumentNullException.
            /// </summary>
            string authToken
            {
                get
                {
                    return Convert.ToBase64String(m_authToken);
                }
            }

            internal Session(byte[] aauthToken, Kernel akernel)
            {
                m_authToken = aauthToken;
                m_Kernel = akernel;
            }


            internal Session(Kernel akernel)
            {
                m_Kernel = akernel;
            }

            public string WhoAmI()
            {
                return service.WhoAmI(authToken);
            }

            public NORROTO.Kernel.IUser WhereAmI()
            {
                return service.WhereAmI(authToken);
            }

            /// <summary>
            /// Wraps the returned contract array in a ServiceContractList without copying it.
            /// </summary>
            public NORROTO.Kernel.IServiceContracts GetMyContracts()
            {
                var contracts = service.GetMyContracts(authToken);
                return new API.ServiceContractList { m_ServiceContracts = contracts };
            }

            /// <summary>
            /// Session-scoped version of Kernel.GetSOSCertificateInfo. It sends this session's
            /// token where the kernel sends null.
            /// </summary>
            public string GetSOSCertificateInfo()
            {
                return service.GetSOSCertificateInfo(authToken);
            }

            /// <summary>
            /// Returns an API.MessageConditions. The message query methods below cast their cond
            /// argument to exactly this type.
            /// </summary>
            public NORROTO.Kernel.IMessageConditions CreateMessageConditions()
            {
                return new API.MessageConditions();
            }

            /// <summary>
            /// cond must be the object made by CreateMessageConditions; any other
            /// IMessageConditions implementation fails the cast with InvalidCastException.
            /// </summary>
            public NORROTO.Kernel.IMessageList GetMessages(NORROTO.Kernel.IMessageConditions cond)
            {
                var messages = service.GetMessages(authToken, (API.MessageConditions)cond);
                return new API.MessageList { m_Messages = messages };
            }

            public NORROTO.Kernel.IMessageList GetAllMessages(NORROTO.Kernel.IMessageConditions cond)
            {
                var messages = service.GetAllMessages(authToken, (API.MessageConditions)cond);
                return new API.MessageList { m_Messages = messages };
            }

            /// <summary>
            /// Returns one page of messages together with the total count, which the service writes
            /// into maxCount through its out parameter.
            /// </summary>
            public NORROTO.Kernel.IMessageList GetMessagesCount(NORROTO.Kernel.IMessageConditions cond, out int maxCount)
            {
                maxCount = 0;
                var messages = service.GetMessagesCount(authToken, (API.MessageConditions)cond, out maxCount);
                return new API.MessageList { m_Messages = messages };
            }

            public NORROTO.Kernel.IMessageList GetAllMessagesCount(NORROTO.Kernel.IMessageConditions cond, out int maxCount)
            {
                maxCount = 0;
                var messages = service.GetAllMessagesCount(authToken, (API.MessageConditions)cond, out maxCount);
                return new API.MessageList { m_Messages = messages };
            }

            /// <summary>
            /// id_User is passed through to the service alongside the session token.
            /// </summary>
            public NORROTO.Kernel.IMessageDetails GetMessageDetails(string id_User, string id_message)
            {
                return service.GetMessageDetails(authToken, id_User, id_message);
            }

            /// <summary>
            /// Fetches attachment number num and writes each returned attachment to path through
            /// its own WriteContent. Every item in the result is written to the same path argument.
            /// </summary>
            public void SaveAttachment(string id_User, string id_Message, Int32 num, string path)
            {
                var atts = service.GetAttachments(authToken, id_User, id_Message, num);
                foreach (var att in atts)
                {
                    att.WriteContent(path);
                }
            }

            /// <summary>
            /// Downloads PortionSize bytes starting at Position and hands them to
            /// MessageDetails.SaveAttachmentPart. That method places them at the same Position in
            /// dstPathOnClient, so repeated calls with increasing positions can assemble a large
            /// file piece by piece.
            /// </summary>
            public void SaveAttachmentPart(string id_User, string id_Message, int num, string dstPathOnClient, long Position, int PortionSize)
            {
                var att = service.GetAttachmentPart(authToken, id_User, id_Message, num, Position, PortionSize);
                NORROTO.Kernel.MessageDetails.SaveAttachmentPart(att.FileName, dstPathOnClient, Position, att.Content);
            }

            /// <summary>
            /// Converts the caller's attachments into API.AttachmentWithContent. loadContent
            /// controls whether each attachment's content is loaded.
            /// </summary>
            API.AttachmentWithContent[] LoadAttachments(NORROTO.Kernel.IAttachmentList attachments, bool loadContent)
            {
                // A null list becomes an empty array rather than null, so the service always
                // receives an array.
                if (attachments == null)
                {
                    return new API.AttachmentWithContent[0];
                }

                // The array is sized from Count and filled in enumeration order. Example: Count 3
                // gives slots 0, 1 and 2, filled by the first, second and third enumerated item.
                // The enumeration must yield exactly Count items; a surplus item would throw
                // IndexOutOfRangeException.
                var ret = new API.AttachmentWithContent[attachments.Count];
                var i = 0;
                foreach (var a in attachments)
                {
                    ret[i++] = API.AttachmentWithContent.Load((NORROTO.Kernel.IAbsAttachment)a, loadContent);
                }
                return ret;

            }

            /// <summary>
            /// Builds the API message that Post and PostSignaturesForMessageAndReply send. Simple
            /// fields are copied by a helper, and recipients are rebuilt as new API RecipientUser
            /// and RecipientGroup objects.
            /// </summary>
            API.Message PrepareMessage(NORROTO.Kernel.IMessageDetails msg)
            {
                var api_msg = new API.Message();
                // Copies the scalar fields only. Body, EncryptedPackage and the attachments are
                // not copied here; the callers pass them to the service as separate arguments.
                NORROTO.Kernel.Message.CopySimpleFieldsFromTo(msg, api_msg);
                var api_to = new API.RecipientsInfo();
                api_msg.To = api_to;
                // msg.To and msg.To.Users are read without a null check, so both must be set. Each
                // user lands at the same index it has in the enumeration.
                var api_users = new API.RecipientUser[msg.To.Users.Count];
                api_to.Users = api_users;
                var i = 0;
                foreach (var u in msg.To.Users)
                {
                    var api_user = new API.RecipientUser();
                    api_users[i] = api_user;
                    NORROTO.Kernel.RecipientUser.CopyFromTo(u, api_user);
                    i++;
                }

                // Groups are optional. When msg.To.Groups is null, api_to.Groups is never assigned
                // and keeps its default value.
                if (msg.To.Groups != null)
                {
                    var api_groups = new API.RecipientGroup[msg.To.Groups.Count];
                    api_to.Groups = api_groups;
                    i = 0;
                    foreach (var g in msg.To.Groups)
                    {
                        var api_group = new API.RecipientGroup();
                        api_groups[i] = api_group;
                        NORROTO.Kernel.RecipientGroup.CopyFromTo(g, api_group);
                        i++;
                    }
                }

                return api_msg;
            }

            /// <summary>
            /// Returns false when the service registers nothing, and msg is left unchanged. On
            /// success the server's id_Message and DateSent are written back into msg, so the
            /// caller's object now refers to the stored message.
            /// </summary>
            public bool Post(NORROTO.Kernel.IMessageDetails msg)
            {
                var api_msg = PrepareMessage(msg);
                // When msg.State equals the string "u", attachments are prepared without their
                // content. For any other state, including null, content is loaded.
                var atts = LoadAttachments(msg.Attachments, "u" != msg.State);
                var reg_msg = service.Post(authToken, api_msg, msg.Body, msg.EncryptedPackage, atts);
                if (reg_msg == null)
                {
                    return false;
                }
                msg.id_Message = reg_msg.id_Message;
                msg.DateSent = reg_msg.DateSent;
                return true;
            }

            /// <summary>
            /// signatures must be the API.MessageSignatureList produced by
            /// CreateMessageSignatureList; any other implementation throws InvalidCastException.
            /// Only its inner m_Signatures array is sent.
            /// </summary>
            public bool PostSignaturesForMessage(string id_Workflow, string id_Message, string id_User, NORROTO.Kernel.IMessageSignatureList signatures)
            {
                API.MessageSignatureList api_sigs = (API.MessageSignatureList)(object)signatures;
                return service.PostSignaturesForMessage(authToken, id_Workflow, id_Message, id_User, api_sigs.m_Signatures);
            }

            /// <summary>
            /// Sends the signatures and a reply in one service call. The reply is prepared exactly
            /// as in Post: PrepareMessage, then attachments with content unless reply.State is "u".
            /// On success the server's id_Message and DateSent are copied into reply.
            /// </summary>
            public bool PostSignaturesForMessageAndReply(NORROTO.Kernel.IMessageSignatureList signatures, NORROTO.Kernel.IMessageDetails reply)
            {
                API.MessageSignatureList api_sigs = (API.MessageSignatureList)(object)signatures;

                var api_msg = PrepareMessage(reply);
                var atts = LoadAttachments(reply.Attachments, "u" != reply.State);
                var reg_msg = service.PostSignaturesForMessageAndReply(authToken, api_sigs.m_Signatures, api_msg, reply.Body, reply.EncryptedPackage, atts);
                if (reg_msg == null)
                {
                    return false;
                }
                reply.id_Message = reg_msg.id_Message;
                reply.DateSent = reg_msg.DateSent;
                return true;
            }

            public NORROTO.Kernel.IUserConditions CreateUserConditions()
            {
                return new API.UserConditions();
            }

            /// <summary>
            /// conditions must come from CreateUserConditions. The cast throws for other
            /// IUserConditions implementations.
            /// </summary>
            public NORROTO.Kernel.IUserList GetUsers(NORROTO.Kernel.IUserConditions conditions)
            {
                var users = service.GetUsers(authToken, (API.UserConditions)conditions);
                return new API.UserList { m_Users = users };
            }

            public NORROTO.Kernel.IUserList GetUsersCount(NORROTO.Kernel.IUserConditions conditions, out int maxCount)
            {
                var users = service.GetUsersCount(authToken, (API.UserConditions)conditions, out maxCount);
                return new API.UserList { m_Users = users };
            }

            /// <summary>
            /// Only id_user and the token are sent to the service; id_ViewerClient and
            /// ViewerClientType are not forwarded. The result is therefore the same as from the
            /// one-argument overload.
            /// </summary>
            public NORROTO.Kernel.IUserDetails GetUserDetails(string id_user, string id_ViewerClient, string ViewerClientType)
            {
                return service.GetUserDetails(authToken, id_user);
            }

            public NORROTO.Kernel.IUserDetails GetUserDetails(string id_user)
            {
                return service.GetUserDetails(authToken, id_user);
            }

            /// <summary>
            /// Whatever the service returns for an unchanged user is returned to the caller
            /// unchanged.
            /// </summary>
            public NORROTO.Kernel.IUserDetails GetUserDetailsIfChangedSince(string id_user, DateTime dt)
            {
                return service.GetUserDetailsIfChangedSince(authToken, id_user, dt);
            }

            /// <summary>
            /// As with the GetUserDetails overload, the viewer arguments are not forwarded; only
            /// id_user and dt reach the service.
            /// </summary>
            public NORROTO.Kernel.IUserDetails GetUserDetailsIfChangedSince(string id_user, string id_ViewerClient, string ViewerClientType, DateTime dt)
            {
                return service.GetUserDetailsIfChangedSince(authToken, id_user, dt);
            }

            public NORROTO.Kernel.IServiceDocConditions CreateServiceDocConditions()
            {
                return new API.ServiceDocConditions();
            }

            /// <summary>
            /// Copies the recipients into an API array before sending. Each element is cast to
            /// API.ServiceDocRecipient, so the list should come from CreateServiceDocRecipientList,
            /// whose items are of that type.
            /// </summary>
            public NORROTO.Kernel.IReactionServiceDoc CreateServiceDoc(string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, NORROTO.Kernel.IServiceDocRecipientList recipients, string id_User, string creationDate)
            {
                // Count() is the LINQ extension method, and the foreach below enumerates the list
                // again. The list must therefore yield the same items both times.
                var docRecipients = new API.ServiceDocRecipient[recipients.Count()];
                var i = 0;
                foreach (var sdr in recipients)
                {
                    docRecipients[i] = (API.ServiceDocRecipient)sdr;
                    i++;
                };
                return service.CreateServiceDoc(authToken, type, title, text, SignedBySTO, RawData, id_Workflow, id_Message, docRecipients, id_User, creationDate);
            }

            /// <summary>
            /// Pre-fills count fresh API.ServiceDocRecipient objects for the caller to populate
            /// before passing the list to CreateServiceDoc. Example: count 2 gives two empty
            /// recipients at index 0 and 1.
            /// </summary>
            public NORROTO.Kernel.IServiceDocRecipientList CreateServiceDocRecipientList(Int32 count)
            {
                var recipientArray = new API.ServiceDocRecipient[count];
                for (var i = 0; i < count; i++)
                {
                    recipientArray[i] = new API.ServiceDocRecipient();
                }

                return new API.ServiceDocRecipientList { m_Recipient = recipientArray };
            }

            public NORROTO.Kernel.IServiceDocList GetServiceDocs(NORROTO.Kernel.IServiceDocConditions cond)
            {
                // Wraps the result array without copying it.
                var agriClientDocs = service.GetServiceDocs(authToken, (API.ServiceDocConditions)cond);
                return new API.ServiceDocList { m_ServiceDocs = agriClientDocs };
            }

            public NORROTO.Kernel.IServiceDocList GetServiceDocsCount(NORROTO.Kernel.IServiceDocConditions cond, out int maxCount)
            {
                var agriClientDocs = service.GetServiceDocsCount(authToken, (API.ServiceDocConditions)cond, out maxCount);
                return new API.ServiceDocList { m_ServiceDocs = agriClientDocs };
            }

            public NORROTO.Kernel.IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc, string id_User)
            {
                return service.GetServiceDocDetails(authToken, id_ServiceDoc, id_User);
            }

            /// <summary>
            /// The returned object is an API.Signature. PostSignature casts its argument back to
            /// that type.
            /// </summary>
            public NORROTO.Kernel.ISignature CreateSignature()
            {
                return API.Signature.CreateForUser();
            }

            /// <summary>
            /// Pre-fills count signature slots built by MessageSignature.CreateForUser. The caller
            /// fills them in and passes the list to PostSignaturesForMessage or
            /// PostSignaturesForMessageAndReply, which unwrap m_Signatures.
            /// </summary>
            public NORROTO.Kernel.IMessageSignatureList CreateMessageSignatureList(Int32 count)
            {
                var sigs = new API.MessageSignature[count];
                for (var i = 0; i < count; i++)
                {
                    sigs[i] = API.MessageSignature.CreateForUser();
                }

                return new API.MessageSignatureList { m_Signatures = sigs };
            }

            /// <summary>
            /// signature must come from CreateSignature; any other ISignature implementation fails
            /// the cast.
            /// </summary>
            public bool PostSignature(string id_Workflow, string id_Message, string id_ServiceDoc, NORROTO.Kernel.ISignature signature)
            {
                return service.PostSignature(authToken, id_Workflow, id_Message, id_ServiceDoc, (API.Signature)signature);
            }

            public NORROTO.Kernel.IClientConditions CreateClientConditions()
            {
                return new API.ClientConditions();
            }

            public NORROTO.Kernel.IClientList GetClients(NORROTO.Kernel.IClientConditions conditions)
            {
                var clients = service.GetClients(authToken, (API.ClientConditions)conditions);
                return new API.ClientList { m_Clients = clients };
            }

            public NORROTO.Kernel.IClientList GetClientsCount(NORROTO.Kernel.IClientConditions conditions, out int maxCount)
            {
                var clients = service.GetClientsCount(authToken, (API.ClientConditions)conditions, out maxCount);
                return new API.ClientList { m_Clients = clients };
            }

            /// <summary>
            /// Only id_ClientViewer and id_client are sent; ViewerClientType and id_UserViewer are
            /// not passed on.
            /// </summary>
            public NORROTO.Kernel.IClientDetails GetClientDetails(string id_ClientViewer, string ViewerClientType, string id_UserViewer, string id_client)
            {
                return service.GetClientDetails(authToken, id_ClientViewer, id_client);
            }
            public NORROTO.Kernel.IClientDetails GetClientDetailsIfChangedSince(string id_ClientViewer, string ViewerClientType, string id_UserViewer, string id_client, DateTime dt)
            {
                return service.GetClientDetailsIfChangedSince(authToken, id_ClientViewer, id_client, dt);
            }

            /// <summary>
            /// One service call returns the groups as its result and the users through an out
            /// parameter. Each array is wrapped in its own list.
            /// </summary>
            public void GetCorrespondents(out NORROTO.Kernel.IGroupList listGroup, out NORROTO.Kernel.IUserList userGroup, NORROTO.Kernel.ICorrespondentConditions conditions)
            {
                API.User[] users;
                API.Group[] groups = service.GetCorrespondents(authToken, (API.CorrespondentConditions)conditions, out users);
                listGroup = new API.GroupList { m_group = groups };
                userGroup = new API.UserList { m_Users = users };
            }

            public NORROTO.Kernel.IGroupConditions CreateGroupConditions()
            {
                return new API.GroupConditions();
            }

            public NORROTO.Kernel.ICorrespondentConditions CreateCorrespondenConditions()
            {
                return new API.CorrespondentConditions();
            }

            public NORROTO.Kernel.IGroupList GetGroups(NORROTO.Kernel.IGroupConditions conditions)
            {
                var groups = service.GetGroups(authToken, (API.GroupConditions)conditions);
                return new API.GroupList { m_group = groups };
            }

            public NORROTO.Kernel.IGroupList GetGroupsCount(NORROTO.Kernel.IGroupConditions conditions, out int maxCount)
            {
                var groups = service.GetGroupsCount(authToken, (API.GroupConditions)conditions, out maxCount);
                return new API.GroupList { m_group = groups };
            }

            /// <summary>
            /// Works like GetCorrespondents, with the total count also returned through maxCount.
            /// </summary>
            public void GetCorrespondentsCount(out NORROTO.Kernel.IGroupList listGroup, out NORROTO.Kernel.IUserList userGroup, NORROTO.Kernel.ICorrespondentConditions conditions, out int maxCount)
            {
                API.User[] users;
                API.Group[] groups = service.GetCorrespondentsCount(authToken, (API.CorrespondentConditions)conditions, out users, out maxCount);
                listGroup = new API.GroupList { m_group = groups };
                userGroup = new API.UserList { m_Users = users };
            }

            /// <summary>
            /// Sends a copy of the client's fields. A null or empty id from the service means
            /// failure: the method returns false and client.id_Client is left untouched. Otherwise
            /// the new id is stored on the caller's object.
            /// </summary>
            public Boolean AddClient(NORROTO.Kernel.IClientFields client)
            {
                string id_Client = service.AddClient(authToken, new API.ClientFields(client));
                if (string.IsNullOrEmpty(id_Client))
                {
                    return false;
                }

                client.id_Client = id_Client;
                return true;
            }

            public Boolean DeleteClient(string id_Client)
            {
                return service.DeleteClient(authToken, id_Client);
            }

            public Boolean ChangeClientFields(NORROTO.Kernel.IClientFields client)
            {
                return service.ChangeClientFields(authToken, new API.ClientFields(client));
            }

            public Boolean AddUser(NORROTO.Kernel.IUserFields usr)
            {
                string id_User = service.AddUser(authToken, new API.UserFields(usr));
                if (string.IsNullOrEmpty(id_User))
                {
                    return false;
                }
                usr.id_User = id_User;
                return true;
            }

            /// <summary>
            /// Sends no session token, so this call also works on a session built by
            /// GetAnonimSession. The service's byte array result is returned unchanged.
            /// </summary>
            public byte[] AddClientUserAndCreateCertificate(NORROTO.Kernel.IClientFields client, NORROTO.Kernel.IUserFields user)
            {
                return service.AddClientUserAndCreateCertificate(new API.ClientFields(client), new API.UserFields(user));
            }

            /// <summary>
            /// Like AddClientUserAndCreateCertificate, with a profile name passed through. It also
            /// sends no token.
            /// </summary>
            public byte[] AddClientUserAndCreateCertificateProfile(NORROTO.Kernel.IClientFields client, NORROTO.Kernel.IUserFields user, string profile)
            {
                return service.AddClientUserAndCreateCertificateProfile(new API.ClientFields(client), new API.UserFields(user), profile);
            }

            /// <summary>
            /// Unlike the two methods above, this one sends the session token.
            /// </summary>
            public NORROTO.Kernel.IUserRegistrationInfo AddUserAndCreateCertificateRaw(NORROTO.Kernel.IUserFields user)
            {
                return service.AddUserAndCreateCertificateRaw(authToken, new API.UserFields(user));
            }

            public Boolean DeleteUser(string id_Client, string id_User)
            {
                return service.DeleteUser(authToken, id_Client, id_User);
            }

            public Boolean ChangeUserFields(Boolean adminMode, NORROTO.Kernel.IUserFields usr)
            {
                return service.ChangeUserFields(authToken, adminMode, new API.UserFields(usr));
            }

            /// <summary>
            /// The certificate is sent as raw bytes. The Kernel-level certificate methods send the
            /// same bytes as a base64 string instead.
            /// </summary>
            public Boolean AddUserCertificate(string id_Client, string id_User, System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            {
                return service.AddUserCertificate(authToken, id_Client, id_User, cert.RawData);
            }

            public NORROTO.Kernel.ICertificateList GetAllUserCertificates(string id_Client, string id_User)
            {
                var certs = service.GetAllUserCertificates(authToken, id_Client, id_User);
                return new API.CertificateList { m_Certificates = certs };
            }

            public Boolean SetActiveUserCertificate(string id_Client, string id_User, System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            {
                return service.SetActiveUserCertificate(authToken, id_Client, id_User, cert.RawData);
            }

            public Boolean DeleteUserCertificate(string id_Client, string id_User, System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            {
                return service.DeleteUserCertificate(authToken, id_Client, id_User, cert.RawData);
            }

            public Boolean CheckCertificateForSignSTO(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            {
                return service.CheckCertificateForSignSTO(authToken, cert.RawData);
            }

            public Boolean SetSTOCertificateManager(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            {
                return service.SetSTOCertificateManager(authToken, cert.RawData);
            }

            /// <summary>
            /// Same pattern as AddClient: a null or empty id returns false; otherwise g.id_Group
            /// receives the new id.
            /// </summary>
            public Boolean AddUserGroup(NORROTO.Kernel.IGroup g)
            {
                string id_Group = service.AddUserGroup(authToken, new API.Group(g));
                if (string.IsNullOrEmpty(id_Group))
                {
                    return false;
                }
                g.id_Group = id_Group;
                return true;
            }

            public Boolean DeleteUserGroup(string id_Client, string id_Group)
            {
                return service.DeleteUserGroup(authToken, id_Client, id_Group);
            }

            public Boolean ChangeUserGroup(NORROTO.Kernel.IGroup g)
            {
                return service.ChangeUserGroup(authToken, new API.Group(g));
            }

            public Boolean SetUserGroups(string id_Client, string id_User, string[] id_Groups)
            {
                return service.SetUserGroups(authToken, id_Client, id_User, id_Groups);
            }

            /// <summary>
            /// Follows the AddClient pattern: the new group id is written to group.id_Group only
            /// when the service returns a non-empty id.
            /// </summary>
            public Boolean AddMessageGroup(NORROTO.Kernel.IMessageGroup group)
            {
                string id_Group = service.AddMessageGroup(authToken, new API.MessageGroup(group));
                if (string.IsNullOrEmpty(id_Group))
                {
                    return false;
                }
                group.id_Group = id_Group;
                return true;
            }

            public Boolean DeleteMessageGroup(string id_User, string id_Group)
            {
                return service.DeleteMessageGroup(authToken, id_User, id_Group);
            }

            public Boolean ChangeMessageGroup(NORROTO.Kernel.IMessageGroup group)
            {
                return service.ChangeMessageGroup(authToken, new API.MessageGroup(group));
            }

            public Boolean AddMessageToGroup(string id_User, string id_Message, string id_Group)
            {
                return service.AddMessageToGroup(authToken, id_User, id_Message, id_Group);
            }

            public Boolean RemoveMessageFromGroup(string id_User, string id_Message, string id_Group)
            {
                return service.RemoveMessageFromGroup(authToken, id_User, id_Message, id_Group);
            }

            public NORROTO.Kernel.IMessageGroupList GetMessageGroups(string id_User)
            {
                var groups = service.GetMessageGroups(authToken, id_User);
                return new API.MessageGroupList { m_group = groups };
            }

            /// <summary>
            /// Same rule as AddMessageGroup: false on a null or empty id, otherwise the id is
            /// written back into group.
            /// </summary>
            public Boolean AddContragentGroup(NORROTO.Kernel.IContragentGroup group)
            {
                string id_Group = service.AddContragentGroup(authToken, new API.ContragentGroup(group));
                if (string.IsNullOrEmpty(id_Group))
                {
                    return false;
                }
                group.id_Group = id_Group;
                return true;
            }

            public Boolean DeleteContragentGroup(string id_User, string id_Group)
            {
                return service.DeleteContragentGroup(authToken, id_User, id_Group);
            }

            public Boolean ChangeContragentGroup(NORROTO.Kernel.IContragentGroup group)
            {
                return service.ChangeContragentGroup(authToken, new API.ContragentGroup(group));
            }

            public Boolean AddContragentToGroup(string id_User, string id_Client, string id_Group)
            {
                return service.AddContragentToGroup(authToken, id_User, id_Client, id_Group);
            }

            public Boolean RemoveContragentFromGroup(string id_User, string id_Client, string id_Group)
            {
                return service.RemoveContragentFromGroup(authToken, id_User, id_Client, id_Group);
            }

            public NORROTO.Kernel.IContragentGroupList GetContragentGroups(string id_User)
            {
                var groups = service.GetContragentGroups(authToken, id_User);
                return new API.ContragentGroupList { m_group = groups };
            }

            /// <summary>
            /// The address is copied into a new API.Address before sending, so later changes to the
            /// caller's object do not affect what was sent.
            /// </summary>
            public Boolean StoreContragentAddress(string id_Client, NORROTO.Kernel.IAddress address)
            {
                return service.StoreContragentAddress(authToken, id_Client, new API.Address(address));
            }

            public Boolean ClearContragentAddress(string id_Client, string id_Address)
            {
                return service.ClearContragentAddress(authToken, id_Client, id_Address);
            }

            public String[] GetIdMessagesForGroup(string id_User, string id_MessageGroup)
            {
                return service.GetIdMessagesForGroup(authToken, id_User, id_MessageGroup);
            }

            public String[] GetIdClientsForGroup(string id_User, string id_ContragentGroup)
            {
                return service.GetIdClientsForGroup(authToken, id_User, id_ContragentGroup);
            }

            /// <summary>
            /// Flattens the block info into three separate arguments: isBlocked, BlockReason and
            /// id_Blocker.
            /// </summary>
            public void SetUserBlocked(string id_Client, string id_User, NORROTO.Kernel.IBlockInfo b)
            {
                service.SetUserBlocked(authToken, id_Client, id_User, b.isBlocked, b.BlockReason, b.id_Blocker);
            }

            public void SetClientBlocked(string id_Client, NORROTO.Kernel.IBlockInfo b)
            {
                service.SetClientBlocked(authToken, id_Client, b.isBlocked, b.BlockReason, b.id_Blocker);
            }

            /// <summary>
            /// Session-scoped log query with this session's token; the Kernel overload sends null
            /// instead. cond must come from CreateLogQueryConditions.
            /// </summary>
            public NORROTO.Kernel.ILogRecordList GetLogRecords(NORROTO.Kernel.ILogQueryConditions cond)
            {
                var records = service.GetLogRecords(authToken, (API.LogQueryConditions)cond);
                return new API.LogRecordList { m_Records = records };
            }

            public NORROTO.Kernel.ILogRecordList GetLogRecordsCount(NORROTO.Kernel.ILogQueryConditions cond, out int maxCount)
            {
                var records = service.GetLogRecordsCount(authToken, (API.LogQueryConditions)cond, out maxCount);
                return new API.LogRecordList { m_Records = records };
            }

            public NORROTO.Kernel.ILogQueryConditions CreateLogQueryConditions()
            {
                return new API.LogQueryConditions();
            }

            public void StoreNoteForMessage(string id_User, string id_Message, string note)
            {
                service.StoreNoteForMessage(authToken, id_User, id_Message, note);
            }

            public void StoreNoteForClient(string id_ClientNoter, string id_Client, string note)
            {
                service.StoreNoteForClient(authToken, id_ClientNoter, id_Client, note);
            }

            /// <summary>
            /// Uploads one piece of an attachment. AttachmentNumber and Position from the portion
            /// tell the service where these bytes belong.
            /// </summary>
            public Boolean PostMessageAttachmentPart(string id_User, string id_Message, NORROTO.Kernel.IAttachmentPortion part)
            {
                return service.PostMessageAttachmentPart(authToken, id_User, id_Message, part.AttachmentNumber, part.Position, part.Content);
            }

            public Boolean CancelPostMessage(string id_User, string id_Message)
            {
                return service.CancelPostMessage(authToken, id_User, id_Message);
            }

            public Boolean ActivateWorkflow(string id_User, string id_Workflow)
            {
                return service.ActivateWorkflow(authToken, id_User, id_Workflow);
            }

            public Boolean ConfirmPostMessage(string id_User, string id_Message)
            {
                return service.ConfirmPostMessage(authToken, id_User, id_Message);
            }

            /// <summary>
            /// Unlike most list methods here, a null array from the service yields null, not a
            /// wrapper. Callers must check for null.
            /// </summary>
            public NORROTO.Kernel.IReceivedAttachmentList GetReceivedAttachments(string id_User, string id_Message)
            {
                var atts = service.GetReceivedAttachments(authToken, id_User, id_Message);
                if (atts != null)
                {
                    return new API.ReceivedAttachmentList { m_Attachments = atts };
                }
                else
                {
                    return null;
                }
            }

            public Boolean SetGroupUsers(string id_Client, string id_Group, string[] id_Users)
            {
                return service.SetGroupUsers(authToken, id_Client, id_Group, id_Users);
            }

            public void ArchiveMessage(string id_User, string id_Message, Boolean isArchived)
            {
                service.ArchiveMessage(authToken, id_User, id_Message, isArchived);
            }

            /// <summary>
            /// Works like SetUserBlocked, but also passes BlockType.
            /// </summary>
            public void SetMessageBlocked(string id_Message, NORROTO.Kernel.IBlockMessageInfo info)
            {
                service.SetMessageBlocked(authToken, id_Message, info.isBlocked, info.BlockReason, info.id_Blocker, info.BlockType);
            }

            public void ApplyBlockMessages(string id_User, string ProfileName, Int32 TimeServerDiffClient)
            {
                service.ApplyBlockMessages(authToken, id_User, ProfileName, TimeServerDiffClient);
            }

            public Boolean ApplySystemProfileToUser(string id_User, string ProfileName)
            {
                return service.ApplySystemProfileToUser(authToken, id_User, ProfileName);
            }

            /// <summary>
            /// Wraps the returned services in API.ServiceArray. conditions must come from
            /// CreateServiceConditions.
            /// </summary>
            public NORROTO.Kernel.IServiceList GetServices(NORROTO.Kernel.IServiceConditions conditions)
            {
                var servs = service.GetServices(authToken, (API.ServiceConditions)conditions);
                return new API.ServiceArray { m_Services = servs };
            }

            public NORROTO.Kernel.IServiceDetails GetServiceDetails(string id_Service)
            {
                return service.GetServiceDetails(authToken, id_Service);
            }

            /// <summary>
            /// Follows the AddClient pattern: on a non-empty id, s.id_Service receives it and the
            /// method returns true.
            /// </summary>
            public Boolean AddService(NORROTO.Kernel.IServiceDetails s)
            {
                var new_serv = new API.ServiceDetails(s);
                string id_Service = service.AddService(authToken, new_serv);
                if (string.IsNullOrEmpty(id_Service))
                {
                    return false;
                }
                s.id_Service = id_Service;
                return true;
            }

            public void SetServiceBlocked(string id_Client, string id_Service, NORROTO.Kernel.IBlockInfo b)
            {
                service.SetServiceBlocked(authToken, id_Client, id_Service, b.isBlocked, b.BlockReason, b.id_Blocker);
            }

            public Boolean SetServiceExtraTables(string id_Service, string[] id_ExtraTables)
            {
                return service.SetServiceExtraTables(authToken, id_Service, id_ExtraTables);
            }


            public Boolean ChangeService(NORROTO.Kernel.IServiceDetails s)
            {
                return service.ChangeService(authToken, new API.ServiceDetails(s));
            }

            public Boolean RemoveService(string id_Client, string id_Service)
            {
                return service.RemoveService(authToken, id_Client, id_Service);
            }

            public NORROTO.Kernel.IServiceConditions CreateServiceConditions()
            {
                return new API.ServiceConditions();
            }

            /// <summary>
            /// Copies six fields of each contract into a new API.ServiceContract: both dates,
            /// id_ClientSender, id_Service, isBlocked and isMultiPostReport. No other contract
            /// properties are sent.
            /// </summary>
            public Boolean SetContractsForClient(string id_Client, string id_Actor, NORROTO.Kernel.IServiceContracts contracts, string Reason)
            {
                // Count() enumerates the contracts once and the foreach enumerates them again, so
                // both passes must yield the same number of items.
                int count = contracts.Count();
                var api_contracts = new API.ServiceContract[count];
                var i = 0;
                foreach (var c in contracts)
                {
                    API.ServiceContract sc = new API.ServiceContract();
                    sc.DateFinish = c.DateFinish;
                    sc.DateStart = c.DateStart;
                    sc.id_ClientSender = c.id_ClientSender;
                    sc.id_Service = c.id_Service;
                    sc.isBlocked = c.isBlocked;
                    sc.isMultiPostReport = c.isMultiPostReport;
                    api_contracts[i] = sc;
                    i++;
                }
                return service.SetContractsForClient(authToken, id_Client, id_Actor, api_contracts, Reason);
            }

            public NORROTO.Kernel.IServiceContracts GetContractsForClient(string id_Client)
            {
                var contracts = service.GetContractsForClient(authToken, id_Client);
                return new API.ServiceContractArray { m_ServiceContract = contracts };
            }

            public Boolean AddClientToAddressBook(string id_ClientViewer, string id_Client)
            {
                return service.AddClientToAddressBook(authToken, id_ClientViewer, id_Client);
            }

            public Boolean RemoveClientFromAddressBook(string id_ClientViewer, string id_Client)
            {
                return service.RemoveClientFromAddressBook(authToken, id_ClientViewer, id_Client);
            }

            /// <summary>
            /// A null sequence is sent as a null array. A non-null one is materialized with
            /// ToArray, so lazy sequences are evaluated here, once.
            /// </summary>
            public NORROTO.Kernel.IRecipientsToPostTo GetRecipientsToPostTo(IEnumerable<String> id_Users, IEnumerable<String> id_Groups)
            {
                return service.GetRecipientsToPostTo(authToken,
                                    id_Users == null ? null : id_Users.ToArray(),
                                    id_Groups == null ? null : id_Groups.ToArray()
                                    );
            }

            public String GetInfo()
            {
                return null;
            }

            public string GetSessionsInfo(string id_User)
            {
                return service.GetSessionsInfo(authToken, id_User);
            }

            public void StopUserSessions(string id_User)
            {
                service.StopUserSessions(authToken, id_User);
            }

            /// <summary>
            /// Wraps the returned table descriptions without copying them.
            /// </summary>
            public NORROTO.Extra.Description.ITableList GetAllExtraTables()
            {
                var tables = service.GetAllExtraTables(authToken);
                return new API.ExtraTableList { m_Tables = tables };
            }

            /// <summary>
            /// The row is rebuilt by PrepareRow before sending. initiator must be the API.Initiator
            /// that CreateInitiator returns.
            /// </summary>
            public string InsertExtraRow(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRow row_from)
            {
                var row = PrepareRow(row_from);
                return service.InsertExtraRow(authToken, (API.Initiator)initiator, row);
            }

            /// <summary>
            /// Copies a row into a new API.Row: id, table identity, fields and encryption data.
            /// Revision is not copied; UpdateExtraRowEncryptedData sets it afterwards. Table and
            /// Fields are optional and keep their defaults when they are null on the source.
            /// </summary>
            private API.Row PrepareRow(NORROTO.Extra.IRow row_from)
            {
                var row = new API.Row();
                row.id_Row = row_from.id_Row;
                // The table identity is copied by TableIdentity.CopyFromTo into a new API object,
                // not shared with the source row.
                if (row_from.Table != null)
                {
                    row.Table = new API.TableIdentity();
                    NORROTO.Extra.TableIdentity.CopyFromTo(row_from.Table, row.Table);
                }

                if (row_from.Fields != null)
                {
                    // Fields are sized with the LINQ Count() and filled in enumeration order, so
                    // only Name and Value are taken from each field. Example: fields A=1 and B=2
                    // become Fields[0] {A,1} and Fields[1] {B,2}.
                    row.Fields = new API.Field[row_from.Fields.Count()];
                    int i = 0;
                    foreach (var field_from in row_from.Fields)
                    {
                        API.Field field = new API.Field();
                        field.Name = field_from.Name;
                        field.Value = field_from.Value;
                        row.Fields[i] = field;
                        i++;
                    }
                }

                // These three encryption-related values are copied as they are, even when they are
                // null.
                row.EncryptedToSupplier = row_from.EncryptedToSupplier;
                row.EncryptedToClient = row_from.EncryptedToClient;
                row.id_CertificatesHash = row_from.id_CertificatesHash;
                return row;
            }

            public bool UpdateExtraRow(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRow row_from)
            {
                var row = PrepareRow(row_from);
                row.id_Row = row.id_Row;
                return service.UpdateExtraRow(authToken, (API.Initiator)initiator, row);
            }

            /// <summary>
            /// Unlike UpdateExtraRow, this also sends the source row's Revision, which PrepareRow
            /// leaves out.
            /// </summary>
            public bool UpdateExtraRowEncryptedData(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRow row_from)
            {
                var row = PrepareRow(row_from);
                row.Revision = row_from.Revision;
                return service.UpdateExtraRowEncryptedData(authToken, (API.Initiator)initiator, row);
            }

            /// <summary>
            /// row must be an API.RowIdentity, such as one from CreateRowIdentity. The cast throws
            /// for other implementations.
            /// </summary>
            public bool DeleteExtraRow(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRowIdentity row)
            {
                return service.DeleteExtraRow(authToken, (API.Initiator)initiator, (API.RowIdentity)row);
            }

            /// <summary>
            /// conditions must come from CreateExtraRowConditions. The result array is wrapped in a
            /// RowSet.
            /// </summary>
            public NORROTO.Extra.IRowSet GetExtraRows(NORROTO.Extra.IRowConditions conditions)
            {
                var records = service.GetExtraRows(authToken, (API.RowConditions)conditions);
                return new API.RowSet { m_Rows = records };
            }

            public NORROTO.Extra.IRowSet GetExtraRowsCount(NORROTO.Extra.IRowConditions conditions, out int maxCount)
            {
                var records = service.GetExtraRowsCount(authToken, (API.RowConditions)conditions, out maxCount);
                return new API.RowSet { m_Rows = records };
            }


            /// <summary>
            /// Same arguments as GetExtraRowDetails, but calls the service's GetPrevExtraRowDetails
            /// method.
            /// </summary>
            public NORROTO.Extra.IRow GetPrevExtraRowDetails(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRowIdentity row)
            {
                return service.GetPrevExtraRowDetails(authToken, (API.Initiator)initiator, (API.RowIdentity)row);
            }
            
            public NORROTO.Extra.IRow GetExtraRowDetails(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRowIdentity row)
            {
                return service.GetExtraRowDetails(authToken, (API.Initiator)initiator, (API.RowIdentity)row);
            }


            /// <summary>
            /// The service result is returned directly. table must be an API.TableIdentity, such as
            /// one from CreateTableIdentity.
            /// </summary>
            public NORROTO.Extra.Description.ITable GetExtraTableDescription(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.ITableIdentity table)
            {
                var agry_desc = service.GetExtraTableDescription(authToken, (API.Initiator)initiator, (API.TableIdentity)table);
                return agry_desc;
            }


            public NORROTO.Extra.Description.ITable GetExtraTableState(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.ITableIdentity table)
            {
                var agry_desc = service.GetExtraTableState(authToken, (API.Initiator)initiator, (API.TableIdentity)table);
                return agry_desc;
            }

            /// <summary>
            /// These Create* factories make the concrete API objects that the extra-table methods
            /// above and below cast their arguments back to. They do not read authToken, so they
            /// also work on an anonymous session.
            /// </summary>
            public NORROTO.Extra.IRowConditions CreateExtraRowConditions()
            {
                return new API.RowConditions();
            }

            public NORROTO.Extra.IIndexChunkConditions CreateIndexChunkConditions()
            {
                return new API.IndexChunkConditions();
            }

            public NORROTO.Extra.ITableIdentity CreateTableIdentity()
            {
                return new API.TableIdentity();
            }

            public NORROTO.Extra.IRow CreateRow()
            {
                return new API.Row();
            }

            public NORROTO.Extra.IRowIdentity CreateRowIdentity()
            {
                return new API.RowIdentity();
            }

            public NORROTO.Extra.IInitiator CreateInitiator()
            {
                return new API.Initiator();
            }

            /// <summary>
            /// The chunk identity is copied into a new API.IndexChunkIdentity rather than cast, so
            /// any IIndexChunkIdentity implementation is accepted.
            /// </summary>
            public NORROTO.Extra.IIndexChunk GetExtraIndexChunk(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IIndexChunkIdentity chunk)
            {
                return service.GetExtraIndexChunk(authToken, (API.Initiator)initiator, new API.IndexChunkIdentity(chunk));
            }

            public NORROTO.Extra.IIndexChunks GetExtraIndexChunks(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IIndexChunkConditions conditions)
            {
                var chunks = service.GetExtraIndexChunks(authToken, (API.Initiator)initiator, (API.IndexChunkConditions)conditions);
                return new API.IndexChunks { m_IndexChunks = chunks };
            }

            /// <summary>
            /// Builds an API change set: its parameters are copied first, then each chunk is copied
            /// into a new API.IndexChunk.
            /// </summary>
            public bool SaveExtraIndexChunks(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IIndexChangeSet cset)
            {
                var api_cset = new API.IndexChangeSet();
                NORROTO.Extra.IndexChangeSetParams.CopyFromTo(cset, api_cset);
                // With null or zero chunks, api_cset.Chunks is not assigned and keeps whatever
                // value the parameter copy left it.
                if (cset.Chunks != null && cset.Chunks.Count != 0)
                {
                    var api_chunks = new API.IndexChunk[cset.Chunks.Count];
                    var i = 0;
                    foreach (var chunk in cset.Chunks)
                    {
                        api_chunks[i] = new API.IndexChunk(chunk);
                        i++;
                    }
                    api_cset.Chunks = api_chunks;
                }
                return service.SaveExtraIndexChunks(authToken, (API.Initiator)initiator, api_cset);
            }

            /// <summary>
            /// Unlike SaveExtraIndexChunks, this casts chunk directly, so it must already be an
            /// API.IndexChunk.
            /// </summary>
            public bool UpdateExtraIndexChunk(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IIndexChunk chunk)
            {
                return service.UpdateExtraIndexChunk(authToken, (API.Initiator)initiator, (API.IndexChunk)chunk);
            }

            public NORROTO.Extra.ICertificatesToEncryptTo GetCertificatesForExtraTable(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.ITableIdentity table, bool toClient, bool toSupplier)
            {
                return service.GetCertificatesForExtraTable(authToken, (API.Initiator)initiator, (API.TableIdentity)table, toClient, toSupplier);
            }

            public bool LinkExtraTableToService(string id_ExtraTable, string id_ServiceBox)
            {
                return service.LinkExtraTableToService(authToken, id_ExtraTable, id_ServiceBox);
            }

            /// <summary>
            /// Deep-copies every row before sending, including its table identity and each field.
            /// arows.Count sizes the array, and each row's Fields must be non-null, since
            /// Fields.Count is read without a check.
            /// </summary>
            public bool ExecuteExtraRows(NORROTO.Extra.IInitiator initiator, NORROTO.Extra.IRowSet arows)
            {
                var api_arows = new API.Row[arows.Count];
                int i = 0;
                foreach (var row in arows)
                {
                    var api_row = new API.Row();
                    // Two helpers copy everything except Table and Fields. The next lines rebuild
                    // those two as new API objects, so nothing from the caller's rows is shared
                    // with the request.
                    NORROTO.Extra.Row.CopyFromToExceptTableAndFields(row, api_row);
                    NORROTO.Extra.RowIdentity.CopyFromToExceptTable(row, api_row);
                    api_row.Table = new API.TableIdentity(row.Table);
                    api_row.Fields = new API.Field[row.Fields.Count];
                    int j = 0;
                    foreach (var field in row.Fields)
                    {
                        var api_field = new API.Field();
                        NORROTO.Extra.Field.CopyFromTo(field, api_field);
                        api_row.Fields[j] = api_field;
                        j++;
                    }
                    api_arows[i] = api_row;
                    i++;
                }
                return service.ExecuteExtraRows(authToken, (API.Initiator)initiator, api_arows);
            }

            /// <summary>
            /// table must be an API.TableIdentity. The service's Int32 result is returned
            /// unchanged.
            /// </summary>
            public Int32 ClearUnnecessaryExtraRowRevisions(NORROTO.Extra.ITableIdentity table)
            {
                return service.ClearUnnecessaryExtraRowRevisions(authToken, (API.TableIdentity)table);
            }

            /// <summary>
            /// Sends no token, so this also works on an anonymous session. seconds is passed
            /// through unchanged.
            /// </summary>
            public Int32 SetAutoClearUnnecessaryExtraRowRevisionsMinPause(Int32 seconds)
            {
                return service.SetAutoClearUnnecessaryExtraRowRevisionsMinPause(seconds);
            }

            /// <summary>
            /// The try/finally pair ensures the closing log line is written even when the service
            /// call throws. The exception itself still propagates to the caller.
            /// </summary>
            public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause()
            {
                log.Debug("ResetAutoClearUnnecessaryExtraRowRevisionsMinPause {");
                try
                {
                    service.ResetAutoClearUnnecessaryExtraRowRevisionsMinPause();
                }
                finally
                {
                    log.Debug("ResetAutoClearUnnecessaryExtraRowRevisionsMinPause }");
                }
            }

            /// <summary>
            /// Wraps the returned queries in API.CustomQueries without copying them.
            /// </summary>
            public NORROTO.Kernel.ICustomQueries GetCustomQueries()
            {
                var qs = service.GetCustomQueries(authToken);
                return new API.CustomQueries { m_Queries = qs };
            }

            /// <summary>
            /// Sends the query text and wraps the service's field descriptions in a FieldDescrSet.
            /// </summary>
            public NORROTO.Extra.Description.IFieldSet PrepareCustomQueryParameters(string query)
            {
                var descr = service.PrepareCustomQueryParameters(authToken, query);
                return new API.FieldDescrSet { m_Fields = descr };
            }

            public string CheckRightsToExecuteQuery(string title, NORROTO.Kernel.IPermissions permissions)
            {
                return null;
            }

            /// <summary>
            /// The parameter row p is rebuilt by PrepareRow, just like the row in InsertExtraRow.
            /// Note that the service receives the title before the parameters and the query text
            /// last, an order that differs from this method's own parameters.
            /// </summary>
            public NORROTO.Kernel.IResultSets ExecuteCustomQuery(string title, string query, NORROTO.Extra.IRow p)
            {
                var qp = PrepareRow(p);
                var sets = service.ExecuteCustomQuery(authToken, title, qp, query);
                return new API.ResultSets { m_Results = sets };
            }

            /// <summary>
            /// id_Client is not sent; the service receives only the token and extension_key.
            /// </summary>
            public string GetClientExtensionProfile(string id_Client, string extension_key)
            {
                return service.GetClientExtensionProfile(authToken, extension_key);
            }

            /// <summary>
            /// Like GetClientExtensionProfile, id_Client is not forwarded; only extension_key and
            /// profile are sent with the token.
            /// </summary>
            public bool ChangeClientExtensionProfile(string id_Client, string extension_key, string profile)
            {
                return service.ChangeClientExtensionProfile(authToken, extension_key, profile);
            }
        }
    }

}
