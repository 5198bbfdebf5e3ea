using System.Collections.Generic;

namespace NORROTO
{
    /// <summary>
    /// Методы списка групп.
    /// </summary>
    public interface IGroupList
    {
        /// <summary>
        /// Коллекция групп.
        /// </summary>
        IList<IGroup> Groups { get; set; }
    }
}
