using System;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Страна.
    /// </summary>
    public interface ICountry : IEditable, IDeleteable
    {
        /// <summary>
        /// Получить или установить идентификатор.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Получить или установить код и наименование страны.
        /// </summary>
        ICodeName CountryCodeName { get; set; }
        
        /// <summary>
        /// Получить код.
        /// </summary>
        int Code { get; }

        /// <summary>
        /// Получить наименование.
        /// </summary>
        string Name { get; }
    }
}
