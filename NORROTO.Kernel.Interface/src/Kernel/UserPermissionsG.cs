/*
 * Permission helpers: operator detection by client type, and a multi-line session dump to a text
 * writer.
 */
using System.IO;

namespace NORROTO.Kernel
{
  public static class UserPermissionsG
  {
    public static bool isOperator(this IBasePermissions permissions) {
      // Ordinal comparison with "s"; a null ClientType gives false.
      return ("s" == permissions.ClientType);
    }

    public static void WriteToLog(this IPermissions permissions, TextWriter sw) {
      sw.WriteLine();
      // Placeholders follow argument order, so {3} is isAdministrator and {2} is ClientType.
      sw.Write("session of\r\nusr_{0}\r\n  adm_{3},\r\nabn_{1}\r\n  abt_{2}",
        permissions.id_User, permissions.id_Client, permissions.ClientType, permissions.isAdministrator);
    }
  }
}
