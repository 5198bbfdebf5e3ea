using System.Collections.Generic;

namespace NORROTO
{
    /// <summary>
    /// Коллекция IFolderData.
    /// </summary>
    public interface IFoldersData : IEnumerable<IFolderData>
    {
        /// <summary>
        /// Количество.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Индексатор.
        /// </summary>
        IFolderData this[int index] { get; }
    }
}
