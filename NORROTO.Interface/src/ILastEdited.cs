using System;

namespace NORROTO
{
    /// <summary>
    /// Редактирование объекта.
    /// </summary>
    public interface ILastEdited
    {
        /// <summary>
        /// Дата редактирования.
        /// </summary>
        DateTime DateLastEdit { get; set; }
    }
}
