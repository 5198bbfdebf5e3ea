using System;

namespace NORROTO
{
    /// <summary>
    /// Даты синхронизации объекта.
    /// </summary>
    public interface ILastSynchronization
    {
        /// <summary>
        /// Дата синхронизации объекта.
        /// </summary>
        DateTime? DateLastSynch { get; set; }
    }
}
