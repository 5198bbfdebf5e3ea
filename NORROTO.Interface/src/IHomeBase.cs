using System.Collections;
using GALRIRIX.BLL;

namespace NORROTO
{
    /// <summary>
    /// Поведения фабрики событий.
    /// </summary>
    public interface IHomeBase : IAddContragentHome, IAddObjectHome, IDuplicateHome, IGetInSessionHome, ISettingHome
    {
        /// <summary>
        /// Удалить.
        /// </summary>
        void Delete(IDeleteable d, ITransaction t);


        /// <summary>
        /// Отредактировать.
        /// </summary>
        void Edit(IEditable e, ITransaction t);


        /// <summary>
        /// Применить сессию.
        /// </summary>
        void Flush();

        /// <summary>
        /// сохранить объект в сессии
        /// </summary>
        void SaveInSession(object obj);
        
        /// <summary>
        /// Удалить из сессии.
        /// </summary>
        void DeleteInSession(object obj);

        /// <summary>
        /// Документы без писем.
        /// </summary>
        IList GetDocumentsWithoutLetter(IUser em);

        /// <summary>
        /// Получить коллекцию объектов объединяющих контрагентов с группами.
        /// </summary>
        /// <returns>Коллекция объектов объединяющих.</returns>
        IList GetClientGroupClient(IEconomicMember em, IClientGroup group);

        /// <summary>
        /// Получить коллекцию объектов объединяющих письма с группами.
        /// </summary>
        /// <returns>Коллекция объектов объединяющих.</returns>
        IList GetLetterGroupLetter(ILetter letter, ILetterGroup group);

        /// <summary>
        /// Получить группы клиентов для пользователя.
        /// </summary>
        /// <param name="userId">Id пользователя.</param>
        /// <returns>Группы.</returns>
        IList GetClientGroupsByIdUser(System.Guid userId);

        /// <summary>
        /// Получить группы писем для пользователя.
        /// </summary>
        /// <param name="userId">Id пользователя.</param>
        /// <returns>Группы.</returns>
        IList GetLetterGroupsByIdUser(System.Guid userId);

        /// <summary>
        /// Получить группы писем для пользователя.
        /// </summary>
        /// <param name="userId">Id пользователя.</param>
        /// <param name="types">Типы групп.</param>
        /// <param name="isLocal">True-внутренние группы, false-подключенные группы.</param>
        /// <returns>Группы.</returns>
        IList GetLetterGroupsByIdUser(System.Guid userId, string[] types, bool isLocal);

        /// <summary>
        /// Получить группы клиентов для родительской группы.
        /// </summary>
        /// <param name="group">Родительская группа.</param>
        /// <returns>Группы.</returns>
        IList GetClientGroupsByParentGroup(IGroupBase group);

        /// <summary>
        /// Получить группы писем для родительской группы.
        /// </summary>
        /// <param name="group">Родительская группа.</param>
        /// <returns>Группы.</returns>
        IList GetLetterGroupsByParentGroup(IGroupBase group);

        /// <summary>
        /// Выборка сообщений по критерию last editet.
        /// </summary>
        /// <param name="user">Контрагент.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterForPost(IUser user);

        /// <summary>
        /// Выборка сообщения по идентификатору.
        /// </summary>
        /// <param name="id_MessageExtra">Идентификатор сообщения.</param>
        /// <param name="user">Пользователь.</param>
        /// <returns>Сообщение.</returns>
        ILetter GetLetterByIdMessageExtra(string id_MessageExtra, IUser user);

        /// <summary>
        /// Выборка последних сертификатов определенного пользователя.
        /// </summary>
        /// <param name="user">Контрагент.</param>
        /// <returns>Сертификаты.</returns>
        System.Collections.IList GetUserCertificates(IUser user);

        /// <summary>
        /// Получить коллекцию объектов объединяющих пользователей с группами.
        /// </summary>
        /// <param name="group">Группы.</param>
        /// <param name="user">Пользователь.</param>
        /// <returns>Коллекция объектов объединяющих.</returns>
        IList GetUserGroupUser(IGroup group, IUser user);

        /// <summary>
        /// Выборка сообщений по критерию NoteUpdated.
        /// </summary>
        /// <param name="user">Контрагент.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterWithChangedNote(IUser user);

        /// <summary>
        /// Выборка контакта с измененным описанием.
        /// </summary>
        IList GetClietWithChangedNote();

        /// <summary>
        /// Выборка адресов филиалов.
        /// </summary>
        /// <param name="id_Client">Id контакта.</param>
        /// <returns>Коллекция.</returns>
        IList GetAddressFilial(string id_Client);
        
        /// <summary>
        /// Выборка получателей по определенному контрагенту.
        /// </summary>
        /// <param name="emID">Индефикатор контрагента.</param>
        /// <returns>Получатели.</returns>
        IList GetLetterRecipientByContr(System.Guid emID);

        /// <summary>
        /// Выборка получателей по определенной группе.
        /// </summary>
        /// <param name="grID">Индефикатор группы.</param>
        /// <returns>Получатели.</returns>
        IList GetLetterRecipientByGroup(System.Guid grID);

        /// <summary>
        /// Check and create local subscribed groups.
        /// </summary>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <param name="groupName">Group name.</param>
        /// <param name="idSystem">System id.</param>
        /// <param name="parentGroup">Parent group.</param>
        /// <returns><see cref="NORROTO.IGroupBase"/>.</returns>
        IGroupBase CheckAndCreateAutoLetterGroups(IUser user, string groupName, string idSystem, IGroupBase parentGroup);

        /// <summary>
        /// Check and delete local subscribed groups.
        /// </summary>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <param name="idSystem">System id.</param>
        /// <returns><see cref="NORROTO.IGroupBase"/>.</returns>
        IGroupBase CheckAndDeleteAutoLetterGroups(IUser user, string idSystem);

        /// <summary>
        /// Check and create local subscribed client groups.
        /// </summary>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <param name="groupName">Group name.</param>
        /// <param name="idSystem">System id.</param>
        /// <returns><see cref="NORROTO.IGroupBase"/>.</returns>
        IGroupBase CheckAndCreateAutoClientGroups(IUser user, string groupName, string idSystem);

        /// <summary>
        /// Get certificates for diadoc.
        /// </summary>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Collection.</returns>
        IList GetCertificateForDiadoc(IUser user);
    }
}
