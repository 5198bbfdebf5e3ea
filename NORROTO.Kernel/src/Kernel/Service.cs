using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using log4net;

namespace NORROTO.Kernel
{
    /// <summary>
    /// Услуга
    /// </summary>
    [Serializable]
    public class Service : IService
    {
        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IService from, IService to)
        {
            // isBlocked is not copied. A target keeps its own blocked state.
            to.id_Service = from.id_Service;
            to.id_Client = from.id_Client;
            to.Name = from.Name;
            to.id_Reaction = from.id_Reaction;
            to.NameSA = from.NameSA;
            to.FormName = from.FormName;
            to.isExistReport = from.isExistReport;
            to.isMultiPost = from.isMultiPost;
            to.PeriodType = from.PeriodType;
            to.InternalName = from.InternalName;
            to.AppendScans = from.AppendScans;
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public Service()
        {
            // Reports are assumed to exist by default, which matches the DefaultValue(true) on
            // isExistReport. The default-value attribute alone does not set the property, so this
            // assignment does.
            isExistReport = true;
        }

        /// <summary>
        /// Идентификатор услуги
        /// </summary>
        public String id_Service { get; set; }

        /// <summary>
        /// Услуга предоставляется этим клиентом
        /// </summary>
        public String id_Client { get; set; }

        /// <summary>
        /// Название услуги в вид какого-нибудь соглашения
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Номер соглашения на предмет передачи интерфейсной спецификации (ИС) с посылками информации в ИС, описывающую интерфейс с посылками согласно соглашению
        /// </summary>
        public String id_Reaction { get; set; }

        /// <summary>
        /// Короткое название соглашения
        /// </summary>
        public String NameSA { get; set; }

        /// <summary>
        /// Форма предоставляемого отчёта
        /// </summary>
        public String FormName { get; set; }

        /// <summary>
        /// Имя внутренней переменной в программе Reaction
        /// </summary>
        public String InternalName { get; set; }

        /// <summary>
        /// Код периодичности отчётности
        /// </summary>
        public String PeriodType { get; set; }

        /// <summary>
        /// Признак того, что предоставляются отчёты
        /// </summary>
        [DefaultValue(true)]
        public Boolean isExistReport { get; set; }

        /// <summary>
        /// Признак отправки нескольких отчётов в одном посылке
        /// </summary>
        [DefaultValue(false)]
        public Boolean isMultiPost { get; set; }

        /// <summary>
        /// Подключенные сканы
        /// </summary>
        public String AppendScans { get; set; }

        /// <summary>
        /// Заблокирована ли поставка услуг
        /// </summary>
        [DefaultValue(false)]
        public Boolean isBlocked { get; set; }

        /// <summary>
        /// Производит построчный вывод в TextWriter информации о сервисе
        /// </summary>
        public static void TraceIfLog(IService service, TextWriter writer, bool to_log)
        {
            // The name is printed in both modes.
            writer.WriteLine("Сервис: " + service.Name);
            if (to_log)
            {
                // In log mode only the prefixed ids srv_ and abn_ are written, and NameSA is left
                // out.
                writer.WriteLine("    srv_" + service.id_Service);
                writer.WriteLine("    abn_" + service.id_Client);
            }
            else
            {
                writer.WriteLine("    КО: " + service.NameSA);
                writer.WriteLine("    id_Service: " + service.id_Service);
                writer.WriteLine("    id_Client: " + service.id_Client);
            }
            writer.WriteLine("    отчёт?: " + service.isExistReport.ToString());
            // Reaction id, form and period are printed only when reports exist.
            if (service.isExistReport)
            {
                writer.WriteLine("    Номер транзакции: " + service.id_Reaction);
                writer.WriteLine("    Форма документа: " + service.FormName);
                writer.WriteLine("    Период отчётности: " + service.PeriodType);
            }
            writer.WriteLine("    Множественная отправка:" + service.isMultiPost.ToString());
            writer.WriteLine("    изменение интерфейса: " + service.InternalName);
            // AppendScans is printed through AppendScanType.Readable, not as its raw value.
            writer.WriteLine("    Сканы документов: " + AppendScanType.Readable(service.AppendScans));
        }

        private static ILog log = LogManager.GetLogger(typeof(Service));
    }

    /// <summary>
    /// Услуга
    /// </summary>
    [Serializable]
    public class ServiceDetails : Service, IServiceDetails
    {
        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IServiceDetails from, IServiceDetails to)
        {
            // The base call copies the Service fields, then Note is copied. BlockDetails is not
            // copied.
            Service.CopyFromTo(from, to);
            to.Note = from.Note;
        }

        /// <summary>
        /// Примечание к подключению КО
        /// </summary>
        public String Note { get; set; }

        /// <summary>
        /// Детали блокирования
        /// </summary>
        public BlockDetails BlockDetails { get; set; } IBlockDetails IBlockableDetails.BlockDetails { get { return this.BlockDetails; } set { this.BlockDetails = (BlockDetails)value; } }

        /// <summary>
        /// Производит построчный вывод в TextWriter информации о сервисе
        /// </summary>
        public static void TraceIfLog(IServiceDetails service, TextWriter writer, bool to_log)
        {
            Service.TraceIfLog(service, writer, to_log);
            // The block details are printed in both modes, after the service lines.
            Blockable.Trace(service, writer);
        }
    }

    /// <summary>
    /// Договор на предоставление услуги
    /// </summary>
    [Serializable]
    public class Contract : IContract
    {
        /// <summary>
        /// Дата начала действия договора
        /// </summary>
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Дата окончания действия договора
        /// </summary>
        public DateTime? DateFinish { get; set; }

        /// <summary>
        /// Доступ к сервису заблокирован
        /// </summary>
        public Boolean isBlocked { get; set; }

        /// <summary>
        /// Признак разрешенной множественной отправки отчётов
        /// </summary>
        public Boolean isMultiPostReport { get; set; }

        /// <summary>
        /// Существуют ли отчеты для услуги - или это просто специальные средств например, для АС С2 - поиск адреса или M2M
        /// </summary>
        [DefaultValue(false)]
        public Boolean isExistReport { get; set; }

        /// <summary>
        /// Внутреннее имя услуги - для поиска по услуге в табл. ContractReportForms
        /// </summary>
        public String InternalName { get; set; }

        /// <summary>
        /// Код периодичности отчётности
        /// </summary>
        public String PeriodType { get; set; }

        /// <summary>
        /// Форма отчётности в соглаении - совпадает с Service.FormName если из того же договора
        /// </summary>
        public String ServiceForm { get; set; }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IContract from, IContract to)
        {
            // Only the dates and the two flags are copied. isExistReport, InternalName, PeriodType
            // and ServiceForm keep the values the target already has.
            to.DateStart = from.DateStart;
            to.DateFinish = from.DateFinish;
            to.isBlocked = from.isBlocked;
            to.isMultiPostReport = from.isMultiPostReport;
        }
    }
    /// <summary>
    /// Договор на предоставление услуги
    /// </summary>
    [Serializable]
    public class ServiceContract : Contract, IServiceContract
    {
        /// <summary>
        /// Услуга по контракту
        /// </summary>
        public String id_Service { get; set; }

        /// <summary>
        /// Клиент - посылающий по договору от своего имени, а не от имени клиента
        /// </summary>
        public String id_ClientSender { get; set; }

        /// <summary>
        /// Договор на предоставление услуги
        /// </summary>
        public ServiceContract() { }

        /// <summary>
        /// Договор на предоставление услуги
        /// </summary>
        public ServiceContract(String id_Service) { this.id_Service = id_Service; }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IServiceContract from, IServiceContract to)
        {
            // The base contract fields are copied first, then the service id and the sender id.
            Contract.CopyFromTo(from, to);
            to.id_Service = from.id_Service;
            to.id_ClientSender = from.id_ClientSender;
        }
    }
    /// <summary>
    /// Содержит описатели всех услуг которые поставляются клиенту-поставщику
    /// </summary>
    [Serializable]
    public class ServiceContractList : System.Collections.Generic.List<ServiceContract>, IServiceContracts
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IServiceContract> System.Collections.Generic.IEnumerable<IServiceContract>.GetEnumerator() { return this.OfType<IServiceContract>().GetEnumerator(); }
    }

    /// <summary>
    /// Содержит описатели всех услуг которые поставляются клиенту-поставщику
    /// </summary>
    [Serializable]
    public class ServiceList : System.Collections.Generic.List<Service>, IServiceList
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IService> System.Collections.Generic.IEnumerable<IService>.GetEnumerator() { return this.OfType<IService>().GetEnumerator(); }
    }

    #region Client

    /// <summary>
    /// Информация об абоненте
    /// </summary>
    [Serializable]
    public class ClientFields : Client, IClientFields
    {
        /// <summary>
        /// Номер телефона в задаваемом пользователем виде
        /// </summary>
        public String phone { get; set; }

        /// <summary>
        /// Номера факса в множественном числе
        /// </summary>
        public String fax { get; set; }

        /// <summary>
        /// Адреса почты электронной
        /// </summary>
        public String mail { get; set; }

        /// <summary>
        /// адрес web-сервера абонента
        /// </summary>
        public String site { get; set; }

        /// <summary>
        /// Идентификатор участника ВЭД и ФНС
        /// </summary>
        public String id_FnsParticipant { get; set; }

        /// <summary>
        /// Организационно правовая форма
        /// </summary>
        public String formIncorporation { get; set; }

        /// <summary>
        /// Код ОКВЭД
        /// </summary>
        public String OKVED { get; set; }

        /// <summary>
        /// Идентификатор абонента в Диадок
        /// </summary>
        public String id_Diadoc { get; set; }

        /// <summary>
        /// Абоненту разрешён обмен через Диадок
        /// </summary>
        public Boolean diadocEnabled { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ClientFields() { }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public ClientFields(IClientFields c) { CopyFromTo(c, this); }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IClientFields from, IClientFields to)
        {
            // The Client fields are copied first. ShortName and OGRN are added here because the
            // base copies do not carry them.
            Client.CopyFromTo(from, to);
            to.ShortName = from.ShortName;
            to.OGRN = from.OGRN;
            to.phone = from.phone;
            to.fax = from.fax;
            to.mail = from.mail;
            to.site = from.site;
            to.id_FnsParticipant = from.id_FnsParticipant;
            to.formIncorporation = from.formIncorporation;
            to.OKVED = from.OKVED;
            to.id_Diadoc = from.id_Diadoc;
            to.diadocEnabled = from.diadocEnabled;
        }
    }
    /// <summary>
    /// Типы адресов
    /// </summary>
    [Serializable]
    public class Address : IAddress
    {
        /// <summary>
        /// юридический {для юридических лиц}
        /// </summary>
        public const string Legal = "l";
        /// <summary>
        /// почтовый
        /// </summary>
        public const string Post = "p";
        /// <summary>
        /// фактический {для юридических лиц} или просто домашний?
        /// </summary>
        public const string Real = "f";
        /// <summary>
        /// фактический для иностранных граждан
        /// </summary>
        public const string Foreign = "o";
        /// <summary>
        /// Тип адреса
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public String ZipIndex { get; set; }

        /// <summary>
        /// Регион
        /// </summary>
        public String Province { get; set; }

        /// <summary>
        /// Район 
        /// </summary>
        public String Area { get; set; }

        /// <summary>
        /// Город 
        /// </summary>
        public String City { get; set; }

        /// <summary>
        /// Населенный пункт 
        /// </summary>
        public String Locality { get; set; }

        /// <summary>
        /// Улица 
        /// </summary>
        public String Street { get; set; }

        /// <summary>
        /// Номер дома 
        /// </summary>
        public String HouseNumber { get; set; }

        /// <summary>
        /// Корпус
        /// </summary>
        public String HousingNumber { get; set; }

        /// <summary>
        /// Номер квартиры
        /// </summary>
        public String FlatNumber { get; set; }

        /// <summary>
        /// Страна
        /// </summary>
        public String Country { get; set; }

        /// <summary>
        /// Полный текст адреса
        /// </summary>
        public String AddressText { get; set; }

        /// <summary>
        /// Филиал
        /// </summary>
        public String Affiliate { get; set; }

        /// <summary>
        /// Код адреса по классификатору КЛАДР (16 цифр)
        /// для бумаг с клиентом
        /// </summary>
        public String id_Address { get; set; }

        /// <summary>
        /// Производит копирование содержимого одного объекта в другой 
        /// </summary>
        public static void CopyFromTo(IAddress from, IAddress to)
        {
            to.Type = from.Type;
            to.ZipIndex = from.ZipIndex;
            to.Province = from.Province;
            to.Area = from.Area;
            to.City = from.City;
            to.Locality = from.Locality;
            to.Street = from.Street;
            to.HouseNumber = from.HouseNumber;
            to.HousingNumber = from.HousingNumber;
            to.FlatNumber = from.FlatNumber;
            to.Country = from.Country;
            to.AddressText = from.AddressText;
            to.Affiliate = from.Affiliate;
            to.id_Address = from.id_Address;
        }

        /// <summary>
        /// Конструктор по умолчанию (для сериализации)
        /// </summary>
        public Address() { }

        /// <summary>
        /// Создает адрес - копию другого (для сериализации - примитивные XML-сериализаторы не могут с одного источника создавать
        /// объекты, реализующие различные интерфейсы (ну кроме массивов создавать по интерфейсам для элементов))
        /// </summary>
        public Address(IAddress a){ CopyFromTo(a, this);}

        /// <summary>
        /// Данные адреса по его типу в виде текста для вывода на экран
        /// </summary>
        public static string GetReadableAddressAdj(String typeAddress)
        {
            // An unknown or null type gives an empty string, so Trace then prints the heading with
            // no adjective.
            switch (typeAddress)
            {
                case Legal:
                    return "Юридический";
                case Post:
                    return "Почтовый";
                case Real:
                    return "Фактически";
                case Foreign:
                    return "Иностранный";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Построчная распечатка адреса a на консоль - используется для отладки - абонентов SC2/обменгруппа
        /// </summary>
        public static void Trace(IAddress a, TextWriter writer)
        {
            writer.Write("  ");
            writer.Write(GetReadableAddressAdj(a.Type));
            // The id is always printed, even when it is null, and then appears as empty quotes.
            writer.WriteLine(" адрес \"{0}\":", a.id_Address);
            SafePrintField(writer, "    Страна           : ", a.Country);
            SafePrintField(writer, "    Почтовый индекс  : ", a.ZipIndex);
            SafePrintField(writer, "    Регион           : ", a.Province);
            SafePrintField(writer, "    Район            : ", a.Area);
            SafePrintField(writer, "    Город            : ", a.City);
            SafePrintField(writer, "    Населённый пункт : ", a.Locality);
            SafePrintField(writer, "    Улица            : ", a.Street);
            SafePrintField(writer, "    Дом              : ", a.HouseNumber);
            SafePrintField(writer, "    Корпус           : ", a.HousingNumber);
            SafePrintField(writer, "    Квартира         : ", a.FlatNumber);
            SafePrintField(writer, "    Филиал           : ", a.Affiliate);

            if (!string.IsNullOrEmpty(a.AddressText))
            {
                writer.WriteLine("    --------------");
                // All line endings are first made "\n" and then turned into "\r\n", so mixed or
                // bare "\n" text prints uniformly without doubled "\r".
                writer.WriteLine(a.AddressText.Replace("\r\n", "\n").Replace("\n", "\r\n"));
                writer.WriteLine("    --------------");
            }
        }
        private static void SafePrintField(TextWriter writer, string label, string text)
        {
            // Null or empty fields are skipped, so only the filled parts of an address are listed.
            if (!string.IsNullOrEmpty(text))
            {
                writer.Write(label);
                writer.WriteLine(text);
            }
        }
    }
    #endregion
}
