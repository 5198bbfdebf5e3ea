/*
 * Declares the contracts for the letter, report, user, settings and signature model, plus enums
 * that attach a one-letter code and a Russian description to each state through
 * CodeAndDescription. The interfaces build on one another: ILetterGroup and IOutcoming both extend
 * ILetterGroupable and ILetterGrid, so groups and single outgoing letters share one shape, and
 * IUser holds a typed list of ILetterGroup. Membership methods (AddLetter, DeleteLetter, AddGroup,
 * DeleteGroup) take an IHomeBase from the caller, and AddSettings takes an ITransaction, so
 * callers must have one at hand. Letter and report states come in parallel pairs whose codes match
 * within a pair but not across pairs.
 */
namespace NORROTO
{
    using NORROTO.Mock;
    using NHibernate.Criterion;
    using GALRIRIX.BLL;
    using GALRIRIX.Common;
    using GALRIRIX.Common.DataMap;
    using GALRIRIX.Common.USettings;
    using GALRIRIX.Economic.Subjects;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Grid columns, each exposed as a GridObject rather than a raw value; ILetterGroupable,
    /// ILetterGroup and IOutcoming all extend it, so one grid can show groups and letters side by
    /// side.
    /// </summary>
    public interface ILetterGrid
    {
        NORROTO.Mock.GridObject FullNameForGrid { get; }

        NORROTO.Mock.GridObject NameFromForGrid { get; }

        NORROTO.Mock.GridObject NameToForGrid { get; }

        NORROTO.Mock.GridObject Image { get; }

        NORROTO.Mock.GridObject ImageState { get; }

        NORROTO.Mock.GridObject InnKppFrom { get; }

        NORROTO.Mock.GridObject ReportIntervalForGrid { get; }
    }

    /// <summary>
    /// A group of letters that can nest through ParentGroup and is itself ILetterGroupable, so it
    /// fits the same grid rows as a single letter.
    /// </summary>
    public interface ILetterGroup : IGroupBase, IDeleteable, IEditable, ILetterGroupable, ILetterGrid, IEntityComparable, ILastEdited
    {
        int GroupIndex { set; get; }

        string TypeGroup { set; get; }

        System.Collections.Generic.IList<ILetter> Letters { set; get; }

        ILetterGroup ParentGroup { set; get; }

        /// <summary>
        /// Changing membership needs an IHomeBase supplied by the caller, unlike the settable
        /// Letters list.
        /// </summary>
        void AddLetter(ILetter letter, IHomeBase home);

        void DeleteLetter(ILetter letter, IHomeBase home);
    }

    /// <summary>
    /// Link record joining one ILetterGroup to one ILetter; it carries only the two ends plus the
    /// delete and edit contracts.
    /// </summary>
    public interface ILetterGroup_Letter : IDeleteable, IEditable
    {
        ILetterGroup LetterGroup { set; get; }

        ILetter Letter { set; get; }
    }

    /// <summary>
    /// Common shape of groups and outgoing letters; IsGroup is read-only, so each implementation
    /// fixes the value itself.
    /// </summary>
    public interface ILetterGroupable : ILastEdited, ILetterGrid
    {
        string FullName { set; get; }

        bool IsGroup { get; }

        /// <summary>
        /// Nullable, so a row may have no outgoing date.
        /// </summary>
        System.Nullable<System.DateTime> DateOutcoming { set; get; }
    }

    /// <summary>
    /// A recipient of a letter with both a user slot and a group slot; GlobalName is read-only and
    /// supplied by the implementation.
    /// </summary>
    public interface ILetterRecipient : IDeleteable, IEditable
    {
        ILetter Letter { set; get; }

        IUser Recipient { set; get; }

        IGroup Group { set; get; }

        string GlobalName { get; }
    }

    /// <summary>
    /// Letters and Documents are untyped IList collections, so callers must cast each element
    /// themselves.
    /// </summary>
    public interface IMasterHome
    {
        IList Letters { get; }

        IList Documents { get; }

        /// <summary>
        /// The table is named by a plain string alongside the QuerySpecificator, and the result is
        /// an int count.
        /// </summary>
        int GetCountSimple(QuerySpecificator spec, string tableName);
    }

    public interface INewOrUpdated
    {
        bool IsNewOrUpdated { set; get; }
    }

    public interface IOrderBySpecificator
    {
        /// <summary>
        /// The criteria arrive typed as object, so an implementation must cast to the type it
        /// expects; OrderConditionCount reports how many ordering conditions it holds.
        /// </summary>
        void PrepareCriteria(object criteria);

        int OrderConditionCount { get; }
    }

    /// <summary>
    /// An outgoing letter combining the letter, grid, report, note and synchronization contracts,
    /// so one object also carries report intervals, a service box and sync dates.
    /// </summary>
    public interface IOutcoming : ILetter, ILetterGroupable, ILetterGrid, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated, IReport, ILastEditedNote, ISynchronization
    {
        bool IsPosted { get; }

        /// <summary>
        /// NamesRecipients is a read-only property next to two methods with related names; the
        /// interface does not tie them together, so each implementation defines how they relate.
        /// </summary>
        string NamesRecipients { get; }

        void SaveNameRecipients();

        string GetNameRecipients();
    }

    /// <summary>
    /// Layout of one page: a column list plus two side panels, each described by an IPanelInfo
    /// visibility flag and width.
    /// </summary>
    public interface IPageColumnInfo
    {
        string Name { get; set; }

        IList ColumnInfo { get; set; }

        IPanelInfo PanelFolders { get; set; }

        IPanelInfo PanelToolbox { get; set; }
    }

    /// <summary>
    /// CanBeSorted is settable, SortOrderColumnInfos is an untyped IList, and ContainsColumn takes
    /// a field name string and answers yes or no.
    /// </summary>
    public interface IPageSortOrder
    {
        string Name { get; set; }

        bool CanBeSorted { get; set; }

        IList SortOrderColumnInfos { get; }

        bool ContainsColumn(string fieldName);
    }

    public interface IPanelInfo
    {
        bool Visible { get; set; }

        int Width { get; set; }
    }

    /// <summary>
    /// Both interval ends are nullable, so either may be unset; ReadableReportInterval is read-only
    /// text from the implementation, and ReportType is a nullable int rather than an enum.
    /// </summary>
    public interface IReport
    {
        string ReportFormName { get; set; }

        System.Nullable<System.DateTime> ReportIntervalStartDate { get; set; }

        System.Nullable<System.DateTime> ReportIntervalFinishDate { get; set; }

        string ReadableReportInterval { get; }

        System.Nullable<int> ReportType { get; set; }

        bool IsPostProtocol { get; set; }

        IServiceBox ServiceBox { get; set; }
    }

    /// <summary>
    /// Address split into separate string parts; id_Address and id_Client are strings, not numeric
    /// keys.
    /// </summary>
    public interface IRussianAddress : IAddress, IAddressWithCustomProvince, IAddressWithoutProvince, IDeleteable, IEditable
    {
        string id_Address { set; get; }

        string Country { set; get; }

        string Area { set; get; }

        string Locality { set; get; }

        string Street { set; get; }

        string HouseNumber { set; get; }

        string HousingNumber { set; get; }

        string FlatNumber { set; get; }

        string Filial { set; get; }

        string id_Client { set; get; }
    }

    /// <summary>
    /// Service box bound to an IEconomicMember client, with extraction settings (AutoExtract,
    /// PathForExtract) stored as separate fields.
    /// </summary>
    public interface IServiceBox : IDeleteable, IEditable, IEntityComparable, IBlocked
    {
        IEconomicMember Client { set; get; }

        string id_ServiceBox { set; get; }

        string Name { set; get; }

        string Description { set; get; }

        string id_Reaction { set; get; }

        string FormName { set; get; }

        bool IsExistReport { set; get; }

        bool AutoExtract { set; get; }

        string PathForExtract { set; get; }
    }

    /// <summary>
    /// Ties an IServiceBox to a client over a date range; both ends are nullable, so a contract may
    /// be open at either end.
    /// </summary>
    public interface IServiceContract : IDeleteable, IEditable, IEntityComparable, IBlocked
    {
        IServiceBox ServiceBox { set; get; }

        IEconomicMember Client { set; get; }

        System.Nullable<System.DateTime> DateStart { set; get; }

        System.Nullable<System.DateTime> DateFinish { set; get; }
    }

    /// <summary>
    /// AddSettings needs an ITransaction from the caller and returns the new ISettings;
    /// GetSettingsSortOrder returns an ISortOrder object, while ISettings itself keeps SortOrder as
    /// a string.
    /// </summary>
    public interface ISettingHome
    {
        IList Settings { get; }

        ISettings LastSettings { get; }

        ISettings AddSettings(ITransaction t);

        ISortOrder GetSettingsSortOrder();
    }

    /// <summary>
    /// Filters is kept as raw bytes and SortOrder as a string; ProxyPort is a string rather than a
    /// number, and DateLastSynchronization may be null.
    /// </summary>
    public interface ISettings : IDeleteable, IEditable
    {
        byte[] Filters { set; get; }

        string SortOrder { set; get; }

        bool AutoSynchronization { set; get; }

        int Timeout { set; get; }

        System.Nullable<System.DateTime> DateLastSynchronization { set; get; }

        bool IsProxyUse { set; get; }

        bool IsProxyAutorization { set; get; }

        string ProxyServer { set; get; }

        string ProxyPort { set; get; }

        string ProxyLogin { set; get; }

        string ProxyPassword { set; get; }

        bool IsLastActiveView { set; get; }

        string LastActiveView { set; get; }

        string ActiveView { set; get; }

        string PathForScanning { set; get; }

        bool AutoSignInServiceDoc { set; get; }

        string PathForAttachments { set; get; }

        string OrderSubFoldersAttachments { set; get; }

        bool SaveOnlyAttachments { set; get; }

        bool SaveContentLetter { set; get; }

        bool AutoSaveAttachments { set; get; }

        string CoincidenceFileName { set; get; }

        string AttachmentsFormats { set; get; }
    }

    /// <summary>
    /// SignaturesXml holds signatures as XML text, and ToSign and Signed are two independent flags.
    /// </summary>
    public interface ISignable
    {
        string SignaturesXml { set; get; }

        bool ToSign { set; get; }

        bool Signed { set; get; }
    }

    /// <summary>
    /// One signature: nullable Time, the signer as a Guid, the signature bytes in RawData and an
    /// int NumberAttachment.
    /// </summary>
    public interface ISignature
    {
        System.Nullable<System.DateTime> Time { set; get; }

        System.Guid UserId { set; get; }

        byte[] RawData { set; get; }

        int NumberAttachment { set; get; }

        string id_Diadoc { set; get; }
    }

    /// <summary>
    /// Signatures is an untyped IList; ToXmlString returns the list as a string.
    /// </summary>
    public interface ISignatureList
    {
        IList Signatures { get; }

        string ToXmlString();
    }

    public interface ISimpleContragentHome
    {
        IList Contragents { get; }
    }

    /// <summary>
    /// Pages is an untyped IList; GetPageToName takes a page name and returns one IPageSortOrder.
    /// </summary>
    public interface ISortOrder
    {
        IList Pages { get; }

        IPageSortOrder GetPageToName(string namePage);
    }

    /// <summary>
    /// SortDirection is a string rather than an enum, so direction values are compared as text;
    /// SortIndex is an int.
    /// </summary>
    public interface ISortOrderColumnInfo
    {
        string FieldName { set; get; }

        string Title { set; get; }

        int SortIndex { set; get; }

        string SortDirection { set; get; }
    }

    /// <summary>
    /// Both synchronization dates are nullable, so an entity may never have been synchronized.
    /// </summary>
    public interface ISynchronization
    {
        string id_MessageExtra { set; get; }

        System.Nullable<System.DateTime> FirstSynchronizationDate { set; get; }

        System.Nullable<System.DateTime> LastSynchronizationDate { set; get; }
    }

    /// <summary>
    /// Application user; isAdministrator is settable while isOperator is read-only, and group
    /// membership changes through AddGroup and DeleteGroup with an IHomeBase, beside the typed
    /// ClientGroups and LetterGroups lists.
    /// </summary>
    public interface IUser : GALRIRIX.Economic.Subjects.INaturalPerson, ISubject, INoteable, IPostAddressed, INaturalPersonName, IClientList, IFolderable, IGroupList, IBlocked, IEntityComparable, ILastEdited, IEditable, IDeleteable, ILastSynchronization
    {
        string id_User { set; get; }

        string UserName { get; }

        bool isAdministrator { set; get; }

        bool isOperator { get; }

        string id_Diadoc { set; get; }

        string UserFolderName { get; }

        System.Nullable<System.DateTime> DateLastEditedLetter { set; get; }

        System.Nullable<System.DateTime> DateLastEditedDocument { set; get; }

        void AddGroup(IHomeBase home, IGroup g);

        void DeleteGroup(IHomeBase home, IGroup g);

        System.Collections.Generic.IList<IClientGroup> ClientGroups { get; set; }

        System.Collections.Generic.IList<ILetterGroup> LetterGroups { get; set; }
    }

    /// <summary>
    /// Link record whose GroupId and UserId properties hold whole IGroup and IUser objects.
    /// </summary>
    public interface IUserGroup_User
    {
        IGroup GroupId { set; get; }

        IUser UserId { set; get; }
    }

    public interface IUserList
    {
        System.Collections.Generic.IList<IUser> Users { get; set; }
    }

    /// <summary>
    /// Fourteen letter states numbered 0 to 13, each with a one-letter code and a description in
    /// its attribute.
    /// </summary>
    public enum LetterStateOperatorType
    {
        [CodeAndDescription("d", "Удалено")]
        d = 0,
        [CodeAndDescription("g", "Доставлено")]
        q = 1,
        [CodeAndDescription("e", "Сбой")]
        e = 2,
        [CodeAndDescription("f", "Завершено")]
        f = 3,
        [CodeAndDescription("o", "Завершено с отказом")]
        o = 4,
        [CodeAndDescription("a", "Завершено с подписью")]
        a = 5,
        [CodeAndDescription("p", "Отправлено")]
        p = 6,
        [CodeAndDescription("r", "Получено")]
        r = 7,
        [CodeAndDescription("n", "Отказ в подписи")]
        n = 8,
        [CodeAndDescription("t", "Возврат")]
        t = 9,
        [CodeAndDescription("y", "Подписано")]
        y = 10,
        /// <summary>
        /// The descriptions of w and s differ from LetterStateType; codes and numbers stay the
        /// same.
        /// </summary>
        [CodeAndDescription("w", "Ошибка подписи оператора")]
        w = 11,
        [CodeAndDescription("s", "Зарегистрировано")]
        s = 12,
        [CodeAndDescription("u", "Закачивается")]
        u = 13
    }

    /// <summary>
    /// Same codes and numbers as LetterStateOperatorType, so a numeric cast between the two keeps
    /// the code; only the w and s descriptions differ.
    /// </summary>
    public enum LetterStateType
    {
        [CodeAndDescription("d", "Удалено")]
        d = 0,
        [CodeAndDescription("g", "Доставлено")]
        q = 1,
        [CodeAndDescription("e", "Сбой")]
        e = 2,
        [CodeAndDescription("f", "Завершено")]
        f = 3,
        [CodeAndDescription("o", "Завершено с отказом")]
        o = 4,
        [CodeAndDescription("a", "Завершено с подписью")]
        a = 5,
        [CodeAndDescription("p", "Отправлено")]
        p = 6,
        [CodeAndDescription("r", "Получено")]
        r = 7,
        [CodeAndDescription("n", "Отказ в подписи")]
        n = 8,
        [CodeAndDescription("t", "Возврат")]
        t = 9,
        [CodeAndDescription("y", "Подписано")]
        y = 10,
        [CodeAndDescription("w", "Ожидает подписи оператора")]
        w = 11,
        [CodeAndDescription("s", "Проверка")]
        s = 12,
        [CodeAndDescription("u", "Закачивается")]
        u = 13
    }

    /// <summary>
    /// Stored as a byte and marked Serializable; each code string is the member's number written as
    /// text.
    /// </summary>
    [Serializable()]
    public enum MainAddressType : byte
    {
        [CodeAndDescription("0", "юридический")]
        Legal = 0,
        [CodeAndDescription("1", "почтовый")]
        Post = 1
    }

    /// <summary>
    /// Thirteen report states numbered 0 to 12; codes shared with the letter enums carry other
    /// numbers here (p is 6 in the letter enums, 7 here), so a numeric cast between letter and
    /// report states does not keep the code.
    /// </summary>
    public enum ReportStateOperatorType
    {
        [CodeAndDescription("j", "Отрицательный протокол")]
        j = 0,
        [CodeAndDescription("c", "Положительный протокол")]
        c = 1,
        [CodeAndDescription("d", "Удалено")]
        d = 2,
        [CodeAndDescription("g", "Доставлено")]
        q = 3,
        [CodeAndDescription("e", "Сбой")]
        e = 4,
        [CodeAndDescription("h", "Завершено, отчет не принят")]
        h = 5,
        [CodeAndDescription("b", "Завершено, отчет принят")]
        b = 6,
        [CodeAndDescription("p", "Отправлено")]
        p = 7,
        [CodeAndDescription("r", "Получено")]
        r = 8,
        [CodeAndDescription("t", "Возврат")]
        t = 9,
        [CodeAndDescription("w", "Ошибка подписи оператора")]
        w = 10,
        [CodeAndDescription("s", "Зарегистрировано")]
        s = 11,
        [CodeAndDescription("u", "Закачивается")]
        u = 12
    }

    /// <summary>
    /// Same codes and numbers as ReportStateOperatorType; only the w and s descriptions differ.
    /// </summary>
    public enum ReportStateType
    {
        [CodeAndDescription("j", "Отрицательный протокол")]
        j = 0,
        [CodeAndDescription("c", "Положительный протокол")]
        c = 1,
        [CodeAndDescription("d", "Удалено")]
        d = 2,
        [CodeAndDescription("g", "Доставлено")]
        q = 3,
        [CodeAndDescription("e", "Сбой")]
        e = 4,
        [CodeAndDescription("h", "Завершено, отчет не принят")]
        h = 5,
        [CodeAndDescription("b", "Завершено, отчет принят")]
        b = 6,
        [CodeAndDescription("p", "Отправлено")]
        p = 7,
        [CodeAndDescription("r", "Получено")]
        r = 8,
        [CodeAndDescription("t", "Возврат")]
        t = 9,
        [CodeAndDescription("w", "Ожидает подписи оператора")]
        w = 10,
        [CodeAndDescription("s", "Проверка")]
        s = 11,
        [CodeAndDescription("u", "Закачивается")]
        u = 12
    }
}
