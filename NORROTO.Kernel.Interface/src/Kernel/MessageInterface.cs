using System;
using System.Linq;

namespace NORROTO.Kernel
{

    /// <summary>
    /// для отображения адресов сообщения
    /// </summary>
    public static class IMessage_IM
    {
        /// <summary>
        /// Проверяет, может ли пользователь смотреть сообщения.
        /// (является ли он отправителем или адресатом).
        /// </summary>
        /// <param name="msg">Сообщение</param>
        /// <param name="id_User">Идентификатор пользователя</param>
        /// <returns>true - да, false - нет.</returns>
        public static bool CheckUserIsViewer(this IMessage msg, string id_User)
        {
            // id_Users() does not filter read-only or blind copies, so those recipients can view
            // the message too. From must not be null. Because || short-circuits, To is enumerated
            // only when the user is not the sender.
            return id_User == msg.From.id_User || msg.To.id_Users().Contains(id_User);
        }
    }
}
namespace NORROTO.Kernel
{
    //Вложение
    public static class AttachmentType
    {
        //Счет-фактура
        public const string Invoice = "i";
               
        //Исправление счета-фактуры
        public const string InvoiceRevision = "r";
        
        //Корректировочный счет-фактура
        public const string InvoiceCorrection = "c";

        //Исправление корректировочного счета-фактуры
        public const string InvoiceCorrectionRevision = "v";

        //Неформализованный документ    
        public const string Nonformalized = "n";

        //Формализованный документ
        public const string Formalized = "f";

        //Скан
        public const string Scan = "s";

        /// <summary>
        /// Formalized, Scan and FormalizedSigEnc have no case in Readable, so they come back as
        /// their codes.
        /// </summary>
        public const string FormalizedSigEnc = "t";//Формализованный Подписанный и зашифрованный

        public static string Readable(string t)
        {
            switch(t)
            {
                case Invoice: return "Счет-фактура";
                case InvoiceRevision: return "Исправление счета-фактуры";
                case InvoiceCorrection: return "Корректировочный счет-фактура";
                case InvoiceCorrectionRevision: return "Исправление корректировочного счета-фактуры";
                case Nonformalized: return "Неформализованный документ";
                default: return t;
            }
        }
    }


    /// <summary>
    /// Дополнения детализированной версии messageData для классов в составе ICE
    /// </summary>
    public static class IMessageDetails_IM
    {
        /// <summary>
        /// Свойство returns true для получателя - пользователя с идентификатором         
        /// если этот пользователь запрошен сообщением на подпись и установки принятия кода защиты документа и он еще не подписал сообщение        
        /// </summary>
        public static bool IsToSignButNotSignedBy(this IMessageDetails msg, string id_user)
        {
            // The literal "3" is checked first, so the recipient lookup and the signature lookup
            // run only for that reaction code. FindUser returns null for a null To, which makes
            // the result false. Read-only copies count as recipients here.
            return "3" == msg.id_Reaction
                && msg.To.FindUser(id_user) != null
                && !msg.Есть_подпись_пользователя(id_user);
        }


    }
}
