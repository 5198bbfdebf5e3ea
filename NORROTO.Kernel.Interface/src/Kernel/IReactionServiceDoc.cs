/*
 * A service document with content and signatures, plus read-only recipients and ToSign.
 */
namespace NORROTO.Kernel
{
	public interface IReactionServiceDoc: IServiceDocBase, IEnvelope, IRegisteredMessage, IServiceDocContent, ISigned
	{
		IServiceDocRecipientList Recipients { get; }

		bool ToSign { get; }
	}
}
