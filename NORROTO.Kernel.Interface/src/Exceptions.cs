/*
 * Declares kernel exception types, all derived from NORROTOException. Each passes a message, and
 * sometimes an inner exception, to the base, and each has a protected
 * SerializationInfo/StreamingContext constructor so an instance can be rebuilt when deserialized.
 * Messages are fixed strings, a template filled with a table name, or text built from a
 * certificate.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Security.Cryptography.X509Certificates;
namespace NORROTO
{
    
    public class CanNotEncryptToClientException : NORROTOException //сообщениe есть
    {
        /// <summary>
        /// Format template where {0} receives the name of the table whose list of users with access
        /// to closed fields is empty.
        /// </summary>
        private const string txtMessageTemplate = "\r\nСписок пользователей абонента,\r\nимеющих доступ к закрытым полям таблицы {0} пуст\r\n  (не понятно в чей адрес шифровать).";

        public CanNotEncryptToClientException(string TableName)
            : base(String.Format(CanNotEncryptToClientException.txtMessageTemplate, TableName))
        {

        }

        protected CanNotEncryptToClientException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    /// <summary>
    /// Carries no data of its own, and the parameterless constructor passes no message to the base.
    /// </summary>
    public class ExtraIndexChunksIsTooOld : NORROTOException
    {
        //текст сообщения не нуждается в параметризации ни по какой информации из contextData
        public ExtraIndexChunksIsTooOld() 
        {


        }

        protected ExtraIndexChunksIsTooOld(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class CanNotSignBySosException : NORROTOException //сообщение есть
    {
        
        private const string cMessage = "Не удалось подписать служебный документ от имени СОС.";
        /// <summary>
        /// Used by the parameterless constructor, when no signing certificate was found at all.
        /// cMessage heads the text built when a certificate exists but signing failed.
        /// </summary>
        private const string cMessage0 = "Не удалось подписать служебный документ от имени СОС. Вообще не найдет сертификат для подписи.";

        public CanNotSignBySosException() :
            base(cMessage0) { }
        /// <summary>
        /// Builds three lines: cMessage, then the certificate serial number in quotes, then its
        /// Subject in quotes. certSOS is dereferenced, so it must not be null.
        /// </summary>
        private static string BuildMessageText(X509Certificate2 certSOS)
        {
            var messageText = new StringBuilder();
            messageText.AppendLine(cMessage);
            messageText.Append(" Сертификат с серифным номером \"");
            messageText.Append(certSOS.SerialNumber);
            messageText.AppendLine("\"");
            messageText.Append("Subject : \"");
            messageText.Append(certSOS.Subject);
            messageText.AppendLine("\"");
            return messageText.ToString();

        }
        /// <summary>
        /// The message comes from a static helper because it must exist before the base constructor
        /// runs, and the inner exception keeps the original signing failure.
        /// </summary>
        public CanNotSignBySosException(Exception innerException, X509Certificate2 certSOS)
            : base(BuildMessageText(certSOS), innerException) { }


        protected CanNotSignBySosException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    //Нужно заново авторизироваться
    //Этот тип исключения поддерживается клиентом 
    public class NeedAuthenticateAgainException : NORROTOException
    {
        public NeedAuthenticateAgainException(string txt)
            : base(txt) { }

        protected NeedAuthenticateAgainException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

    //Невалидный сертификат
    //Этообычно специфично для шлюза, но специализированный клиент тоже интерпритирует   этот тип ошибки
    public class InvalidCertificateException : NORROTOException
    {
        public InvalidCertificateException(string txt)
            : base(txt) { }

        protected InvalidCertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }

} 
