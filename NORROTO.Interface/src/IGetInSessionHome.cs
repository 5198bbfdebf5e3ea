using System;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Объекты полученные из не текущей сессии могут быть получены в текущей сессии.
    /// </summary>
    public interface IGetInSessionHome
    {
        /// <summary>
        /// Получить объект контрагент в текущей сессии.
        /// </summary>
        /// <param name="em">Контрагент не из текущей сессии.</param>
        /// <returns>Контрагент из текущей сессии.</returns>
        IEconomicMember GetContactInSession(IEconomicMember em);

        /// <summary>
        /// Получить объект контрагент в текущей сессии.
        /// </summary>
        /// <param name="emID">Индекс контрагента из другой сессии.</param>
        /// <returns>Контрагент из текущей сессии.</returns>
        IEconomicMember GetContactInSession(Guid emID);


        /// <summary>
        /// Получить объект пользователь в текущей сессии.
        /// </summary>
        /// <param name="us">Пользователь не из текущей сессии.</param>
        /// <returns>Пользователь из текущей сессии.</returns>
        IUser GetUserInSession(IUser us);

        /// <summary>
        /// Получить объект пользователь в текущей сессии.
        /// </summary>
        /// <param name="usID">Индекс пользователя из другой сессии.</param>
        /// <returns>Пользователь из текущей сессии.</returns>
        IUser GetUserInSession(Guid usID);


        /// <summary>
        /// Получить объект группы в текущей сессии.
        /// </summary>
        /// <param name="gr">Группа не из текущей сессии.</param>
        /// <returns>Группа из текущей сессии.</returns>
        IGroup GetGroupInSession(IGroup gr);


        /// <summary>
        /// Получить объект письма текущей сессии.
        /// </summary>
        /// <param name="ltID">Id письма.</param>
        /// <returns>Объект из текущей сессии.</returns>
        ILetter GetLetterInSession(Guid ltID);

        /// <summary>
        /// Получить объект письма из текущей сессии.
        /// </summary>
        /// <param name="lt">Объект из устаревшей сессии.</param>
        /// <returns>Объект из текущей сессии.</returns>
        ILetter GetLetterInSession(ILetter lt);

        /// <summary>
        /// Получить объект сервисного документа из текущей сессии.
        /// </summary>
        /// <param name="doc">Объект из устаревшей сессии.</param>
        /// <returns>Объект из текущей сессии.</returns>
        IDocument GetDocumentInSession(IDocument doc);

        /// <summary>
        /// Получить объект папки из текущей сессии.
        /// </summary>
        /// <param name="f">Объект из устаревшей сессии.</param>
        /// <returns>Объект из текущей сессии.</returns>
        IGroupBase GetFolderInSession(IGroupBase f);

        /// <summary>
        /// Получить объект абонентского ящика из текущей сессии.
        /// </summary>
        /// <param name="s">Объект из устаревшей сессии.</param>
        /// <returns>Объект из текущей сессии.</returns>
        IServiceBox GetServiceBoxInSession(IServiceBox s);

        /// <summary>
        /// Получить объект направления обмена из текущей сессии.
        /// </summary>
        /// <param name="s">Объект из устаревшей сессии.</param>
        /// <returns>Объект из текущей сессии.</returns>
        IServiceContract GetServiceContractInSession(IServiceContract s);
    }
}
