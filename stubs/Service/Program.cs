// Stand-in for the correspondence web service: a program that answers the SOAP 1.1 operations of WEB.Client's
// proxy on http://127.0.0.1:<port>/ from a storage folder.
// Start:    mono NORROTO.ServiceStandIn.exe <port> <storage folder> [token age in seconds]
// Register: mono NORROTO.ServiceStandIn.exe register <storage folder> <id_Client> <client type> <id_User> <user name> <certificate .cer> [admin]
//           (the user name's words are the last, first and middle names; "admin" marks an administrator)
using System;
using System.IO;
using System.Linq;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if ((args.Length == 7 || args.Length == 8 && args[7] == "admin") && args[0] == "register")
            {
                var storage = new Storage(args[1]);
                var names = args[5].Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                storage.Save("users", args[4], new UserDetails
                {
                    id_User = args[4],
                    Name = args[5],
                    LastName = names.ElementAtOrDefault(0),
                    FirstName = names.ElementAtOrDefault(1),
                    MiddleName = names.ElementAtOrDefault(2),
                    isAdministrator = args.Length == 8,
                    Client = new Client { id_Client = args[2], Name = args[5], Type = args[3] },
                    ActiveCertificateRawData = new System.Security.Cryptography.X509Certificates.X509Certificate2(args[6]).RawData,
                    DateLastEdit = DateTime.Now
                });
                return 0;
            }
            if (args.Length == 3 && args[0] == "table")
                return Operations.DefineTable(args[1], args[2]);
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: NORROTO.ServiceStandIn.exe <port> <storage folder> [token age in seconds]");
                return 1;
            }
            var age = TimeSpan.FromSeconds(args.Length > 2 ? int.Parse(args[2]) : 3600);
            using (var server = new SoapServer(int.Parse(args[0]), new Operations(new Storage(args[1]), age)))
            {
                server.Start();
                Console.WriteLine("listening on http://127.0.0.1:" + args[0] + "/");
                Console.In.ReadLine();
            }
            return 0;
        }
    }
}
