/*
 * Caches an authentication token per URL in the current user's registry, wrapping it with Windows
 * DPAPI under the current-user scope before it is stored. CacheAuthentication writes the
 * certificate thumbprint, the write time and the protected token under a subkey named from the
 * URL. Authenticate reads that subkey back and returns the unprotected token only when the same
 * certificate is presented within an hour of the write; otherwise it returns null.
 * ClearAuthentication removes the URL's subkey, and callers reach all of this through the shared
 * Instance.
 */
namespace NORROTO.API
{
    using NORROTO.Kernel;
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    internal class AuthenticationPool : IAuthenticationPool
    {
        /// <summary>
        /// Created once when the type initializes, so every caller shares the same pool.
        /// </summary>
        private static IAuthenticationPool m_Instance = new AuthenticationPool();

        public Byte[] Authenticate(X509Certificate2 cert, String url)
        {
            // Opened read-only; a URL with no cached entry has no subkey, so this yields null and
            // the method falls through to return null.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath(url), false)) {
                if (key != null) {
                    RegistryRecord rec = new RegistryRecord(key);
                    // Ordinal string comparison, so a thumbprint differing only in letter case
                    // counts as a different certificate and misses the cache.
                    if (rec.cert_thumbprint.Equals(cert.Thumbprint)) {
                        // The entry is valid for one hour. Example: written at 10:00:00, it is
                        // returned at 10:59:59 but not at 11:00:01.
                        if (rec.time >= DateTime.Now.AddHours(-1)) {
                            try {
                                return DeTransform(rec.encrypted2_token);
                            }
                            catch (CryptographicException) {
                                // DPAPI under CurrentUser can only unprotect data protected by the
                                // same Windows user, so a failed unprotect is treated as a cache
                                // miss.
                                return null;
                            }
                        }
                    }
                }
            }
            return null;
        }

        public void CacheAuthentication(X509Certificate2 cert, String url, Byte[] encrypted_token)
        {
            // The incoming token is protected again with DPAPI, which is why the stored value is
            // named encrypted2.
            Byte[] token = Transform(encrypted_token);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath(url))) {
                RegistryRecord rec = new RegistryRecord(cert, token);
                rec.SaveToRegistry(key);
            }
        }

        public void ClearAuthentication(String url)
        {
            // DeleteSubKeyTree(string) throws when the subkey does not exist, so clearing a URL
            // that was never cached raises an exception.
            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath(url));
        }

        public static IAuthenticationPool Instance
        {
            get { return m_Instance; }
        }

        private string RegistryPath(string url)
        {
            // The URL becomes the last part of the subkey path, so each distinct URL string gets
            // its own entry.
            return Path.Combine(@"Software\SelnoRia\AuthenticationPool", url);
        }

        private Byte[] Transform(Byte[] bytes)
        {
            return ProtectedData.Protect(bytes, null, DataProtectionScope.CurrentUser);
        }

        private Byte[] DeTransform(Byte[] bytes)
        {
            return ProtectedData.Unprotect(bytes, null, DataProtectionScope.CurrentUser);
        }

        internal class RegistryRecord
        {
            private const string rvn_cert_thumbprint = "CertThumbprint";
            private const string rvn_time = "Time";
            private const string rvn_encrypted2_token = "Encrypted2Token";
            internal String cert_thumbprint;
            internal DateTime time;
            internal Byte[] encrypted2_token;
            internal RegistryRecord(RegistryKey key)
            {
                LoadFromRegistry(key);
            }
            internal RegistryRecord(X509Certificate2 cert, Byte[] encrypted2_token)
            {
                this.cert_thumbprint = cert.Thumbprint;
                this.encrypted2_token = encrypted2_token;
                this.time = DateTime.Now;
            }
            internal void SaveToRegistry(RegistryKey key)
            {
                key.SetValue(rvn_cert_thumbprint, cert_thumbprint);
                // Stored to whole seconds, so the parsed time can be up to a second earlier than
                // the real write time, and expiry comes that much sooner.
                key.SetValue(rvn_time, time.ToString("yyyy-MM-dd HH:mm:ss"));
                key.SetValue(rvn_encrypted2_token, Convert.ToBase64String(encrypted2_token));
            }
            private void LoadFromRegistry(RegistryKey key)
            {
                this.cert_thumbprint = key.GetValue(rvn_cert_thumbprint).ToString();
                this.time = DateTime.Parse(key.GetValue(rvn_time).ToString());
                this.encrypted2_token = Convert.FromBase64String(key.GetValue(rvn_encrypted2_token).ToString());
            }

        }
    }
}
