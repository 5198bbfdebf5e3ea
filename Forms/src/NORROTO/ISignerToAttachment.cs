namespace NORROTO
{
    /// <summary>
    /// Интерфейс автоматического определения положения элемента на документе печати
    /// </summary>
    interface ISignerToAttachment
    {
        /// <summary>
        /// Область для отображения печати
        /// </summary>
        System.Drawing.Rectangle Rectangle { get; set; }
        /// <summary>
        /// Подписывающий сертификат
        /// </summary>
        System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate { get; set; }
        /// <summary>
        /// Индекс подписывающего сертификата в текущей версии документа ЭОС по порядку
        /// </summary>
        int ItemIndex { get;set; }
    }
}
