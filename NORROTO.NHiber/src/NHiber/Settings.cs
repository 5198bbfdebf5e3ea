/*
 * Holds a user's settings as one record. It covers a stored filter and sort order, synchronization
 * options, proxy connection details, view restoring, scanning and signing options, and how
 * attachments of letters are saved. Most string settings start as empty strings rather than null,
 * the timeout starts at 5 and the file-name clash policy at Rename. All properties are virtual.
 * The subfolder order is kept as XML text and parsed into an OrdersSubFolders object on demand.
 */
namespace NORROTO.NHiber
{
    using NHibernate.Criterion;
    using GALRIRIX.BLL;
    using System;

    [Serializable]
    public class Settings : DeleteableEditable, ISettings
    {
        #region fields
        private Guid _settid;
        // Фильтр для сервисного документа
        private byte[] _Filters;
        // Сортировка
        private string _SortOrder = string.Empty;
        // Автоматическая синхронизация
        private bool _AutoSynchronization;
        // Таймаут
        private int _timeout = 5;
        // Дата последней синхронизации
        private DateTime? _DateLastSynchronization = null;
        // Использовать прокси
        private bool _IsProxyUse;
        // Использвать аутентификацию
        private bool _IsProxyAutorization;
        // Сервер
        private string _ProxyServer = string.Empty;
        // Порт
        private string _ProxyPort = string.Empty;
        // Логин
        private string _ProxyLogin = string.Empty;
        // Пароль
        private string _ProxyPassword = string.Empty;
        // Восстанавливать последний активный вид
        private bool _IsLastActiveView;
        // Последний активный вид
        private string _LastActiveView = string.Empty;
        // Текущий активный вид
        private string _ActiveView = string.Empty;
        // Путь к хранилищу сканированных для подшивания
        private string _PathForScanning = string.Empty;
        // Автоматическая подпись сервисных документов
        private bool _AutoSignInServiceDoc;
        // Путь к вложениям
        private string _PathForAttachments = string.Empty;
        // Порядок подпапок
        private string _OrderSubFoldersAttachments = string.Empty;
        /// <summary>
        /// These three attachment flags start false; setting one does not change the others.
        /// </summary>
        private bool _SaveOnlyAttachments;
        private bool _SaveContentLetter;
        private bool _AutoSaveAttachments;
        // Что делать, если файл с вложением уже принадлежит какому-либо письму
        private string _CoincidenceFileName = CoincidenceFileNameVariants.Rename;
        // Форматы вложений
        private string _AttachmentsFormats = string.Empty;
        #endregion

        #region props
        public virtual Guid SettId
        {
            set { _settid = value; }
            get { return _settid; }
        }

        /// <summary>
        /// The array is stored and returned as the same reference, so a caller changing its bytes
        /// changes the setting.
        /// </summary>
        public virtual byte[] Filters
        {
            set { _Filters = value; }
            get { return _Filters; }
        }

        public virtual string SortOrder
        {
            set { _SortOrder = value; }
            get { return _SortOrder; }
        }

        public virtual bool AutoSynchronization
        {
            set { _AutoSynchronization = value; }
            get { return _AutoSynchronization; }
        }

        /// <summary>
        /// Starts at 5; the setter does no range check, so zero or negative values are kept as
        /// given.
        /// </summary>
        public virtual int Timeout
        {
            set { _timeout = value; }
            get { return _timeout; }
        }

        public virtual DateTime? DateLastSynchronization
        {
            set { _DateLastSynchronization = value; }
            get { return _DateLastSynchronization; }
        }

        public virtual bool IsProxyUse
        {
            set { _IsProxyUse = value; }
            get { return _IsProxyUse; }
        }

        public virtual bool IsProxyAutorization
        {
            set { _IsProxyAutorization = value; }
            get { return _IsProxyAutorization; }
        }

        public virtual string ProxyServer
        {
            set { _ProxyServer = value; }
            get { return _ProxyServer; }
        }

        public virtual string ProxyPort
        {
            set { _ProxyPort = value; }
            get { return _ProxyPort; }
        }

        public virtual string ProxyLogin
        {
            set { _ProxyLogin = value; }
            get { return _ProxyLogin; }
        }

        public virtual string ProxyPassword
        {
            set { _ProxyPassword = value; }
            get { return _ProxyPassword; }
        }

        public virtual bool IsLastActiveView
        {
            set { _IsLastActiveView = value; }
            get { return _IsLastActiveView; }
        }

        public virtual string LastActiveView
        {
            set { _LastActiveView = value; }
            get { return _LastActiveView; }
        }

        /// <summary>
        /// ActiveView and LastActiveView are separate fields; nothing here copies one into the
        /// other.
        /// </summary>
        public virtual string ActiveView
        {
            set { _ActiveView = value; }
            get { return _ActiveView; }
        }

        public virtual string PathForScanning
        {
            set { _PathForScanning = value; }
            get { return _PathForScanning; }
        }

        public virtual bool AutoSignInServiceDoc
        {
            set { _AutoSignInServiceDoc = value; }
            get { return _AutoSignInServiceDoc; }
        }

        public virtual string PathForAttachments
        {
            set { _PathForAttachments = value; }
            get { return _PathForAttachments; }
        }

        public virtual string OrderSubFoldersAttachments
        {
            set { _OrderSubFoldersAttachments = value; }
            get { return _OrderSubFoldersAttachments; }
        }

        /// <summary>
        /// Returns null when the XML text is null or empty. Nothing is cached, so each read parses
        /// the text again. This getter never writes back, so to change the order, assign
        /// OrderSubFoldersAttachments.
        /// </summary>
        public virtual OrdersSubFolders OrdersSubFoldersAttachments
        {
            get 
            {
                return !string.IsNullOrEmpty(OrderSubFoldersAttachments) ?
                    OrdersSubFolders.ReadFromXml(OrderSubFoldersAttachments) : null;
            }
        }

        public virtual bool SaveOnlyAttachments
        {
            set { _SaveOnlyAttachments = value; }
            get { return _SaveOnlyAttachments; }
        }

        public virtual bool SaveContentLetter
        {
            set { _SaveContentLetter = value; }
            get { return _SaveContentLetter; }
        }

        public virtual bool AutoSaveAttachments
        {
            set { _AutoSaveAttachments = value; }
            get { return _AutoSaveAttachments; }
        }

        /// <summary>
        /// Meant to hold one of the CoincidenceFileNameVariants codes. The setter accepts any
        /// string, and an unknown code shows as an empty phrase through GetReadable.
        /// </summary>
        public virtual string CoincidenceFileName
        {
            set { _CoincidenceFileName = value; }
            get { return _CoincidenceFileName; }
        }

        /// <summary>
        /// Stored as one string; its layout is not parsed here.
        /// </summary>
        public virtual string AttachmentsFormats
        {
            set { _AttachmentsFormats = value; }
            get { return _AttachmentsFormats; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Field initializers supply the defaults, so a new instance already has the timeout of 5
        /// and the Rename policy.
        /// </summary>
        public Settings()
        {
        }
        #endregion
    }
}
