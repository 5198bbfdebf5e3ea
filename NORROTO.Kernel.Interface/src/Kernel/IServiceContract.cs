/*
 * A contract bound to one service and a sending client.
 */
namespace NORROTO.Kernel
{
	public interface IServiceContract: IContract
	{
		string id_Service { get; set; }
		string id_ClientSender { get; set; }
	}
}
