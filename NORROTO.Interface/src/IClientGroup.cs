using System.Collections.Generic;
using System.Collections;

namespace NORROTO
{
    /// <summary>
    /// Методы пользовательской группы клиентов.
    /// </summary>
    public interface IClientGroup : IGroupBase, IClientGroupable
    {
        /// <summary>
        /// Коллекция клиентов.
        /// id_Client
        /// </summary>
        IList<IEconomicMember> Clients { get; set; }

        /// <summary>
        /// Родительская группа.
        /// </summary>
        IClientGroup ParentGroup { get; set; }

        /// <summary>
        /// Takes the home as an argument so the link to the client is created through that home's
        /// session.
        /// </summary>
        void AddClient(IEconomicMember em, IHomeBase home);


        /// <summary>
        /// The removal goes through the given home, the same way AddClient adds through it.
        /// </summary>
        void DeleteClient(IEconomicMember em, IHomeBase home);
    }
}
