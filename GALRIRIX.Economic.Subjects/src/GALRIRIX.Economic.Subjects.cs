using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects
{
    /// <summary>
    /// Тип адреса
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Values start at 1, so a default zero AddressType matches none of them.
        /// </summary>
        Post = 1,
        Legal = 2,
        Real = 3
    }

    namespace Mock
    {
        /// <summary>
        /// The stored code for each member is the string in its CodeAndDescription attribute, not
        /// the enum number.
        /// </summary>
        public enum SourceType : byte
        {
            [GALRIRIX.Common.DataMap.CodeAndDescription("0", "К")]
            post,
            [GALRIRIX.Common.DataMap.CodeAndDescription("1", "ФК")]
            fax
        }
    }

    namespace UI
    {
        interface ISubjectEditor
        {
            void DataLoad(ISubject em);
            void DataSave(ISubject em);

            System.Type CurrentType { get; }
            bool ReadOnly { set; }
            ISubject CreateMockSubject();
        }

        public interface INameControls
        {
            void DataLoad(ISubject em);
            void DataSave(ISubject em);

            void SetLegalPersonMode();
            void SetNaturalPersonMode();

            bool ReadOnly { set; }
        }

        public interface INaturalNameControls
        {
            void DataLoad(INaturalPerson np);
            void DataSave(INaturalPerson np);
            void DataLoad(ISubject em);
            bool ReadOnly { set; }
        }

        public interface ILegalNameControls
        {
            void DataLoad(ILegalPerson lp);
            void DataSave(ILegalPerson lp);
            void DataLoad(ISubject em);
            bool ReadOnly { set; }
            /// <summary>
            /// Controls whether the NameTo field is shown.
            /// </summary>
            bool isToVisible { get; set; }
        }

        public interface IAddressesControl
        {
            void DataLoad(IFullAddressed daddressed);
            void DataSave(IFullAddressed daddressed);
        }
    }

    #region объектная модель

    /// <summary>
    /// Объект - имеющий имя
    /// </summary>
    public interface IName
    {
        string Name { get; set; }
    }

    /// <summary>
    /// Объект - которому принадлежат банковские счета
    /// </summary>
    public interface IBankAccounted
    {
        /// <summary>
        /// Добавление банковского счета
        /// </summary>
        /// <param name="b">Банк</param>
        /// <returns>Добавленный банковский счет</returns>
        IBankAccount AddBankAccount(IBank b);

        /// <summary>
        /// Осносной банковский счет
        /// </summary>
        IBankAccount MainBankAccount { get; set; }
        
        /// <summary>
        /// Список банковских сччетов
        /// </summary>
        IList BankAccounts { get; }
    }

    /// <summary>
    /// Банк
    /// </summary>
    public interface IBank : ILegalPerson
    {
        /// <summary>
        /// Информация о банке
        /// </summary>
        IBankInfo BankInfo { get; }
    }

    /// <summary>
    /// Информация о банке
    /// </summary>
    public interface IBankInfo
    {
        /// <summary>
        /// Бик
        /// </summary>
        string BIK { get; set; }

        /// <summary>
        /// Корсчет
        /// </summary>
        string KS { get; set; }

        /// <summary>
        /// РКЦ
        /// </summary>
        string RKC { get; set; }
    }

    /// <summary>
    /// Банковский счет
    /// </summary>
    public interface IBankAccount
    {
        /// <summary>
        /// Субъект - Владелец счета
        /// </summary>
        ISubject Subject { get; }

        /// <summary>
        /// Банк Владелец данного счета
        /// </summary>
        IBank Bank { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// Расчетный счет
        /// </summary>
        string RS { get; set; }

        void Delete();
    }

    /// <summary>
    /// Адресуемый объект - полный вариант (почтовый фактический юридический)
    /// </summary>
    public interface IFullAddressed : IPostAddressed, ILegalAddressed, IRealAddressed
    {
    }


    /// <summary>
    /// Адресуемый объект - полный вариант (почтовый фактический юридический) с возможностью указания основного варианта
    /// </summary>
    public interface IFullDefAddressed: IFullAddressed
    {
        /// <summary>
        /// Определить основной адрес
        /// </summary>
        AddressType DefaultAddressType { get; set; }

        /// <summary>
        /// Основной адрес для настоящего объекта
        /// </summary>
        IAddress DefaultAddress { get; }
    }
    
    /// <summary>
    /// Полный адрес (с тремя вариантами) + определение адреса, на который высылать документы
    /// </summary>
    public interface IFullDefNotifyAddressed : IFullDefAddressed
    {
        ///// <summary>
        ///// Определить адрес, на который высылать документы
        ///// </summary>
        AddressType AddressTypeForNotify { get; set; }

        ///// <summary>
        ///// Адрес, на который высылать документы для настоящего объекта
        ///// </summary>
        IAddress AddressForNotify { get; }
    }


    /// <summary>
    /// Интерфейс для работы со свойствами фамилии, имени и отчества объекта
    /// </summary>
    public interface INaturalPersonName
    {
        /// <summary>
        /// Имя
        /// </summary>
        string FirstName { get; set; }

        /// <summary>
        /// Отчество
        /// </summary>
        string MiddleName { get; set; }

        /// <summary>
        /// Фамилия
        /// </summary>
        string LastName { get; set; }
    }

    /// <summary>
    /// Интерфейс для работы со свойствами наименования юр. лица (полное имя и краткое имя) объекта
    /// </summary>
    public interface ILegalPersonName
    {
        /// <summary>
        /// Полное наименование
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Короткое наименование
        /// </summary>
        string ShortName { get; set; }

        /// <summary>
        /// Полное наименование в родительном падеже
        /// </summary>
        string NameTo { get; set; }
    }

    /// <summary>
    /// Возможность блокирования субъекта (удаления)
    /// </summary>
    public interface IBlocked {
        string Blocker { get; set; }
    }

    /// <summary>
    /// Примечание
    /// </summary>
    public interface INoteable
    {
        /// <summary>
        /// Примечание
        /// </summary>
        string Note { get; set; }
    }

    /// <summary>
    /// Возможность отправки писем
    /// </summary>
    public interface ISenderable
    {
        /// <summary>
        /// Является или нет отправителем
        /// </summary>
        bool IsSender { get; set; }
    }

    /// <summary>
    /// Интерфейс доступа к номеру телефона для работы в контакте
    /// </summary>
    public interface IPhoned
    {
        /// <summary>
        /// телефон
        /// </summary>
        string Phone { get; set; }
    }

    /// <summary>
    /// Атрибут Рожденного
    /// </summary>
    public interface IBorn
    {
        /// <summary>
        /// Место рождения
        /// </summary>
        string BirthPlace { get; set; }

        /// <summary>
        /// Дата рождения
        /// </summary>
        DateTime BirthDate { get; set; }
    }

    /// <summary>
    /// Атрибут работающего
    /// </summary>
    public interface IJob
    {
        /// <summary>
        /// Место работы
        /// </summary>
        string Organization { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        string Position { get; set; }
    }

    /// <summary>
    /// Адрес (индекс, регион, город, адрес в городе); это адрес с произвольным регионом, который
    /// правит GALRIRIX.Common.Controls.AddressPicker
    /// </summary>
    public interface IAddress : GALRIRIX.Common.USettings.IAddressWithCustomProvince
    {
    }

    /// <summary>
    /// Почтовый адрес объекта
    /// </summary>
    public interface IPostAddressed
    {
        /// <summary>
        /// Почтовый адрес
        /// </summary>
        IAddress Address { get; }
    }

    /// <summary>
    /// Юридический адрес объекта
    /// </summary>
    public interface ILegalAddressed
    {
        /// <summary>
        /// Юридический адрес
        /// </summary>
        IAddress LegalAddress { get; }
    }

    /// <summary>
    /// Фактический адрес объекта
    /// </summary>
    public interface IRealAddressed
    {
        /// <summary>
        /// Фактический адрес
        /// </summary>
        IAddress RealAddress { get; }
    }


    /// <summary>
    /// Класс для работы с сущностями предприятия
    /// </summary>
    public interface ISubject : INoteable, IPostAddressed, GALRIRIX.BLL.IDeleteable, GALRIRIX.BLL.IEditable
    {
        /// <summary>
        /// Электронная почта
        /// </summary>
        string Email { get; set; }

        /// <summary>
        /// Тип объекта
        /// </summary>
        Type Type { get; }
    }

    /// <summary>
    /// Основные данные паспорта
    /// </summary>
    public interface INaturalPersonPassportInfo
    {
        /// <summary>
        /// Серия
        /// </summary>
        string Series { get; set; }

        /// <summary>
        /// Номер
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Кем выдан
        /// </summary>
        string WhoIssued { get; set; }

        /// <summary>
        /// Дата выдачи
        /// </summary>
        DateTime DateOfIssuance { get; set; }
    }

    /// <summary>
    /// Интерфейс паспортированного субъекта
    /// </summary>
    public interface INaturalPersonPassported
    {
        /// <summary>
        /// Паспорт
        /// </summary>
        INaturalPersonPassportInfo Passport { get; }
    }

    /// <summary>
    /// Физическое лицо
    /// принадлежит категории ISubject 
    /// </summary>
    public interface INaturalPerson : INaturalPersonName, ISubject, IBorn, IJob
    {
    }

    /// <summary>
    /// Сертификат регистрации в ЕГРЮЛ
    /// </summary>
    public interface IEGRSertificateInfo
    {
        /// <summary>
        /// Дата регистрации
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Регистратор
        /// </summary>
        string Registrator { get; set; }

        /// <summary>
        /// Номер
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Серия
        /// </summary>
        string Series { get; set; }
    }

    /// <summary>
    /// Сведения об исключении из ЕГРЮЛ
    /// </summary>
    public interface IEGRExclusionInfo
    {
        /// <summary>
        /// Дата исключения
        /// </summary>
        DateTime ExclusionDate { get; set; }

        /// <summary>
        /// Номер записи об исключении
        /// </summary>
        string ExclusionNumber { get; set; }
    }

    /// <summary>
    /// Сведения включенные в ЕГРЮЛ
    /// </summary>
    public interface IEGRSertificated
    {
        /// <summary>
        /// Сертификат ЕГРЮЛ
        /// </summary>
        IEGRSertificateInfo EGRSertificate { get; }

        /// <summary>
        /// Сведения об исключении
        /// </summary>
        IEGRExclusionInfo EGRExclusion { get; }
    }

    /// <summary>
    /// Организация
    /// принадлежит категории ISubject 
    /// </summary>
    public interface ILegalPerson : ILegalPersonName, ISubject
    {
    }

    /// <summary>
    /// Налоговая информация
    /// </summary>
    public interface IRussianTaxInfo
    {
        /// <summary>
        /// ИНН
        /// </summary>
        string INN { get; set; }

        /// <summary>
        /// ОКФС
        /// </summary>
        string OKFS { get; set; }

        /// <summary>
        /// ОКОПФ
        /// </summary>
        string OKOPF { get; set; }

        /// <summary>
        /// Код по ОКПО
        /// </summary>
        string OKPO { get; set; }

        /// <summary>
        /// Код по ОКВЭД
        /// </summary>
        string OKVED { get; set; }
    }

    /// <summary>
    /// Налоговая информация для юридического лица
    /// </summary>
    public interface IRussianTaxInfoLegalPerson : IRussianTaxInfo
    {
        /// <summary>
        /// КПП
        /// </summary>
        string KPP { get; set; }

        /// <summary>
        /// ОГРН
        /// </summary>
        string OGRN { get; set; }
    }

    /// <summary>
    /// Налоговая информация для физического лица
    /// </summary>
    public interface IRussianTaxInfoNaturalPerson : IRussianTaxInfo
    {
        /// <summary>
        /// ОГРНИП
        /// </summary>
        string OGRNIP { get; set; }
    }

    /// <summary>
    /// Форма организации
    /// </summary>
    public interface IOrganizationalForm
    {
        /// <summary>
        /// Код в справочнике ОКОПФ
        /// </summary>
        string OKOPF { get; }

        /// <summary>
        /// Наименование организации
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// Форма собственности организации
    /// </summary>
    public interface IOwnershipForm
    {
        /// <summary>
        /// Код в справочнике ОКФС
        /// </summary>
        string OKFS { get; }

        /// <summary>
        /// Наименование организации
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// Информация о контактах
    /// </summary>
    public interface IContactInfo
    {
        /// <summary>
        /// контакт
        /// </summary>
        string text { get; set; }
        /// <summary>
        /// примечание
        /// </summary>
        string Note { get; set; }
        /// <summary>
        /// тип контакта
        /// </summary>
        IContactType ContactType { get; set; }

        /// <summary>
        /// Отображать или нет на форме
        /// </summary>
        bool IsPublic { get; set; }

        /// <summary>
        /// Удалить
        /// </summary>
        void Delete();
    }

    /// <summary>
    /// Тип контакта
    /// </summary>
    public interface IContactType
    {
        string Name { get; set; }
    }

    /// <summary>
    /// Наличие контактов
    /// </summary>
    public interface IContacted
    {
        /// <summary>
        /// список контактов
        /// </summary>
        IList Contacts { get; }

        /// <summary>
        /// добавить контакт
        /// </summary>
        IContactInfo AddContactInfo(IContactType ct);
    }

    /// <summary>
    /// Наличие управленца
    /// </summary>
    public interface IManaged
    {
        /// <summary>
        /// Контактная инфа об управленце
        /// </summary>
        IChiefInfo Chief { get; }
    }

    /// <summary>
    /// Информация о конкретном управляющем
    /// </summary>
    public interface IChiefInfo : INaturalPersonName
    {
        /// <summary>
        /// Должность
        /// </summary>
        string Position { get; set; }
    }

    /// <summary>
    /// Дополнительные данные юридического лица (налоговая информация, руководитель, банковские счета)
    /// </summary>
    public interface IAdditionalDataLegalPerson : IRussianTaxInfoLegalPerson, IManaged, IBankAccounted
    {
    }

    /// <summary>
    /// Дополнительные данные физического лица (рождение, паспорт)
    /// </summary>
    public interface IAdditionalDataNaturalPerson : IBorn, INaturalPersonPassported
    {
    }

    /// <summary>
    /// Информация о подчинении
    /// </summary>
    public interface IUnder
    {
        /// <summary>
        /// Субъект, которому подчиняется данный субъект
        /// </summary>
        string Under { get; set; }
    }

    /// <summary>
    /// Возможность нумерации входящих/исходящих документов
    /// </summary>
    public interface IFullNumberingSettings
    {
        /// <summary>
        /// Настройка нумерации входящих
        /// </summary>
        INumberingSettings IncomingNumberingSettings { get; }

        /// <summary>
        /// Настройка нумерации исходящих
        /// </summary>
        INumberingSettings OutcomingNumberingSettings { get; }
    }

    /// <summary>
    /// Нумеруемые объекты (доунданные) для смарт нумерации входящих и исходящих документов
    /// </summary>
    public interface INumberingSettings : NumberingProcessor.INumbers
    {
        /// <summary>
        /// Строка шаблона ()для входящих/исходящих
        /// </summary>
        string Template {
            // Copied and compared together with the counters by NumberingSettingsUtil.
            get;
            set;
        }
    }

    /// <summary>
    /// Домашний объект субъектов экономики
    /// </summary>
    public interface IHome : GALRIRIX.BLL.IHome
    {
        /// <summary>Добавить физическое лицо
        /// </summary>
        INaturalPerson AddNaturalPerson(GALRIRIX.BLL.ITransaction t);
        /// <summary>Добавить юридическое лицо
        /// </summary>
        ILegalPerson AddLegalPerson(GALRIRIX.BLL.ITransaction t);

        /// <summary>Список всех субъектов
        /// </summary>
        IList Subjects { get; }
        /// <summary>
        /// Поиск дубликата
        /// </summary>
        /// <param name="em"></param>
        /// <returns></returns>
        ISubject FindDuplicate(ISubject em);

        /// <summary>
        /// Использовать ли только начало строк для поиска дубликатов
        /// </summary>
        bool UseInitialForDuplicates { get; set; }
    }

    /// <summary>
    /// Домашний объект для работы с Типами Контактной информации
    /// </summary>
    public interface IContactTypeHome : GALRIRIX.BLL.IHome
    {
        IContactType AddContactType(GALRIRIX.BLL.ITransaction t);
        IList ContactTypes { get; }
    }

    /// <summary>
    /// Домашний объект для работы с банками
    /// </summary>
    public interface IBankHome : GALRIRIX.BLL.IHome
    {
        IBank AddBank(GALRIRIX.BLL.ITransaction t);
        IList Banks { get; }
        /// <summary>
        /// Returns one portion of matches starting at Position; Count is passed by reference and
        /// used as an output.
        /// </summary>
        IList SearchBanks(string txt, int PortionSize, int Position, ref int Count);
    }

    #endregion

    #region расширения

    namespace NumberingProcessor
    {
        /// <summary>
        /// Интерфейс для подготовки чего-либо по шаблону
        /// </summary>
        public interface ITemplated
        {
            /// <summary>
            /// Обработка шаблонного представления
            /// </summary>
            /// <param name="templated_number">Ссылка на шаблонный объект</param>
            /// <returns>Истина - если все прошло удачно</returns>
            bool Process(ref string templated_number);

            /// <summary>
            /// Время генерации ствойства по шаблону
            /// </summary>
            DateTime GenerationTime { set; }
        }

        /// <summary>
        /// Нумеруемые объекты
        /// </summary>
        public interface INumbers
        {
            /// <summary>
            /// Сквозная счетчик входящих/исходящих. (то, что числиться в шаблоне)
            /// </summary>
            int LastNumber {
                // This is the running counter across years, as opposed to YearLastNumber.
                get;
                set;
            }

            /// <summary>
            /// Номер в текущем году текущего документа
            /// </summary>
            int YearLastNumber {
                get;
                set;
            }

            /// <summary>
            /// Время последней генерации ствойства по шаблону
            /// используется для проверки изменения года
            /// </summary>
            DateTime LastGenerationTime
            {
                // Compared with the current time to detect a new year and reset YearLastNumber.
                get;
                set;
            }
        }
    }
    #endregion


    namespace Smart
    {
        public interface IChecker
        {
            /// <summary>
            /// Warnings are appended to the caller's list, which is passed by reference.
            /// </summary>
            void Check(ISubject em, ref ArrayList warnings);
        }
    }

    #region Предкомпиляция

    /// <summary>
    /// Пополнитель классификаторостей
    /// </summary>
    public interface IClassifierFiller
    {
        void Add(string code, string name);
    }

    #endregion
}
