/*
 * Defines search specs over the Letter spec set and builds the filters that select report letters
 * for lists and searches. Static specs, including three sub-filters joined to other spec sets in
 * the static constructor, feed the constructor's predefined name searches and a family of static
 * GetFilterFor methods, most of which start with the IsReport item. SetFilter and SetAllFilter add
 * archive, report and current-user items to a caller's filter, caching the item objects per
 * instance. The static archiveLetter item links GetFilterForArchive to SetFilter, so the archive
 * filter is not given the second archive item.
 */
using System;
using System.Data;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Common;
using SType = System.Type;

namespace NORROTO.FO
{
    /// <summary>
    /// Детализирует документ "Отчет".
    /// </summary>
    public class ReportFO : BaseFO
    {
        // Фильтры

        // Все отчеты
        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;
        // Поиск по полям
        public NamedCustomDBFilter FindByName;

        private static FilterItemsNhSpecs _F;

        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                    _F = new FilterItemsNhSpecs("Letter");

                return _F;
            }
        }

        /// <summary>
        /// Second spec set with the same entity name; the IsReport, IsReportIncoming, state,
        /// archive, folder and not-null specs are attached here rather than to F.
        /// </summary>
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("Letter");

        public static SFNhISpec ff_nameto = new SFNhISpec(F, "NameTo", "Имя получателя…", SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_namefrom = new SFNhISpec(F, "NameFrom", "Имя отправителя…", SqlDbType.NVarChar, ":");
        public static DFNhISpec ff_dateoutcoming = new DFNhISpec(F, "DateOutcoming", "Дата отправления", SqlDbType.DateTime, ":");
        public static BFNhISpec ff_isarchive = new BFNhISpec(F, "isArchived", "Отмечено как архивное", SqlDbType.Bit, ":");
        public static BFNhISpec ff_ispostprotocol = new BFNhISpec(F, "IsPostProtocol", "Проверено", SqlDbType.Bit, ":");
        public static BFNhISpec ff_update = new BFNhISpec(F, "IsNewOrUpdated",     "Обновленное",  SqlDbType.Bit, ":");

        public static SFNhISpec ff_subject = new SFNhISpec(F, "Subject", "Тема", SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_reportformname = new SFNhISpec(F, "ReportFormName", "Название формы документа", SqlDbType.NVarChar, ":");
        public static DFNhISpec ff_startdate = new DFNhISpec(F, "ReportIntervalStartDate", "Начало периода отчетности", SqlDbType.DateTime, ":");
        public static DFNhISpec ff_finishdate = new DFNhISpec(F, "ReportIntervalFinishDate", "Окончание периода отчетности", SqlDbType.DateTime, ":");
        public static NFNhISpec ff_reporttype = new NFNhISpec(F, "ReportType", "Номер корректировки", SqlDbType.Int, NFISpec.NFISubFormat.Integer);
        public static BFNhISpec ff_tosign = new BFNhISpec(F, "IsLetterToSign", "На подпись", SqlDbType.Bit, ":");
        public static BFNhISpec ff_report = new BFNhISpec(FInvisible, "IsReport", "", SqlDbType.Bit, ":");
        public static BFNhISpec ff_incoming = new BFNhISpec(FInvisible, "IsReportIncoming", "", SqlDbType.Bit, ":");
        // здесь проверка на полномочия оператора
        public  static LookupENhISpec ff_status = new LookupENhISpec(F, "State", "Статус", SqlDbType.NVarChar, ((BaseFO.CurrentSender == null || (BaseFO.CurrentSender.isAdministrator && BaseFO.CurrentSender.isOperator)) ? typeof(ReportStateOperatorType) : typeof(ReportStateType)));
        public  static BFNhISpec ff_isworkflowowner = new BFNhISpec(FInvisible, "IsWorkflowOwner", "С документооборотом", SqlDbType.Bit, ":");
        public static NFNhISpec ff_lettertype = new NFNhISpec(FInvisible, "letterType", "Тип письма", SqlDbType.SmallInt, NFISpec.NFISubFormat.Integer);

        public static ArchivedLetterSpec ff_inarchive = new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");
        public static CurrentFolderSpec ff_lettergroup = new CurrentFolderSpec(FInvisible, "LetterId", "Письма в группе");
        public static ServiceBoxIsNotNullSpec ff_servicenotnull = new ServiceBoxIsNotNullSpec(FInvisible, "Сервис не пустой", "ServiceBox");
        public static LetterStateSpec ff_state = new LetterStateSpec(FInvisible, "Статус");
        /// <summary>
        /// The two not-null specs, on DateOutcoming and id_Message, are used together by
        /// GetFilterForUnPosted.
        /// </summary>
        public static BFNotNullNhISpec ff_dateoutcoming_not_null = new BFNotNullNhISpec(FInvisible, "DateOutcoming", "Отправленные?", SqlDbType.DateTime, ":");
        public static BFNotNullNhISpec ff_idMessage_not_null = new BFNotNullNhISpec(FInvisible, "id_Message", "Отправленные?", SqlDbType.NVarChar, ":");
        public static CurrentSenderSpec ff_currentTo = new CurrentSenderSpec(FInvisible, "Для текущего пользователя", "ToEconomicMember");
        /// <summary>
        /// These three are assigned in the static constructor, which runs only after every static
        /// field initializer, including the one that creates Instance.
        /// </summary>
        public static SubNhFilter ff_from;
        public static SubNhFilter ff_service;
        public static SubNhFilter ff_documents;

 

        /// <summary>
        /// Per-instance cache of the items SetFilter adds. Each is created on the first SetFilter
        /// call and then reused, so the Contains checks can find an item an earlier call already
        /// added to the same filter.
        /// </summary>
        private IFilterItem currentSender = null;
        private IFilterItem inarchive = null;
        /// <summary>
        /// Static and set only by GetFilterForArchive; while it is null, the exist check in
        /// SetFilter is false.
        /// </summary>
        private static IFilterItem archiveLetter = null;
        private IFilterItem isreport = null;

        /// <summary>
        /// The constructor runs during static field initialization, before the static constructor
        /// body, so ff_from, ff_service and ff_documents are still null inside it; it does not use
        /// them.
        /// </summary>
        public static ReportFO Instance = new ReportFO();

        /// <summary>
        /// Adds the report and current-user items to all before making it the default, so the new
        /// default carries them.
        /// </summary>
        public void SetAllFilter(NamedCustomDBFilter all)
        {
            SetFilter(all);
            _all = all;
        }

        public void SetFilter(NamedCustomDBFilter all)
        {
            // exist is true only when GetFilterForArchive has already created archiveLetter and
            // all contains that item. In that case the inarchive item is left out, so
            // SetFilter(GetFilterForArchive()) adds nothing from ff_inarchive.
            bool exist = (archiveLetter != null && all.FieldFilters.Contains(archiveLetter));
            // Created even when it is not added, so the cached object is ready for later calls on
            // other filters.
            inarchive = (inarchive != null) ? inarchive : ff_inarchive.CreateField(false);
            if ((!all.FieldFilters.Contains(inarchive)) && !exist)
            {
                all.FieldFilters.Add(inarchive);
            }
            
            isreport = (isreport != null) ? isreport : ff_report.CreateField(true, true);
            if (!all.FieldFilters.Contains(isreport))
            {
                all.FieldFilters.Add(isreport);
            }

            // ff_currentTo matches on the ToEconomicMember property.
            currentSender = (currentSender != null) ? currentSender : ff_currentTo.CreateField();
            if (!all.FieldFilters.Contains(currentSender))
            {
                all.FieldFilters.Add(currentSender);
            }
        }

        static ReportFO()
        {
            // Each sub-filter joins a Letter property (From, ServiceBox, Documents) to another
            // spec set; reading NotificationFO.F creates that class's Document spec set if it does
            // not exist yet.
            ff_from = new SubNhFilter(F, UserFO.F, "Отправитель", "From", typeof(NORROTO.NHiber.User));
            ff_service = new SubNhFilter(F, ServiceBoxFO.F, "Сервис", "ServiceBox", typeof(NORROTO.NHiber.ServiceBox));
            ff_documents = new SubNhFilter(F, NotificationFO.F, "Служебный документ", "Documents", typeof(NORROTO.NHiber.Document));
            
        }

        /// <summary>
        /// Unlike NotificationFO, the default filter is not added to m_PredefinedFilters; only the
        /// two name searches below are.
        /// </summary>
        public ReportFO()
        {
            // Set AllFilter
            AllFilter = new NamedCustomDBFilter(F, "Все отчеты");

            // Сделать фильтр фильтром по умолчанию
            _all = AllFilter;

            // Filters
            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все отчеты");

            // Поиск по полям
            NamedCustomDBFilter FindByNameTo = new NamedCustomDBFilter(F, "Искать по имени получателя…");
            // Both name searches start as Like comparisons with an empty value; they are local to
            // the constructor and reachable only through m_PredefinedFilters.
            FindByNameTo.FieldFilters.Add(ff_nameto.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(FindByNameTo);
            NamedCustomDBFilter FindByNameFrom = new NamedCustomDBFilter(F, "Искать по имени отправителя…");
            FindByNameFrom.FieldFilters.Add(ff_namefrom.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(FindByNameFrom);
        }

        
        /// <summary>
        /// Сгенерирует фильтр на основе предложенных фильтров -
        /// текущего отправителя
        /// </summary>
        /// <returns></returns>
        public NamedCustomDBFilter GetFilterByCurrentSender()
        {

            NamedCustomDBFilter filter;

            filter = new NamedCustomDBFilter(F, "Для текущего отправителя");
            // Despite the method name, the match is made through ff_currentTo, on
            // ToEconomicMember.
            filter.FieldFilters.Add(ff_currentTo.CreateField());
            return filter;
        }

        /// <summary>
        /// Only NameTo is compared, for equality with valueToCompareWith, and no sender item is
        /// added. A null argument throws NullReferenceException at the ToString call.
        /// </summary>
        public static NamedCustomDBFilter GetFilterByFromAndTo(string valueToCompareWith)
        {
            NamedCustomDBFilter filter = new NamedCustomDBFilter(F, "По текущему отправителю и выбранному получателю");
            StringFieldFilter namesFilter = ff_nameto.CreateField(GALRIRIX.Filters.Common.CompareStringVariants.Equal, valueToCompareWith.ToString(), true, ":");
            filter.FieldFilters.Add(namesFilter);
            return filter;
        }

        /// <summary>
        /// A group with its own Filter contributes that filter's items instead of the LetterId
        /// folder item; the two are never combined. group must not be null, because its GroupName
        /// is read first for the caption.
        /// </summary>
        public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
        {
            NamedCustomDBFilter filter = new NamedCustomDBFilter(F, string.Format("Письма в папке – {0}", group.GroupName));
            if (group.Filter != null)                
                filter.FieldFilters.AddRange(group.Filter.FieldFilters);
            else
                filter.FieldFilters.Add(ff_lettergroup.CreateField(group));
            return filter;
        }

        public static CustomDBFilter GetFilterForReport()
        {
            // A plain CustomDBFilter with no caption; every GetFilterFor method returns a new one
            // per call.
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            return filter;
        }

        public static CustomDBFilter GetFilterForPosted()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            // The state codes go in the second argument with null first, the reverse of the
            // verifier, unverifier and finished filters.
            filter.FieldFilters.Add(ff_state.CreateField(null, new string[] { "b", "h", "e" }));
            return filter;
        }

        /// <summary>
        /// The only GetFilterFor method without the IsReport item; it uses IsReportIncoming
        /// instead.
        /// </summary>
        public static CustomDBFilter GetFilterForIncoming()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_incoming.CreateField(true, true));
            return filter;
        }



        public static CustomDBFilter GetFilterForVerifier()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            filter.FieldFilters.Add(ff_state.CreateField(new string[]{"c", "b" }, null));
            return filter;
        }

        public static CustomDBFilter GetFilterForUnVerifier()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            filter.FieldFilters.Add(ff_state.CreateField(new string[] { "m", "h" }, null));
            return filter;
        }
         
        /// <summary>
        /// Passes a subset of the codes GetFilterForPosted uses, but in the first argument
        /// position.
        /// </summary>
        public static CustomDBFilter GetFilterForFinished()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            filter.FieldFilters.Add(ff_state.CreateField(new string[] { "b", "h" }, null));
            return filter;
        }



        public static CustomDBFilter GetFilterForToSign()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            filter.FieldFilters.Add(ff_tosign.CreateField(true, true));
            return filter;
        }

        public static CustomDBFilter GetFilterForArchive()
        {
            // Creates the shared archive item on the first call and reuses it afterwards, so
            // SetFilter can recognise this filter through archiveLetter. Unlike SetFilter's
            // inarchive item, it is built with no argument.
            archiveLetter = (archiveLetter == null) ? ff_inarchive.CreateField() : archiveLetter;
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            filter.FieldFilters.Add(archiveLetter);
            return filter;
        }

        public static CustomDBFilter GetFilterForUnPosted()
        {
            CustomDBFilter filter = new CustomDBFilter(F);
            filter.FieldFilters.Add(ff_report.CreateField(true, true));
            // The not-null items on DateOutcoming and id_Message are both created with false,
            // alongside the IsReport item.
            filter.FieldFilters.Add(ff_dateoutcoming_not_null.CreateField(false));
            filter.FieldFilters.Add(ff_idMessage_not_null.CreateField(false));
            return filter;
        }
    }
}
