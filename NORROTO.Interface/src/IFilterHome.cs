using System.Collections;
using QS = GALRIRIX.Filters.Interface;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Поведения фабрики фильтрации.
    /// </summary>
    public interface IFilterHome : IFilteredContragentHome
    {
        /// <summary>
        /// Получить коллекцию пользователей отфильтрованных определенным способом.
        /// </summary>
        IList GetUsers(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию пользователей отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция пользователей</returns>
        IList GetUsers(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить коллекцию групп отфильтрованных определенным способом.
        /// </summary>
        IList GetGroups(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию групп отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция групп.</returns>
        IList GetGroups(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить коллекцию сообщений отфильтрованных определенным способом.
        /// </summary>
        IList GetLetters(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция сообщений</returns>
        IList GetLetters(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить количество сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="f">Фильтр.</param>
        /// <returns>Количество сообщений</returns>
        int GetLettersCount(QS.NamedCustomDBFilter f);

        /// <summary>
        /// Выборка сообщений определенного типа для определенного контрагента.
        /// </summary>
        /// <param name="em">Контрагент.</param>
        /// <param name="lType">Тип сообщения.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterByContr(IUser em, short lType);

        /// <summary>
        /// Выборка сообщений для определенного контрагента.
        /// </summary>
        /// <param name="emID">Id контрагента.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterByContr(System.Guid emID);

        /// <summary>
        /// Отобрать сообщения по получателю.
        /// </summary>
        /// <param name="em">Получатель.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterByTo(IUser em);

        /// <summary>
        /// Выборка сообщений определенного типа от определенного контрагента.
        /// </summary>
        /// <param name="em">Контрагент.</param>
        /// <param name="lType">Тип сообщения.</param>
        /// <returns>Сообщения.</returns>
        IList GetLetterByFrom(IUser em, short lType);

        /// <summary>
        /// Выборка сообщений для подписания.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="id_ReplyTo">Идентификатор родительского сообщения.</param>
        /// <returns>Сообщения.</returns>
        IList GetSubLettersToSign(IUser em, string id_ReplyTo);

        /// <summary>
        /// Получить коллекцию сервисных документов отфильтрованных определенным способом.
        /// </summary>
        IList GetDocuments(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию сервисных документов отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция сервисных документов</returns>
        IList GetDocuments(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Выборка документов по контрагенту.
        /// </summary>
        /// <param name="emID">Контрагент</param>
        /// <returns>Сервисные документы.</returns>
        IList GetDocumentsByContr(System.Guid emID);

        /// <summary>
        /// Выборка документов по получателю.
        /// </summary>
        /// <param name="em">Получатель</param>
        /// <returns>Сервисные документы.</returns>
        IList GetDocumentsByTo(IUser em);

        /// <summary>
        /// Выбрать документы по родительскому письму.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="lt">Письмо.</param>
        /// <returns>Сервисные документы.</returns>
        IList GetDocumentsByLetter(IUser em, ILetter lt);

        /// <summary>
        /// Выбрать документы для подписания.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="lt">Письмо, к которому принадлежат документы.</param>
        /// <returns>Сервисные документы.</returns>
        IList GetDocumentsToSign(IUser em, ILetter lt);

        /// <summary>
        /// Получить количество измененных входящих сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="f">Фильтр.</param>
        /// <returns>Количество сообщений</returns>
        int GetIncomingUpdatedCount(IUser em, QS.NamedCustomDBFilter f);

        /// <summary>
        /// Получить количество измененных сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="f">Фильтр.</param>
        /// <returns>Количество сообщений</returns>
        int GetAllLetterUpdatedCount(IUser em, QS.NamedCustomDBFilter f);

        /// <summary>
        /// Получить количество измененных отчетов отфильтрованных определенным способом.
        /// </summary>
        /// <param name="em">Пользователь.</param>
        /// <param name="f">Фильтр.</param>
        /// <returns>Количество отчетов</returns>
        int GetReportUpdatedCount(IUser em, QS.NamedCustomDBFilter f);

        /// <summary>
        /// Выборка получателей по определенному сообщению.
        /// </summary>
        /// <param name="ltID">Индефикатор сообщения.</param>
        /// <returns>Получатели.</returns>
        IList GetLetterRecipientByLetter(System.Guid ltID);

        /// <summary>
        /// Выборка группы коиентов.
        /// </summary>
        /// <param name="idGroup">Id группы.</param>
        /// <returns>Группа.</returns>
        IClientGroup GetClientGroup(string idGroup);

        /// <summary>
        /// Выборка группы сообщений.
        /// </summary>
        /// <param name="idGroup">Id группы.</param>
        /// <returns>Группа.</returns>
        ILetterGroup GetLetterGroup(string idGroup);

        /// <summary>
        /// Получить коллекцию групп клиентов отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция групп клиентов.</returns>
        IList GetClientGroups(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию групп клиентов отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция групп клиентов.</returns>
        IList GetClientGroups(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить коллекцию групп сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция групп сообщений.</returns>
        IList GetLetterGroups(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию групп сообщений отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция групп сообщений.</returns>
        IList GetLetterGroups(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить коллекцию записей кладр.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция записей кладр.</returns>
        IList GetKLADRs(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию улиц кладр.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция записей кладр.</returns>
        IList GetSTREETs(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию стран.
        /// </summary>
        /// <returns>Коллекция стран.</returns>
        IList GetCountries();

        /// <summary>
        /// Получить коллекцию абонентских ящиков.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция абонентских ящиков.</returns>
        IList GetServiceBox(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию абонентских ящиков.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция абонентских ящиков.</returns>
        IList GetServiceBox(QuerySpecificator spec, ref int count);

        /// <summary>
        /// Получить коллекцию направлений обмена отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <returns>Коллекция направлений обмена.</returns>
        IList GetServiceContract(QuerySpecificator spec);

        /// <summary>
        /// Получить коллекцию направлений обмена отфильтрованных определенным способом.
        /// </summary>
        /// <param name="spec">Спецификация.</param>
        /// <param name="count">Количество объектов.</param>
        /// <returns>Коллекция направлений обмена.</returns>
        IList GetServiceContract(QuerySpecificator spec, ref int count);
    }
}
