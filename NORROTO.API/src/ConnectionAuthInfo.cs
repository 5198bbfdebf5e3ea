/*
 * Holds a connection's certificate, authorized token and permissions. CopyFromTo copies the three
 * references, and Clear nulls them by copying from a fresh instance.
 */
using System.Security.Cryptography.X509Certificates;
using NORROTO.Kernel;

namespace NORROTO.API
{
    public class ConnectionAuthInfo
    {
        public X509Certificate2 m_Certificate;
        public byte[] m_AuthorizedToken;
        public IPermissions m_Permissions;

        public static void CopyFromTo(ConnectionAuthInfo from, ConnectionAuthInfo to)
        {
            to.m_AuthorizedToken = from.m_AuthorizedToken;
            to.m_Certificate = from.m_Certificate;
            to.m_Permissions = from.m_Permissions;
        }

        public void Clear()
        {
            CopyFromTo(new ConnectionAuthInfo(), this);
        }
    }
}
