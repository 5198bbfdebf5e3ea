/*
 * Defines the filter specs for letters and builds the filters a letter list is queried with. Specs
 * on F can be picked by the user, while those on FInvisible are added in code. The constructor
 * sets up the default and predefined filters, and SetAllFilter adds the hidden conditions to a
 * caller's filter. GetFilterByFolder builds a filter for one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRIRIX.Filters.InterfaceNhibernate;
using System.Data;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Common;
using GALRIRIX.Economic.Subjects;
using NORROTO.NHiber;

namespace NORROTO.FO
{
    public class LetterFO : BaseFO
    {
        /// <summary>
        /// Built on first access so the ff_ fields can use it even though _F is declared after the
        /// property.
        /// </summary>
        public static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null) { _F = new FilterItemsNhSpecs("Letter"); }
                return LetterFO._F;
            }
        }

        private static FilterItemsNhSpecs _F;

        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("Letter");
        public static SFNhISpec ff_nameto = new SFNhISpec(F, "NameTo", "Имя получателя…", SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_namefrom = new SFNhISpec(F, "NameFrom", "Имя отправителя…", SqlDbType.NVarChar, ":");
        public static DFNhISpec ff_dateoutcoming = new DFNhISpec(F, "DateOutcoming", "Дата отправления", SqlDbType.DateTime, ":");
        public static SFNhISpec ff_subject = new SFNhISpec(F, "Subject", "Тема", SqlDbType.NVarChar, ":");
        /// <summary>
        /// The type is chosen once, during static initialization. Since &amp;&amp; binds tighter
        /// than ||, the operator type is chosen when CurrentSender is null or when the sender is
        /// both an administrator and an operator.
        /// </summary>
        public static LookupENhISpec ff_status = new LookupENhISpec(F, "State", "Статус", SqlDbType.NVarChar, 
            CurrentSender == null || CurrentSender.isAdministrator && CurrentSender.isOperator ? 
            typeof(LetterStateOperatorType) : typeof(LetterStateType)
        );

        public static BFNhISpec ff_isarchive = new BFNhISpec(FInvisible, "isArchived", "Отмечено как архивное", SqlDbType.Bit, ":");
        public static BFNhISpec ff_isworkflowowner = new BFNhISpec(FInvisible, "IsWorkflowOwner", "С собственным документооборотом", SqlDbType.Bit, ":");
        public static NFNhISpec ff_lettertype = new NFNhISpec(FInvisible, "letterType", "Тип письма", SqlDbType.SmallInt, NFISpec.NFISubFormat.Integer);
        public static BFNhISpec ff_report = new BFNhISpec(FInvisible, "IsReport", "", SqlDbType.Bit, ":");

        /// <summary>
        /// The label passed here also serves as the item id that SetAllFilter searches for.
        /// </summary>
        public static ArchivedLetterSpec ff_inarchive= new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");
        public static CurrentFolderSpec ff_LetterGroup = new CurrentFolderSpec(FInvisible, "LetterId", "Письма в группе");
        public static ServiceBoxIsNotNullSpec ff_servicenotnull = new ServiceBoxIsNotNullSpec(FInvisible, "Сервис не пустой", "ServiceBox");
        public static CurrentSenderSpec ff_currentSender = new CurrentSenderSpec(FInvisible, "Для текущего отправителя", "FromEconomicMember");

        public LetterFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все отправленные");
            _all = AllFilter;

            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все отправленные");

            // Starts as a StartWith filter with an empty value.
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Искать по имени получателя…");
            f.FieldFilters.Add(ff_nameto.CreateField(CompareStringVariants.StartWith, "", false));
            m_PredefinedFilters.Add(f);
        }

        /// <summary>
        /// A null argument throws at ToString. The result holds only a Like condition on the
        /// recipient name.
        /// </summary>
        public static NamedCustomDBFilter GetFilterByFromAndTo(string valueToCompareWith)
        {
            NamedCustomDBFilter FilterByTo = new NamedCustomDBFilter(F, "По текущему отправителю и выбранному получателю");

            StringFieldFilter tf = ff_nameto.CreateField(CompareStringVariants.Like, valueToCompareWith.ToString(), true, ":");

            FilterByTo.FieldFilters.Add(tf);
            return FilterByTo;
        }

        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;
        public NamedCustomDBFilter FindByName;
        private NumberFieldFilter letterType;
        private IFilterItem currentSender;
        private IFilterItem isworkflowowner;
        private IFilterItem isreport;
        private IFilterItem inarchive;

        /// <summary>
        /// Each hidden item is created once per instance and reused, so calling this again with the
        /// same filter adds no duplicates. The archive item is also skipped when the filter already
        /// has any item with the archive id, so a caller's own archive condition is left as it is.
        /// The filter passed in is changed and then becomes _all.
        /// </summary>
        public void SetAllFilter(NamedCustomDBFilter all)
        {
            isworkflowowner = isworkflowowner != null ? isworkflowowner : ff_isworkflowowner.CreateField(true, true);
            if (!all.FieldFilters.Contains(isworkflowowner))
                    all.FieldFilters.Add(isworkflowowner);

            isreport = isreport != null ? isreport : ff_report.CreateField(false, true);
            if (!all.FieldFilters.Contains(isreport))
                all.FieldFilters.Add(isreport);

            inarchive = inarchive != null ? inarchive :ff_inarchive.CreateField(false);
            var isInArchve=all.FieldFilters.ToArray().FirstOrDefault(f => ((IFilterItem)f).id == "Письма отмеченные как архивные");
            if (!all.FieldFilters.Contains(inarchive) && isInArchve==null)
                    all.FieldFilters.Add(inarchive);

            letterType = letterType != null ? letterType : ff_lettertype.CreateField(CompareNumberVariants.Equal, new decimal(1), true, ":");
            if (!all.FieldFilters.Contains(letterType))
                all.FieldFilters.Add(letterType);

            currentSender = currentSender != null ? currentSender : ff_currentSender.CreateField();
            if (!all.FieldFilters.Contains(currentSender))
                all.FieldFilters.Add(currentSender);
            _all = all;
        }

        /// <summary>
        /// Declared after the static specs, so the constructor finds them initialized.
        /// </summary>
        public static LetterFO Instance = new LetterFO();
        /// <summary>
        /// A group's own filter items are copied into the new filter. Only a group without a filter
        /// gets the folder condition instead.
        /// </summary>
        public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, string.Format("Письма в папке – {0}", group.GroupName));
            if (group.Filter != null)
            {
                f.FieldFilters.AddRange(group.Filter.FieldFilters);
            }
            else f.FieldFilters.Add(ff_LetterGroup.CreateField(group));
            return f;
        }
    }
}
