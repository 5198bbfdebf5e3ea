using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Client
{
    /// <summary>
    /// The static facade over the web-service connection that the forms, the entry point and the
    /// synchronisation call. The members that work on the local database stand in Client.Home.cs.
    /// </summary>
    public static partial class Client
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Client));

        /// <summary>The one connection to the web service; it logs in again on a token error.</summary>
        public static Connection connection = new Connection();

        /// <summary>The text of the last failed sign-in, empty after a successful one.</summary>
        public static string exceptionClient = string.Empty;

        /// <summary>The largest portion of an attachment sent or fetched in one call.</summary>
        public const int MaxAttachmentPortionSize = 512 * 1024;

        public static string ConnectionUrl
        {
            get { return connection.ConnectionUrl; }
            set { connection.ConnectionUrl = value; }
        }

        /// <summary>The current user's certificates; with withPrivateKey only those that can sign in.</summary>
        public static IEnumerable<X509Certificate2> GetCertificates(bool withPrivateKey)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>().Where(c => !withPrivateKey || c.HasPrivateKey).ToList();
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Signs in with the certificate. When the service can't be reached, offlineMode is set and the
        /// reason kept in exceptionClient; a refusal leaves offlineMode as it is.
        /// </summary>
        public static bool AuthenticateOnline(X509Certificate2 certificate, IWin32Window owner, ref bool offlineMode)
        {
            exceptionClient = string.Empty;
            if (certificate == null)
            {
                exceptionClient = "Не выбран сертификат для авторизации";
                return false;
            }
            try
            {
                if (connection.Authenticate(certificate))
                {
                    offlineMode = false;
                    return true;
                }
                exceptionClient = "Не удалось авторизоваться на сервере с сертификатом " + certificate.Subject;
            }
            catch (Exception ex)
            {
                log.Error("AuthenticateOnline", ex);
                var web = ex as WebException ?? ex.InnerException as WebException;
                if (web != null && web.Status != WebExceptionStatus.ProtocolError)
                    offlineMode = true;
                exceptionClient = (ex.InnerException ?? ex).Message;
            }
            if (owner != null)
                MessageBox.Show(owner, exceptionClient, "Авторизация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public static void ShowCertificateInfo(byte[] rawData, IntPtr handle)
        {
            ShowCertificateInfo(new X509Certificate2(rawData), handle);
        }

        public static void ShowCertificateInfo(X509Certificate2 certificate, IntPtr handle)
        {
            X509Certificate2UI.DisplayCertificate(certificate, handle);
        }

        public static string GetMd5Hash(Stream stream)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
            }
        }
    }
}
