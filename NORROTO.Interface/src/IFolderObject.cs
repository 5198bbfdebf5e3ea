using System;

namespace NORROTO
{
    /// <summary>
    /// Описывает объекты которые можно сунуть в группу.
    /// </summary>
    public interface IFolderObject
    {
        /// <summary>
        /// Get or Set ObjectId.
        /// </summary>
        Guid ObjectId { get; set; }

        /// <summary>
        /// Get or Set id_Object.
        /// </summary>
        String id_Object { get; set; }
    }
}
