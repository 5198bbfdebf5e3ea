using System;

namespace NORROTO.Extra
{
    /// <summary>
    /// Список доступных открытых ключей для последующего шифрования
    /// по списку составляется идентификатор сертификата для таблицы
    /// (см. таблицу CertificatesToEncryptTo)
    /// </summary>
    [Serializable]
    public class CertificatesToEncryptTo : ICertificatesToEncryptTo
    {
        /// <summary>
        /// Ключ шифрования при обмене абонентом со своим сервером
        /// </summary>
        public NORROTO.Kernel.CertificatesToEncrypt ToClient {get;set;} NORROTO.Kernel.ICertificatesToEncrypt ICertificatesToEncryptTo.ToClient { get { return this.ToClient; } set { this.ToClient = (NORROTO.Kernel.CertificatesToEncrypt)value; } }

        /// <summary>
        /// Ключ шифрования при обмене сервером с сервером
        /// </summary>
        public NORROTO.Kernel.CertificatesToEncrypt ToSupplier { get; set; } NORROTO.Kernel.ICertificatesToEncrypt ICertificatesToEncryptTo.ToSupplier { get { return this.ToSupplier; } set { this.ToSupplier = (NORROTO.Kernel.CertificatesToEncrypt)value; } }
    }
}
