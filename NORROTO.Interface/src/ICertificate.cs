using System;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Сертификат.
    /// </summary>
    public interface ICertificate : IEditable, IDeleteable
    {
        /// <summary>
        /// Клиент.
        /// </summary>
        IEconomicMember Client { get; set; }

        /// <summary>
        /// Пользователь.
        /// </summary>
        IUser User { get; set; }

        /// <summary>
        /// Данные сертификата.
        /// </summary>
        String Body { get; set; }

        /// <summary>
        /// Отпечаток.
        /// </summary>
        String Thumbprint { get; set; }

        /// <summary>
        /// Основной сертификат.
        /// </summary>
        bool isActive { get; set; }

        /// <summary>
        /// Предназначен ли сертификат для работы через Diadoc
        /// </summary>
        bool isForDiadoc { get; set; }
    }
}
