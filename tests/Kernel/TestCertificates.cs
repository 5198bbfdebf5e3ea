using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Tests.Kernel
{
    /// <summary>
    /// Self-signed RSA certificates with their keys, made with openssl in a temp folder.
    /// sha1RSA is the algorithm the managed (SignedCms/EnvelopedCms) paths of Cryptography take.
    /// </summary>
    static class TestCertificates
    {
        public static X509Certificate2 Make(string dir, string name, string digest = "sha1")
        {
            string key = Path.Combine(dir, name + ".key"), crt = Path.Combine(dir, name + ".crt"), pfx = Path.Combine(dir, name + ".pfx");
            X509Certificate2 cert;
            do
            {
                Run($"req -x509 -{digest} -newkey rsa:2048 -nodes -days 30 -subj /CN={name} -keyout \"{key}\" -out \"{crt}\"");
                Run($"pkcs12 -export -in \"{crt}\" -inkey \"{key}\" -out \"{pfx}\" -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                cert = new X509Certificate2(pfx, "", X509KeyStorageFlags.Exportable);
            }
            while (StartsWithZero(((RSA)cert.PrivateKey).ExportParameters(true)));
            return cert;
        }

        /// <summary>
        /// Mono's personal store loses the private key of some RSA keys that have a parameter whose first byte is zero
        /// (a few keys in a hundred), so such a key is made again.
        /// </summary>
        static bool StartsWithZero(RSAParameters p)
        {
            return new[] { p.Modulus, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.Any(v => v[0] == 0);
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "kernel-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void Run(string args)
        {
            var psi = new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("openssl " + args + ": " + err);
            }
        }
    }
}
