/*
 * Builds the filter definitions for client groups and runs the two group-list queries. A lazily
 * created spec set for "ClientGroup" holds the field specs. The shared Instance uses those specs
 * to assemble filters that limit results to the current user and add either a child-of-group or a
 * top-level condition. The static helpers wrap those filters in a QuerySpecificator and pass it to
 * Home.Instance.GetClientGroups.
 */
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;

using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;

using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Controls;

using NORROTO.NHiber.FO;

namespace NORROTO.FO
{
	public class ClientGroupFO : BaseFO
	{
        private static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs _F;
        public static GALRIRIX.Filters.InterfaceNhibernate.FilterItemsNhSpecs F
        {
            get
            {
                // The spec set is created on first access. The static field initializers below
                // read F, so it exists before the first field spec is registered on it.
                if (_F == null) _F = new FilterItemsNhSpecs("ClientGroup");
                return _F;
            }
        }

        #region constructions
        public static SFNhISpec ff_idgroup = new SFNhISpec(F, "id_Group", "Идентификатор", SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_idparentGroup = new SFNhISpec(F, "id_ParentGroup", "Родительская группа", SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_groupname = new SFNhISpec(F, "GroupName", "Имя в списке", SqlDbType.NVarChar, ":");
        public static CurrentSenderSpec ff_currentUser = new CurrentSenderSpec(F, "Для текущего пользователя", "UserId");

        public static UpperLevelSpec ff_upperGroup = new UpperLevelSpec(F, "Папки верхнего уровня");
        public static ChildGroupSpec ff_childGroup = new ChildGroupSpec(F, "Подгруппы");

        /// <summary>
        /// Static fields initialize in textual order, and the constructor reads ff_currentUser.
        /// Instance must therefore stay after the field specs, or that field would still be null
        /// when the constructor runs.
        /// </summary>
        public static ClientGroupFO Instance = new ClientGroupFO();
        #endregion
        #region instance members

        public ClientGroupFO()
		{
			// The default filter holds only the current-user condition and is also stored in
			// BaseFO's _all.
			AllFilter = new NamedCustomDBFilter(F, "Все группы");
			AllFilter.FieldFilters.Add(ff_currentUser.CreateField());
			_all = AllFilter;
		}

        public static NamedCustomDBFilter GetAllGroup()
        {
            // Unlike AllFilter, this filter carries no field filters, so it has no current-user
            // restriction.
            NamedCustomDBFilter filter = new NamedCustomDBFilter(F, "Все группы");
            return filter;
        }

        public NamedCustomDBFilter GetFilterByChildsGroup(IGroupBase group)
        {
            NamedCustomDBFilter filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            filter.FieldFilters.Add(ff_childGroup.CreateField(group));
            return filter;
        }

        public NamedCustomDBFilter GetFilterByUpperLevelGroup()
        {
            NamedCustomDBFilter filter = new NamedCustomDBFilter(F);
            filter.FieldFilters.Add(ff_currentUser.CreateField());
            filter.FieldFilters.Add(ff_upperGroup.CreateField());
            return filter;
        }
        #endregion
        #region static members

        public static IList GetChildGroups(IGroupBase parentGroup)
        {
            // Goes through the shared Instance, so the result combines the current-user condition
            // with the child-group condition for parentGroup.
            QuerySpecificator query = new QuerySpecificator(Instance.GetFilterByChildsGroup(parentGroup));
            // maxSize is set to -1 here and in each of the other list queries in these files
            // before the query reaches Home.
            query.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetClientGroups(query);
        }

        public static IList GetUpperLevelGroups()
        {
            QuerySpecificator query = new QuerySpecificator(Instance.GetFilterByUpperLevelGroup());
            query.maxSize = -1;
            return NORROTO.NHiber.Home.Instance.GetClientGroups(query);
        }
        #endregion
    }
}
