using System;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Process and machine measurements over one time window.
    /// </summary>
    public class StandardStatistic : IStandardStatistic
    {
        public DateTime MeasurementStartTime { get; set; }
        public DateTime MeasurementFinishTime { get; set; }
        public ulong MemoryAvailable { get; set; }
        public ulong MemoryAllocated { get; set; }
        public bool IsServerGC { get; set; }
        public int LatencyMode { get; set; }
        public ulong CountAssemblies { get; set; }
        public ulong ProcessorUsage { get; set; }
        public long DiskFreeSpace { get; set; }
        public ulong net_bSent { get; set; }
        public ulong net_bReceived { get; set; }
        public ulong net_Bandwidth { get; set; }
        public ulong CountProcessHandle { get; set; }
    }

    /// <summary>
    /// Memory of the machine in Mb (ComputerInfo reads it with GlobalMemoryStatusEx on Windows).
    /// </summary>
    public static class StandardStatisticHelper
    {
        public static ulong GetTotalMemory()
        {
            return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory / 1024 / 1024;
        }

        public static ulong GetAvailableMemory()
        {
            return new Microsoft.VisualBasic.Devices.ComputerInfo().AvailablePhysicalMemory / 1024 / 1024;
        }
    }

    /// <summary>
    /// Time from a workflow's start (and from its registration) to its end: the largest and
    /// mean values and how many were measured.
    /// </summary>
    public class WorkflowElapsedTimeStatistic
    {
        public class Value
        {
            public long max;
            public long avg;
            public long count;
        }

        public Value ElapsedMilliseconds = new Value();
        public Value ElapsedFromReg = new Value();
        public Value StartElapsedMilliseconds = new Value();
        public Value StartElapsedFromReg = new Value();
    }
}
