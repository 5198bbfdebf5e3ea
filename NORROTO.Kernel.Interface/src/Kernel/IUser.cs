/*
 * A named, blockable user that carries its IClient.
 */
namespace NORROTO.Kernel
{
	public interface IUser: IUserNamedBase, IUserBase, IBlockable
	{
		IClient Client { get; set; }
	}
}
