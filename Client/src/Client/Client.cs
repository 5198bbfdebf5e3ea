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
            try
            {
                if (certificate == null)
                    exceptionClient = "Не выбран сертификат для авторизации";
                else if (connection.Authenticate(certificate))
                {
                    offlineMode = false;
                    return true;
                }
                else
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

        /// <summary>A page of the service's user groups whose name begins with the mask; the total is not known (-1).</summary>
        public static NORROTO.Kernel.IGroupList GetGroups(string mask, int position, int portionSize, ref int count)
        {
            var conditions = connection.CreateGroupConditions();
            conditions.NamePrefix = mask;
            conditions.position = position;
            conditions.maxSize = portionSize;
            count = -1;
            return connection.GetGroups(conditions);
        }

        /// <summary>A page of the service's contragents by the beginnings of name, INN and KPP, with their total count.</summary>
        public static NORROTO.Kernel.IClientList GetClients(string name, string inn, string kpp, int position, int portionSize, ref int count)
        {
            var conditions = connection.CreateClientConditions();
            conditions.NamePrefix = name;
            conditions.INNPrefix = inn;
            conditions.KPPPrefix = kpp;
            conditions.position = position;
            conditions.maxSize = portionSize;
            return connection.GetClientsCount(conditions, out count);
        }

        /// <summary>The user's service documents changed after dt, oldest change first.</summary>
        public static NORROTO.Kernel.IServiceDocConditions GetServiceDocConditions(DateTime? dt, string id_User)
        {
            var conditions = connection.CreateServiceDocConditions();
            conditions.id_User_Viewer = id_User;
            conditions.ChangedLaterThan = dt;
            conditions.OrderByChangedAsc = true;
            return conditions;
        }

        /// <summary>The same, for the service documents of one letter.</summary>
        public static NORROTO.Kernel.IServiceDocConditions GetServiceDocConditions(DateTime? dt, string id_User, string id_Message)
        {
            var conditions = GetServiceDocConditions(dt, id_User);
            conditions.id_Message = id_Message;
            return conditions;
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
        /// <summary>Fetches the user from the server and saves it (with its client and certificates) in the local base.</summary>
        public static NORROTO.IUser SaveContact(NORROTO.IHomeBase home, string id_User, IWin32Window owner)
        {
            return Converter.ConvertAndSaveUser(home, connection.GetUserDetails(id_User), owner);
        }

        /// <summary>Fetches the group from the server and saves it (with its client and users) in the local base.</summary>
        public static NORROTO.IGroup SaveGroup(NORROTO.IHomeBase home, string id_Group)
        {
            foreach (NORROTO.Kernel.IGroup group in (IEnumerable<NORROTO.Kernel.IGroup>)connection.GetGroups(id_Group))
                return Converter.ConvertAndSaveGroup(home, group, null, null);
            return null;
        }
    }
}
