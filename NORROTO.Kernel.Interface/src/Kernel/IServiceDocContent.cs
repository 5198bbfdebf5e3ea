/*
 * A signed service document that adds a body string.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocContent: IServiceDocBase, IEnvelope, IRegisteredMessage, ISigned
	{
		string Body { get; set; }
	}
}
