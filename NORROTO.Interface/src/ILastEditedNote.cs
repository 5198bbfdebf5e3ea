using System;

namespace NORROTO
{
    /// <summary>
    /// Редактирование примечаний.
    /// </summary>
    public interface ILastEditedNote
    {
        /// <summary>
        /// Дата редактирования Note.
        /// </summary>
        DateTime? DateLastEditNote { get; set; }

        /// <summary>
        /// Дата синхронизации Note.
        /// </summary>
        DateTime? DateLastSynchNote { get; set; }
    }
}
