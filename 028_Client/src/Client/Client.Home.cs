using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NORROTO;

namespace Client
{
    /// <summary>The members of the facade that work on the local database.</summary>
    public static partial class Client
    {
        /// <summary>The current user as the local database holds it.</summary>
        public static IUser GetWhoAmI(IHomeBase home)
        {
            return home.FindDuplicateUser(connection.WhoAmI());
        }

        /// <summary>
        /// Signs in with the certificate and brings the user into the local database. When the service
        /// can't be reached, the user whose certificate the database holds works offline.
        /// </summary>
        public static bool Authenticate(IHome home, X509Certificate2 certificate, IWin32Window owner, out IUser user, out bool offlineMode)
        {
            user = null;
            offlineMode = false;
            if (AuthenticateOnline(certificate, owner, ref offlineMode))
            {
                user = Converter.ConvertAndSaveUser(home, connection.GetUserDetails(connection.WhoAmI()), owner);
                if (user != null)
                    Converter.ConvertAndSaveCertificate(home, certificate, user, false, owner);
                return user != null;
            }
            if (!offlineMode)
                return false;
            ICertificate local = home.FindDuplicateCertificate(certificate);
            user = local == null ? null : local.User;
            return user != null;
        }

        /// <summary>The proxy of the settings for the calls to the web service.</summary>
        public static void SetSettingsProxy(ISettings settings)
        {
            if (settings == null || !settings.IsProxyUse)
            {
                connection.SetProxy(null);
                return;
            }
            var proxy = new WebProxy(settings.ProxyServer + (string.IsNullOrEmpty(settings.ProxyPort) ? "" : ":" + settings.ProxyPort), true);
            if (settings.IsProxyAutorization)
                proxy.Credentials = new NetworkCredential(settings.ProxyLogin, settings.ProxyPassword);
            else
                proxy.UseDefaultCredentials = true;
            connection.SetProxy(proxy);
        }
    }
}
