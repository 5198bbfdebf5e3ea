/*
 * Describes the signatures on a message and who made them, and finds the signature a given user
 * made for a given attachment number. MessageSignature adds an attachment number that defaults to
 * -1. SignatureList.FindForUserAttachment matches plain Signature objects only against that -1
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NORROTO.Kernel;

namespace NORROTO.Kernel
{
	[Serializable]
	public class Signer: UserNamedBase, ISigner
	{
        #region ISigner Members
        public ClientSigner Client { get; set; }
        IClientSigner ISigner.Client { get { return this.Client; } set { this.Client = (ClientSigner)value; } }
        #endregion
	}	
	
	[Serializable]
	public class Signature: ISignature
	{
        #region ISignature Members
        ///<summary>
        ///Пользователь, подписавший сообщение
        ///</summary>
        public Signer Signer{get;  set;}		
        ISigner ISignature.Signer{get{return this.Signer;}set{this.Signer=(Signer)value;}}
        ///<summary>
        ///Время, проставленное в момент вычисления подписи
        ///</summary>
        public DateTime? Time{get;  set;}		
        ///<summary>
        ///Вычисленное значение подписи
        ///</summary>
        public byte[] RawData{get;  set;}
        ///<summary>
        ///Идентификатор подписи в Диадок
        ///</summary>
        public string id_Diadoc { get; set; }
        ///<summary>
        ///Отпечаток подписи
        ///</summary>
        public string Thumbprint { get; set; }
        ///<summary>
        ///Проверка действительности сертификата
        ///</summary>
        public bool CertificateIsValid { get; set; }
        ///<summary>
        ///Проверка подлинности
        ///</summary>
        public bool SignartureIsValid { get; set; }

		[System.ComponentModel.DefaultValue(null)]
        public string id_Signature { get; set; }

        /// <summary>
        /// The Signer is created up front because CopyFromTo writes into the target's existing
        /// Signer instead of assigning one.
        /// </summary>
        public static Signature CreateForUser() { return new Signature() { Signer = new Signer() }; }
		/// <summary>
		/// Copies the signer's fields, Time and RawData, and the byte array ends up shared by
		/// reference.
		/// </summary>
		public static void CopyFromTo(ISignature from, ISignature to)
		{
		    UserNamedBase.CopyFromTo(from.Signer, to.Signer);
            to.Time=from.Time;
            to.RawData=from.RawData;
		}
        #endregion
	}
		
	[Serializable]
	public class MessageSignature : Signature, IMessageSignature
        {
            /// <summary>
            /// The constructor's -1 matches DefaultValue(-1), so XML leaves AttachmentNumber out
            /// when it is -1 and it reads back as -1.
            /// </summary>
            public MessageSignature() { AttachmentNumber=-1; }
            public static MessageSignature CreateForUser() { return new MessageSignature() { Signer = new Signer() }; }
            [System.ComponentModel.DefaultValue(-1)]
            public int AttachmentNumber { get;  set; }
		    /// <summary>
		    /// Same steps as Signature.CopyFromTo, plus AttachmentNumber.
		    /// </summary>
		    public static void CopyFromTo(IMessageSignature from, IMessageSignature to)
		    {
		        UserNamedBase.CopyFromTo(from.Signer, to.Signer);
                to.Time=from.Time;
                to.RawData=from.RawData;
                to.AttachmentNumber=from.AttachmentNumber;
		    }
	}
	[Serializable]
	public class SignatureList : List<Signature>, ISignatureList
    {

		IEnumerator<ISignature> IEnumerable<ISignature>.GetEnumerator()
		{
			return this.OfType<ISignature>().GetEnumerator();
		}
        /// <summary>
        /// A signature matches when its signer exists and has id_user and the attachment number
        /// agrees. A MessageSignature must carry exactly AttachmentNumber, while any other
        /// signature matches only -1. For example, a MessageSignature numbered 2 matches (user, 2)
        /// but not (user, -1), and a plain Signature matches (user, -1) only.
        /// </summary>
        static bool SignatureIsFor(ISignature s, String id_user, int AttachmentNumber)
        {
            var u = s.Signer;
            if (u == null || id_user != u.id_User)
                return false;
            var ms = s as IMessageSignature;
            if (ms == null)
            {
                if (-1 != AttachmentNumber)
                    return false;
            }
            else
                if (ms.AttachmentNumber != AttachmentNumber)
                    return false;
            return true;
        }
        /// <summary>
        /// Returns the first match in list order, or null when nothing matches.
        /// </summary>
        public static ISignature FindForUserAttachment(ISignatureList l, String id_user, int AttachmentNumber)
        {
            return l.FirstOrDefault(s => SignatureIsFor(s, id_user, AttachmentNumber));
        }
        public ISignature FindForUserAttachment(String id_user, int AttachmentNumber)
        {
            return FindForUserAttachment(this, id_user, AttachmentNumber);
        }
	}
}
