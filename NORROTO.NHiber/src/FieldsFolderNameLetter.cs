/*
 * Turns a letter into a folder path by following a user-built layout. An OrdersSubFolders list
 * holds path segments, and each segment holds OrderSubFolder entries. BuildOfPathForLetter walks
 * the segments, and BuildSubPath joins each entry's text straight together with nothing between
 * them. Each entry's field key decides which letter data is read, and its FormatVariant code
 * decides how that data is shown. Fields lists the available keys with their format variants, and
 * GetReadableField gives each key its caption. For example, segments [Type/shotname] and
 * [ClientFrom/code, Separator "-", IdLetter/id] for a report from client "C1" with id "42" give
 * "R\C1-42\".
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using NORROTO;
using GALRIRIX.Economic.Subjects;

namespace NORROTO
{
    /// <summary>
    /// Составное имя папки
    /// </summary>
    public class FieldsFolderNameLetter
    {
        /// <summary>
        /// Тип письма
        /// </summary>
        private const string Type = "Type";

        /// <summary>
        /// Данные отчета
        /// </summary>
        private const string ReportInfo = "ReportInfo";

        /// <summary>
        /// Идентификатор письма
        /// </summary>
        private const string IdLetter = "IdLetter";

        /// <summary>
        /// Число вложений
        /// </summary>
        private const string AttachmentCount = "AttachmentCount";

        /// <summary>
        /// Дата исходящего письма
        /// </summary>
        private const string DateOutcoming = "DateOutcoming";

        /// <summary>
        /// Время исходящего письма
        /// </summary>
        private const string TimeOutcoming = "TimeOutcoming";

        /// <summary>
        /// Абонент-отправитель
        /// </summary>
        private const string ClientFrom = "ClientFrom";

        /// <summary>
        /// Пользователь-отправитель
        /// </summary>
        private const string UserFrom = "UserFrom";

        /// <summary>
        /// Разделитель
        /// </summary>
        private const string Separator = "Separator";

        /// <summary>
        /// Возвращает все поля
        /// </summary>
        private static IList<FieldFolderName> fields;
        /// <summary>
        /// Built on the first read and cached in the static field, so every later caller gets the
        /// same list instance. Each entry's key is one of the constants above, and the second
        /// string of each FormatVariant is a code matched in the BuildSubPathBy... switches below.
        /// A variant added here without a matching case there produces an empty path piece.
        /// </summary>
        public static IList<FieldFolderName> Fields
        {
            get
            {
                if (fields == null)
                {
                    fields = new List<FieldFolderName>();

                    // The fields[0]…fields[7] indexers rely on the order of the Add calls, so
                    // inserting or reordering a field means renumbering every later index.
                    fields.Add(new FieldFolderName(Type) { Type = "v" });
                    fields[0].FormatVariants.Add(new FormatVariant("наименование", "name"));
                    fields[0].FormatVariants.Add(new FormatVariant("символ", "shotname"));

                    fields.Add(new FieldFolderName(ReportInfo) { Type = "v" });
                    fields[1].FormatVariants.Add(new FormatVariant("форма", "formname"));
                    fields[1].FormatVariants.Add(new FormatVariant("период отчетности", "interval"));
                    fields[1].FormatVariants.Add(new FormatVariant("вид отчета", "reporttype"));
                    fields[1].FormatVariants.Add(new FormatVariant("номер корректировки", "numbercorrect"));
                    
                    fields.Add(new FieldFolderName(IdLetter) { Type = "v" });
                    fields[2].FormatVariants.Add(new FormatVariant("число", "id"));
                    fields[2].FormatVariants.Add(new FormatVariant("код", "code"));

                    // Attachment count has no format variants; BuildSubPath writes the bare
                    // number.
                    fields.Add(new FieldFolderName(AttachmentCount));

                    fields.Add(new FieldFolderName(DateOutcoming) { Type = "v" });
                    fields[4].FormatVariants.Add(new FormatVariant("год", "yyyy"));
                    fields[4].FormatVariants.Add(new FormatVariant("год-месяц", "yyyy-MM"));
                    fields[4].FormatVariants.Add(new FormatVariant("год-месяц-день", "yyyy-MM-dd"));
                    
                    fields.Add(new FieldFolderName(TimeOutcoming) { Type = "v" });
                    // "hh" is the 12-hour clock in .NET format strings, so a send time of 15:05
                    // gives "03-05" under "hh-mm".
                    fields[5].FormatVariants.Add(new FormatVariant("часы", "hh"));
                    fields[5].FormatVariants.Add(new FormatVariant("часы-минуты", "hh-mm"));
                    fields[5].FormatVariants.Add(new FormatVariant("часы-минуты-секунды", "hh-mm-ss"));

                    fields.Add(new FieldFolderName(ClientFrom) { Type = "v" });
                    fields[6].FormatVariants.Add(new FormatVariant("код", "code"));
                    fields[6].FormatVariants.Add(new FormatVariant("наименование", "name"));
                    fields[6].FormatVariants.Add(new FormatVariant("ИНН", "inn"));
                    fields[6].FormatVariants.Add(new FormatVariant("ИНН-КПП", "inn-kpp"));

                    fields.Add(new FieldFolderName(UserFrom) { Type = "v" });
                    fields[7].FormatVariants.Add(new FormatVariant("ФИО", "fio"));

                    // The separator takes its text from the entry's Value rather than from a
                    // format variant.
                    fields.Add(new FieldFolderName(Separator) { Type = "t" });
                }
                return fields;
            }
        }

        /// <summary>
        /// Maps a field key to its Russian caption for display. Any unknown key, including null,
        /// gets an empty string.
        /// </summary>
        public static string GetReadableField(string field)
        {
            switch (field)
            {
                case Type: return "Тип письма";
                case ReportInfo: return "Данные отчета";
                case IdLetter: return "Идентификатор письма";
                case AttachmentCount: return "Число вложений";
                case DateOutcoming: return "Дата отправки";
                case TimeOutcoming: return "Время отправки";
                case ClientFrom: return "Абонент-отправитель";
                case UserFrom: return "Пользователь-отправитель";
                case Separator: return "Разделитель";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Построение строки компонента пути
        /// </summary>
        /// <param name="letter"></param>
        /// <param name="orders"></param>
        /// <returns></returns>
        public static string BuildOfPathForLetter(ILetter letter, OrdersSubFolders orders)
        {
            // A missing layout yields an empty path, not null.
            if (orders == null)
            {
                return string.Empty;
            }

            StringBuilder path = new StringBuilder();
            foreach (OrdersSubFolder order in orders)
            {
                path.Append(BuildSubPath(letter, order));
                // Every segment, even an empty one, is followed by a backslash, so any non-empty
                // result ends with "\" and an empty segment contributes a bare "\".
                path.Append(@"\");
            }

            return path.ToString();
        }

        private static string BuildSubPath(ILetter letter, OrdersSubFolder orders)
        {
            StringBuilder path = new StringBuilder();
            // Entry texts are joined directly, so any visible separator between them must come
            // from Separator entries.
            foreach (OrderSubFolder order in orders.Orders)
            {
                path.Append(BuildSubPath(letter, order.Field, order.Value, order.Format));
            }

            return path.ToString();
        }

        private static string BuildSubPath(ILetter letter, string field, string value, FormatVariant format)
        {
            switch (field)
            {
                case Type: return BuildSubPathByLetterFormat(letter, format);
                case ReportInfo: return BuildSubPathByLetterFormat(letter, format);
                case IdLetter: return BuildSubPathByLetterFormat(letter, format);
                // A null letter counts as zero attachments instead of failing.
                case AttachmentCount: return letter != null ? letter.AttachmentCount.ToString() : "0";
                // Both date and time entries read the same DateOutcoming value; only the format
                // string decides which part is printed.
                case DateOutcoming: return BuildSubPathByDateFormat(((ILetterGroupable)letter).DateOutcoming, format);
                case TimeOutcoming: return BuildSubPathByDateFormat(((ILetterGroupable)letter).DateOutcoming, format);
                // The client comes from the sender's IClientList view; with no sender the piece is
                // empty.
                case ClientFrom: return letter.From != null ? BuildSubPathByClientFromFormat(((IClientList)letter.From).Client, format) : string.Empty;
                case UserFrom: return BuildSubPathByUserFromFormat(letter.From, format);
                // An empty Value becomes a single space so the separator still shows. A null Value
                // passes through, and StringBuilder.Append then adds nothing.
                case Separator: return value != string.Empty ? value : " ";
                default: return string.Empty;
            }
        }

        private static string BuildSubPathByLetterFormat(ILetter letter, FormatVariant format)
        {
            if ((letter == null) || (format == null))
            {
                return string.Empty;
            }
            switch (format.Format)
            {
                // Whether a ServiceBox is set decides report versus plain letter: "Отчет" or
                // "Письмо" here, "R" or "M" for the short form. Both "shotname" and "shortname"
                // are accepted.
                case "name": return ((IReport)letter).ServiceBox == null ? "Письмо" : "Отчет";
                case "shotname":
                case "shortname": return ((IReport)letter).ServiceBox != null ? "R" : "M";
                case "formname": return ((IReport)letter).ReportFormName;
                case "interval": return BuildSubPathByFormatInterval(((IReport)letter).ReportIntervalStartDate, ((IReport)letter).ReportIntervalFinishDate);
                case "reporttype": return ((IReport)letter).ReportType == 0 ? "Первичный" : "Корректирующий";
                // The correction number is the ReportType value itself, so ReportType 2 gives
                // "№2", and 0 gives "№0".
                case "numbercorrect": return string.Format(@"№{0}", ((IReport)letter).ReportType);
                case "id": return letter.id_Message;
                case "code": return letter.CodeIdMessage;
                default: return string.Empty;
            }
        }

        private static string BuildSubPathByFormatInterval(DateTime? date1, DateTime? date2)
        {
            // Both ends must be present, and each is written as dd-MM-yyyy joined by "-". If
            // either end is null the piece is empty.
            return ((date1 != null) && (date2 != null) ? string.Format("{0}-{1}", date1.Value.ToString("dd-MM-yyyy"), date2.Value.ToString("dd-MM-yyyy")) : string.Empty);
        }

        private static string BuildSubPathByDateFormat(DateTime? date, FormatVariant format)
        {
            // The variant's code is used directly as a DateTime format string, for example
            // "yyyy-MM".
            return date != null && format != null ? date.Value.ToString(format.Format) : string.Empty;
        }

        private static string BuildSubPathByUserFromFormat(IUser user, FormatVariant format)
        {
            if ((user == null) || (format == null))
            {
                return string.Empty;
            }
            switch (format.Format)
            {
                case "fio":
                    return user.UserName;

                default: return string.Empty;
            }
        }

        private static string BuildSubPathByClientFromFormat(IEconomicMember client, FormatVariant format)
        {
            if ((client == null) || (format == null))
            {
                return string.Empty;
            }
            switch (format.Format)
            {
                // Codes mirror the ClientFrom variants in Fields. "inn-kpp" joins the two values
                // with "-", and an unknown code gives an empty string.
                case "code": return client.id_Client;
                case "name": return ((IClientGroupable)client).FullName;
                case "inn": return ((IFolderable)client).INN;
                case "inn-kpp": return string.Format(@"{0}-{1}", ((IFolderable)client).INN, ((IFolderable)client).KPP);
                default: return string.Empty;
            }
        }
    }
}
