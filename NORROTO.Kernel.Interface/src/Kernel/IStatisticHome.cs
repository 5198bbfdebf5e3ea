/*
 * Returns a full IStatistic snapshot, or just the queued workflow count.
 */
namespace NORROTO.Kernel
{
	public interface IStatisticHome
	{
		IStatistic GetStatistic();
		ulong GetCountWorkflowInQueue();
	}
}
