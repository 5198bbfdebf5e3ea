/*
 * Describes one client by id, enumerable over its users, with a read-only Count.
 */
using System;
using System.Collections.Generic;


namespace ZipArchive
{
    public interface IClientInfo:IEnumerable<IUserInfo>
    {
        String id_Client
        {
            set;
            get;
        }

        int Count
        {
            get;
        }
    }
}
