/*
 * Holds an outgoing service document: its text, the recipients flagged to sign or not, and the
 * signatures gathered so far. The constructor fills the recipient list and copies the given
 * signatures in through AddSignature. ToSign then compares those two lists to tell whether anyone
 * still has to sign.
 */
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Kernel
{
    [System.SerializableAttribute()]
    public class ReactionServiceDoc : ServiceDocBase, IReactionServiceDoc 
    {
        #region IServiceDocContent Members
        public string Body { get; set; }
        #endregion
        #region ISigned Members
        public SignatureList Signatures;
        ISignatureList ISigned.Signatures { get { return Signatures; } }
        public void AddSignature(Signature s)
        {
            // Signatures starts null and is created on the first add, so readers must treat null
            // as no signatures.
            if (Signatures == null) Signatures = new SignatureList();
            Signatures.Add(s);
        }
        #endregion
        public ServiceDocRecipientList Recipients = new ServiceDocRecipientList();
        #region IReactionServiceDoc Members
        IServiceDocRecipientList IReactionServiceDoc.Recipients { get { return Recipients; } }
            public bool ToSign
            {
                // True while some recipient with ToSign has no signature found for their id_User;
                // e.g. A is to sign, B is not, and only A has signed gives false.
                get { return Recipients.FirstOrDefault<IServiceDocRecipient>(r => r.ToSign && (Signatures == null || Signatures.FindForUser(r.id_User)==null))!=null; }
            }
        #endregion
        public ReactionServiceDoc() { }

        public ReactionServiceDoc(string type, string title, string text,  string id_Workflow, string id_Message, IEnumerable<IServiceDocRecipient> recipients, string id_ServiceDoc, System.DateTime dt, SignatureList signatures)
        {
            this.id_Workflow = id_Workflow;
            this.id_ServiceDoc = id_ServiceDoc;
            this.id_Message = id_Message;
            ServiceDocType = type;
            Subject = title;
            Body = text;
            DateSent = dt;
            DateLastEdit = dt;
            foreach (var recipient in recipients)
                Recipients.Add((ServiceDocRecipient)recipient);
            if (signatures != null)
                foreach (var s in signatures)
                    AddSignature(s);
        }
    }
}
