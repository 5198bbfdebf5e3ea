namespace NORROTO.ToJavascript {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Members return System.Collections.IEnumerable rather than generic lists because the
    /// script-side type mappers do not understand List, so return types here must stay non-generic.
    /// </summary>
    [Guid("EF42A374-2A6E-4A28-BE2C-A461B3BDC17C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface Interface : IDisposable {
        /// <summary>
        /// Callback object set by the script; background operations such as AuthenticateInThread
        /// report OnAuthenticated and OnConnectionError through it, so it must be assigned before
        /// those calls.
        /// </summary>
        [DispId(1)]
        object OnEvent { get; set; }

        string GetVersion();

        string GetMinorVersion();

        void SetServiceApiUrl(string urlService);

        string GetServiceApiUrl();

        void SetBasePathOnClient(string path);

        void UseTestTimer();

        string CheckPermissions(string url);

        string CheckInitPermissions(string url);

        // знаю, выглядит ужасно, тамошние тайпизаторы не понимают
        // List, потому надо быть несколько менее притязательным
        System.Collections.IEnumerable GetPersonalCertificatesWithPrivateKeyIfTrusted(bool trusted);

        System.Collections.IEnumerable CheckCertificatesByCommaSeparatedRawDataBase64Strings(string CommaSeparatedRawDataBase64Strings);

        AuthInfo Authenticate(string thumbprint);

        /// <summary>
        /// синхронный вызов - АСИНХРОННО выполняется
        /// 
        /// предварительно установленный объект OnEvent после успешной
        /// аутентификации получает сигнал OnAuthenticated с основными сведениями
        /// аутентификации
        /// 
        /// при сбое открытия канала и аутентификации
        /// (некачественный сертификат, отмена подключения, иные сбои открытия
        /// канала и аутентификации) возникает событие OnConnectionError
        /// 
        /// </summary>
        void AuthenticateInThread(string thumbprint);

        AuthInfo GetAuthInfo();

        void SetAuthToken(string authToken);

        /// <summary>
        /// Used on devices where authToken, user and client are already set, so the connection
        /// state is filled in without authenticating again.
        /// </summary>
        bool SafeSetConnectionInfo(string token, string user, string client, string type, bool admin, string thumbprint); // для устройств, где установлены authToken, user, client

        string WhoAmI();

        /// <summary>
        /// принудительное закрытие всех фоновых потоков одним из методов
        /// Authenticate
        /// </summary>
        void StopAsyncThread();

        /// <summary>
        /// When nothing matches, a Certificate is still returned with Base64RawData set to null, so
        /// callers must test that field rather than the result for null.
        /// </summary>
        Certificate GetCertificateByRawDataBase64String(string RawDataBase64); // если не найден, то Certificate.Base64RawData == null

        // возвращает сертификат по его thumbprint - если не найден, то Certificate.Base64RawData == null
        Certificate GetCertificateByThumbprint(string thumbprint);

        Certificate GetCertificateForConnection();

        string GetSubjectNameByThumbprint(string thumbprint);

        System.Collections.IEnumerable LoadCACertificates();

        /// <summary>
        /// Takes certificate serial numbers as one comma separated string, not a collection, to
        /// keep the COM signature script-friendly.
        /// </summary>
        bool InstallCACertificatesIfNotInstalled(string comma_separated_certificates_sn);

        /// <summary>
        /// The store name defaults to "my", the personal store, when the script omits it.
        /// </summary>
        bool InstallCertificateFromBase64(string RawDataBase64, string storeName = "my");

        System.Collections.IEnumerable GetCertificateByEncryptedBase64String(string base64String);

        System.Collections.IEnumerable DecryptEncryptedMessageFields(string messageEncryptedPackageBase64, string thumbprint);

        string DecryptEncryptedUtf8String(string Base64EncryptedUTF8String);

        // Base64 isolated cms signature for data Base64 using certificate Base64 raw data

        /// <summary>
        /// подписываем данные isolated cms signature (открепленная не от
        /// оригинальных данных подпись) для передаваемой Base64-строки (любая
        /// строка Base64, не обязательно в формате данных для подписи) используя
        /// сертификат  PublicKey.EncodedKeyValue.RawData которого тоже передается
        /// в виде Base64-строки. Указанный сертификат не должен быть в состоянии
        /// истек срок действия, отозван, недействителен, не содержать закрытого
        /// ключа, а также быть пригодным для подписи документов.
        /// </summary>
        /// <param name="dataForSignBase64"> строка Base64, не обязательно в формате данных для подписи</param>
        /// <param name="certBase64RawData"> using specified certificate PublicKey.EncodedKeyValue.RawData</param>
        string SignBase64DataByCertificateRawDataBase64Strings(string dataForSignBase64, string certBase64RawData);

        /// <summary>
        /// EncryptString and DecryptString are a pair, so a string passed to DecryptString is
        /// expected to come from EncryptString.
        /// </summary>
        string EncryptString(string decryptedString);

        string DecryptString(string encryptedString);

        string SignXml(string xmlText);

        System.Collections.IEnumerable OpenChooseFilesUsingOpenFileDialog();

        FileInfo OpenChooseFileUsingOpenFileDialog(string pathToFile);

        FileContent ImportFileUsingOpenFileDialog();

        System.Collections.IEnumerable ImportFilesUsingOpenFileDialog();

        FileContent ReadFileUsingOpenFileDialog(string filter);

        void SaveFileUsingSaveFileDialog(string content, string filter, string filename);

        void SaveFileUsingSaveFileDialogEncode(string content, string filter, string filename, int encoding);

        /// <summary>
        /// Attachment selection arrives as a string even though the message text flag is a bool,
        /// because script callers pass lists as text.
        /// </summary>
        void LoadMessageFilesToFolderAndDecryptThem(string id_Message, bool loadMessageText, string loadAttachmnets);

        string LoadDecryptMessageAttachment(string id_Message, int num);

        string LoadDecryptMessageAttachmentBase64(string id_Message, int num);

        void OpenCertificatePropertiesDlgForCmsBase64FirstSignature(string cmsBase64);

        void OpenCertificatePropertiesDlgForDetachedSignatureBase64(string signatureBase64);

        void OpenCertificatePropertiesDlgByThumbprint(string thumbprint);

        void OpenCertificatePropertiesDlgByBase64RawData(string certBase64RawData);

        void OpenCertificatePropertiesDlgForConnection();

        /// <summary>
        /// Requirements use the form name1=value1;name2=value2, with pairs separated by semicolons.
        /// </summary>
        System.Collections.IEnumerable LoadScans(string OpenFileDialog_filter, string scan_requirements); // требования в формате имя_параметра1=новое_значение1;имя_параметра2=новое_значение2;имя_параметраN=новое_значениеN

        /// <summary>
        /// Message fields are encrypted unless the caller passes false; the returned value is meant
        /// to go to PostMessage as the prepared message directory.
        /// </summary>
        string PrepMessage(string xmlMessageDetailsText, bool EncryptMessageFields = true);

        string PostMessage(string dirPathForPreparedMessage);

        /// <summary>
        /// With no directory given, the attachment has no prepared message folder to go into, so
        /// the caller normally passes the path PrepMessage produced.
        /// </summary>
        void PrepAttachment(string filename, string content, bool DoEncrypt = false, string dirPathForPreparedMessage = null);

        bool PostSignature(string id_Message, string id_ServiceDoc);

        /// <summary>
        /// Attachment numbers come as one string rather than an array, so the separator convention
        /// is shared with the script caller.
        /// </summary>
        bool PostSignaturesForMessage(string id_Message, string sAttachmentNumbers);

        System.Collections.IEnumerable GetAttachmentsToPostInfo(string id_Message);

        /// <summary>
        /// отмена попытки подачи сообщения по ранее сделанной заявке
        /// </summary>
        /// <param name="id_Message">идентификатор подаваемого сообщения</param>
        bool CancelMessage(string id_Message);

        /// <summary>
        /// сделать подтверждающий вызов для заявки на подачу сообщения в сасн
        /// </summary>
        /// <param name="id_Message">идентификатор сообщения</param>
        /// <returns>result - результат непосредственно попытки подтвердить
        /// заявку messageErr - диагностическая информация. Коды результатов: 1 -
        /// заявка успешно подтверждена; 2 - заявка успешно отменена, когда
        /// выполнялось подтверждение заявки; -2 - попытка обращения к
        /// необслуживаемому веб сервису; -3 - нет данных в таблице с заявками на
        /// подачу сообщений для идентификатора сообщения, который был передан в
        /// качестве первого параметра; -4 - не ответил сервер сасн; -5 ошибка
        /// выполнения запроса; -7 - ошибка ввода-вывода; -9 - ошибка
        /// аутентификации на сасн; -10 - некорректный формат xml ответа веб сервиса
        /// сасн; -11 - ошибка на сервере сасн, попробуйте повторить запрос через
        /// некоторое время</returns>
        ConfirmResult TryToConfirmMessage(string id_Message);

        // выгрузка доставленных вложений
        System.Collections.IEnumerable GetReceivedAttachments(string id_Message);

        // Если posToHold == 0 - запрашиваем остановку выгрузки
        // Если posToHold != 0 - запрашиваем запуск или продолжение выгрузки с позиции posToHold
        // (если posToHold = -1 - продолжаем, не меняя позиции)
        PostResult PostPartOfTheAttachment(string id_Message, string sAttachmentNumber, string sPosition);

        /// <summary>
        /// Pause, resume and the position-based call all control the same upload; a sPosition of 0
        /// stops it, -1 continues from where it is, and any other value starts or continues from
        /// that position.
        /// </summary>
        PostResult PausePostPartOfTheAttachment(string id_Message, string sAttachmentNumber);

        PostResult ResumePostPartOfTheAttachment(string id_Message, string sAttachmentNumber);

        /// <summary>
        /// Clears the partial upload state for the whole message, not for a single attachment.
        /// </summary>
        bool ResetPostPartOfTheAttachment(string id_Message);

        /// <summary>
        /// запуск операции выгрузки или получения состояния выгрузки (или отдельных
        /// её порций данных; используется библиотекой поставки данных сводов)
        /// </summary>
        /// <returns>когда возникло исключение или нет данных result.position равно -1</returns>
        PostResult GetStatePostPartOfTheAttachment(string id_Message, string sAttachmentNumber);

        /// <summary>
        /// Sets the upper bound on the size of each portion sent by the part-by-part attachment
        /// upload.
        /// </summary>
        void SetMaxLoadPortionSize(int size);

        #region extra tables support

        /// <summary>
        /// Extra table calls exchange serialized strings both ways so the script can work with rows
        /// without COM collection types.
        /// </summary>
        string GetExtraRows(string conditions);

        string GetExtraRowsCount(string conditions);

        string InsertExtraRow(string initiator_row);

        string UpdateExtraRow(string initiator_row);

        string DeleteExtraRow(string initiator_row);

        string GetExtraRowDetails(string initiator_row);

        string GetExtraTableDescription(string initiator_table);

        string GetExtraTableState(string initiator_table);

        // рассчет индексов таблицы
        string ExtraIndex_UpdateAfterChange(string TableIdentity);

        // Проверяет актуальность работы с указанным индексом таблицы.
        // Если нужно приводит таблицу с индексом в актуальное состояние,
        // для актуальности необходимо работать с индексом того вида, который
        // соответствует переданному параметру IndexName. 
        string ExtraIndex_UpdateForUsing(string TableIdentity, string IndexName);

        /// <summary>
        /// Removes the index named by IndexName; ExtraIndex_UpdateForUsing can rebuild it when that
        /// kind of index is next needed.
        /// </summary>
        string ExtraIndex_Clear(string TableIdentity, string IndexName);

        string RecryptExtraRow(string TableIdentity, string id_Row);

        string RecryptExtraTable(string TableIdentity);

        #endregion extra tables support

        /// <summary>
        /// Caps how long one PerformPortionOfTheProcess call should run, so the script can keep
        /// calling it in small steps without blocking the page for long.
        /// </summary>
        void SetComfortPortionOfTheProcessMaxDuration(int milliseconds);

        /// <summary>
        /// порция длительного процесса или поизведение любых изменений в объекте
        /// которые зависят от степени загруженности подсистем, особенностей
        /// используемой среды, изменений в работе других компонентов, привлекаемых
        /// из библиотеки процессов; например, выполнение качественно другой
        /// вариации операции по слиянию файлов, выполнение операции обновления
        /// представления отчета о выполнении процесса и т.д.
        /// </summary>
        /// <param name="id_Process">идентификатор процесса</param>
        string PerformPortionOfTheProcess(string id_Process);

        /// <summary>
        /// Processes stay alive between portion calls until they are disposed here or by
        /// DisposeAllProcesses, so the script must release them.
        /// </summary>
        void DisposeProcess(string id_Process);

        void DisposeAllProcesses();

        /// <summary>
        /// These Process variants perform row changes as long-running processes, driven by
        /// PerformPortionOfTheProcess, instead of finishing in one call.
        /// </summary>
        string InsertExtraRowProcess(string initiator_row);

        string UpdateExtraRowProcess(string initiator_row);

        string DeleteExtraRowProcess(string initiator_row);

        /// <summary>
        /// Takes raw bytes while OpenXamlDocument takes a string; callers must match the type each
        /// one expects.
        /// </summary>
        void GenerateXPSDocumentByXAML(byte[] dataContextXAML);

        /// <param name="fileName"> может быть передано null, тогда в качестве имени впоследстии
        /// извлеченного файла будет выбрано значени "saved_XAML_document_№.xaml", где
        /// № - порядковый номер XAML документа, указанного в "dataContextXAML"</param>
        void OpenXamlDocument(string dataContextXAML, string fileName);

        /// <returns>
        /// когда удачно: массив строк, в 0 элементе содержится тип объекта,
        /// в 1 элементе само текстовое содержимое объекта, начиная со 2-го элемента
        /// имена temp-файлов экранных форм, например, XPS документов; в случае
        /// сбоя - строка, состоящая из трех компонентов: -1, -2 и текст сообщения,
        /// разделенных ||, при обработке которой, JavaScript код должен отдавать
        /// полученную строку на разборку методу ParseToArray из библиотеки core_base.js
        /// </returns>
        System.Collections.IEnumerable GenerateScreenshotsXamlDocument(string contentXAML);
    }
}
