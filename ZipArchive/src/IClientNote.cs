/*
 * Contract pairing a settable client id string with a note string.
 */
using System;

namespace ZipArchive
{
    public interface IClientNote
    {
        String id_Client
        {
            set;
            get;
        }

        String Note
        {
            set;
            get;
        }
    }
}
