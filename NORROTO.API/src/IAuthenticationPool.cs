/*
 * Declares the contract for looking up, storing and clearing a certificate-bound token for each
 * URL.
 */
namespace NORROTO.API
{
    using System.Security.Cryptography.X509Certificates;

    internal interface IAuthenticationPool
    {
        byte[] Authenticate(X509Certificate2 cert, string url);
        void CacheAuthentication(X509Certificate2 cert, string url, byte[] encrypted_token);
        void ClearAuthentication(string url);
    }
}
