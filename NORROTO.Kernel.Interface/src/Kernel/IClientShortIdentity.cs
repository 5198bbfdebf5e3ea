/*
 * Minimal client identity, with id_Client, Name and ShortName as settable strings.
 */
namespace NORROTO.Kernel
{
	public interface IClientShortIdentity
	{
		string id_Client { get; set; }
		string Name { get; set; }
		string ShortName { get; set; }
	}
}
