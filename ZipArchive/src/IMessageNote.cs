/*
 * Contract pairing a message id string with a note string, both read-write.
 */
using System;


namespace ZipArchive
{
    public interface IMessageNote
    {
        String id_Message
        {
            get;
            set;
        }

        String Note
        {
            get;
            set;
        }
    }
}
