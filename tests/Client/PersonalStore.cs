using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Tests.Client
{
    /// <summary>
    /// A certificate with its key put into the current user's personal store the way Mono keeps it
    /// (the certificate in X509Store, the key in Mono's key pair store under the container Mono
    /// links to the certificate), and taken out again on Dispose. Mono's X509Store.Add keeps no key.
    /// </summary>
    sealed class PersonalStore : IDisposable
    {
        readonly X509Certificate2 cert;
        readonly string container;

        public PersonalStore(X509Certificate2 cert)
        {
            this.cert = cert;
            var mono = Activator.CreateInstance(Type.GetType("Mono.Security.X509.X509Certificate, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true), cert.RawData);
            container = BitConverter.ToString((byte[])mono.GetType().GetProperty("Hash").GetValue(mono)).Replace("-", "");
            using (var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = container }))
            {
                key.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
                key.PersistKeyInCsp = true;
            }
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            store.Close();
        }

        public void Dispose()
        {
            using (var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = container }))
                key.PersistKeyInCsp = false;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(cert);
            store.Close();
        }
    }
}
