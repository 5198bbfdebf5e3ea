/*
 * These tests cover certificate sign-in at two levels: kernel authenticate and authorize against a
 * ServiceStandIn, and the static Client flow, including renewal after the token expires. They also
 * check a connection over a proxied kernel that records note storage, and offline mode when no
 * service answers. Tests that change the static Client.ConnectionUrl restore it in finally,
 * because every test in the process shares that value.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace Tests.Client
{
    /// <summary>Sign-in with a certificate against the service stand-in, through the program's own connection code.</summary>
    public class SignInTests
    {
        /// <summary>
        /// The enveloped message is decoded and then decrypted with a collection holding only this
        /// certificate, so its private key must be present; the inner content is the raw token.
        /// </summary>
        static byte[] DecryptWith(X509Certificate2 cert, byte[] encrypted)
        {
            // What crypt32's CryptDecryptMessage does for Cryptography.Decrypt: open the enveloped token with the certificate's key.
            var env = new EnvelopedCms();
            env.Decode(encrypted);
            env.Decrypt(new X509Certificate2Collection(cert));
            return env.ContentInfo.Content;
        }

        [Fact]
        public void TokenEncryptedToTheCertificateAuthorizesItsUser()
        {
            var dir = Tests.Kernel.TestCertificates.TempDir();
            var cert = Tests.Kernel.TestCertificates.Make(dir, "signer");
            using (var service = new ServiceStandIn(dir))
            using (var kernel = new NORROTO.WEB.Kernel())
            {
                service.Register("c-1", "a", "u-1", "Иванов", cert);
                kernel.service.Url = service.Url;
                var connection = new NORROTO.API.Connection(kernel);
                // Only a certificate registered with the service passes CheckCertificate; the
                // stranger below does not.
                Assert.True(connection.CheckCertificate(cert));

                // Authenticate returns the token encrypted to the certificate, and Authorize only
                // accepts it after DecryptWith opens it.
                var token = DecryptWith(cert, kernel.Authenticate(cert));
                var perms = kernel.Authorize(token);
                Assert.Equal("u-1", perms.id_User);
                Assert.Equal("c-1", perms.id_Client);
                Assert.Equal("a", perms.ClientType);
                Assert.Equal("u-1", kernel.GetSession(token).WhoAmI());

                var stranger = Tests.Kernel.TestCertificates.Make(dir, "stranger");
                Assert.False(connection.CheckCertificate(stranger));
                // For an unregistered certificate Authenticate returns null instead of an
                // encrypted token.
                Assert.Null(kernel.Authenticate(stranger));
            }
        }

        [Fact]
        public void SignInWithTheCertificateAndSignInAgainAfterTheTokenExpired()
        {
            var dir = Tests.Kernel.TestCertificates.TempDir();
            var cert = Tests.Kernel.TestCertificates.Make(dir, "signer");
            var url = global::Client.Client.ConnectionUrl;
            // Tokens issued by this service expire after 5 seconds; the 5.5-second sleep below
            // goes past that.
            using (var service = new ServiceStandIn(dir, tokenSeconds: 5))
            using (new Tests.Crypto.PersonalStore(cert))
            {
                try
                {
                    service.Register("c-1", "a", "u-1", "Иванов", cert);
                    global::Client.Client.ConnectionUrl = service.Url;
                    Assert.Contains(global::Client.Client.GetCertificates(true), c => c.Thumbprint == cert.Thumbprint);
                    // Offline starts true, so the assertion that it becomes false shows
                    // AuthenticateOnline set it.
                    bool offline = true;
                    Assert.True(global::Client.Client.AuthenticateOnline(cert, null, ref offline), global::Client.Client.exceptionClient);
                    Assert.False(offline);
                    Assert.Equal("u-1", global::Client.Client.connection.Permissions.id_User);
                    var token = global::Client.Client.connection.AuthorizedToken;
                    Assert.Equal("Иванов", global::Client.Client.connection.GetUserDetails("u-1").Name);

                    System.Threading.Thread.Sleep(5500);
                    Assert.Equal("Иванов", global::Client.Client.connection.GetUserDetails("u-1").Name);
                    // The same call succeeding after expiry with a different token shows the
                    // connection signed in again on its own.
                    Assert.NotEqual(token, global::Client.Client.connection.AuthorizedToken);
                }
                finally
                {
                    global::Client.Client.ConnectionUrl = url;
                }
            }
        }

        /// <summary>A kernel whose sessions are the signed-in user u-1 and write down the message note they are to store.</summary>
        class NoteKernel : RealProxy, IRemotingTypeInfo
        {
            public object[] Stored;
            public NoteKernel() : base(typeof(NORROTO.IKernel)) { }
            public string TypeName { get; set; }
            public bool CanCastTo(Type type, object o) { return true; }

            /// <summary>
            /// GetSession returns this same proxy, so session calls land here too; WhereAmI returns
            /// user u-1, StoreNoteForMessage records its arguments, and every other call returns
            /// null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "GetSession" ? GetTransparentProxy()
                    : call.MethodName == "WhereAmI" ? Tests.Forms.Entity.Of<NORROTO.Kernel.IUser>("id_User", "u-1") : null;
                if (call.MethodName == "StoreNoteForMessage")
                    Stored = call.Args;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void NoteForMessageIsStoredForTheUserGiven()
        {
            var kernel = new NoteKernel();
            // A one-byte token is set directly, so no sign-in runs before the call under test.
            var connection = new NORROTO.API.Connection((NORROTO.IKernel)kernel.GetTransparentProxy()) { m_AuthorizedToken = new byte[] { 1 } };
            connection.StoreNoteForMessage("u-2", "m-1", "Заметка");
            // The user passed, u-2, is stored rather than the signed-in u-1.
            Assert.Equal(new object[] { "u-2", "m-1", "Заметка" }, kernel.Stored);
        }

        [Fact]
        public void UnreachableServiceTurnsOfflineModeOn()
        {
            var dir = Tests.Kernel.TestCertificates.TempDir();
            var cert = Tests.Kernel.TestCertificates.Make(dir, "signer");
            var url = global::Client.Client.ConnectionUrl;
            try
            {
                // The connection URL points where no service answers, so the sign-in attempt fails
                // to connect.
                global::Client.Client.ConnectionUrl = "http://127.0.0.1:1/NORROTO/Service.asmx";
                bool offline = false;
                Assert.False(global::Client.Client.AuthenticateOnline(cert, null, ref offline));
                // A failed connection sets offline to true and leaves a message in
                // exceptionClient.
                Assert.True(offline);
                Assert.NotEmpty(global::Client.Client.exceptionClient);
            }
            finally
            {
                global::Client.Client.ConnectionUrl = url;
            }
        }
    }
}
