/*
 * Holds process-wide static state shared by the settings code: the registry key for the default
 * database path, the chosen client certificate, offline and log-format flags, the page navigator,
 * and a named mutex.
 */
using log4net;
using GALRIRIX.UIProcess;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

namespace NORROTO
{
    public class Global
    {
        public static string ProductVersionShort
        {
            get
            {
                return Application.ProductVersion.Substring(0, 3);
            }
        }

        public static string DefaultDBPathRegKey = string.Format(@"SOFTWARE\SelnoRia\{0}", Application.ProductName);
        public static InitDBState InitDBState = InitDBState.None;
        public static IPageNavigator PageNavigator = null;
        public static X509Certificate2 certificate = null;
        public static bool OfflineMode = false;
        public static System.Threading.Mutex m_mutexInitializeHome = new System.Threading.Mutex(false, "NORROTO.InitializeHome");
        public static bool ShowDateInLog = true;
        public static bool ShowPathInLog = true;

        public static void Init()
        {
        }

    }
}
