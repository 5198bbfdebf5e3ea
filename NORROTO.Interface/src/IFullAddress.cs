using System.Collections.Generic;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Полные адреса объекта.
    /// </summary>
    public interface IFullAddress
    {
        /// <summary>
        /// Юридический адрес.
        /// </summary>
        IRussianAddress LegalAddress { get; set; }

        /// <summary>
        /// Почтовый адрес.
        /// </summary>
        IRussianAddress PostAddress { get; set; }

        /// <summary>
        /// Адреса филиалов.
        /// </summary>
        System.Collections.IList AddressesFilial(IHomeBase home);
    }
}
