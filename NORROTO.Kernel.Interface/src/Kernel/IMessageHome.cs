/*
 * Adds posting to IMessageHomeBase. It resolves recipient certificates and group contents for
 * given user and group ids, posts a message, and posts signature lists, optionally together with a
 * reply.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IMessageHome: IMessageHomeBase
	{
		IRecipientsToPostTo GetRecipientsToPostTo(IEnumerable<string> id_Users, IEnumerable<string> id_Groups);
		bool Post(IMessageDetails msg);

		IMessageSignatureList CreateMessageSignatureList(int Count);
		bool PostSignaturesForMessage(string id_Workflow, string id_Message, string id_User, IMessageSignatureList signatures);
		bool PostSignaturesForMessageAndReply(IMessageSignatureList signatures, IMessageDetails reply);
	}
}
