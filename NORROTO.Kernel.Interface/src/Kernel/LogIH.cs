using System;
using System.Xml.Serialization;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Selector for whether archived records are included: 0 means no filter, 1 keeps only archived
  /// ones, 2 excludes them. The values are plain ints, so callers may pass any number and these
  /// three are the only ones named here.
  /// </summary>
  public static class ShowArchives
  {
    public const int All = 0;
    public const int OnlyArchives = 1;
    public const int NotArchives = 2;
  }
  /// <summary>
  /// Profile codes compared as lower-case strings; changing a value breaks matching against stored
  /// profile codes.
  /// </summary>
  public static class SystemProfileForUser
  {
    public const string profile_Simple = "simple";
    public const string profile_FMS = "fms";
  }
  /// <summary>
  /// One-letter codes for a workflow role filter; "w" is the code for Derived, so the letter does
  /// not follow the member name.
  /// </summary>
  public static class WorkflowRoleFilter
  {
    public const string Owner = "o";
    public const string Derived = "w";
    public const string All = "a";
  }
  /// <summary> Тип события в журнале системных событий. </summary>
  public enum LogEventType
  {
    /// <summary> Любое. </summary>
    [EDescr("Общий")]
    Common = 1,
    /// <summary> В системе произведена аутентификация. </summary>
    [EDescr("Произведена аутентификация")]
    Authentication,
    /// <summary> В системе зарегистрировано деловое письмо. </summary>
    [EDescr("Зарегистрировано деловое письмо")]
    Post,
    /// <summary> В системе получена подпись документа. </summary>
    [EDescr("Получена подпись документа")]
    Sign,
    /// <summary> В системе предоставлены данные о письме. </summary>
    [EDescr("Предоставлены данные о письме")]
    Open,
    /// <summary> В системе выгружена порция вложения к письму. </summary>
    [EDescr("Выгружена порция вложения")]
    Download,
    /// <summary> В систему добавлен новый пользователь. </summary>
    [EDescr("Добавлен пользователь")]
    UserAdded,
    /// <summary> В системе изменены данные о пользователе. </summary>
    [EDescr("Изменены данные пользователя")]
    UserChanged,
    /// <summary> В системе пользователь заблокирован для входа. </summary>
    [EDescr("Пользователь заблокирован")]
    UserBlocked,
    /// <summary> В системе пользователь разблокирован для входа. </summary>
    [EDescr("Пользователь разблокирован")]
    UserUnblocked,
    /// <summary> В системе изменён сертификат ЭЦП пользователя. </summary>
    [EDescr("Изменён сертификат пользователя")]
    UserCertificateChanged,
    /// <summary> В системе пользователь удалён. </summary>
    [EDescr("Пользователь удалён")]
    UserDeleted,
    /// <summary> В системе изменено участие пользоателя в группах. </summary>
    [EDescr("Изменёно участие в группах")]
    UserGroupChanged,
    /// <summary> В системе добавлен новый абонент. </summary>
    [EDescr("Добавлен абонент")]
    ClientAdded,
    /// <summary> В системе изменены данные абонента. </summary>
    [EDescr("Изменены данные абонента")]
    ClientChanged,
    /// <summary> В системе абонент заблокирован для связи. </summary>
    [EDescr("Абонент заблокирован")]
    ClientBlocked,
    /// <summary> В системе абонент разблокирован для связи. </summary>
    [EDescr("Абонент разблокирован")]
    ClientUnblocked,
    /// <summary> В системе абонент удалён. </summary>
    [EDescr("Абонент удалён")]
    ClientDeleted,
    /// <summary> В системе к абоненту оставлен комментарий. </summary>
    [EDescr("Абонент прокомментирован")]
    ClientCommented,
    /// <summary> В системе к сообщению оставлен комментарий. </summary>
    [EDescr("Сообщение прокомментировано")]
    MessageCommented,
    /// <summary> В системе обнаружена неудачная попытка аутентификации. </summary>
    [EDescr("Неудачная попытка аутентификации")]
    WrongAuthentication,
    /// <summary> Обнаружен неаутентифицированный запрос. </summary>
    [EDescr("Неаутентифицированный запрос")]
    UnauthenticationRequest,
    /// <summary> В системе была предпринята попытка запроса на который нет прав. </summary>
    [EDescr("Попытка запроса на который нет прав")]
    RequestWithoutRights,
    /// <summary> В системе подтверждена загрузка всех вложений к письму. </summary>
    [EDescr("Подтверждена загрузка вложений")]
    MessageConfirmed,
    /// <summary> В системе сообщение помечено в архив. </summary>
    [EDescr("Сообщение помечено в архив")]
    MessageArchived,
    /// <summary> В системе сообщение помечено из архива. </summary>
    [EDescr("Сообщение помечено из архива")]
    MessageUnarchived,
    /// <summary> В системе абонент добавлен в адресную книгу. </summary>
    [EDescr("Абонент добавлен в адресную книгу")]
    ClientAddedToAddressBook,
    /// <summary> В системе абонент удалён из адресной книги. </summary>
    [EDescr("Абонент удалён из адресной книги")]
    ClientRemovedFromAddressBook,
    /// <summary> В системе сервис заблокирован </summary>
    [EDescr("Сервис заблокирован")]
    ServiceBlocked,
    /// <summary> В системе сервис разблокирован</summary>
    [EDescr("Сервис разблокирован")]
    ServiceUnblocked,
    /// <summary> В системе изменено подключение к сервисам </summary>
    [EDescr("Изменено подключение к сервисам")]
    ContractsChanged,
    /// <summary> В системе получена для сообщения подпись. </summary>
    [EDescr("Получена подпись в письме")]
    SignMessage,

    /// <summary> In the system an office routine is activated. </summary>
    [EDescr("Документооборот активирован оператором")]
    WorkflowActivated,

    /// <summary> In the system an office routine has produced a reaction. </summary>
    [EDescr("Действия делопроизводящей машины")]
    WorkflowReaction,

    /// <summary> In the system an office routine has searched for an OFC certificate. </summary>
    [EDescr("Поиск сертификата ЭП для СОС")]
    FindingSOSCertificate,

    /// <summary> In the system an office routine has met a problem and can't produce a reaction. </summary>
    [EDescr("Ошибка при обработке документа")]
    WorkflowReactionException,

    /// <summary> In the system an office routine no certificate found and can't produce a reaction. </summary>
    [EDescr("Ошибка при подписании от имени СОС")]
    WorkflowReactionCanNotSign,


    /// <summary> В системе АПИ зафиксировано возникновение исключительной ситуации. </summary>
    [EDescr("Исключительная ситуация АПИ")]
    Exception,

    /// <summary> В системе в таблицу расширения вставлена строка. </summary>
    [EDescr("Добавлена строка в таблицу расширения")]
    ExtraRowInserted,

    /// <summary> В системе обновлена строка таблицы расширения. </summary>
    [EDescr("Обновлена строка таблицы расширения")]
    ExtraRowUpdated,

    /// <summary> В системе удалена строка таблицы расширения. </summary>
    [EDescr("Удалена строка таблицы расширения")]
    ExtraRowDeleted,

    /// <summary> В системе сохранён индекс таблицы расширения. </summary>
    [EDescr("Обновлён индекс таблицы расширения")]
    ExtraIndexChunkSaved,

    /// <summary> В системе к сервису привязана таблица расширения. </summary>
    [EDescr("Таблица расширения связана с сервисом")]
    ExtraTableLinked,

    /// <summary> В системе проходит пересохранение строки таблицы расширения. </summary>
    [EDescr("Перешифрована строка таблицы расширения")]
    ExtraRowRecoding,

    /// <summary> В системе проходит пересохранение индекса таблицы расширения. </summary>
    [EDescr("Перешифрован индекс таблицы расширения")]
    ExtraIndexChunkRecoding,

    /// <summary> В системе составлен часовой отчёт о состоянии системы. </summary>
    [EDescr("Часовой отчёт о состоянии системы")]
    HourlyReport,

    /// <summary> В системе АПИ зафиксировано возникновение исключительной ситуации в АСИНХРОННОМ режиме. </summary>
    [EDescr("Исключительная ситуация асинхр. АПИ")]
    AsyncException,

    /// <summary> В системе составлен стартовый отчёт о состоянии системы. </summary>
    [EDescr("Стартовый отчёт о состоянии системы")]
    StartReport,

    /// <summary> В системе обращение к системе Диадок. </summary>
    [EDescr("Обращение к системе Диадок")]
    DiadocConnect,

    /// <summary> В системе обновлено сообщение данными из Диадок. </summary>
    [EDescr("Обновлено сообщение из Диадок")]
    StoreDiadocData,

    /// <summary> В системе обновлен служебный документ из Диадок. </summary>
    [EDescr("Обновлен служебный документ Диадок")]
    StoreDiadocDataServiceDoc,

    /// <summary> В системе загружена порция вложения. </summary>
    [EDescr("Загружена порция вложения")]
    PostMessageAttachmentPart,


    /// <summary> В системе произведена авторизация. </summary>
    [EDescr("Произведена авторизация")]
    Authorization,

    /// <summary> В системе пользователь сменил сертификат. </summary>
    [EDescr("Пользователь сменил сертификат")]
    UserChangedCertificate,

    /// <summary> В системе получены подписи и ответ. </summary>
    [EDescr("Получены подписи и ответ")]
    PostSignaturesForMessageAndReply,

    /// <summary> In the system an office routine has produced a reaction. </summary>
    [EDescr("Действия делопроизводящей машины0")]
    WorkflowReactionStart,

    /// <summary> In the system user session has ben stopped. </summary>
    [EDescr("Завершена сессия пользователя")]
    UserSessionStopped,

    /// <summary> Event type : new service was added. </summary>
    [EDescr("Добавлена услуга")]
    ServiceAdded,

    /// <summary> Event type : one of service properties was changed. </summary>
    [EDescr("Изменена услуга")]
    ServiceChanged,

    /// <summary> Event type : service was deleted. </summary>
    [EDescr("Удалена услуга")]
    ServiceDeleted,

    /// <summary> Event type : new user group added. </summary>
    [EDescr("Зарегистрирована группа")]
    UserGroupAdded,

    /// <summary> Event type : user group field was changed. </summary>
    [EDescr("Изменена группа")]
    UserGroupFieldsChanged,

    /// <summary> Event type : user group was disbanded. </summary>
    [EDescr("Расформирована группа")]
    UserGroupDeleted,

      /// <summary>
      /// These two members carry no numeric value of their own and take the next numbers after
      /// UserGroupDeleted, so their stored values depend on every member above staying in place.
      /// </summary>
      [EDescr("Сообщение разблокировано")]
      MessageUnBlockedFMS,
      [EDescr("Сообщение заблокировано")]
      MessageBlockedFMS,
    /// <summary>
    /// Sentinel one past the last real event type, usable as an exclusive upper bound when
    /// iterating or validating. New event types must go before it, and existing members must never
    /// be reordered or removed, since numbering starts at Common = 1 and each later value is
    /// implied by its position.
    /// </summary>
    MaxValue
  }
}
