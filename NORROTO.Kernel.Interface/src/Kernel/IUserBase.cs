/*
 * The minimal user contract: a settable user id string.
 */
namespace NORROTO.Kernel
{
	public interface IUserBase
	{
		string id_User { get; set; }
	}
}
