/*
 * Describes one message recipient through a group, a user and a client, each settable on its own.
 */
using NORROTO.Kernel;

namespace ZipArchive
{
    public interface IRecipientInfo
    {
        IGroup Group
        {
            set;
            get;
        }

        IUserDetails User
        {
            set;
            get;
        }

        IClientDetails Client
        {
            set;
            get;
        }
    }
}
