/*
 * Adds to IUserHome a lookup that maps an X509Certificate2 to a string.
 */
using System.Security.Cryptography.X509Certificates;

namespace NORROTO.Kernel
{
    public interface IReactionUserHome : IUserHome
    {
        string FindActiveCertificate(X509Certificate2 cert);
    }
}
