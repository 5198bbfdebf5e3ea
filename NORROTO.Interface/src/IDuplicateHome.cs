using System;
using System.Security.Cryptography.X509Certificates;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Обеспечивает поиск на уникальность объекта при сохранении.
    /// </summary>
    public interface IDuplicateHome
    {
        /// <summary>
        /// Найти дубликат группы.
        /// </summary>
        /// <param name="id_group"> Код группы.</param>
        /// <param name="id_parentgroup"> Код родительской группы.</param> 
        /// <returns>Группа.</returns>
        IGroup FindDuplicateGroup(string id_group, string id_parentgroup);

        /// <summary>
        /// Найти в бд существующее сообщение для входящего сообщения.
        /// </summary>
        /// <param name="id_message">Global id сообщения.</param>
        /// <param name="isWorkflowOwner">Создавшетло в нашей организации.</param>
        /// <param name="letterType">Тип сообщения.</param>
        /// <param name="em">Пользователь.</param>
        /// <returns>Найденное сообщение.</returns>
        ILetter FindDuplicateLetter(string id_message, bool isWorkflowOwner, short letterType, IUser em);

        /// <summary>
        /// This overload tells letters apart by id_messageExtra where another overload uses a
        /// workflow-owner flag; because both take a string and a short, a call with a bool picks
        /// that other overload.
        /// </summary>
        ILetter FindDuplicateLetter(string id_message, string id_messageExtra, short letterType, IUser em);

        /// <summary>
        /// Find letter with visitor.
        /// </summary>
        ILetter FindDuplicateLetter(string id_sendermessage, IUser em);

        /// <summary>
        /// Найти в бд существующий сервисный документ.
        /// </summary>
        /// <param name="id_ServiceDoc">Global id сервисного документа.</param>
        /// <param name="em">Пользователь.</param>
        /// <returns>Найденный сервисный документ.</returns>
        IDocument FindDuplicateDocument(string id_ServiceDoc, IUser em);

        /// <summary>
        /// Найти пользователя.
        /// </summary>
        /// <param name="id_user">Global id пользователя.</param>
        /// <returns>Найденный пользователь.</returns>
        IUser FindDuplicateUser(string id_user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.IClientGroup"/>.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="parentGroup">Parent group.</param>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        IClientGroup FindDuplicateClientGroup(string name, IClientGroup parentGroup, IUser user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.IClientGroup"/> by id.
        /// </summary>
        /// <param name="id_group">Group id.</param>
        /// <param name="id_parentgroup">Parent group id.</param>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        IClientGroup FindDuplicateClientGroup(string id_group, string id_parentgroup, IUser user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.IClientGroup"/> by system id.
        /// </summary>
        /// <param name="idSystem">System id.</param>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        IClientGroup FindDuplicateClientGroup(string idSystem, IUser user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.ILetterGroup"/>.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="parentGroup">Parent group.</param>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        ILetterGroup FindDuplicateLetterGroup(string name, ILetterGroup parentGroup, IUser user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.ILetterGroup"/> by id.
        /// </summary>
        /// <param name="id_group">Group id.</param>
        /// <param name="id_parentgroup">Parent group id.</param>
        /// <param name="user"><see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        ILetterGroup FindDuplicateLetterGroup(string id_group, string id_parentgroup, IUser user);

        /// <summary>
        /// Find a duplicated <see cref="NORROTO.ILetterGroup"/> by system id.
        /// </summary>
        /// <param name="idSystem">System id.</param>
        /// <param name="userId">Id <see cref="NORROTO.IUser"/>.</param>
        /// <returns>Duplicated group, or <see langword="null"/> if not found.</returns>
        ILetterGroup FindDuplicateLetterGroup(string idSystem, Guid userId);

        /// <summary>
        /// Find a duplicated subject.
        /// </summary>
        /// <param name="em">Subject.</param>
        /// <param name="id_Client">Client's id.</param>
        /// <returns>Duplicated subject, or <see langword="null"/> if not found.</returns>
        ISubject FindDuplicate(ISubject em, string id_Client);

        /// <summary>
        /// Найти сертификат.
        /// </summary>
        /// <param name="cert">Сертификат.</param>
        /// <returns>Сертификат.</returns>
        ICertificate FindDuplicateCertificate(X509Certificate2 cert);

        /// <summary>
        /// Найти абонентский ящик.
        /// </summary>
        /// <param name="id_servicebox">Id абонентского ящика</param>
        /// <returns>Абонентский ящик</returns>
        IServiceBox FindDuplicateServiceBox(string id_servicebox);

        /// <summary>
        /// Найти направление обмена.
        /// </summary>
        /// <param name="client">Контрагент, может быть null</param>
        /// <param name="service">Абонентский ящик, может быть null</param>
        /// <returns>Направление обмена</returns>
        IServiceContract FindDuplicateServiceContract(IEconomicMember client, IServiceBox service);
    }
}
