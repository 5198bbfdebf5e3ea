using System;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Методы контрагента.
    /// </summary>
    public interface IEconomicMember : ISubject, IPostAddressed, INoteable, IDeleteable, IEditable, IPhoned,
                                       IClientGroupable, IBlocked, IUserList, IGroupList, 
                                       IFolderable, IFullAddress, IEntityComparable, ILastSynchronization, ILastEditedNote
    {
        /// <summary>
        /// Глобальный идентификатор.
        /// </summary>
        Guid EconomicMemberId { get; set; }
        
        /// <summary>
        /// Идентификатор контрагента
        /// </summary>
        string id_Client { get; set; }

        /// <summary>
        /// Глобальный идентификатор в Diadoc.
        /// </summary>
        string id_Diadoc { get; set; }

        /// <summary>
        /// Глобальный идентификатор ФНС.
        /// </summary>
        string id_FnsParticipant { get; set; }

        /// <summary>
        /// Вид
        /// </summary>
        short em_type { get; set; }

        /// <summary>
        /// Тип клиента.
        /// </summary>
        string ClientType { get; set; }

        /// <summary>
        /// Факс
        /// </summary>
        string Fax { get; set; }

        /// <summary>
        /// Сайт
        /// </summary>
        string Site { get; set; }

        /// <summary>
        /// Признак активности adm
        /// </summary>
        bool cmdEnabled { get; set; }

        /// <summary>
        /// Можно ли работать с контрагентом через diadoc
        /// </summary>
        bool diadocEnabled { get; set; }

        /// <summary>
        /// Начальная дата действия признака возможности работы с контрагентом через adm
        /// </summary>
        DateTime? cmdEnabledFrom { get; set; }

        /// <summary>
        /// Конечная дата действия признака возможности работы с контрагентом через adm
        /// </summary>
        DateTime? cmdEnabledTill { get; set; }

        /// <summary>
        /// Начальная дата действия признака возможности работы с контрагентом через diadoc
        /// </summary>
        DateTime? diadocEnabledFrom { get; set; }

        /// <summary>
        /// Конечная дата действия признака возможности работы с контрагентом через diadoc
        /// </summary>
        DateTime? diadocEnabledTill { get; set; }

        /// <summary>
        /// Добавить или обновить пользователя в группе.
        /// </summary>
        /// <param name="home">Фабрика.</param>
        /// <param name="u">Пользователь.</param>
        /// <param name="g">Группа.</param>
        void AddUserGroup(IHomeBase home, IUser u, IGroup g);
    }
}
