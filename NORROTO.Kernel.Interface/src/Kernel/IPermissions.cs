/*
 * Extends IBasePermissions with service contracts and a user name, both read-only.
 */
using NORROTO.Extra;

namespace NORROTO.Kernel
{
	public interface IPermissions: IBasePermissions
	{
		IServiceContracts Contracts { get; }
		string UserName { get; }
	}
}
