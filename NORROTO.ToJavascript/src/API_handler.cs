/*
 * Exposes a COM-visible facade in which nearly every public method forwards to an underlying API
 * object through HandleApiMethodCall. That wrapper writes entry and exit debug lines named after
 * the calling method, and it logs any exception with system details before rethrowing it. Until
 * SetServiceApiUrl runs, calls go to a private API created on first use. Afterwards they go to an
 * ApiInstance shared by all handlers bound to the same URL string. A static dictionary guarded by
 * a named mutex tracks those instances, with a use count that binding raises and Dispose lowers;
 * the API is disposed when the count reaches zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Xps;

using log4net;
using System.Security.Cryptography.Pkcs;
using System.Collections;
using System.Security.Cryptography;
using NORROTO.ActiveX;
using NORROTO.Extra;
using WEB.Client;
using ImageMagick;
using System.Security.Principal;
using System.Xml.XPath;
using System.Windows.Controls.Primitives;

namespace NORROTO.ToJavascript
{
    /// <summary>
    /// These attributes fix the COM class identity and ProgId. With ClassInterfaceType.None, COM
    /// clients reach the members only through Interface, which is the default interface, and not
    /// through a generated class interface.
    /// </summary>
    [Guid("58b7db08-f5d3-4ceb-984f-9b1b25b583be")]
    [ProgId("NORROTO.ToJavascript.API.2")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interface))]
    public class API_handler : Interface, IDisposable
    {
        /// <summary>
        /// Holds the shared instance for the bound URL. It is null until SetServiceApiUrl succeeds
        /// and null again after Dispose. Whether it is null decides whether calls go to the shared
        /// API or to the fallback below.
        /// </summary>
        private ApiInstance parent_api_instance;
        /// <summary>
        /// Fallback API for a handler that has no URL. parent_api creates it lazily, and it is
        /// never put in api_for_url, so no other handler shares it.
        /// </summary>
        private API withoutServiceUrlApi;

        /// <summary>
        /// Reads and writes the handler on whatever parent_api resolves to at that moment. A value
        /// set before SetServiceApiUrl lands on the fallback API and is not seen once the handler
        /// is bound. A value set after binding is set on the API object that every handler with the
        /// same URL uses.
        /// </summary>
        public object OnEvent
        {
            get
            {
                return parent_api.OnEvent;
            }
            set
            {
                parent_api.OnEvent = value;
            }
        }

        /// <summary>
        /// Picks the target of each forwarded call: the shared API when the handler is bound,
        /// otherwise the fallback, which is created on first access. Reading this property while
        /// unbound is therefore enough to create an API object.
        /// </summary>
        Interface parent_api
        {
            get
            {
                if (parent_api_instance != null)
                {
                    return parent_api_instance.api;
                }
                else
                {
                    if (withoutServiceUrlApi == null) withoutServiceUrlApi = new API();
                    return withoutServiceUrlApi;
                }
            }
        }

        /// <summary>
        /// Maps the exact URL string to its shared instance. Keys compare ordinally, so two URLs
        /// that differ only in letter case or a trailing slash get separate instances. In this code
        /// the map is read and changed only inside CallLockedApiForUlrMutexIf.
        /// </summary>
        static Dictionary<string, ApiInstance> api_for_url = new Dictionary<string, ApiInstance>();
        /// <summary>
        /// Named OS mutex, created unowned. Because it is named, any process that opens the same
        /// name contends for it, not only threads in this one. The name below is a compile-time
        /// constant, so it is ready even though it is declared after this initializer.
        /// </summary>
        private static Mutex m_ApiForUlrMutex = new Mutex(false, txtApiForUlrMutexName);
        const string txtApiForUlrMutexName = "NORROTO.ApiForUrl";

        /// <summary>
        /// Runs code under the mutex only when condition holds; when condition is false, code is
        /// skipped entirely rather than run unlocked. The wait is capped at 100 ms. After that a
        /// NORROTOException is thrown and code does not run. The release sits in finally on the
        /// thread that acquired the mutex, as a Mutex requires.
        /// </summary>
        public void CallLockedApiForUlrMutexIf(bool condition, Action code)
        {
            if(condition)
            {
                if (!m_ApiForUlrMutex.WaitOne(100)) throw new NORROTOException("can not wait for api for url!");

                try
                {
                    code.Invoke();
                }
                finally
                {
                    m_ApiForUlrMutex.ReleaseMutex();        
                }
            }
        }

        /// <summary>
        /// Binds this handler to urlService once. Because of the null condition, later calls on a
        /// bound handler do nothing, so a handler cannot switch URL or add to the count twice.
        /// Example: handler A binds "u" and creates an instance with count 1, then handler B binds
        /// "u", finds that instance and raises the count to 2. A null URL makes the dictionary
        /// throw, and the wrapper logs and rethrows that exception.
        /// </summary>
        [ComVisible(true)]
        public void SetServiceApiUrl(string urlService)
        {
            HandleApiMethodCall
                (() =>
                     {
                         CallLockedApiForUlrMutexIf
                             (
                                 condition: parent_api_instance == null,
                                 code: () =>
                                           {
                                               ApiInstance oldApi;
                                               // On the reuse path the existing instance already
                                               // has its API configured, so only the count goes up.
                                               if (api_for_url.TryGetValue(urlService, out oldApi))
                                               {
                                                   parent_api_instance = oldApi;
                                                   ++parent_api_instance.useCount;
                                                   return;
                                               }
                                               // If the ApiInstance constructor throws, the
                                               // assignment does not happen and nothing is added to
                                               // the dictionary, so the handler stays unbound.
                                               parent_api_instance = new ApiInstance(urlService);
                                               api_for_url.Add(urlService, parent_api_instance);
                                           }
                            );
                     }
                );
        }

        /// <summary>
        /// parent_api is read before the wrapper is entered. If an unbound handler's fallback API
        /// throws while it is being constructed, that exception therefore bypasses
        /// ProcessException's logging. The URL that is returned is also written to the debug log.
        /// </summary>
        [ComVisible(true)]
        public string GetServiceApiUrl()
        {
            var parent_api_copy = parent_api;
            return HandleApiMethodCall
                (() =>
                     {
                         var return_value = parent_api_copy.GetServiceApiUrl();
                         log.DebugFormat("return \"{0}\"", return_value);
                         return return_value;
                     }
                );
        }

        /// <summary>
        /// Most members below follow this pattern: the call passes through HandleApiMethodCall to
        /// parent_api. On an unbound handler it reaches the fallback API and may create it.
        /// </summary>
        [ComVisible(true)]
        public string CheckPermissions(string url)
        {
            return HandleApiMethodCall
                (() => parent_api.CheckPermissions(url)
                );
        }

        [ComVisible(true)]
        public string CheckInitPermissions(string url)
        {
            return HandleApiMethodCall
                (() => parent_api.CheckInitPermissions(url)
                );
        }

        [ComVisible(true)]
        void IDisposable.Dispose()
        {
            // Disposing a handler that never got a URL takes no lock and does nothing. Disposing
            // it twice lowers the shared count only once, because parent_api_instance is cleared
            // after release.
            HandleApiMethodCall
                (() => CallLockedApiForUlrMutexIf
                    (
                        condition: parent_api_instance != null,
                        code: () =>
                              {
                                  // This runs under the mutex, so a concurrent SetServiceApiUrl
                                  // cannot pick up the instance between the count reaching zero
                                  // and its removal. Example: two handlers on one URL give a count
                                  // of 2. The first Dispose leaves 1 and the API alive. The second
                                  // reaches 0, removes the entry and disposes the API.
                                  parent_api_instance.useCount--;
                                  if (parent_api_instance.useCount == 0)
                                  {
                                      // The entry is removed, so the next bind to this URL builds
                                      // a fresh instance instead of reusing a disposed API.
                                      api_for_url.Remove(parent_api_instance.urlService);

                                      IDisposable disposableApi = parent_api_instance.api;
                                      // Disposal is skipped when the instance holds no API.
                                      if (disposableApi != null)
                                      {
                                          disposableApi.Dispose();
                                      }
                                  }
                                  // Cleared whether or not the count reached zero, so later calls
                                  // on this handler go through the fallback API path.
                                  parent_api_instance = null;
                              }
                    )
                );
        }

        /// <summary>
        /// One logger shared by all handlers; the entry, exit and error lines from every instance
        /// go to it.
        /// </summary>
        [NonSerialized]
        protected static ILog log = LogManager.GetLogger(typeof(API_handler));

        /// <summary>
        /// Writes the exception, its message and stack trace, one level of inner exception, and a
        /// system-information dump to the error log. It then returns the same exception so callers
        /// can write throw ProcessException(e). A failure while gathering system info is logged and
        /// swallowed, so it does not replace the exception being reported.
        /// </summary>
        Exception ProcessException(Exception e)
        {
            log.Error(e);
            log.Error(e.Message);
            log.Error(e.StackTrace);
            if (e.InnerException != null)
            {
                log.Error(e.InnerException.Message);
                log.Error(e.InnerException.StackTrace);
            }
            using (var writer = new StringWriter())
            {
                try
                {
                    NORROTO.ActiveX.TraceHelper.WriteSystemInfo(writer);
                }
                catch {log.Error("can not WriteSystemInfo", e);}
                log.Error(writer.ToString());
            }
            return e;
        }

        /// <summary>
        /// Finds the public method that called HandleApiMethodCall: it locates the first frame
        /// whose method name starts with HandleApiMethodCall and returns the next index, which is
        /// that frame's caller. Example for GetVersion: frame 0 is LogApiMethod, 1 is
        /// OnBeforeApiMethodCall, 2 is HandleApiMethodCall and 3 is GetVersion, so 3 is returned.
        /// The loop stops one short of the end so that i+1 stays a valid index.
        /// </summary>
        int FindHandleApiMethodCallFrame(StackFrame[] frames)
        {
            for (int i = 0; i < frames.Length - 1; i++)
            {
                var frame = frames[i];
                if (frame.GetMethod().Name.StartsWith("HandleApiMethodCall"))
                {
                    return i+1;
                }
            }
            // When no frame matches, the function falls back to 3, the index the layout above
            // produces.
            return 3;
        }

        /// <summary>
        /// Logs the calling API method's name followed by postfix. Each call is therefore bracketed
        /// in the debug log by a line ending in " {" and a line ending in " }". A stack trace is
        /// captured on every entry and exit, whatever level the logger is set to.
        /// </summary>
        void LogApiMethod(string postfix)
        {
            var stackTrace = new StackTrace(); // get call stack
            var stackFrames = stackTrace.GetFrames(); // get method calls (frames)
            // get method name
            var currentMethodName =
                stackTrace
                    .GetFrame(FindHandleApiMethodCallFrame(stackFrames))
                    .GetMethod().Name;
            log.Debug(currentMethodName + postfix);
        }

        void OnBeforeApiMethodCall()
        {
            LogApiMethod(" {");
        }

        void OnAfterApiMethodCall()
        {
            LogApiMethod(" }");
        }

        /// <summary>
        /// Wraps one API call. It logs entry, runs code, and on any exception logs the details
        /// through ProcessException and rethrows. The finally block logs exit after both success
        /// and failure, so after a failure the exit line follows the error lines.
        /// </summary>
        public T HandleApiMethodCall<T>(Func<T> code)
        {
            OnBeforeApiMethodCall();
            try
            {
                return code();
            }
            catch (Exception exception)
            {
                throw ProcessException(exception);
            }
            finally
            {
                OnAfterApiMethodCall();
            }
        }

        /// <summary>
        /// Does the same wrapping for calls that return nothing. Lambdas without a result, such as
        /// the SetServiceApiUrl body or void forwarding expressions, can only bind to this
        /// overload.
        /// </summary>
        public void HandleApiMethodCall(Action code)
        {
            OnBeforeApiMethodCall();
            try
            {
                code();
            }
            catch (Exception exception)
            {
                throw ProcessException(exception);
            }
            finally
            {
                OnAfterApiMethodCall();
            }
        }

        /// <summary>
        /// An unbound handler answers through the static API.staticGetVersion, so asking for the
        /// version does not create the fallback API. Once the handler is bound, the shared instance
        /// answers.
        /// </summary>
        [ComVisible(true)]
        public string GetVersion()
        {
            return HandleApiMethodCall
                (
                    () => parent_api_instance == null
                              ? API.staticGetVersion()
                              : parent_api.GetVersion()
                );
        }


        /// <summary>
        /// Unlike GetVersion, this always goes through parent_api, so on an unbound handler it
        /// creates the fallback API.
        /// </summary>
        [ComVisible(true)]
        public string GetMinorVersion()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetMinorVersion()
                );
        }

        [ComVisible(true)]
        public void UseTestTimer()
        {
            HandleApiMethodCall
                (
                    () => parent_api.UseTestTimer()
                );
        }

        /// <summary>
        /// Acts on the API object behind parent_api. When the handler is bound, that object is
        /// shared by every handler with the same URL, so the effect reaches all of them.
        /// </summary>
        [ComVisible(true)]
        public void StopAsyncThread()
        {
            HandleApiMethodCall
                (
                    () => parent_api.StopAsyncThread()
                );
        }

        [ComVisible(true)]
        public IEnumerable OpenChooseFilesUsingOpenFileDialog()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.OpenChooseFilesUsingOpenFileDialog()
                );
        }

        /// <summary>
        /// The filter string is forwarded unchanged; this layer neither checks nor rewrites it.
        /// </summary>
        [ComVisible(true)]
        public FileContent ReadFileUsingOpenFileDialog(string filter)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ReadFileUsingOpenFileDialog(filter)
                );
        }

        [ComVisible(true)]
        public FileContent ImportFileUsingOpenFileDialog()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ImportFileUsingOpenFileDialog()
                );
        }
        [ComVisible(true)]
        public IEnumerable ImportFilesUsingOpenFileDialog()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ImportFilesUsingOpenFileDialog()
                );
        }

        [ComVisible(true)]
        public void SaveFileUsingSaveFileDialog(string content, string filter, string filename)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SaveFileUsingSaveFileDialog(content, filter, filename)
                );
        }

        /// <summary>
        /// The encoding arrives as an int and is passed straight through without validation here.
        /// </summary>
        [ComVisible(true)]
        public void SaveFileUsingSaveFileDialogEncode(string content, string filter, string filename, int encoding)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SaveFileUsingSaveFileDialogEncode(content, filter, filename, encoding)
                );
        }

        /// <summary>
        /// trusted defaults to false, so callers that omit the argument pass false.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable GetPersonalCertificatesWithPrivateKeyIfTrusted(bool trusted = false)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetPersonalCertificatesWithPrivateKeyIfTrusted(trusted)
                );
        }

        /// <summary>
        /// The comma-separated Base64 list is forwarded as a single string.
        /// </summary>
        [ComVisible(true)]
        public IEnumerable CheckCertificatesByCommaSeparatedRawDataBase64Strings(string CommaSeparatedRawDataBase64Strings)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.CheckCertificatesByCommaSeparatedRawDataBase64Strings(CommaSeparatedRawDataBase64Strings)
                );
        }


        /// <summary>
        /// Goes to the API behind parent_api at call time. If this is called before
        /// SetServiceApiUrl, it reaches the fallback API, not the instance the handler uses after
        /// binding.
        /// </summary>
        [ComVisible(true)]
        public void SetAuthToken(string authToken)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SetAuthToken(authToken)
                );
        }

        [ComVisible(true)]
        public AuthInfo GetAuthInfo()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetAuthInfo()
                );
        }

        [ComVisible(true)]
        public AuthInfo Authenticate(string thumbprint)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.Authenticate(thumbprint)
                );
        }

        [ComVisible(true)]
        public void AuthenticateInThread(string thumbprint)
        {
            HandleApiMethodCall
                (
                    () => parent_api.AuthenticateInThread(thumbprint)
                );
        }

        [ComVisible(true)]
        public Certificate GetCertificateByRawDataBase64String(string data)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetCertificateByRawDataBase64String(data)
                );
        }

        [ComVisible(true)]
        public Certificate GetCertificateByThumbprint(string thumbprint)
        {
            return HandleApiMethodCall
                (
                    ()=> parent_api.GetCertificateByThumbprint(thumbprint)
                );
        }

        [ComVisible(true)]
        public Certificate GetCertificateForConnection()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetCertificateForConnection()
                );
        }

        /// <summary>
        /// Like GetVersion, an unbound handler uses the static lookup and does not create the
        /// fallback API.
        /// </summary>
        [ComVisible(true)]
        public string GetSubjectNameByThumbprint(string thumbprint)
        {
            return HandleApiMethodCall
                (
                    () => parent_api_instance == null
                              ? API.staticGetSubjectNameByThumbprint(thumbprint)
                              : parent_api.GetSubjectNameByThumbprint(thumbprint)
                );
        }

        [ComVisible(true)]
        public IEnumerable LoadCACertificates()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.LoadCACertificates()
                );
        }

        [ComVisible(true)]
        public bool InstallCACertificatesIfNotInstalled(string path)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.InstallCACertificatesIfNotInstalled(path)
                );
        }

        /// <summary>
        /// storeName defaults to "my" when the caller omits it.
        /// </summary>
        [ComVisible(true)]
        public bool InstallCertificateFromBase64(string data, string storeName = "my")
        {
            return HandleApiMethodCall
                (
                    () => parent_api.InstallCertificateFromBase64(data, storeName)
                );
        }

        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgByThumbprint(string thumbprint)
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenCertificatePropertiesDlgByThumbprint(thumbprint)
                );
        }


        [ComVisible(true)]
        public IEnumerable DecryptEncryptedMessageFields(string messageEncryptedPackageBase64, string thumbprint)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.DecryptEncryptedMessageFields(messageEncryptedPackageBase64, thumbprint)
                );
        }

        [ComVisible(true)]
        public string DecryptEncryptedUtf8String(string contentEncryptedFile)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.DecryptEncryptedUtf8String(contentEncryptedFile)
                );
        }


        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForCmsBase64FirstSignature(string cmsBase64)
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenCertificatePropertiesDlgForCmsBase64FirstSignature(cmsBase64)
                );
        }

        [ComVisible(true)]
        public string EncryptString(string decryptedString)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.EncryptString(decryptedString)
                );
        }

        [ComVisible(true)]
        public string DecryptString(string encryptedString)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.DecryptString(encryptedString)
                );
        }

        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForDetachedSignatureBase64(string signatureBase64)
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenCertificatePropertiesDlgForDetachedSignatureBase64(signatureBase64)
                );
        }

        [ComVisible(true)]
        public bool SafeSetConnectionInfo(string token, string user, string client, string type, bool admin, string thumbprint)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.SafeSetConnectionInfo(token, user, client, type, admin, thumbprint)
                );
        }

        /// <summary>
        /// The attachment number and position arrive as strings and are forwarded without parsing.
        /// </summary>
        [ComVisible(true)]
        public PostResult PostPartOfTheAttachment(string id_Message, string sAttachmentNumber, string sPosition)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PostPartOfTheAttachment(id_Message, sAttachmentNumber, sPosition)
                );
        }
        [ComVisible(true)]
        public bool CancelMessage(string id_Message)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.CancelMessage(id_Message)
                );
        }

        [ComVisible(true)]
        public PostResult PausePostPartOfTheAttachment(string id_Message, string sAttachmentNumber)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PausePostPartOfTheAttachment(id_Message, sAttachmentNumber)
                );
        }

        [ComVisible(true)]
        public PostResult ResumePostPartOfTheAttachment(string id_Message, string sAttachmentNumber)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ResumePostPartOfTheAttachment(id_Message, sAttachmentNumber)
                );
        }

        [ComVisible(true)]
        public bool ResetPostPartOfTheAttachment(string id_Message)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ResetPostPartOfTheAttachment(id_Message)
                );
        }

        [ComVisible(true)]
        public PostResult GetStatePostPartOfTheAttachment(string id_Message, string sAttachmentNumber)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetStatePostPartOfTheAttachment(id_Message, sAttachmentNumber)
                );
        }

        /// <summary>
        /// When the handler is bound, the size goes to the shared API, so the limit applies on the
        /// object used by every handler with that URL.
        /// </summary>
        [ComVisible(true)]
        public void SetMaxLoadPortionSize(int size)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SetMaxLoadPortionSize(size)
                );
        }

        [ComVisible(true)]
        public IEnumerable GetAttachmentsToPostInfo(string id_Message)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetAttachmentsToPostInfo(id_Message)
                );
        }


        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgByBase64RawData(string certBase64RawData)
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenCertificatePropertiesDlgByBase64RawData(certBase64RawData)
                );
        }

        [ComVisible(true)]
        public void OpenCertificatePropertiesDlgForConnection()
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenCertificatePropertiesDlgForConnection()
                );
        }

        [ComVisible(true)]
        public string WhoAmI()
        {
            return HandleApiMethodCall
                (
                    () => parent_api.WhoAmI()
                );
        }

        /// <summary>
        /// EncryptMessageFields defaults to false here, but it defaults to true in PrepMessage
        /// below. dirPathForPreparedMessage defaults to null.
        /// </summary>
        [ComVisible(true)]
        public void PrepAttachment(string filename, string content, bool EncryptMessageFields = false, string dirPathForPreparedMessage = null)
        {
            HandleApiMethodCall
                (
                    () => parent_api.PrepAttachment(filename, content, EncryptMessageFields, dirPathForPreparedMessage)
                );
        }

        /// <summary>
        /// Encryption of message fields is on unless the caller passes false.
        /// </summary>
        [ComVisible(true)]
        public string PrepMessage(string xmlMessageDetailsText, bool EncryptMessageFields = true)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PrepMessage(xmlMessageDetailsText, EncryptMessageFields)
                );
        }

        [ComVisible(true)]
        public string SignBase64DataByCertificateRawDataBase64Strings(string dataToSignBase64, string certBase64RawData)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.SignBase64DataByCertificateRawDataBase64Strings(dataToSignBase64, certBase64RawData)
                );
        }

        [ComVisible(true)]
        public string SignXml(string xmlText)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.SignXml(xmlText)
                );
        }

        [ComVisible(true)]
        public string PostMessage(string dirPathForPreparedMessage)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PostMessage(dirPathForPreparedMessage)
                );
        }

        [ComVisible(true)]
        public void SetBasePathOnClient(string path)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SetBasePathOnClient(path)
                );
        }

        [ComVisible(true)]
        public void LoadMessageFilesToFolderAndDecryptThem(string id_Message, bool loadMessageText, string loadAttachmnets)
        {
            HandleApiMethodCall
                (
                    () => parent_api.LoadMessageFilesToFolderAndDecryptThem(id_Message, loadMessageText, loadAttachmnets)
                );
        }

        [ComVisible(true)]
        public string LoadDecryptMessageAttachment(string id_Message, int num)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.LoadDecryptMessageAttachment(id_Message, num)
                );
        }

        [ComVisible(true)]
        public string LoadDecryptMessageAttachmentBase64(string id_Message, int num)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.LoadDecryptMessageAttachmentBase64(id_Message, num)
                );
        }

        [ComVisible(true)]
        public IEnumerable GetReceivedAttachments(string id_Message)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetReceivedAttachments(id_Message)
                );
        }


        [ComVisible(true)]
        public FileInfo OpenChooseFileUsingOpenFileDialog(string pathToFile)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.OpenChooseFileUsingOpenFileDialog(pathToFile)
                );
        }

        [ComVisible(true)]
        public IEnumerable LoadScans(string filter, string goalFormatSpec)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.LoadScans(filter, goalFormatSpec)
                );
        }

        [ComVisible(true)]
        public ConfirmResult TryToConfirmMessage(string id_Message)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.TryToConfirmMessage(id_Message)
                );
        }

        [ComVisible(true)]
        public bool PostSignaturesForMessage(string id_Message, string sAttachmentNumbers)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PostSignaturesForMessage(id_Message, sAttachmentNumbers)
                );
        }

        [ComVisible(true)]
        public bool PostSignature(string id_Message, string id_ServiceDoc)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PostSignature(id_Message, id_ServiceDoc)
                );
        }

        [ComVisible(true)]
        public string GetExtraRowsCount(string conditions)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetExtraRowsCount(conditions)
                );
        }

        [ComVisible(true)]
        public string GetExtraRows(string conditions)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetExtraRows(conditions)
                );
        }

        [ComVisible(true)]
        public string InsertExtraRow(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.InsertExtraRow(initiator_row)
                );
        }

        [ComVisible(true)]
        public string UpdateExtraRow(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.UpdateExtraRow(initiator_row)
                );
        }

        [ComVisible(true)]
        public string DeleteExtraRow(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.DeleteExtraRow(initiator_row)
                );
        }

        [ComVisible(true)]
        public string GetExtraRowDetails(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetExtraRowDetails(initiator_row)
                );
        }

        /// <summary>
        /// This member, the members up to RecryptExtraRow, and the process members after
        /// RecryptExtraTable have no ComVisible attribute of their own, so their visibility follows
        /// the class-level ComVisible(true).
        /// </summary>
        public string GetExtraTableDescription(string initiator_table)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetExtraTableDescription(initiator_table)
                );
        }

        public string GetExtraTableState(string initiator_table)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetExtraTableState(initiator_table)
                );
        }

        public string ExtraIndex_UpdateAfterChange(string TableIdentity)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ExtraIndex_UpdateAfterChange(TableIdentity)
                );
        }

        public string ExtraIndex_UpdateForUsing(string TableIdentity, string IndexName)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ExtraIndex_UpdateForUsing(TableIdentity, IndexName)
                );
        }

        public string ExtraIndex_Clear(string TableIdentity, string IndexName)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.ExtraIndex_Clear(TableIdentity, IndexName)
                );
        }

        public string RecryptExtraRow(string TableIdentity, string id_Row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.RecryptExtraRow(TableIdentity, id_Row)
                );
        }

        [ComVisible(true)]
        public string RecryptExtraTable(string TableIdentity)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.RecryptExtraTable(TableIdentity)
                );
        }

        /// <summary>
        /// Process ids are forwarded as given. When the handler is bound, they go to the API shared
        /// by every handler on the same URL.
        /// </summary>
        public string PerformPortionOfTheProcess(string id_Process)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.PerformPortionOfTheProcess(id_Process)
                );
        }

        public void DisposeProcess(string id_Process)
        {
            HandleApiMethodCall
                (
                    () => parent_api.DisposeProcess(id_Process)
                );
        }

        public void DisposeAllProcesses()
        {
            HandleApiMethodCall
                (
                    () => parent_api.DisposeAllProcesses()
                );
        }

        /// <summary>
        /// The duration in milliseconds is forwarded without any range check at this layer.
        /// </summary>
        public void SetComfortPortionOfTheProcessMaxDuration(int milliseconds)
        {
            HandleApiMethodCall
                (
                    () => parent_api.SetComfortPortionOfTheProcessMaxDuration(milliseconds)
                );
        }

        public string InsertExtraRowProcess(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.InsertExtraRowProcess(initiator_row)
                );
        }

        public string UpdateExtraRowProcess(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.UpdateExtraRowProcess(initiator_row)
                );
        }

        public string DeleteExtraRowProcess(string initiator_row)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.DeleteExtraRowProcess(initiator_row)
                );
        }

        [ComVisible(true)]
        public IEnumerable GetCertificateByEncryptedBase64String(string base64String)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GetCertificateByEncryptedBase64String(base64String)
                );
        }

        /// <summary>
        /// Takes the XAML as raw bytes, whereas OpenXamlDocument below takes a string.
        /// </summary>
        [ComVisible(true)]
        public void GenerateXPSDocumentByXAML(byte[] dataContextXAML)
        {
            HandleApiMethodCall
                (
                    () => parent_api.GenerateXPSDocumentByXAML(dataContextXAML)
                );
        }


        [ComVisible(true)]
        public void OpenXamlDocument(string dataContextXAML, string fileName)
        {
            HandleApiMethodCall
                (
                    () => parent_api.OpenXamlDocument(dataContextXAML, fileName)
                );
        }

        [ComVisible(true)]
        public IEnumerable GenerateScreenshotsXamlDocument(string contentXAML)
        {
            return HandleApiMethodCall
                (
                    () => parent_api.GenerateScreenshotsXamlDocument(contentXAML)
                );
        }

    }

    /// <summary>
    /// Holds one API configured for a URL, together with the number of handlers bound to it. In
    /// this code its fields change only under the mutex, in SetServiceApiUrl and Dispose.
    /// </summary>
    internal class ApiInstance
    {
        internal API api;
        internal int useCount;
        internal string urlService;
        protected static ILog log = LogManager.GetLogger(typeof(ApiInstance));

        /// <summary>
        /// The API is built and configured before the URL and count are recorded. If
        /// SetServiceApiUrl throws, the constructor fails and no instance is produced.
        /// </summary>
        internal ApiInstance(string url)
        {
            log.Debug("ApiInstance() {");
            api = new API();
            api.SetServiceApiUrl(url);
            urlService = url;
            // The count starts at 1 for the handler whose bind created the instance, so
            // SetServiceApiUrl adds no increment on this path.
            useCount = 1;
            log.Debug("ApiInstance() }");
        }
    }

    /// <summary>
    /// Plain data holder: a row set together with an integer maxCount, with no behavior of its own.
    /// </summary>
    public class RowsResult
    {
        public IRowSet Rows;
        public int maxCount;
    }

    /// <summary>
    /// Plain holder pairing an Initiator with a row. The classes below pair it the same way with a
    /// row set, a row identity or a table identity.
    /// </summary>
    public class Initiator_Row
    {
        public global::WEB.Client.API.Initiator initiator;
        public NORROTO.Extra.Row row;
    }

    public class Initiator_RowSet
    {
        public global::WEB.Client.API.Initiator initiator;
        public NORROTO.Extra.RowSet rows;
    }

    public class Initiator_RowIdentity
    {
        public global::WEB.Client.API.Initiator initiator;
        public global::WEB.Client.API.RowIdentity row;
    }

    /// <summary>
    /// Same pairing pattern, here with a table identity.
    /// </summary>
    public class Initiator_TableIdentity
    {
        public global::WEB.Client.API.Initiator initiator;
        public global::WEB.Client.API.TableIdentity table;
    }



}
