/*
 * Defines search specs over the Document spec set and a small catalogue of named filters for
 * notification documents. Construction registers the default filter and two search filters in
 * m_PredefinedFilters. GetFilterByCurrentSender builds further filters on demand, and SetAllFilter
 * swaps the default afterwards. Instance is created after all spec fields, which the constructor
 * relies on.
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
    /// Детализирует документ "Извещение".
    /// </summary>
    public class NotificationFO : BaseFO
    {
        // Фильтры

        // Все документы
        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;
        // Поиск по полям
        public NamedCustomDBFilter FindBySubject;
        // На подпись и неподписанные
        public NamedCustomDBFilter FilterToSignNotSigned;

        /// <summary>
        /// Null until F is first read by the ff_ initializers below; ReportFO also reads
        /// NotificationFO.F for its Documents sub-filter.
        /// </summary>
        private static FilterItemsNhSpecs _F;

        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                    _F = new FilterItemsNhSpecs("Document");

                return _F;
            }
        }

        // скрытые свойства
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("Document");                   // для скрытых свойств FilterItem'ов

        // спецификации поисковых свойств образа документа
        public static SFNhISpec ff_subject    = new SFNhISpec(F, "Subject",     "Документ…",               SqlDbType.NVarChar, ":");
        public static BFNhISpec ff_tosign     = new BFNhISpec(F, "ToSign",          "Требуется подпись",              SqlDbType.Bit, ":");
        public static BFNhISpec ff_signed     = new BFNhISpec(F, "Signed",          "Подписано",                  SqlDbType.Bit, ":");
        public static BFNhISpec ff_update     = new BFNhISpec(F, "IsNewOrUpdated",     "Обновленное",                 SqlDbType.Bit, ":");
        
        public static SFNhISpec ff_nameto     = new SFNhISpec(FInvisible, "NameTo",     "Имя получателя…",             SqlDbType.NVarChar, ":");

        /// <summary>
        /// Lookup spec whose values come from DocumentType, stored as TinyInt and attached to
        /// FInvisible.
        /// </summary>
        public static LookupENhISpec ff_Type = new LookupENhISpec(FInvisible, "hType",     "Тип",             SqlDbType.TinyInt, typeof(DocumentType), ":");

        public static CurrentSenderSpec ff_currentSender = new CurrentSenderSpec(FInvisible, "Для текущего отправителя", "ToUser");


        /// <summary>
        /// Must stay below the ff_ fields, because the constructor calls ff_subject, ff_tosign and
        /// ff_signed, which are assigned in textual order before this line runs.
        /// </summary>
        public static NotificationFO Instance = new NotificationFO();

        /// <summary>
        /// Replaces only the default filter; AllFilter and m_PredefinedFilters keep the original
        /// object, and unlike ReportFO.SetAllFilter no items are added.
        /// </summary>
        public void SetAllFilter(NamedCustomDBFilter all)
        {
            _all = all;
        }
        public NotificationFO()
        {
            // Set AllFilter
            AllFilter = new NamedCustomDBFilter(F, "Все документы");

            // Сделать фильтр фильтром по умолчанию
            _all = AllFilter;
            // The order of these adds sets the order of m_PredefinedFilters: all documents,
            // subject search, then to-sign-and-unsigned.
            m_PredefinedFilters.Add(AllFilter);

            // Filters
            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все документы");

            // Поиск по полям


            FindBySubject = new NamedCustomDBFilter(F, "Документ…");
            // Starts as a Like comparison on Subject with an empty value.
            FindBySubject.FieldFilters.Add(ff_subject.CreateField(CompareStringVariants.Like, "", false));
            m_PredefinedFilters.Add(FindBySubject);
            
            FilterToSignNotSigned = new NamedCustomDBFilter(F, "На подпись, неподписанное");
            FilterToSignNotSigned.FieldFilters.Add(ff_tosign.CreateField(true, true));
            FilterToSignNotSigned.FieldFilters.Add(ff_signed.CreateField(false, true));
            m_PredefinedFilters.Add(FilterToSignNotSigned);
        }

        /// <summary>
        /// Сгенерирует фильтр на основе предложенных фильтров -
        /// текущего отправителя
        /// </summary>
        /// <returns></returns>
        public NamedCustomDBFilter GetFilterByCurrentSender()
        {

            NamedCustomDBFilter filter;

            // Returns a new filter on each call, not registered in m_PredefinedFilters;
            // ff_currentSender matches on the ToUser property.
            filter = new NamedCustomDBFilter(F, "Для текущего отправителя");
            filter.FieldFilters.Add(ff_currentSender.CreateField());
 
            return filter;
        }
    }
}
