/*
 * Describes one user by id together with the list of that user's messages.
 */
using System;
using System.Collections.Generic;

namespace ZipArchive
{
    public interface IUserInfo
    {
        String id_User
        {
            set;
            get;
        }

        IList<IMessageInfo> Messages
        {
            set;
            get;
        }
    }
}
