/*
 * Runs the service as a mono child process on a free loopback port, keeps its storage in a
 * "storage" folder under the given folder, and exposes its URL. The constructor returns only after
 * the process's first output line starts with "listening". Register runs a second, short-lived
 * process of the same exe with the register command and waits for it to exit. Dispose writes a
 * line to the main process's input, waits up to five seconds, and kills the process if it is still
 * running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Tests.Client
{
    /// <summary>The correspondence service stand-in (stubs/Service) run as its own process on 127.0.0.1 over a temp folder.</summary>
    sealed class ServiceStandIn : IDisposable
    {
        /// <summary>
        /// The exe is found by going four folders up from the test assembly's location into the
        /// stubs build output.
        /// </summary>
        static readonly string Exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ServiceStandIn).Assembly.Location), "..", "..", "..", "..", "stubs", "Service", "bin", "Debug", "net48", "NORROTO.ServiceStandIn.exe"));

        readonly Process process;
        public readonly string Folder;
        public readonly string Url;

        public ServiceStandIn(string folder, int tokenSeconds = 3600)
        {
            Folder = folder;
            // Port 0 lets the OS choose a free port. The listener is stopped at once, and its port
            // number is passed to the process.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port + "/NORROTO/Service.asmx";
            // The arguments are the port, the quoted storage folder and the token lifetime in
            // seconds (3600 by default). Standard input is redirected here so that Dispose can
            // send its stop line.
            process = Start(port + " \"" + Path.Combine(folder, "storage") + "\" " + tokenSeconds, true);
            // The constructor blocks until the first line is written. If the stream ends first,
            // ReadLine returns null, which counts as "" and throws.
            if (!(process.StandardOutput.ReadLine() ?? "").StartsWith("listening"))
                throw new InvalidOperationException("the service stand-in did not start");
        }

        static Process Start(string args, bool input)
        {
            // UseShellExecute must be false to redirect the child's streams.
            var psi = new ProcessStartInfo("mono", "\"" + Exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = input };
            return Process.Start(psi);
        }

        /// <summary>
        /// Registers a user of a client with the certificate (the stand-in's own command): the name's words are
        /// the last, first and middle names; an administrator when marked.
        /// </summary>
        public void Register(string id_Client, string clientType, string id_User, string name, X509Certificate2 cert, bool administrator = false)
        {
            // The certificate's DER bytes are written to a .cer file named after the user id, and
            // its path is passed to the register command.
            var cer = Path.Combine(Folder, id_User + ".cer");
            File.WriteAllBytes(cer, cert.RawData);
            using (var p = Start("register \"" + Path.Combine(Folder, "storage") + "\" " + id_Client + " " + clientType + " " + id_User + " \"" + name + "\" \"" + cer + "\"" + (administrator ? " admin" : ""), false))
            {
                p.WaitForExit();
                // A nonzero exit code throws, so the test fails at registration.
                if (p.ExitCode != 0) throw new InvalidOperationException("register failed");
            }
        }

        public void Dispose()
        {
            // An empty line on standard input asks the process to stop, and it is killed if it has
            // not exited within 5000 ms.
            process.StandardInput.WriteLine();
            if (!process.WaitForExit(5000))
                process.Kill();
            process.Dispose();
        }
    }
}
