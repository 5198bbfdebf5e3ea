/*
 * An ISession that also exposes a read-only IPermissions object.
 */
namespace NORROTO.Kernel
{
	public interface IPermissionedSession: ISession
	{
		IPermissions Permissions { get; }
	}
}
