/*
 * Models service documents in three layers: a base with an id and a type, a per-user summary
 * saying whether that user must sign and has signed, and a details form that adds the body and
 * signatures and can be read from or written to an XML file. The summary and details are built
 * from a ReactionServiceDoc for one user id. They copy the shared fields, then derive the flags
 * from that user's recipient entry and signature.
 */
using System.Collections.Generic;
using System.Linq;
using NORROTO.Xml;
using System.Text;

namespace NORROTO.Kernel
{
    [System.SerializableAttribute()]
    public class ServiceDocBase : Envelope, IServiceDocBase
    {
        public string id_ServiceDoc { get; set; }
        public string ServiceDocType { get; set; }
        new static public void CopyFromTo(IServiceDocBase from, IServiceDocBase to)
        {
            // The inherited part goes to Envelope.CopyFromTo; only id_ServiceDoc is added here.
            Envelope.CopyFromTo(from, to);
            to.id_ServiceDoc = from.id_ServiceDoc; 
        }
    }

    [System.SerializableAttribute()]
    public class ServiceDoc : ServiceDocBase, IServiceDoc
    {
        #region IServiceDoc Members
        public bool ToSign { get; set; }
        public bool Signed { get; set; }
        public ServiceDoc() { }
        public ServiceDoc(ReactionServiceDoc sdoc, string id_user)
        {
            CopyFromTo(sdoc, this);
            var recipient = sdoc.Recipients.FirstOrDefault<IServiceDocRecipient>(sd=>sd.id_User==id_user);
            // A user absent from the recipients gets ToSign false, and Signed is set whether or
            // not they were asked to sign.
            ToSign = recipient != null && recipient.ToSign;
            ISignature sign = sdoc.Signatures == null ? null : sdoc.Signatures.FindForUser(id_user);
            Signed = sign != null;
        }
        #endregion
    }
    [System.SerializableAttribute()]
    public class ServiceDocDetails : ServiceDoc, IServiceDocDetails
    {
        public string id_Diadoc { get; set; }
        #region IServiceDocContent Members
        /// <summary>
        /// Body is reachable only through IServiceDocContent; RawBody is its public form as UTF-8
        /// bytes, so "ab" reads as {97, 98}, and writing those bytes back restores "ab".
        /// </summary>
        string IServiceDocContent.Body { get; set; }
        public byte[] RawBody
        {
            get
            {
                IServiceDocContent sdb = this;
                var res = Encoding.UTF8.GetBytes(sdb.Body);
                return res;
            }
            set
            {
                ((IServiceDocContent)this).Body = Encoding.UTF8.GetString(value);
            }
        }
        #endregion
        #region ISigned Members

        public SignatureList Signatures
        { set; get; }
        #endregion
        ISignatureList ISigned.Signatures
        {
            get { return Signatures; }
        }
        public ServiceDocDetails() { }

        /// <summary>
        /// One static fabric, built with the types the document graph holds, serves both file
        /// methods; each call takes a serializer from Use() for the length of its using block.
        /// </summary>
        static private SerializerFabric xml_serizlizer_fabric = new SerializerFabric(typeof(ServiceDocDetails), typeof(ServiceDoc), typeof(ServiceDocBase), typeof(SignatureList), typeof(Signature), typeof(UserNamedBase));
        public ServiceDocDetails(ReactionServiceDoc sdoc, string id_user) : base(sdoc, id_user)
        {
            ((IServiceDocContent)this).Body = sdoc.Body;
            // The details share the same SignatureList object as sdoc rather than a copy.
            this.Signatures=sdoc.Signatures;
        }
        public static ServiceDocDetails ReadServiceDocFromXmlFile(string xml_file_name)
        {
            using (var f = new System.IO.StreamReader(xml_file_name))
                using (var s = xml_serizlizer_fabric.Use())
                {
                    ServiceDocDetails sdet = (ServiceDocDetails)s.serializer.Deserialize(f);
                    return sdet;
                }
        }
        public void WriteServiceDocToXmlFile(string xml_file_name)
        {
            using (var w = new System.IO.StreamWriter(xml_file_name))
                using (var s = xml_serizlizer_fabric.Use())
                {
                    s.serializer.Serialize(w, this);
                    w.Flush();
                }
        }
    }

    [System.SerializableAttribute()]
    public class ServiceDocList : List<ServiceDoc>, IServiceDocList
    {
        /// <summary>
        /// OfType also drops null entries, so enumerating through IServiceDoc can yield fewer items
        /// than Count.
        /// </summary>
        IEnumerator<IServiceDoc> IEnumerable<IServiceDoc>.GetEnumerator() { return this.OfType<IServiceDoc>().GetEnumerator(); }
        public ServiceDocList() { }
    }
    [System.SerializableAttribute()]
    public class ServiceDocConditions : EnvelopeConditions, IServiceDocConditions
    {
        public string id_Message { get; set; }
        #region IServiceDocConditions Members
        public bool toSignAndNotSignedOnly { get; set; }
        public string ServiceDocType { get; set; }
        #endregion
    }
}
