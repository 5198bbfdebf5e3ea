/*
 * Creates and posts service documents. It builds a recipient list and a signature, creates a
 * document bound to a workflow and message, and posts a signature for it. The create call takes
 * its raw data and creation date as strings.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocHome: IServiceDocHomeBase
	{
		ISignature CreateSignature();
		bool PostSignature(string id_Workflow, string id_Message, string id_ServiceDoc, ISignature signature);

		IReactionServiceDoc CreateServiceDoc(string type, string title, string text, bool SignedBySTO, string RawData, string id_Workflow, string id_Message, IServiceDocRecipientList recipients, string id_User, string creationDate);
		IServiceDocRecipientList CreateServiceDocRecipientList(int count);
	}
}
