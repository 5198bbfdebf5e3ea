/*
 * Enumerable signatures with a count and a lookup by user id and attachment number.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface ISignatureList: IEnumerable<ISignature>
	{
		int Count { get; }
		ISignature FindForUserAttachment(string id_user, int NumberAttachment);
	}
}
