/*
 * Builds NHibernate-backed filters that select letter groups and runs them through
 * NORROTO.NHiber.Home. Static spec fields describe the searchable group properties on the shared
 * spec set F or on FInvisible. Each instance method starts a fresh NamedCustomDBFilter on F, adds
 * the ff_currentUser item and then one more criterion. The static getters take those filters from
 * the single Instance, wrap them in a QuerySpecificator with maxSize set to -1 and pass them to
 * GetLetterGroups. Instance is declared after every spec it uses, so the static fields must keep
 * their current order.
 */
using System;
using System.Collections;
using System.Data;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using SType = System.Type;

namespace NORROTO.FO
{
    /// <summary>
    /// Детализирует документ "Папка для писем".
    /// </summary>
    public class LetterGroupFO : BaseFO
    {
        /// <summary>
        /// Stays null until F is first read; the ff_ field initializers below are the first
        /// readers, so the spec set exists before any spec is attached to it.
        /// </summary>
        private static FilterItemsNhSpecs _F;

        /// <summary>
        /// Creates the spec set on first access and returns that same object on every later read,
        /// so all specs built from F share one set.
        /// </summary>
        public  static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                    _F = new FilterItemsNhSpecs("LetterGroup");

                return _F;
            }
        }

        // скрытые свойства
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("LetterGroup");                   // для скрытых свойств FilterItem'ов

        // спецификации поисковых свойств образа документа
        public  static SFNhISpec ff_idgroup       = new SFNhISpec(F, "id_Group",       "Идентификатор", SqlDbType.NVarChar, ":");
        public  static SFNhISpec ff_idparentGroup = new SFNhISpec(F, "id_ParentGroup", "Родительская группа",   SqlDbType.NVarChar, ":");
        public  static SFNhISpec ff_groupname      = new SFNhISpec(F, "GroupName", "Имя в списке",   SqlDbType.NVarChar, ":");
        public  static BFNhISpec ff_localgroup     = new BFNhISpec(F, "isLocalGroup", "Локальная группа",   SqlDbType.Bit, ":");
        public  static SFNhISpec ff_typegroup    = new SFNhISpec(F, "TypeGroup", "Тип группы",   SqlDbType.NVarChar, ":");
        /// <summary>
        /// Attached to FInvisible rather than F; GetFilterByTypeGroup is its only user here.
        /// </summary>
        public  static LetterGroupTypeSpec ff_type = new LetterGroupTypeSpec(FInvisible, "Тип группы");

        /// <summary>
        /// Built on the UserId property; every filter made by this class except the one from
        /// GetAllGroup gets an item from it.
        /// </summary>
        public static CurrentSenderSpec ff_currentUser = new CurrentSenderSpec(F, "Для текущего пользователя", "UserId");
        public static UpperLevelSpec ff_upperGroup = new UpperLevelSpec(F, "Папки верхнего уровня");
        public static ChildGroupSpec ff_childGroup = new ChildGroupSpec(F, "Подгруппы");
        public static UpperLevelOutcomingGroupSpec ff_upperOutcoming = new UpperLevelOutcomingGroupSpec(FInvisible, "");
        public static UpperLevelIncomingGroupSpec ff_upperIncoming = new UpperLevelIncomingGroupSpec(FInvisible, "");
        /// <summary>
        /// Static initializers run top to bottom, so this must stay below ff_currentUser. The
        /// constructor calls ff_currentUser.CreateField(), which would hit a null field if Instance
        /// were created first.
        /// </summary>
        public static LetterGroupFO Instance = new LetterGroupFO();

        public LetterGroupFO()
        {
            // The default filter assigned to _all carries the current-user item; GetAllGroup
            // builds a filter with the same caption but without it.
            AllFilter = new NamedCustomDBFilter(F, "Все группы");
            AllFilter.FieldFilters.Add(ff_currentUser.CreateField());

            // Сделать фильтр фильтром по умолчанию
            _all = AllFilter;
        }


        /// <summary>
        /// Returns a new filter with AllFilter's caption but no field items, so no current-user
        /// item applies; each call creates a separate object.
        /// </summary>
        public static NamedCustomDBFilter GetAllGroup()
        {
            NamedCustomDBFilter filter;
            filter = new NamedCustomDBFilter(F, "Все группы");
            return filter;
        }

        /// <summary>
        /// Pairs the current-user item with a child-group item built from group; group is handed to
        /// ff_childGroup without any check here.
        /// </summary>
        public  NamedCustomDBFilter GetFilterByChildsGroup(IGroupBase group)
        {
            NamedCustomDBFilter filter;

            filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            filter.FieldFilters.Add(ff_childGroup.CreateField(group));
            return filter;
        }


        public  NamedCustomDBFilter GetFilterByUpperLevelGroup()
        {
            NamedCustomDBFilter filter;

            filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            filter.FieldFilters.Add(ff_upperGroup.CreateField());
            return filter;
        }
        public NamedCustomDBFilter GetFilterOnlyServiceGroup()
        {
            NamedCustomDBFilter filter;

            filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            // Uses the plain isLocalGroup bit spec instead of a dedicated spec class; the
            // arguments false and true are passed as they stand.
            filter.FieldFilters.Add(ff_localgroup.CreateField(false,true));
            return filter;
        }
        public NamedCustomDBFilter GetFilterByTypeGroup(string[] types)
        {
            NamedCustomDBFilter filter;

            filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            // The types array goes in the first argument and null in the second.
            filter.FieldFilters.Add(ff_type.CreateField(types,null));
            return filter;
        }

        // возвращает фильтр с группой которая является исходящей и содержит письма, которые 
        // лежат в заранее определенной папке , по умолчанию
        public  NamedCustomDBFilter GetFilterUpperLevelOutcomingGroup(ILetterGroup outcomingGroup, ILetterGroup letterGroup)
        {      
            NamedCustomDBFilter filter;

           filter = new NamedCustomDBFilter(F);
           filter.FieldFilters.Add(ff_currentUser.CreateField());
           // Both groups go to the hidden ff_upperOutcoming spec, which forms the criterion from
           // the pair; the incoming variant below mirrors this with ff_upperIncoming.
           filter.FieldFilters.Add(ff_upperOutcoming.CreateField(outcomingGroup, letterGroup));
           return filter;
        }

        // аналогично 
        public  NamedCustomDBFilter GetFilterUpperLevelIncomingGroup(ILetterGroup incomingGroup, ILetterGroup letterGroup)
        {
            NamedCustomDBFilter filter;
            filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            filter.FieldFilters.Add(ff_upperIncoming.CreateField(incomingGroup, letterGroup));
            return filter;
        }

        #region Статические получатели
        /// <summary>
        /// Получение всех дочерних групп.
        /// </summary>
        /// <param name="parentGroup">Родительская группа.</param>
        /// <returns>Список групп.</returns>
        public static IList GetChildGroups(IGroupBase parentGroup)
        {
            // Builds the filter through Instance, so static and instance callers get identical
            // criteria; every getter in this region follows the same three steps.
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterByChildsGroup(parentGroup));
            // -1 replaces whatever maxSize QuerySpecificator starts with; all six getters set it
            // the same way.
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }
        

        /// <summary>
        /// Получение группы верхнего уровня.
        /// </summary>
        /// <returns>Список групп.</returns>
        public static IList GetUpperLevelGroups()
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterByUpperLevelGroup());
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }

        public static IList GetOnlyServiceGroup()
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterOnlyServiceGroup());
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }

        public static IList GetGroupByType(string[] types)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterByTypeGroup(types));
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }
        /// <summary>
        /// Получение исходящей группы верхнего уровня.
        /// </summary>
        /// <param name="outcomingGroup">Группа отправителя.</param>
        /// <returns>Список групп.</returns>
        public static IList GetUpperLevelOutcomingGroup(ILetterGroup outcomingGroup, ILetterGroup letterGroup)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterUpperLevelOutcomingGroup(outcomingGroup, letterGroup));
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }

        /// <summary>
        /// Получение входящей группы верхнего уровня.
        /// </summary>
        /// <param name="incomingGroup">Группа отправителя.</param>
        /// <returns>Список групп.</returns>
        public static IList GetUpperLevelIncomingGroup(ILetterGroup incomingGroup, ILetterGroup letterGroup)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterUpperLevelIncomingGroup(incomingGroup, letterGroup));
            qs.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetLetterGroups(qs);
        }
        #endregion
    }
}
