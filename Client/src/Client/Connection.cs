/*
 * Wraps a NORROTO.API.Connection built over a NORROTO.WEB.Kernel and exposes its service methods
 * one to one, sending all of them except Authenticate and CreatePKCS7FileForAttachment through a
 * HandleMethodCall overload. Each overload writes an opening and a closing log marker with the
 * delegate's method name and runs the call. If the call throws, it asks
 * AttempAuthenticateAfterException whether the error signals a missing, invalid or expired token.
 * In that case AttemptAuthenticate logs in online again with the certificate stored on the inner
 * connection, and on success the same delegate is invoked one more time; otherwise the original
 * exception is rethrown. Results, ref values and out values pass straight back to the caller, and
 * the class keeps no state beyond the inner connection.
 */
using NORROTO.API;
using NORROTO.Kernel;
using NORROTO.WEB;
using GALRIRIX.Common;
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Client
{
    /// <summary>
    /// An instance owns a single inner connection for its whole lifetime and never replaces it, so
    /// the URL, proxy, certificate and token all live on that one object.
    /// </summary>
    public class Connection  
    {
        /// <summary>
        /// Builds the inner connection right away, so every property and method below can rely on
        /// connection being set.
        /// </summary>
        public Connection()
        {
            // Like every trace in this class, this line is written at error level, so it appears
            // whenever error logging is enabled.
            log.Error("create connection");
            // The kernel is always a NORROTO.WEB.Kernel here. ConnectionUrl relies on this when it
            // casts.
            connection = new NORROTO.API.Connection(new NORROTO.WEB.Kernel());
            // Forwards every progress message raised by the inner connection to this class's log
            // for the object's lifetime; nothing here ever unsubscribes.
            connection.Progress += new NORROTO.API.Connection.OnProgress(connection_Progress);
        }
        /// <summary>
        /// The inner connection that every wrapper delegates to; the properties below read its
        /// kernel, certificate, permissions and token fields directly.
        /// </summary>
        private NORROTO.API.Connection connection;
        /// <summary>
        /// Static logger shared by all instances; success messages and bracket markers also go out
        /// at error level.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Connection));

        /// <summary>
        /// Reads and writes the web service endpoint of the kernel; setting it changes where all
        /// later calls are sent, including retries after re-authentication.
        /// </summary>
        public string ConnectionUrl
        {
            get
            {
                return (connection.kernel as NORROTO.WEB.Kernel).service.Url;
            }
            set
            {
                (connection.kernel as NORROTO.WEB.Kernel).service.Url = value;
            }
        }

        /// <summary>
        /// Handler attached in the constructor; it only logs, so progress reports have no other
        /// effect on this class.
        /// </summary>
        void connection_Progress(string message)
        {
            log.Error("NORROTO.API.Connection.Progress: " + message);
        }

        /// <summary>
        /// Decides whether a failed call may be retried: true only when the exception signals a
        /// token problem and logging in again succeeds. When it returns false, callers rethrow the
        /// original exception.
        /// </summary>
        bool AttempAuthenticateAfterException(System.Reflection.MethodInfo method, Exception ex)
        {
            // A token problem is recognised by exception type or by text in the message, which
            // also catches the same condition when it arrives as another exception type that
            // carries the name or text. string.Contains is ordinal and case-sensitive, so a
            // message containing "Expired Token" would not match.
            var needAuthEx = ex is NORROTO.InvalidAuthenticationTokenException ||
                ex.Message.Contains("NORROTO.InvalidAuthenticationTokenException") ||
                ex.Message.Contains("Невалидный токен авторизации") ||
                ex is NORROTO.NeedAuthenticateAgainException ||
                ex.Message.Contains("NORROTO.NeedAuthenticateAgainException") ||
                ex.Message.Contains("expired token") ||
                ex is NORROTO.NullAuthenticationTokenException ||
                ex.Message.Contains("NORROTO.NullAuthenticationTokenException") ||
                ex.Message.Contains("Пустой токен авторизации");
            // The && short-circuits, so AttemptAuthenticate, with its logging and online login,
            // runs only for token errors. Example: a plain Exception whose message holds "expired
            // token" sets needAuthEx; if no certificate is stored, AttemptAuthenticate returns
            // false and the caller rethrows.
            if (needAuthEx && AttemptAuthenticate(method, ex))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates for calls with two or three out results, used by the matching HandleMethodCall
        /// overloads; lambdas assigned to them must declare their parameters with out explicitly.
        /// </summary>
        delegate void Func2<T2, T3>(out T2 b, out T3 c);
        delegate void Func3<T2, T3, T4>(out T2 b, out T3 c, out T4 d);
        /// <summary>
        /// Inside this class, Func with two type arguments means this ref delegate rather than
        /// System.Func&lt;T, TResult&gt;, while Func&lt;T&gt; with one argument still resolves to
        /// System.Func. The ref parameter lets a value flow in and back out across a retry.
        /// </summary>
        delegate T1 Func<T1, T2>(ref T2 b);

        /// <summary>
        /// Retry wrapper for calls without a result: one attempt, then at most one more after a
        /// successful re-authentication. The overloads below follow the same flow and differ only
        /// in how results come back.
        /// </summary>
        void HandleMethodCall(Action code)
        {
            try
            {
                log.Error(code.Method.Name + " {");
                code.Invoke();
            }
            catch (Exception ex)
            {
                // A retry runs the whole delegate again, so every step inside it repeats. An
                // exception thrown by the retry is not caught here and reaches the caller, though
                // the finally block still logs.
                if (AttempAuthenticateAfterException(code.Method, ex))
                {
                    code.Invoke();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                // Runs on success, on rethrow and when the retry fails, so opening and closing
                // markers always pair up in the log.
                log.Error(code.Method.Name + " }");
            }
        }
        /// <summary>
        /// Same flow as the Action overload; it returns the value from whichever invocation
        /// completes.
        /// </summary>
        T HandleMethodCall<T>(Func<T> code)
        {
            try
            {
                log.Error(code.Method.Name + " {");
                return code.Invoke();
            }
            catch (Exception ex)
            {
                if (AttempAuthenticateAfterException(code.Method, ex))
                {
                    return code.Invoke();
                }
                throw ex;
            }
            finally
            {
                log.Error(code.Method.Name + " }");
            }
        }
        /// <summary>
        /// ref variant: t2 is the caller's own variable, so the first attempt and the retry both
        /// read and write it directly. Anything the first attempt stored before throwing is what
        /// the retry receives.
        /// </summary>
        T1 HandleMethodCall<T1, T2>(ref T2 t2, Func<T1, T2> code)
        {
            try
            {
                log.Error(code.Method.Name + " {");
                return code.Invoke(ref t2);
            }
            catch (Exception ex)
            {
                if (AttempAuthenticateAfterException(code.Method, ex))
                {
                    return code.Invoke(ref t2);
                }
                throw ex;
            }
            finally
            {
                log.Error(code.Method.Name + " }");
            }
        }
        /// <summary>
        /// out variant for two results: if the first attempt throws, the retry assigns both outs;
        /// without a retry the exception leaves the method, so the caller never reads unassigned
        /// values.
        /// </summary>
        void HandleMethodCall<T2, T3>(out T2 t2, out T3 t3, Func2<T2, T3> code)
        {
            try
            {
                log.Error(code.Method.Name + " {");
                code.Invoke(out t2, out t3);
            }
            catch (Exception ex)
            {
                if (AttempAuthenticateAfterException(code.Method, ex))
                {
                    code.Invoke(out t2, out t3);
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                log.Error(code.Method.Name + " }");
            }
        }
        /// <summary>
        /// Three-out variant, used by GetCorrespondentsCount; it behaves like the two-out version.
        /// </summary>
        void HandleMethodCall<T2, T3, T4>(out T2 t2, out T3 t3, out T4 t4, Func3<T2, T3, T4> code)
        {
            try
            {
                log.Error(code.Method.Name + " {");
                code.Invoke(out t2, out t3, out t4);
            }
            catch (Exception ex)
            {
                if (AttempAuthenticateAfterException(code.Method, ex))
                {
                    code.Invoke(out t2, out t3, out t4);
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                log.Error(code.Method.Name + " }");
            }
        }

        /// <summary>
        /// Logs in again with the certificate already stored on the inner connection. method may be
        /// null; it is used only for the log line.
        /// </summary>
        bool AttemptAuthenticate(System.Reflection.MethodInfo method, Exception ex)
        {
            if (method != null)
            {
                log.ErrorFormat("Ошибка при вызове метода {0}", method.Name);
            }
            log.Error(ex);

            log.Error("Получаем новый токен авторизации...");
            
            // With no stored certificate there is nothing to log in with, so this returns false
            // and the caller rethrows the original exception.
            if (null == connection.m_Certificate)
            {
                log.Error("(null == connection.m_Certificate) непонятно чем авторизоваться..");
                return false;
            }

            // cancel is passed by ref because the call requires it, but its value afterwards is
            // not read; null is passed as the second argument.
            var cancel = false;
            if (Client.AuthenticateOnline(connection.m_Certificate, null, ref cancel))
            {
                log.Error("Авторизовались успешно");
                return true;
            }

            // Logs Client.exceptionClient when it is non-empty, otherwise a fixed failure message;
            // the result is false either way.
            log.Error(!string.IsNullOrEmpty(Client.exceptionClient) ?
                Client.exceptionClient
                : "Не удалось авторизоваться!");
            
            return false;
        }

        /// <summary>
        /// Exposes the inner kernel through its interface type; ConnectionUrl depends on its
        /// concrete type.
        /// </summary>
        public NORROTO.IKernel Kernel
        {
            get
            {
                return connection.kernel;
            }
        }

        public NORROTO.ITimeProvider TimeProvider
        {
            get
            {
                return connection.TimeProvider;
            }
        }

        /// <summary>
        /// These read fields of the inner connection on each access, so they return whatever it
        /// holds at the time of the call.
        /// </summary>
        public NORROTO.Kernel.IPermissions Permissions { get { return connection.m_Permissions; } }
        public X509Certificate2 Certificate { get { return connection.m_Certificate; } }
        public byte[] AuthorizedToken { get { return connection.m_AuthorizedToken; } }


        /// <summary>
        /// Each simple wrapper from here on captures its arguments in a lambda and hands it to
        /// HandleMethodCall, which adds the log markers and the single retry on token errors.
        /// </summary>
        public void RestoreBackup(string name)
        {
            HandleMethodCall(() => { connection.RestoreBackup(name); });
        }

        public void UseTestTimer()
        {
            HandleMethodCall(() => { connection.UseTestTimer(); });
        }

        public void SetTestTime(DateTime dt)
        {
            HandleMethodCall(() => { connection.SetTestTime(dt); });
        }

        public void SetProxy(IWebProxy proxy)
        {
            // Proxy and processor changes go to the kernel directly but still pass through the
            // retry wrapper.
            HandleMethodCall(() => { connection.kernel.SetProxy(proxy); });
        }
        public void ClearProcessor()
        {
            HandleMethodCall(() => { connection.kernel.ClearProcessor(); });
        }

        /// <summary>
        /// Called directly rather than through HandleMethodCall, so a token error here does not
        /// trigger another login attempt, and exceptions from the inner Authenticate propagate
        /// after the closing log line.
        /// </summary>
        public bool Authenticate(X509Certificate2 cert)
        {
            log.Error("Authenticate {");
            try
            {
                if (connection.Authenticate(cert))
                {
                    return true;
                }
                else
                {
                    // Only the false result gets this extra log line; exceptions skip it and go
                    // straight to the finally block.
                    log.Error("!NORROTO.API.Connection.Authenticate");
                }
                return false;
            }
            finally
            {
                log.Error("Authenticate }");
            }
        }

        public string WhoAmI()
        {
            // Identity queries are returned exactly as the inner connection gives them, with no
            // checking or conversion here.
            return HandleMethodCall(() => { return connection.WhoAmI(); });
        }

        public IUser WhereAmI()
        {
            return HandleMethodCall(() => { return connection.WhereAmI(); });
        }

        public X509Certificate2 WhoAmICertificate()
        {
            return HandleMethodCall(() => { return connection.WhoAmICertificate(); });
        }

        public void GetCorrespondentsCount(out IGroupList listGroup, out IUserList userGroup, string pattern, int pos, int count, out int maxCount)
        {
            // pattern, pos and count are captured by the lambda, while its three out parameters go
            // through Func3, so listGroup, userGroup and maxCount are set by whichever attempt
            // succeeds.
            HandleMethodCall(out listGroup, out userGroup, out maxCount, 
               (out IGroupList g, out IUserList u, out int mxc) => connection.GetCorrespondentsCount(out g, out u,  pattern, pos, count, out mxc));
        }

        public IClientList GetContragentInFolderCount(string id_ContragentGroup, int pos, int count, out int maxCount)
        {
            // maxCount must be assigned before it can be passed by ref, hence the zero; the lambda
            // then passes that ref slot as the out argument, so the inner call overwrites it.
            // GetClientsCount, GetUsersCount and GetMessagesToSynchronizeCount use the same
            // pattern.
            maxCount = 0;
            return HandleMethodCall(ref maxCount,
               (ref int mxc) => connection.GetContragentInFolderCount(id_ContragentGroup, pos, count, out mxc));
        }   

        public bool AddClientToAddressBook(string id_Client)
        {
            return HandleMethodCall(() => { return connection.AddClientToAddressBook(id_Client); });
        }
        public IClientConditions CreateClientConditions()
        {
            return HandleMethodCall(() => { return connection.CreateClientConditions(); });
        }
        public IClientList GetClients(IClientConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetClients(conditions); });
        }
        /// <summary>
        /// conditions is captured, so a retry reuses the same conditions object, together with any
        /// state the first attempt left on it.
        /// </summary>
        public IClientList GetClientsCount(IClientConditions conditions, out int maxCount)
        {
            maxCount = 0;
            return HandleMethodCall(ref maxCount,
               (ref int mxc) => connection.GetClientsCount(conditions, out mxc));
        }
        public IClientDetails GetClientDetails(string id_Client)
        {
            return HandleMethodCall(() => { return connection.GetClientDetails(id_Client); });
        }
        /// <summary>
        /// dt is forwarded unchanged; what comes back when nothing has changed is decided by the
        /// inner connection, not here.
        /// </summary>
        public IClientDetails GetClientDetailsIfChangedSince(string id_Client, DateTime dt)
        {
            return HandleMethodCall(() => { return connection.GetClientDetailsIfChangedSince(id_Client, dt); });
        }
        public bool ChangeClientFields(IClientFields client)
        {
            return HandleMethodCall(() => { return connection.ChangeClientFields(client); });
        }
        public bool ChangeClientFieldsDiadoc(IClientFields client)
        {
            return HandleMethodCall(() => { return connection.ChangeClientFieldsDiadoc(client); });
        }
        public bool StoreContragentAddress(string id_Client, IAddress address)
        {
            return HandleMethodCall(() => { return connection.StoreContragentAddress(id_Client, address); });
        }
        public bool ClearContragentAddress(string id_Client, string id_Address)
        {
            return HandleMethodCall(() => { return connection.ClearContragentAddress(id_Client, id_Address); });
        }
        public void StoreNoteForClient(string id_ClientNoter, string id_Client, string note)
        {
            HandleMethodCall(() => { connection.StoreNoteForClient(id_ClientNoter, id_Client, note); });
        }
        public IUserConditions CreateUserConditions()
        {
            return HandleMethodCall(() => { return connection.CreateUserConditions(); });
        }
        public IUserList GetUsers(IUserConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetUsers(conditions); });
        }
        public IUserList GetUsersCount(IUserConditions conditions, out int maxCount)
        {
            maxCount = 0;
            return HandleMethodCall(ref maxCount,
               (ref int mxc) => connection.GetUsersCount(conditions, out mxc));
        }
        public IUserDetails GetUserDetails(string id_user)
        {
            return HandleMethodCall(() => { return connection.GetUserDetails(id_user); });
        }
        public IUserDetails GetUserDetailsIfChangedSince(string id_user, DateTime dt)
        {
            return HandleMethodCall(() => { return connection.GetUserDetailsIfChangedSince(id_user, dt); });
        }
        /// <summary>
        /// adminMode is passed on as given; this layer makes no permission check of its own.
        /// </summary>
        public bool ChangeUserFields(bool adminMode, IUserFields usr)
        {
            return HandleMethodCall(() => { return connection.ChangeUserFields(adminMode, usr); });
        }
        public bool AddUserGroup(IGroup g)
        {
            return HandleMethodCall(() => { return connection.AddUserGroup(g); });
        }
        public bool ChangeUserGroup(IGroup g)
        {
            return HandleMethodCall(() => { return connection.ChangeUserGroup(g); });
        }
        public bool DeleteUserGroup(string id_Client, string id_Group)
        {
            return HandleMethodCall(() => { return connection.DeleteUserGroup(id_Client, id_Group); });
        }
        public bool SetUserGroups(string id_Client, string id_User, string[] id_Groups)
        {
            return HandleMethodCall(() => { return connection.SetUserGroups(id_Client, id_User, id_Groups); });
        }

        public IServiceContracts GetContractsForClient(string id_Client)
        {
            return HandleMethodCall(() => { return connection.GetContractsForClient(id_Client); });
        }
        public bool SetContractsForClient(string id_Client, string id_Actor, IServiceContracts contracts, string Reason)
        {
            return HandleMethodCall(() => { return connection.SetContractsForClient(id_Client, id_Actor, contracts, Reason); });
        }
        
        public IGroupConditions CreateGroupConditions()
        {
            return HandleMethodCall(() => { return connection.CreateGroupConditions(); });
        }
        public IGroupList GetGroups(IGroupConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetGroups(conditions); });
        }
        public IGroupList GetGroups(string id_Group)
        {
            return HandleMethodCall(() => { return connection.GetGroups(id_Group); });
        }
        public bool SetGroupUsers(string id_Client, string id_Group, string[] id_Users)
        {
            return HandleMethodCall(() => { return connection.SetGroupUsers(id_Client, id_Group, id_Users); });
        }
        public IRecipientsToPostTo GetRecipientsToPostTo(IMessage msg)
        {
            return HandleMethodCall(() => { return connection.GetRecipientsToPostTo(msg); });
        }
        public bool CancelPostMessage(string id_Message)
        {
            return HandleMethodCall(() => { return connection.CancelPostMessage(id_Message); });
        }
        public bool ConfirmPostMessage(string id_Message)
        {
            return HandleMethodCall(() => { return connection.ConfirmPostMessage(id_Message); });
        }
        public bool ConfirmPostMessage(string id_User, string id_Message)
        {
            return HandleMethodCall(() => { return connection.ConfirmPostMessage(id_User, id_Message); });
        }
        public string PrepMessage(MessageDetails msg, bool EncryptMessageFields)
        {
            return HandleMethodCall(() => { return connection.PrepMessage(msg, EncryptMessageFields); });
        }
        /// <summary>Signs and encrypts the attachment into the message folder (no call to the service).</summary>
        public void CreatePKCS7FileForAttachment(X509Certificate2 certFrom, X509Certificate2Collection certsTo, string dir, AbsAttachment attachment)
        {
            // Not wrapped, so a token error thrown here is not retried and this class writes no
            // log markers for the call.
            connection.CreatePKCS7FileForAttachment(certFrom, certsTo, dir, attachment);
        }
        /// <summary>
        /// Post is retried after a token refresh like any other call, so the inner Post can be
        /// invoked twice for one call here.
        /// </summary>
        public bool Post(IMessageDetails msg)
        {
            return HandleMethodCall(() => { return connection.Post(msg); });
        }
        public void StoreNoteForMessage(string id_Message, string note)
        {
            HandleMethodCall(() => { connection.StoreNoteForMessage(id_Message, note); });
        }
        public bool PostMessageAttachmentPart(string id_User, string id_Message, IAttachmentPortion part)
        {
            return HandleMethodCall(() => { return connection.PostMessageAttachmentPart(id_User, id_Message, part); });
        }
        /// <summary>
        /// Position and PortionSize are forwarded unchanged; a retry asks for the same portion at
        /// the same position again.
        /// </summary>
        public void SaveAttachmentPart(string id_Message, int num, string dstPathOnClient, long Position, int PortionSize)
        {
            HandleMethodCall(() => { connection.SaveAttachmentPart(id_Message, num, dstPathOnClient, Position, PortionSize); });
        }
        
        public IMessageSignatureList PrepSignaturesForMessage(IMessageDetails msg, string pathAttachments, int[] attachment_numbers, byte[] rawData)
        {
            return HandleMethodCall(() => { return connection.PrepSignaturesForMessage(msg, pathAttachments, attachment_numbers, rawData); });
        }
        /// <summary>
        /// slist travels in and out by ref through the ref overload; the two
        /// PostSignaturesForMessage overloads differ only in whether rawData is passed on.
        /// </summary>
        public bool PostSignaturesForMessage(IMessageDetails msg, string pathAttachments, int[] attachment_numbers, ref IMessageSignatureList slist)
        {
            return HandleMethodCall(ref slist,
               (ref IMessageSignatureList slst) =>
                   connection.PostSignaturesForMessage(msg, pathAttachments, attachment_numbers, ref slst));
        }
        public bool PostSignaturesForMessage(IMessageDetails msg, string pathAttachments, int[] attachment_numbers, byte[] rawData, ref IMessageSignatureList slist)
        {
            return HandleMethodCall(ref slist,
               (ref IMessageSignatureList slst) =>
                   connection.PostSignaturesForMessage(msg, pathAttachments, attachment_numbers, rawData, ref slst));
        }
        public bool PostSignaturesForMessageAndReply(IMessageSignatureList signatures, IMessageDetails reply)
        {
            return HandleMethodCall(() => { return connection.PostSignaturesForMessageAndReply(signatures, reply); });
        }

        /// <summary>
        /// signature is updated in place through the ref overload; after the call the caller's
        /// variable holds what the last attempt left in it.
        /// </summary>
        public bool PostSignature(IServiceDocDetails sdoc, ref ISignature signature)
        {
            return HandleMethodCall(ref signature,
               (ref ISignature sign) =>
                   connection.PostSignature(sdoc, ref sign));
        }
        public bool PostDiadocSignature(IServiceDocDetails sdoc, byte[] rawData, ref ISignature signature)
        {
            return HandleMethodCall(ref signature,
               (ref ISignature sign) =>
                   connection.PostDiadocSignature(sdoc, rawData, ref sign));
        }
        
        public IMessageConditions CreateMessageConditions()
        {
            return HandleMethodCall(() => { return connection.CreateMessageConditions(); });
        }
        public IMessageList GetMessages(IMessageConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetMessages(conditions); });
        }
        public IMessageList GetMessageInfoToSynchronize(string id_Message, DateTime dt, int count, int position)
        {
            return HandleMethodCall(() => { return connection.GetMessageInfoToSynchronize(id_Message, dt, count, position); });
        }
        public IMessageDetails GetMessageDetails(string id_message)
        {
            return HandleMethodCall(() => { return connection.GetMessageDetails(id_message); });
        }
        public IMessageList GetMessagesToSynchronizeCount(DateTime dt, int count, int position, out int maxCount)
        {
            maxCount = 0;
            return HandleMethodCall(ref maxCount,
               (ref int mxc) => connection.GetMessagesToSynchronizeCount(dt, count, position, out mxc));
        }
        /// <summary>
        /// Wrappers with no return value use the Action overload, so the caller sees only success
        /// or an exception.
        /// </summary>
        public void ArchiveMessage(string id_Message, bool isArchived)
        {
            HandleMethodCall(() => { connection.ArchiveMessage(id_Message, isArchived); });
        }
        public IReceivedAttachmentList GetReceivedAttachments(string id_User, string id_Message)
        {
            return HandleMethodCall(() => { return connection.GetReceivedAttachments(id_User, id_Message); });
        }
        public X509Certificate2Collection GetRecipientCertificateCollection(IMessageDetails msg)
        {
            return HandleMethodCall(() => { return connection.GetRecipientCertificateCollection(msg); });
        }
        public ICertificateList GetAllUserCertificates(string id_Client, string id_User)
        {
            return HandleMethodCall(() => { return connection.GetAllUserCertificates(id_Client, id_User); });
        }
        public bool AddService(IServiceDetails service)
        {
            return HandleMethodCall(() => { return connection.AddService(service); });
        }
        public bool RemoveService(string id_Client, string id_Service)
        {
            return HandleMethodCall(() => { return connection.RemoveService(id_Client, id_Service); });
        }
        public IServiceDetails GetServiceDetails(string id_Service)
        {
            return HandleMethodCall(() => { return connection.GetServiceDetails(id_Service); });
        }
        public bool ChangeService(IServiceDetails service)
        {
            return HandleMethodCall(() => { return connection.ChangeService(service); });
        }
        public IServiceConditions CreateServiceConditions()
        {
            return HandleMethodCall(() => { return connection.CreateServiceConditions(); });
        }
        public IServiceList GetServices(IServiceConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetServices(conditions); });
        }
        public IServiceDocConditions CreateServiceDocConditions()
        {
            return HandleMethodCall(() => { return connection.CreateServiceDocConditions(); });
        }
        public IServiceDocList GetServiceDocs(IServiceDocConditions conditions)
        {
            return HandleMethodCall(() => { return connection.GetServiceDocs(conditions); });
        }
        public IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc)
        {
            return HandleMethodCall(() => { return connection.GetServiceDocDetails(id_ServiceDoc); });
        }
        public IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc, string id_User)
        {
            return HandleMethodCall(() => { return connection.GetServiceDocDetails(id_ServiceDoc, id_User); });
        }
        /// <summary>
        /// The arrays are captured by reference, so a retry sends the same array instances,
        /// including any changes made to them in between.
        /// </summary>
        public bool StoreDiadocDataForServiceDoc(string id_ServiceDoc, string id_Diadoc, string[] id_DiadocSignatures, string[] id_Signers)
        {
            return HandleMethodCall(() => { return connection.StoreDiadocDataForServiceDoc(id_ServiceDoc, id_Diadoc, id_DiadocSignatures, id_Signers); });
        }
        public bool StoreDiadocData(string id_Message, string id_DiadocMessage
            , string status, string[] id_DiadocAttachments, string[] id_DiadocSignatures, DateTime[] signatureDates)
        {
            return HandleMethodCall(() => { return connection.StoreDiadocData(id_Message, id_DiadocMessage, status, id_DiadocAttachments, id_DiadocSignatures, signatureDates); });
        }
        /// <summary>
        /// The group lookups at the end return the inner results directly and get the same single
        /// retry on token errors.
        /// </summary>
        public IMessageGroupList GetMessageGroups(string id_User)
        {
            return HandleMethodCall(() => { return connection.GetMessageGroups(id_User); });
        }
        public string[] GetIdMessagesForGroup(string id_User, string id_MessageGroup)
        {
            return HandleMethodCall(() => { return connection.GetIdMessagesForGroup(id_User, id_MessageGroup); });
        }
        public IContragentGroupList GetContragentGroups(string id_User)
        {
            return HandleMethodCall(() => { return connection.GetContragentGroups(id_User); });
        }
        public string[] GetIdClientsForGroup(string id_User, string id_ContragentGroup)
        {
            return HandleMethodCall(() => { return connection.GetIdClientsForGroup(id_User, id_ContragentGroup); });
        }
    }
}
