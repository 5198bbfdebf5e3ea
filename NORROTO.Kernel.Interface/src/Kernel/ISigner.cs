/*
 * A named, blockable user whose client is an IClientSigner.
 */
namespace NORROTO.Kernel
{
	public interface ISigner: IUserNamedBase, IUserBase, IBlockable
	{
		IClientSigner Client { get; set; }
	}
}
