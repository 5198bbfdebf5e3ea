/*
 * Defines the filter specifications for Letter rows listed as incoming letters and builds the
 * named filters used to show them. Specs for searchable fields register on F, which is created
 * lazily. Fixed conditions such as archive state, letter type, report flag, workflow ownership and
 * current recipient register on the separate FInvisible collection. SetFilter attaches those fixed
 * conditions to a given filter, creating each item once on this instance and reusing it later, so
 * several filters can hold the same item objects. Instance is built in the static constructor,
 * once all static fields are initialized.
 */
namespace NORROTO.FO
{
    using System;
    using System.Linq;

    using NHibernate.Criterion;

    using GALRIRIX.Filters.Common;
    using GALRIRIX.Filters.Interface;
    using GALRIRIX.Filters.InterfaceNhibernate;

    public class IncomingFO : BaseFO
    {
        private static FilterItemsNhSpecs _F;

        /// <summary>
        /// Фильтры для Входящих
        /// </summary>
        /// <value>F.</value>
        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("Letter");
                }
                return _F;
            }
        }

        /// <summary>
        /// A second collection over the same "Letter" name, kept apart from F, holding the specs
        /// whose items SetFilter attaches.
        /// </summary>
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("Letter");
        public static SFNhISpec ff_nameto =                    new SFNhISpec(F, "NameTo", "Имя получателя…", System.Data.SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_namefrom =                  new SFNhISpec(F, "NameFrom", "Имя отправителя…", System.Data.SqlDbType.NVarChar, ":");
        public static BFNhISpec ff_update =                    new BFNhISpec(F, "IsNewOrUpdated", "Обновленное", System.Data.SqlDbType.Bit, ":");
        public static DFNhISpec ff_datecreated =               new DFNhISpec(F, "DateOutcoming", "Дата отправления", System.Data.SqlDbType.DateTime, ":");
        public static SFNhISpec ff_subject =                   new SFNhISpec(F, "Subject", "Тема", System.Data.SqlDbType.NVarChar, ":");
        /// <summary>
        /// The enum type is picked once, during type initialization. It is LetterStateOperatorType
        /// when there is no current sender, or when the sender is both administrator and operator,
        /// and LetterStateType otherwise. A later change of sender does not change it.
        /// </summary>
        public static LookupENhISpec ff_status =               new LookupENhISpec(F, "State", "Статус", System.Data.SqlDbType.NVarChar, CurrentSender == null || (CurrentSender.isAdministrator && CurrentSender.isOperator) ? typeof(LetterStateOperatorType) : typeof(LetterStateType));
        public static BFNhISpec ff_isarchive =                 new BFNhISpec(FInvisible, "isArchived", "Отмечено как архивное", System.Data.SqlDbType.Bit, ":");
        public static BFNhISpec ff_isworkflowowner =           new BFNhISpec(FInvisible, "IsWorkflowOwner", "С собственным документооборотом", System.Data.SqlDbType.Bit, ":");
        public static NFNhISpec ff_lettertype =                new NFNhISpec(FInvisible, "letterType", "Тип письма", System.Data.SqlDbType.SmallInt, NFISpec.NFISubFormat.Integer);
        public static BFNhISpec ff_report =                    new BFNhISpec(FInvisible, "IsReport", "", System.Data.SqlDbType.Bit, ":");
        //временные фильтры
        public static ArchivedLetterSpec ff_inarchive = new ArchivedLetterSpec(FInvisible, "Письма отмеченные как архивные");
        public static CurrentFolderSpec ff_LetterGroup = new CurrentFolderSpec(FInvisible, "LetterId", "Письма в группе");
        public static ServiceBoxIsNotNullSpec ff_servicenotnull = new ServiceBoxIsNotNullSpec(FInvisible, "Сервис не пустой", "ServiceBox");
        public static CurrentSenderSpec ff_currentSender = new CurrentSenderSpec(FInvisible, "Для текущего получателя", "ToEconomicMember");

        /// <summary>
        /// Фильтр "Все входящие", сортированный по дате последнего редактирования
        /// </summary>
        public NamedCustomDBFilter AllFilterSortedByDateLastEdit;

        /// <summary>
        /// Временные фильтры
        /// </summary>
        public GALRIRIX.Filters.Interface.NumberFieldFilter letterType;
        /// <summary>
        /// These items stay null until SetFilter first runs; after that the same objects are reused
        /// for every filter passed in.
        /// </summary>
        public GALRIRIX.Filters.Interface.IFilterItem currentSender;
        public GALRIRIX.Filters.Interface.IFilterItem isworkflowowner;
        public GALRIRIX.Filters.Interface.IFilterItem isreport;
        public GALRIRIX.Filters.Interface.IFilterItem inarchive;

        public static IncomingFO Instance;
        static IncomingFO()
        {
            Instance = new IncomingFO();
        }

        /// <summary>
        /// Attaches the fixed conditions before making the filter the default, so the default
        /// always carries them.
        /// </summary>
        public void SetAllFilter(NamedCustomDBFilter all)
        {
            SetFilter(all);
            this._all = all;
        }

        /// <summary>
        /// Each step creates its item only while the cached field is null, and adds it only if the
        /// filter doesn't already hold that object. A second call on the same filter therefore adds
        /// nothing.
        /// </summary>
        public void SetFilter(NamedCustomDBFilter all)
        {
            //если фильтра нет или его не применить раньше, то создаем его
            isworkflowowner = isworkflowowner ?? ff_isworkflowowner.CreateField(true, true);
            if (!all.FieldFilters.Contains(isworkflowowner))
            {
                all.FieldFilters.Add(isworkflowowner);
            }

            isreport = isreport ?? ff_report.CreateField(false, true);
            if (!all.FieldFilters.Contains(isreport))
            {
                all.FieldFilters.Add(isreport);
            }

            //смотрим применён фильтр "Письма отмеченные как архивные" 
            //будем считать, что если он применен, то помечен как архивное.
            //не смотрим значение фильтра, т.к. мы будем запоминать наш фильтр
            object exist = all.FieldFilters.ToArray().FirstOrDefault(f => (f as IFilterItem).id == "Письма отмеченные как архивные");
            // Any existing item whose id equals the title string given to ff_inarchive counts as
            // present, even one not created here. In that case the cached archive item is still
            // created but not added.
            inarchive = inarchive ?? ff_inarchive.CreateField(false);
            if (!all.FieldFilters.Contains(inarchive) && exist == null)
            {
                all.FieldFilters.Add(inarchive);
            }

            // Only incoming letters (letterType 2) are shown.
            letterType = letterType ?? ff_lettertype.CreateField(CompareNumberVariants.Equal, 2, true, ":");
            // Adds the letter type condition only when this object is not already in the filter,
            // matching the other cached items.
            if (!all.FieldFilters.Contains(letterType))
            {
                all.FieldFilters.Add(letterType);
            }

            // Built from ff_currentSender, the spec bound to the ToEconomicMember property, and
            // added last.
            currentSender = currentSender ?? ff_currentSender.CreateField();
            if (!all.FieldFilters.Contains(currentSender))
            {
                all.FieldFilters.Add(currentSender);
            }    
        }

        public IncomingFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все входящие");
            this._all = AllFilter;

            // A separate object from AllFilter that carries the same title; SetFilter is not
            // applied to it here.
            AllFilterSortedByDateLastEdit = new NamedCustomDBFilter(F, "Все входящие");

            NamedCustomDBFilter nmfilter = new NamedCustomDBFilter(F, "Искать по имени получателя…");
            // Each predefined search holds a single StartWith condition on one name field. They
            // are appended in order: recipient name first, then sender name.
            nmfilter.FieldFilters.Add(ff_nameto.CreateField(CompareStringVariants.StartWith, "", false));
            m_PredefinedFilters.Add(nmfilter);

            NamedCustomDBFilter nsfilter = new NamedCustomDBFilter(F, "Искать по имени отправителя…");
            nsfilter.FieldFilters.Add(ff_namefrom.CreateField(CompareStringVariants.StartWith, "", false));
            m_PredefinedFilters.Add(nsfilter);
        }



        /// <summary>
        /// Matches NameFrom exactly against the given value; a null argument throws
        /// NullReferenceException at ToString.
        /// </summary>
        public static NamedCustomDBFilter GetFilterByFromAndTo(string valueToCompareWith)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "По текущему получателю и выбранному отправителю");
            StringFieldFilter ff = ff_namefrom.CreateField(CompareStringVariants.Equal, valueToCompareWith.ToString(), true, ":");
            f.FieldFilters.Add(ff);
            return f;
        }

        /// <summary>
        /// When the folder has its own Filter, its field filter objects are added as they are.
        /// Otherwise the folder itself becomes the condition through ff_LetterGroup. The title
        /// embeds GroupName.
        /// </summary>
        public NamedCustomDBFilter GetFilterByFolder(IGroupBase group)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, string.Format("Входящие в папке – {0}", group.GroupName));
            if(group.Filter != null)
            {
                 f.FieldFilters.AddRange(group.Filter.FieldFilters);
            }
            else
            {
                f.FieldFilters.Add(ff_LetterGroup.CreateField(group));
            }
            return f;
        }
    }
}
