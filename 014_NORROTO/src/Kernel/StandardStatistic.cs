using System;
using System.Runtime.InteropServices;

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
    /// Memory of the machine in Mb, from GlobalMemoryStatusEx.
    /// </summary>
    public static class StandardStatisticHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private class MEMORYSTATUSEX
        {
            public uint dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);

        private static MEMORYSTATUSEX GetMemoryStatus()
        {
            MEMORYSTATUSEX status = new MEMORYSTATUSEX();
            if (!GlobalMemoryStatusEx(status))
                throw new System.ComponentModel.Win32Exception();
            return status;
        }

        public static ulong GetTotalMemory()
        {
            return GetMemoryStatus().ullTotalPhys / 1024 / 1024;
        }

        public static ulong GetAvailableMemory()
        {
            return GetMemoryStatus().ullAvailPhys / 1024 / 1024;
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
