/*
 * Plain mutable holder for a client id string and a note string, implementing IClientNote through
 * backing fields with no checks.
 */
using System;

namespace ZipArchive
{
    public class ClientNote:IClientNote
    {
        private String _id_Client;
        public String id_Client
        {
            set { _id_Client = value; }
            get { return _id_Client; }

        }

        private String _Note;
        public String Note
        {
            set { _Note = value; }
            get { return _Note; }

        }
    }
}
