/*
 * Extends IMessage with the full content of one message. It holds the body, attachment list, an
 * encrypted byte package, flags, a note, a hash string, a workflow plan and a lookup of signatures
 * by user id.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IMessageDetails: IMessage, IEnvelope, IRegisteredMessage, ISignable, ISigned
	{
		string Body { get; set; }
		/// <summary>
		/// Attachments has only a getter, so the list object can't be replaced through this
		/// contract.
		/// </summary>
		IAttachmentList Attachments { get; }
		byte[] EncryptedPackage { get; set; }
		bool isArchived { get; set; }
		bool isIgnoreFMSK { get; set; }
		bool isIgnoreFMSW { get; set; }
		string Note { get; set; }
		string GostHash { get; set; }
		bool CertificateIsValid { get; set; }

		IWorkflowPlan WorkflowPlan { get; set; }
		string id_Diadoc { get; set; }

		IEnumerable<ISignature> FindSignaturesForUser(string id_user);
	}
}
