/*
 * A registered envelope that adds a service document id and a type string.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocBase : IEnvelope, IRegisteredMessage
	{
		string id_ServiceDoc { get; set; }
		string ServiceDocType { get; set; }
	}
}
