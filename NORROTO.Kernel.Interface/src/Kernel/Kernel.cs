/*
 * Defines one-letter codes for client types, service periods, scan-append modes and the reserved
 * system service, each mapped to display text. The Readable switches return an unknown code
 * unchanged, except ClientType.ReadableType, which returns an empty string. id_SystemService
 * resolves service names from a supplied IServiceList, but answers its own reserved code without
 * consulting the list. EDescrAttribute attaches a free-text description to whatever it decorates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace NORROTO.Kernel
{
    public static class ClientType
    {
        public const string STO = "s";//Спец.Оператор Оператор
        public const string SA = "a";//Контролирующий орган Abuse
        public const string NP = "n";//Физическое лицо
        public const string LP = "l";//Юридическое лицо

        //Допустимые типы абонентов
        public static IEnumerable<string> PossibleTypes()
        {
            // This order sets the output order of ReadablePossibleTypes and forms the set that
            // Valid checks against.
            yield return STO;
            yield return SA;
            yield return NP;
            yield return LP;
        }


        /// <summary>
        /// Quotes each code and joins them with commas, giving "s", "a", "n", "l".
        /// </summary>
        public static string ReadablePossibleTypes()
        {
            var txt = new StringBuilder();
            foreach (var t in PossibleTypes())
            {
                if (txt.Length != 0)
                    txt.Append(", ");

                txt.Append("\"");
                txt.Append(t);
                txt.Append("\"");
            }
            return txt.ToString();
        }

        /// <summary>
        /// Exact, case-sensitive match, so null or "S" is not valid.
        /// </summary>
        public static bool Valid(string t)
        {
            return PossibleTypes().Contains(t);
        }

        public static string ReadableType(string t)
        {
            switch (t)
            {
                //Типы Абонентов

                case ClientType.STO: return "специализированный оператор связи";
                case ClientType.SA: return "контролирующий орган";
                case ClientType.NP: return "физическое лицо";
                case ClientType.LP: return "юридическое лицо";
                default: return "";
            }
        }

    }

    public class id_SystemService
    {
        //Для служебных писем необходимо сгенерировать pattern для "id_Service" для карточки письма
        //Важно что значения pattens не пересекаются с тем что есть "id_Service" в configurate таблице.

        public const string ToPostSimpleMessage = "l";//Pattern для "id_Service" для почтовых писем
        public const string NameSA = "Специализированный оператор связи";

        /// <summary>
        /// With no list, only the reserved ToPostSimpleMessage code can be resolved, and other ids
        /// need the two-argument overload.
        /// </summary>
        public static string GetServiceName(string id_Service)
        {
            return GetServiceName(id_Service, null);
        }

        /// <summary>
        /// The reserved code is answered before the list is consulted. For other ids, First takes
        /// the first service with that id and throws InvalidOperationException when none matches.
        /// </summary>
        public static string GetServiceName(string id_Service, IServiceList services)
        {
            if (id_Service == id_SystemService.ToPostSimpleMessage)
                return "Доставка простых писем";
            else
                return services.First(s => s.id_Service == id_Service).Name;
        }

        public static string GetServiceNameSA(string id_Service)
        {
            return GetServiceNameSA(id_Service, null);
        }


        /// <summary>
        /// Same lookup as GetServiceName but returns NameSA, with the fixed NameSA text as the
        /// answer for the reserved code.
        /// </summary>
        public static string GetServiceNameSA(string id_Service, IServiceList services)
        {
            if (id_Service == id_SystemService.ToPostSimpleMessage)
                return id_SystemService.NameSA;
            else
                return services.First(s => s.id_Service == id_Service).NameSA;
        }

        /// <summary>
        /// Yields only ToPostSimpleMessage, the reserved code that must not collide with configured
        /// service ids.
        /// </summary>
        public static IEnumerable<string> Items()
        {
            yield return id_SystemService.ToPostSimpleMessage;

        }
    }

    //Период
    public static class ServicePeriodType
    {
        public const string Year = "y";//Год
        public const string Nine = "n";//9 месяцев
        public const string Halfyear = "h";//Полугодие"
        public const string Quarter = "q";//Квартал
        public const string Month = "m";//Месяц
        public const string Tenday = "t";//Декада
        public const string Day = "d";//Сутки

        /// <summary>
        /// Unknown codes come back unchanged, so "x" gives "x".
        /// </summary>
        public static string Readable(string t)
        {
            switch (t)
            {
                case Year: return "Год";
                case Nine: return "9 месяцев";
                case Halfyear: return "Полугодие";
                case Quarter: return "Квартал";
                case Month: return "Месяц";
                case Tenday: return "Декада";
                case Day: return "Сутки";
                default: return t;
            }
        }
    }

    //Добавлять скан как
    public static class AppendScanType
    {
        public const string None = "";//Не добавлять
        public const string AsAttachment = "a";//Как вложения
        public const string ToXml = "x";//Прицеплять к xml

        /// <summary>
        /// None is the empty string, so an empty code reads as not adding the scan, while null
        /// falls to default and is returned as null.
        /// </summary>
        public static string Readable(string t)
        {
            switch (t)
            {
                case None: return "не добавлять";
                case AsAttachment: return "добавлять как вложения";
                case ToXml: return "прицеплять к xml";
                default: return t;
            }
        }
    }
    //Описание для MEssage reader
    public class EDescrAttribute : Attribute
    {
        /// <summary>
        /// The description is stored in a public field that the attribute itself never reads.
        /// </summary>
        public EDescrAttribute(string d) { description = d; }
        public string description;
    }
}
