/*
 * Base recipient data: a client id string and a name.
 */
namespace NORROTO.Kernel
{
	public interface IRecipientBase
	{
		string id_Client { get; set; }
		string Name { get; set; }
	}
}
