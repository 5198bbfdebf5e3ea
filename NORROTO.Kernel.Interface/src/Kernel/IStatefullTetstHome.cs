/*
 * Extends ITestTimeHome with settable flags for grants and for logging read events.
 */
namespace NORROTO.Kernel
{
	public interface IStatefullTetstHome: ITestTimeHome
	{
		bool EnableGrants { get; set; }
		bool LogReadEvents { get; set; }
	}
}
