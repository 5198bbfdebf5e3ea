/*
 * One signature entry: signing time, the signer's user id, raw signature bytes, the attachment
 * number it refers to and id_Diadoc. Public get/set properties and the implicit parameterless
 * constructor let the XmlSerializer in SignatureList write and read it.
 */
using System;

namespace NORROTO.NHiber
{
    [Serializable]
    public class Signature : ISignature
    {
        private Nullable<DateTime> _Time;
        public Nullable<DateTime> Time
        {
            get { return _Time; }
            set { _Time = value; }
        }

        private Guid _UserId;
        public Guid UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        private Byte[] _RawData;
        public Byte[] RawData
        {
            get { return _RawData; }
            set { _RawData = value; }
        }

        private int _NumberAttachment;
        public int NumberAttachment
        {
            get { return _NumberAttachment; }
            set { _NumberAttachment = value; }
        }

        private String _id_Diadoc;
        public String id_Diadoc
        {
            get { return _id_Diadoc; }
            set { _id_Diadoc = value; }
        }
        
    }
}
