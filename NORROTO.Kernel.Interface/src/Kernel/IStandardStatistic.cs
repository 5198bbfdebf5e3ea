/*
 * A snapshot of process and host measurements over a start-to-finish interval. It covers memory,
 * garbage collector mode, assembly count, processor use, free disk space, network counters and
 * handle count.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IStandardStatistic
	{
		DateTime MeasurementStartTime { get; set; }
		DateTime MeasurementFinishTime { get; set; }

		ulong MemoryAvailable { get; set; }
		ulong MemoryAllocated { get; set; }

		bool IsServerGC { get; set; }

		int LatencyMode { get; set; }

		ulong CountAssemblies { get; set; }

		ulong ProcessorUsage { get; set; }
		/// <summary>
		/// DiskFreeSpace is a signed long, while the other counters here are ulong.
		/// </summary>
		long DiskFreeSpace { get; set; }

		ulong net_bSent { get; set; }
		ulong net_bReceived { get; set; }
		ulong net_Bandwidth { get; set; }
		ulong CountProcessHandle { get; set; }
	}
}
