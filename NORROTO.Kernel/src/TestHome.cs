/*
 * Builds diagnostic text about a test home and reads boolean switches from application settings.
 * GetInfo appends labelled lines in a fixed order: the home's runtime type, the attachment base
 * path, the two flags, the home's own GetInfo output between dashed rulers, then runtime version,
 * OS version and pointer size.
 */
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System;
using NORROTO.Kernel;

namespace NORROTO
{
    /// <summary>
    /// Класс для получения информации об объекте ITestHome для тестов
    /// </summary>
    public class TestHome
    {
        public static string GetInfo(ITestHome home)
        {
            StringBuilder b = new StringBuilder();

            b.Append("    DAL Home : \"");
            b.Append(home.GetType().FullName);
            b.AppendLine("\"");

            b.Append("    Базовый путь для хранения вложений на \"сервере\": \"");
            b.Append(Kernel.Attachment.BasePathOnServer);
            b.AppendLine("\"");

            b.AppendFormat("    EnableGrants : {0}", home.EnableGrants);
            b.AppendLine();

            b.AppendFormat("    LogReadEvents: {0}", home.LogReadEvents);
            b.AppendLine();

            b.AppendLine("    DAL GetInfo():");
            b.AppendLine("    ----------------------------");
            b.AppendLine(home.GetInfo());
            b.AppendLine("    ----------------------------");

            b.AppendFormat(".Net Framework Version {0}", Environment.Version.ToString()); b.AppendLine();
            b.AppendFormat("OS Version {0}", Environment.OSVersion.ToString()); b.AppendLine();
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one.
            b.AppendFormat("IntPtr.Size {0}", IntPtr.Size.ToString()); b.AppendLine();

            return b.ToString();
        }

        /// <summary>
        /// Each switch is true only for the exact, case-sensitive value "true"; a missing key gives
        /// null, and values such as "True" or "1" also give false.
        /// </summary>
        public static bool GetTestMode(NameValueCollection appSettings)
        {
            return appSettings["test.mode"] == "true";
        }

        public static bool GetTestDemoMode(NameValueCollection appSettings)
        {
            return appSettings["demo.mode"] == "true";
        }

        public static bool GetTestCustomQyeryMode(NameValueCollection appSettings)
        {
            return appSettings["test.query.mode"] == "true";
        }
    }
}
