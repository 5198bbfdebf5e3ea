using System;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Условия выборки списка зарегистрированных, но еще не вручённых немедленных сообщений
    /// </summary>
    public interface IEnvelopeConditions : IFilteredListQueryConditions
    {
        /// <summary>
        /// Выдать только сообщения, отправителем которых служит заданный пользователь
        /// </summary>
        string id_User_Viewer { get; set; }

        /// <summary>
        /// Выдать только сообщения, которые могут быть доставлены данному клиенту
        /// </summary>
        string id_Client_Viewer { get; set; }

        /// <summary>
        /// Выдать только сообщения, созданные после указанного времени
        /// </summary>
        DateTime? ChangedLaterThan { get; set; }

        /// <summary>
        /// Выбирать только сообщения, созданные после заданного времени, сортируя по увеличению времени
        /// </summary>
        bool OrderByChangedAsc { get; set; }

        /// <summary>
        /// Выбирать только сообщения, созданные после заданного времени, сортируя по уменьшению времени
        /// </summary>
        bool OrderByChangedDesc { get; set; }
    }
}
