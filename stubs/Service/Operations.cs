// Stand-in for the correspondence web service: the operations the program calls, with the proxy's
// signatures (WEB.Client.API.Service), over the folder storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public class Operations
    {
        /// <summary>A token issued by Authenticate: whose it is and when it was issued.</summary>
        public class Token
        {
            public string id_User;
            public DateTime Issued;
        }

        readonly Storage storage;
        readonly TimeSpan tokenAge;

        public Operations(Storage storage, TimeSpan tokenAge)
        {
            this.storage = storage;
            this.tokenAge = tokenAge;
        }

        UserDetails UserByCertificate(string certData)
        {
            var raw = Convert.FromBase64String(certData);
            return storage.All<UserDetails>("users").FirstOrDefault(u => u.ActiveCertificateRawData != null && u.ActiveCertificateRawData.SequenceEqual(raw) && !u.isBlocked);
        }

        /// <summary>The user of a session token; an unknown token or one older than the token age is refused.</summary>
        UserDetails UserOf(string authToken)
        {
            if (string.IsNullOrEmpty(authToken))
                throw new NORROTO.NullAuthenticationTokenException();
            var token = storage.Load<Token>("tokens", TokenId(Convert.FromBase64String(authToken)));
            if (token == null)
                throw new NORROTO.InvalidAuthenticationTokenException();
            if (DateTime.UtcNow - token.Issued > tokenAge)
            {
                storage.Delete("tokens", TokenId(Convert.FromBase64String(authToken)));
                throw new NORROTO.NeedAuthenticateAgainException("expired token");
            }
            return storage.Load<UserDetails>("users", token.id_User);
        }

        static string TokenId(byte[] token)
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(token)).Replace("-", "");
        }

        /// <summary>A new token for the certificate's user, encrypted to that certificate (PKCS#7 enveloped data).</summary>
        public byte[] Authenticate(string certData)
        {
            var user = UserByCertificate(certData);
            if (user == null)
                return null;
            var token = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(token);
            storage.Save("tokens", TokenId(token), new Token { id_User = user.id_User, Issued = DateTime.UtcNow });
            var env = new EnvelopedCms(new ContentInfo(token));
            env.Encrypt(new CmsRecipient(SubjectIdentifierType.IssuerAndSerialNumber, new X509Certificate2(Convert.FromBase64String(certData))));
            return env.Encode();
        }

        public Permissions Authorize(byte[] token)
        {
            var user = UserOf(Convert.ToBase64String(token));
            return new Permissions
            {
                id_User = user.id_User,
                id_Client = user.Client == null ? null : user.Client.id_Client,
                ClientType = user.Client == null ? null : user.Client.Type,
                isAdministrator = user.isAdministrator,
                UserName = user.Name,
                Contracts = user.Client == null ? null : storage.All<ServiceContract>("contracts." + user.Client.id_Client).ToArray()
            };
        }

        public bool CheckCertificate(string certData)
        {
            return UserByCertificate(certData) != null;
        }

        public CheckedCertificateInfo CheckCertificateInfo(string certData)
        {
            var user = UserByCertificate(certData);
            return new CheckedCertificateInfo { Trusted = user != null, Type = user == null ? null : "user" };
        }

        public CACertificate[] GetCACertificates()
        {
            return Directory.GetFiles(storage.Folder("ca"), "*.cer").OrderBy(p => p)
                .Select(p => new CACertificate { fileName = Path.GetFileName(p), content = File.ReadAllBytes(p) }).ToArray();
        }

        public string WhoAmI(string authToken)
        {
            return UserOf(authToken).id_User;
        }

        public User WhereAmI(string authToken)
        {
            var u = UserOf(authToken);
            return new User { id_User = u.id_User, Name = u.Name, Type = u.Type, isAdministrator = u.isAdministrator, isManager = u.isManager, Client = u.Client };
        }

        public UserDetails GetUserDetails(string authToken, string id_user)
        {
            UserOf(authToken);
            return storage.Load<UserDetails>("users", id_user);
        }

        public UserDetails GetUserDetailsIfChangedSince(string authToken, string id_user, DateTime dt)
        {
            var u = GetUserDetails(authToken, id_user);
            return u != null && u.DateLastEdit > dt ? u : null;
        }
    }
}
