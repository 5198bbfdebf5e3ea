using System;
using System.ComponentModel;
using System.IO;
using log4net;

namespace NORROTO.Kernel
{
    #region Filters

    /// <summary>
    /// Условия выбора клиента
    /// </summary>
    [Serializable]
    public class ClientConditions : NORROTO.Kernel.FilteredListQueryConditions, IClientConditions
    {
        /// <summary>
        /// Ключ контрагента, с точки зрения которого идёт просмотр контрагентов
        /// </summary>
        public String id_ViewerClient { get; set; }

        /// <summary>
        /// Тип контрагента для просмотра клиентов
        /// 
        /// Вернуть подмножество IClientIdentity
        /// </summary>
        public String ViewerClientType { get; set; }

        /// <summary>
        /// Точное наименование (= equality)
        /// </summary>
        public String NameEquality { get; set; }

        /// <summary>
        /// Точный идентификационный номер
        /// ИНН
        /// </summary>
        public String INNEquality { get; set; }

        /// <summary>
        /// Точный код причины постановки на учёт
        /// КПП
        /// </summary>
        public String KPPEquality { get; set; }

        /// <summary>
        /// Тип участника обмена
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// Поиск по тексту
        /// </summary>
        public String TextPattern { get; set; }

        /// <summary>
        /// Префикс ИНН
        /// </summary>
        public String INNPrefix { get; set; }

        /// <summary>
        /// KPPPrefix
        /// </summary>
        public String KPPPrefix { get; set; }

        /// <summary>
        /// NamePrefix
        /// </summary>
        public String NamePrefix { get; set; }


        /// <summary>
        /// Идентификатор клиента
        /// </summary>
        public String id_Client { get; set; }

        /// <summary>
        /// Идентификатор группы субконтрагентов контрагента-ви́дящего
        /// </summary>
        public String id_ContragentGroup { get; set; }

        /// <summary>
        /// id_System
        /// </summary>
        public String id_System { get; set; }

        /// <summary>
        /// получить клиентов, начинающихся с заданного номера ОГРН
        /// </summary>
        public String OGRNPrefix { get; set; }

        /// <summary>
        /// Роль контрагента
        /// </summary>
        public String Role { get; set; }

        /// <summary>
        /// Идентификатор пользователя, с точки зрения которого ведётся поиск
        /// </summary>
        public String id_ViewerUser { get; set; }

        /// <summary>
        /// Не показывать клиента, с точки зрения которого производится просмотр
        /// </summary>
        [DefaultValue(false)]
        public Boolean NotShowViewerUser { get; set; }

        /// <summary>
        /// Не показывать заблокированных абонентов
        /// </summary>
        [DefaultValue(false)]
        public Boolean NotShowBlocked { get; set; }

        /// <summary>
        /// Orders clients by name
        /// </summary>
        [DefaultValue(false)]
        public Boolean OrderByName { get; set; }

        /// <summary>
        /// Строка сортировки по ИНН
        /// </summary>
        [DefaultValue(false)]
        public Boolean OrderByInn { get; set; }

        /// <summary>
        /// Строка сортировки по КПП
        /// </summary>
        [DefaultValue(false)]
        public Boolean OrderByKpp { get; set; }

        /// <summary>
        /// Строка сортировки по ОГРН
        /// </summary>
        [DefaultValue(false)]
        public Boolean OrderByOgrn { get; set; }

        /// <summary>
        /// Отсортировать по типу
        /// </summary>
        [DefaultValue(false)]
        public Boolean OrderType { get; set; }

        /// <summary>
        /// Поиск дубликатов указанного контрагента
        /// </summary>
        [DefaultValue(null)]
        public ClientFields DuplicateOf { get; set; } IClientFields IClientConditions.DuplicateOf { get { return this.DuplicateOf; } set { this.DuplicateOf = (ClientFields)value; } }

        /// <summary>
        /// Return true if anybody filter is not empty.
        /// </summary>
        public static bool ValidSearchForAnyContragent(IClientConditions cond)
        {
            // Only the three exact-match filters count here. Prefix, text and id filters alone
            // make the search invalid. Whitespace counts as a value, and a null cond throws.
            return (!string.IsNullOrEmpty(cond.NameEquality) || !string.IsNullOrEmpty(cond.INNEquality) || !string.IsNullOrEmpty(cond.KPPEquality));
        }
    }
    #endregion

    #region Client

    /// <summary>
    /// Краткая идентификация клиента
    /// </summary>
    [Serializable]
    public class ClientShortIdentity : IClientShortIdentity
    {
        /// <summary>
        /// Идентификатор клиента
        /// </summary>
        [DefaultValue(null)]
        public String id_Client { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [DefaultValue(null)]
        public String Name { get; set; }

        /// <summary>
        /// Краткое наименование
        /// </summary>
        [DefaultValue(null)]
        public String ShortName { get; set; }

        /// <summary>
        /// Находится в адресной книге
        /// </summary>
        [DefaultValue(false)]
        public Boolean inAddressBook { get; set; }

        /// <summary>
        /// Есть письма
        /// </summary>
        [DefaultValue(false)]
        public Boolean hasLetters { get; set; }

        /// <summary>
        /// Есть договор
        /// </summary>
        [DefaultValue(false)]
        public Boolean hasContract { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ClientShortIdentity() { }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ClientShortIdentity(IClientShortIdentity c) { CopyFromTo(c, this); }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IClientShortIdentity from, IClientShortIdentity to)
        {
            // Only id_Client and Name are copied. ShortName and the inAddressBook, hasLetters and
            // hasContract flags are left as they were on the target.
            to.id_Client = from.id_Client;
            to.Name = from.Name;
        }
    }

    /// <summary>
    /// Абонент
    /// </summary>
    [Serializable]
    public class Client : ClientShortIdentity, IClient
    {
        /// <summary>
        /// ИНН
        /// </summary>
        [DefaultValue(null)]
        public String Inn { get; set; }

        /// <summary>
        /// КПП
        /// </summary>
        [DefaultValue(null)]
        public String Kpp { get; set; }

        /// <summary>
        /// Абонент заблокирован
        /// </summary>
        [DefaultValue(false)]
        public Boolean isBlocked { get; set; }

        /// <summary>
        /// ОГРН
        /// </summary>
        [DefaultValue(null)]
        public String OGRN { get; set; }

        /// <summary>
        /// Команды разрешены
        /// </summary>
        [DefaultValue(true)]
        public Boolean cmdEnabled { get; set; }

        /// <summary>
        /// Тип абонента
        /// </summary>
        [DefaultValue(null)]
        public String Type { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Client() { }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public Client(IClient c) { CopyFromTo(c, this); }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IClient from, IClient to)
        {
            // isBlocked, OGRN and cmdEnabled are not copied here. ClientFields.CopyFromTo adds
            // OGRN itself.
            ClientShortIdentity.CopyFromTo(from, to);
            to.Inn = from.Inn;
            to.Kpp = from.Kpp;
            to.Type = from.Type;
        }

        /// <summary>
        /// Построчный вывод информации об абоненте без указания типа
        /// </summary>
        public static void TraceWithoutType(IClient client, TextWriter writer)
        {
            // This prints the detailed form, with the quoted name and id.
            TraceWithoutTypeIfLog(client, writer, false);
        }

        /// <summary>
        /// Построчный вывод информации об абоненте без указания типа, в сокращённом виде для журнала
        /// </summary>
        public static void TraceWithoutTypeIfLog(IClient client, TextWriter writer, bool to_log)
        {
            // A null or empty name prints the id alone. In log mode the line is the short form
            // abn_<id>.
            if (string.IsNullOrEmpty(client.Name))
            {
                writer.WriteLine(to_log ? "abn_{0}" : "id_Client:\"{0}\"", client.id_Client);
            }
            else
            {
                // In log mode the format uses only {1}, so the name never reaches the log, only
                // abn_<id>.
                writer.WriteLine(to_log ? "abn_{1}" : "\"{0}\" (id_Client:\"{1}\")", client.Name, client.id_Client);
            }
            // INN and KPP are printed in both modes, but only when they are not empty.
            if (!string.IsNullOrEmpty(client.Inn))
            {
                writer.WriteLine("    ИНН      : \"{0}\"", client.Inn);
            }
            if (!string.IsNullOrEmpty(client.Kpp))
            {
                writer.WriteLine("    КПП      : \"{0}\"", client.Kpp);
            }
        }

        /// <summary>
        /// Построчный вывод информации об абоненте
        /// </summary>
        public static void Trace(IClient client, TextWriter writer)
        {
            // This always uses the detailed form with the "Абонент " prefix.
            TraceIfLog(client, writer, false);
        }

        /// <summary>
        /// Построчный вывод информации об абоненте, в сокращённом виде для журнала
        /// </summary>
        public static void TraceIfLog(IClient client, TextWriter writer, bool to_log)
        {
            // The prefix is written without a newline, so it starts the first line printed by
            // TraceWithoutTypeIfLog.
            if (!to_log)
            {
                writer.Write("Абонент ");
            }
            TraceWithoutTypeIfLog(client, writer, to_log);
        }
    }

    /// <summary>
    /// Подписант от имени абонента
    /// </summary>
    [Serializable]
    public class ClientSigner : ClientShortIdentity, IClientSigner
    {
        /// <summary>
        /// Тип абонента
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ClientSigner() { }

        /// <summary>
        /// Создаёт подписанта по полной информации об абоненте
        /// </summary>
        public ClientSigner(IClientFields client)
        {
            // Only the short identity and Type are taken from the full client record.
            ClientShortIdentity.CopyFromTo(client, this);
            this.Type = client.Type;
        }

        /// <summary>
        /// Создаёт подписанта по абоненту
        /// </summary>
        public ClientSigner(IClient client)
        {
            // Type is not copied from IClient here and stays null.
            ClientShortIdentity.CopyFromTo(client, this);
        }
    }

    #endregion
}
