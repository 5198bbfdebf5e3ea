/*
 * Settable contract attributes, where start and finish are nullable DateTime values so either may
 * be absent, plus flags and descriptive strings.
 */
using System;

namespace NORROTO.Kernel
{
    public interface IContract
    {
        DateTime? DateStart { get; set; }
        DateTime? DateFinish { get; set; }
        bool isBlocked { get; set; }
        bool isMultiPostReport { get; set; }
        string InternalName { get; set; }
        string PeriodType { get; set; }
        bool isExistReport { get; set; }
        string ServiceForm { get; set; }
    }
}
