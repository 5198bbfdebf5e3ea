/*
 * Sets a service report's block state for a client and reports success as bool.
 */
namespace NORROTO.Kernel
{
	public interface IServiceHome
	{
		bool SetServiceReportBlocked(string id_Client, string id_Service, IBlockInfo blockInfo);
	}
}
