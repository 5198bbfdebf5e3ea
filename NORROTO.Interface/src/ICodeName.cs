using System;

namespace NORROTO
{
    /// <summary>
    /// Определяет код и наименование
    /// </summary>
    public interface ICodeName
    {
        /// <summary>
        /// Наименование
        /// </summary>
        String Name
        {
            // Both accessors are required, so an implementation must let the name be set as well
            // as read.
            get;
            set;
        }

        /// <summary>
        /// Код 
        /// </summary>
        int Code
        {
            // The code is an int here, while ICountry exposes its own read-only Code next to the
            // CountryCodeName it holds.
            get;
            set;
        }
    }
}
