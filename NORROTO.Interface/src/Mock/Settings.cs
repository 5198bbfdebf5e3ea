namespace NORROTO.Mock
{
    using System;

    using NORROTO.Synchronization;

    using GALRIRIX.BLL;

    /// <summary>
    /// Настройки синхронизации.
    /// </summary>
    public class Settings : ISettings
    {
        #region Поля
        /// <summary>
        /// Сортировка.
        /// </summary>
        string _SortOrder = string.Empty;

        /// <summary>
        /// Параметр, определяющий, нужно ли делать авторматическую синхронизацию.
        /// </summary>
        bool _AutoSynchronization = true;

        /// <summary>
        /// Таймаут в минутах.
        /// </summary>
        int _timeout = 5;

        /// <summary>
        /// Дата последней синхронизации.
        /// </summary>
        DateTime? _DateLastSynchronization = null;

        // настройки прокси сервера
        /// <summary>
        /// Параметр, определящий, нужно ли использовать прокси сервер.
        /// </summary>
        bool _IsProxyUse = false;

        /// <summary>
        /// Параметр, определящий, нужно ли работать через аунтификацию прокси сервера.
        /// </summary>
        bool _IsProxyAutorization = false;

        /// <summary>
        /// Имя прокси сервера.
        /// </summary>
        string _ProxyServer = string.Empty;

        /// <summary>
        /// Порт прокси сервера.
        /// </summary>
        string _ProxyPort = string.Empty;

        /// <summary>
        /// Логин для аутентификации.
        /// </summary>
        string _ProxyLogin = string.Empty;

        /// <summary>
        /// Пароль для аутентификации.
        /// </summary>
        string _ProxyPassword = string.Empty;

        /// <summary>
        /// Фильтр.
        /// </summary>
        byte[] _Filters;

        /// <summary>
        /// Определяет нужно ли соханять последний вид как активный при закрытии.
        /// </summary>
        bool _IsLastActiveView = false;

        /// <summary>
        /// Последний активный вид.
        /// </summary>
        string _LastActiveView = string.Empty;

        /// <summary>
        /// Текущий активный вид.
        /// </summary>
        string _ActiveView = string.Empty;

        /// <summary>
        /// Путь для сканирования.
        /// </summary>
        string _PathForScanning = string.Empty;

        /// <summary>
        /// Нужно ли ставить подпись на квитанции и уведомления.
        /// </summary>
        bool _AutoSignInServiceDoc = false;

        /// <summary>
        /// Путь для сохранения вложений.
        /// </summary>
        string _PathForAttachments = string.Empty;

        /// <summary>
        /// Определяет как сохранять вложения в подкаталоги.
        /// </summary>
        string _OrderSubFoldersAttachments = string.Empty;

        /// <summary>
        /// Только сохранять вложения.
        /// </summary>
        bool _SaveOnlyAttachments = false;

        /// <summary>
        /// Сохранять вложения и текст письма.
        /// </summary>
        bool _SaveContentLetter = false;

        /// <summary>
        /// Автомматически сохранять вложения.
        /// </summary>
        bool _AutoSaveAttachments = false;

        /// <summary>
        /// Имя файла, в котором хранится список совпадений.
        /// </summary>
        string _CoincidenceFileName;

        /// <summary>
        /// Разрешенные форматы вложений.
        /// </summary>
        string _AttachmentsFormats = String.Empty;
        #endregion

        /// <summary>
        /// Фильтр.
        /// </summary>
        public virtual byte[] Filters
        {
            // Returns the stored array itself, so a caller that changes its bytes changes this
            // settings object as well.
            get
            {
                return _Filters;
            }
            set
            {
                // Keeps the caller's array without copying it; null is accepted and is also the
                // value until this setter is first called.
                _Filters = value;
            }
        }

        /// <summary>
        /// Сортировка.
        /// </summary>
        public virtual string SortOrder
        {
            // Starts as an empty string rather than null, so readers can compare it without a null
            // check until a caller sets null.
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        /// <summary>
        /// Параметр, определяющий, нужно ли делать авторматическую синхронизацию.
        /// </summary>
        public virtual bool AutoSynchronization
        {
            // Defaults to true, so a fresh settings object turns automatic synchronization on
            // before any value is loaded.
            get { return _AutoSynchronization; }
            set { _AutoSynchronization = value; }
        }

        /// <summary>
        /// Таймаут в минутах.
        /// </summary>
        public virtual int Timeout
        {
            // The value is in minutes and defaults to 5; nothing here rejects zero or negative
            // numbers, so range checks belong to the caller.
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Дата последней синхронизации.
        /// </summary>
        public virtual DateTime? DateLastSynchronization
        {
            // Null means no synchronization has been recorded yet, which is the state of a fresh
            // object.
            get { return _DateLastSynchronization; }
            set { _DateLastSynchronization = value; }
        }

        #region Настройки прокси сервера
        /// <summary>
        /// Параметр, определящий, нужно ли использовать прокси сервер.
        /// </summary>
        public virtual bool IsProxyUse
        {
            // Defaults to false; the server, port and credential values are kept even while this
            // flag is off.
            get { return _IsProxyUse; }
            set { _IsProxyUse = value; }
        }

        /// <summary>
        /// Параметр, определящий, нужно ли работать через аунтификацию прокси сервера.
        /// </summary>
        public virtual bool IsProxyAutorization
        {
            get { return _IsProxyAutorization; }
            set { _IsProxyAutorization = value; }
        }

        /// <summary>
        /// Имя прокси сервера.
        /// </summary>
        public virtual string ProxyServer
        {
            // Defaults to an empty string rather than null.
            get { return _ProxyServer; }
            set { _ProxyServer = value; }
        }

        /// <summary>
        /// Порт прокси сервера.
        /// </summary>
        public virtual string ProxyPort
        {
            // The port is held as text, not a number, so any parsing and range check happen
            // wherever it is used.
            get { return _ProxyPort; }
            set { _ProxyPort = value; }
        }

        /// <summary>
        /// Логин для аутентификации.
        /// </summary>
        public virtual string ProxyLogin
        {
            get { return _ProxyLogin; }
            set { _ProxyLogin = value; }
        }

        /// <summary>
        /// Пароль для аутентификации.
        /// </summary>
        public virtual string ProxyPassword
        {
            get { return _ProxyPassword; }
            // Returns the stored text exactly as it was set, with no transformation in this class.
            set { _ProxyPassword = value; }
        }
        #endregion

        /// <summary>
        /// Определяет нужно ли соханять последний вид как активный при закрытии.
        /// </summary>
        public virtual bool IsLastActiveView
        {
            // Defaults to false, and it is kept apart from LastActiveView and ActiveView, which
            // are stored as separate strings.
            get { return _IsLastActiveView; }
            set { _IsLastActiveView = value; }
        }

        /// <summary>
        /// Последний активный вид.
        /// </summary>
        public virtual string LastActiveView
        {
            get { return _LastActiveView; }
            set { _LastActiveView = value; }
        }

        /// <summary>
        /// Текущий активный вид.
        /// </summary>
        public virtual string ActiveView
        {
            get { return _ActiveView; }
            set { _ActiveView = value; }
        }

        /// <summary>
        /// Путь для сканирования.
        /// </summary>
        public string PathForScanning
        {
            // Unlike most members of this class this property is not virtual, so a derived class
            // cannot override it.
            get { return _PathForScanning; }
            set { _PathForScanning = value; }
        }

        /// <summary>
        /// Нужно ли ставить подпись на квитанции и уведомления.
        /// </summary>
        public bool AutoSignInServiceDoc
        {
            get { return _AutoSignInServiceDoc; }
            // Defaults to false and, like the attachment settings below, is not virtual.
            set { _AutoSignInServiceDoc = value; }
        }

        /// <summary>
        /// Путь для сохранения вложений.
        /// </summary>
        public string PathForAttachments
        {
            get { return _PathForAttachments; }
            set { _PathForAttachments = value; }
        }

        /// <summary>
        /// Определяет как сохранять вложения в подкаталоги.
        /// </summary>
        public string OrderSubFoldersAttachments
        {
            // Held as free text that starts empty; its accepted values are not limited in this
            // class.
            get { return _OrderSubFoldersAttachments; }
            set { _OrderSubFoldersAttachments = value; }
        }

        /// <summary>
        /// Только сохранять вложения.
        /// </summary>
        public bool SaveOnlyAttachments
        {
            get { return _SaveOnlyAttachments; }
            // Both this flag and SaveContentLetter default to false, and this class does not stop
            // both from being true at once.
            set { _SaveOnlyAttachments = value; }
        }

        /// <summary>
        /// Сохранять вложения и текст письма.
        /// </summary>
        public bool SaveContentLetter
        {
            get { return _SaveContentLetter; }
            set { _SaveContentLetter = value; }
        }

        /// <summary>
        /// Автомматически сохранять вложения.
        /// </summary>
        public bool AutoSaveAttachments
        {
            get { return _AutoSaveAttachments; }
            set { _AutoSaveAttachments = value; }
        }

        /// <summary>
        /// Имя файла, в котором хранится список совпадений.
        /// </summary>
        public string CoincidenceFileName
        {
            // Unlike the other string fields, this one has no initializer, so it stays null until
            // it is set.
            get { return _CoincidenceFileName; }
            set { _CoincidenceFileName = value; }
        }

        /// <summary>
        /// Разрешенные форматы вложений.
        /// </summary>
        public string AttachmentsFormats
        {
            get
            {
                // Starts as an empty string; this class does not say how the formats inside it are
                // separated or read.
                return _AttachmentsFormats;
            }
            set
            {
                _AttachmentsFormats = value;
            }
        }

        #region IEditable Members
        /// <summary>
        /// Начать редактирование в транзакции.
        /// </summary>
        /// <param name="t">Транзакция.</param>
        public virtual void StartEdit(ITransaction t)
        {
        }
        #endregion

        #region IDeleteable Members
        /// <summary>
        /// Удалить в транзакции.
        /// </summary>
        /// <param name="t">Транзакция.</param>
        public virtual void Delete(ITransaction t)
        {
        }
        #endregion
    }
}
