using System;
using System.Collections.Generic;
using System.Linq;

namespace NORROTO
{
    namespace Extra
    {
        public static class IFieldSetIM
        {
            public static IField Field(this IFieldSet fields, string name)
            {
                // On duplicate names the first field wins. A missing name gives null.
                return fields.FirstOrDefault(ff => ff.Name == name);
            }
            public static string StringField(this IFieldSet fields, string name)
            {
                var r = Field(fields, name);
                // A missing field and a field whose Value is null both give null, so the caller
                // cannot tell them apart.
                if (r != null && r.Value != null)
                {
                    return r.Value.ToString();
                }
                else
                    return null;
            }
        }
    }

    namespace Kernel
    {
        public static class ISignatureList_IM
        {
            /// <summary>
            /// Получить подпись по id пользователя подписавшегося
            /// </summary>
            /// <param name="id_user">id пользователя</param>
            /// <returns>Объект подписи или null</returns>
            public static ISignature FindForUser(this ISignatureList list, string id_user)
            {
                // Signatures without a Signer are skipped. If a user signed more than once, the
                // first signature is returned.
                return list.FirstOrDefault(s => s.Signer != null && s.Signer.id_User == id_user);
            }

            public static IEnumerable<string> id_Signers(this ISignatureList list)
            {
                // There is no Distinct here, so a user with several signatures appears several
                // times.
                return from s in list where s.Signer != null select s.Signer.id_User;
            }
        }

        public static class ServiceDocType
        {
            /// <summary>
            /// These codes must stay distinct from each other and from
            /// id_SystemService.ToPostSimpleMessage. The switch in Readable will not compile if two
            /// case constants are equal.
            /// </summary>
            public const string Подтверждение_отправки = "c";
            public const string Квитанция_о_получении = "r";
            public const string Квитанция_о_передаче = "a";
            public const string Уведомление_о_доставке = "n";

            public const string Квитанция_о_получении_ответа = "e";
            public const string Уведомление_о_получении_ответа_отправителем = "w";
            public const string Уведомление_об_ответе = "v";
            public const string Уведомление_о_подписи = "s";//Д: Уведомление о подписи
            public const string ConfirmationOfRecipient = "f";//Д: Подтверждение принятия "старый документ"
            public const string InvoiceCorrectionRequest = "q";//Д: Запрос на выставление корректировочного счета-фактуры
            public const string NotificationOfCorrectionRequest = "i";//Д: Уведомление об отправке запроса на корректировочного счета-фактуры.
            public const string DeliveryFailureNotification = "d";
            public const string Уведомление_о_возврате_письма = "t";//Уведомление о возврате письма

            public const string Уведомление_о_недоставленной_подписи = "u";//Отправляется если нельзя доставить подпись - то отправитель получает это уведомление и должен проштамповать сообщение так как он отправил доставить и получить подпись, но когда он это сделал выяснилось, что этого сделать нельзя - значит mstatus=21

            public static string Readable(string t)
            {
                switch (t)
                {
                    // "l" and "p" are rejected with an exception instead of being echoed, so they
                    // must never be used as document types.
                    case id_SystemService.ToPostSimpleMessage: throw new Exception("wrong servicedoc type");
                    case "p": throw new Exception("wrong servicedoc type");
                    case Подтверждение_отправки: return "Подтверждение";
                    case Квитанция_о_получении: return "Квитанция о получении";
                    case Квитанция_о_передаче: return "Квитанция о передаче";
                    // The literal "e" is the same value as Квитанция_о_получении_ответа.
                    case "e": return "Квитанция о получении ответа";
                    case Уведомление_о_доставке: return "Уведомление о получении";
                    case Уведомление_об_ответе: return "Уведомление об отправке протокола";
                    case Уведомление_о_подписи: return "Уведомление об отправке подписи к протоколу";
                    case Уведомление_о_получении_ответа_отправителем: return "Уведомление о получении ответа отправителем";
                    case Уведомление_о_возврате_письма: return "Уведомление о возврате письма";
                    // Codes f, q, i, d and u have no case and are returned unchanged.
                    default: return t;
                }
            }
        }

        //Получатели
        public static class DeliverTo
        {
            /// <summary>
            /// Each code selects which delivery condition completes the rule. The mstatus values
            /// listed with each code are the statuses it corresponds to.
            /// </summary>
            public const string EveryBody = "a";// - doctype = c|e - уведомление о доставке|получении ответа: mstatus = 2 - Все доставлено; все получено; mstatus = 3 - Все удаленно получено; mstatus = 5 - Все прочитано удаленно.
            public const string AnyBody = "o";// - mstatus = 4 - Кто-то прочитал удаленно; mstatus = 3 - Кто-то удаленно получил.
            public const string EveryСlient = "c";//- mstatus = 6 - Все доставлено; все получено от абонента; mstatus = 8 - Все удаленно получено от абонента; mstatus = 10 - все прочитано удаленно от абонента
            public const string EveryGroup = "g";//- mstatus = 11 - Все доставлено; все получено от группы; mstatus = 13 - Все удаленно получено от группы; mstatus = 15 - все прочитано удаленно от группы"

            public static string Readable(string t)
            {
                switch (t)
                {
                    case EveryBody: return "Всем";
                    case AnyBody: return "Хотя бы одному";
                    case EveryСlient: return "Хотя бы одному от абонента";
                    case EveryGroup: return "Хотя бы одному от группы";
                    // An unknown rule code is returned unchanged.
                    default: return t;
                }
            }
        }

    }
}
