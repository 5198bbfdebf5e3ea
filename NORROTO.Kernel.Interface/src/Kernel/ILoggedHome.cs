 /*
  * Extends IKernelLoggedHome with a factory for ILogQueryConditions query objects.
  */
 namespace NORROTO.Kernel
{
	public interface ILoggedHome: IKernelLoggedHome
	{
		ILogQueryConditions CreateLogQueryConditions();
	}
}
