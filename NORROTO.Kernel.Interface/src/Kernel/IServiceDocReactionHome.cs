/*
 * Adds to IServiceDocHome operations that fill a caller's list with a workflow's documents, post a
 * document to recipients, cancel signature requests and check a signing flag.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IServiceDocReactionHome: IServiceDocHome, IServiceDocHomeBase
	{
		void GetReactionServiceDocs(string id_Workflow, IList<IReactionServiceDoc> res);

		void PostServiceDoc(string id_ServiceDoc, IEnumerable<IServiceDocRecipient> recipients);

		void CancelSignatureRequest(string id_ServiceDoc, IEnumerable<string> id_users);

		bool SignedBySTO(IReactionServiceDoc sdoc);
	}
}
