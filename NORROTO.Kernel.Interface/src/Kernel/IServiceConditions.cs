/*
 * List query conditions narrowed by service id and client id.
 */
namespace NORROTO.Kernel
{
	public interface IServiceConditions: IListQueryConditions
	{
		string id_Service { get; set; }
		string id_Client { get; set; }
	}
}
