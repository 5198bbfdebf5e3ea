/*
 * Bundles one message for the archive, holding its details, the sending user and client, the
 * recipients, the service documents and a path to an attachments folder. Every property is
 * settable, so a caller can fill them in one at a time.
 */
using System;
using System.Collections.Generic;

using NORROTO.Kernel;

namespace ZipArchive
{
    public interface IMessageInfo
    {
        String PathFolderAttachments
        {
            set;
            get;
        }

        IUserDetails SenderUser
        {
            set;
            get;
        }

        IClientDetails SenderClient
        {
            set;
            get;
        }

        IMessageDetails MessageDetails
        {
            set;
            get;
        }

        IList<IRecipientInfo> Recipients
        {
            set;
            get;
        }

        IList<IServiceDocDetails> Documents
        {
            set;
            get;
        }
    }
}
