/*
 * Defines the filter specifications for UserGroup rows and builds filters that find groups by
 * client, parent group, and incoming or outgoing service, then runs them through the Home
 * repository. Every static spec field registers on the shared F collection, which the F getter
 * creates on first access during static field initialization. Instance is built in the static
 * constructor, after those field initializers have run. Each Get...Filter method returns a fresh
 * NamedCustomDBFilter holding its own field filters, and the static lookup methods wrap one in a
 * QuerySpecificator and pass it to GetGroups.
 */
namespace NORROTO.FO
{
    using System;
    using System.Collections;

    using GALRIRIX.Filters.Common;
    using GALRIRIX.Filters.Interface;
    using GALRIRIX.Filters.InterfaceNhibernate;

    using NHibernate;
    using NHibernate.Criterion;
    using NORROTO.NHiber;
    public class GroupFO : BaseFO
    {
        private static FilterItemsNhSpecs _F;

        /// <summary>
        /// The first static field initializer below calls this getter and so creates the
        /// collection; later specs join the same instance.
        /// </summary>
        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("UserGroup");
                }
                return _F;
            }
        }

        public static SFNhISpec ff_idgroup =                       new SFNhISpec(F, "id_Group", "Идентификатор", System.Data.SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_idparenrGroup =                 new SFNhISpec(F, "id_ParentGroup", "Родительская группа", System.Data.SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_idserviceboxin =                new SFNhISpec(F, "id_ServiceBoxIn", "Входящий сервис", System.Data.SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_idserviceboxout =               new SFNhISpec(F, "id_ServiceBoxOut", "Исходящий сервис", System.Data.SqlDbType.NVarChar, ":");
        public static SFNhISpec ff_groupname =                     new SFNhISpec(F, "GroupName", "Имя в списке", System.Data.SqlDbType.NVarChar, ":");
        /// <summary>
        /// Joins group rows to ContragentFO's spec collection through the Client property. Client
        /// conditions built from ContragentFO specs are wrapped by this field so they apply to
        /// groups.
        /// </summary>
        public static SubNhFilter ff_Client =                      new SubNhFilter(F, ContragentFO.F, "Абонент", "Client", typeof(EconomicMember));

        public static GroupFO Instance;
        static GroupFO()
        {
            Instance = new GroupFO();
        }

        public GroupFO()
        {
            // The same filter object is stored both as AllFilter and in the base field _all.
            AllFilter = new NamedCustomDBFilter(F, "Все группы");
            this._all = AllFilter;
        }

        /// <summary>
        /// Returns a new filter on each call, separate from Instance.AllFilter.
        /// </summary>
        public static NamedCustomDBFilter GetAllGroup()
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Все группы");
            return f;
        }
        /// <summary>
        /// Combines two conditions. The client id must equal id_Client, taken from ContragentFO and
        /// wrapped through ff_Client. The group's id_ParentGroup is compared by EndWith to the
        /// given group's id_Group.
        /// </summary>
        public NamedCustomDBFilter GetFilterByChildsGroup(IGroup group, string id_Client)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F);
            GALRIRIX.Filters.Interface.IFilterItem client = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(client));
            f.FieldFilters.Add(ff_idparenrGroup.CreateField(CompareStringVariants.EndWith, group.id_Group, true, ":"));
            return f;
        }

        /// <summary>
        /// Built like GetFilterByChildsGroup, except that an empty string is passed as the parent
        /// value instead of a group id.
        /// </summary>
        public NamedCustomDBFilter GetFilterByUpperLevelGroup(string id_Client)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F);
            GALRIRIX.Filters.Interface.IFilterItem client = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(client));
            f.FieldFilters.Add(ff_idparenrGroup.CreateField(CompareStringVariants.EndWith, string.Empty, true, ":"));
            return f;
        }


        /// <summary>
        /// Looks up the group whose id_Group is compared by EndWith to the given group's
        /// id_ParentGroup, with no client condition.
        /// </summary>
        public NamedCustomDBFilter GetFilterForParentGroup(IGroup group)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F);
            f.FieldFilters.Add(ff_idgroup.CreateField(CompareStringVariants.EndWith, group.id_ParentGroup, true, ":"));
            return f;
        }

        /// <summary>
        /// Matches the client's groups on id_ServiceBoxIn; GetFilterForServiceOut is identical but
        /// uses id_ServiceBoxOut.
        /// </summary>
        public NamedCustomDBFilter GetFilterForServiceIn(string id_Client, string id_Service)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F);
            GALRIRIX.Filters.Interface.IFilterItem client = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(client));
            f.FieldFilters.Add(ff_idserviceboxin.CreateField(CompareStringVariants.EndWith, id_Service, true, ":"));
            return f;
        }

        public NamedCustomDBFilter GetFilterForServiceOut(string id_Client, string id_Service)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F);
            GALRIRIX.Filters.Interface.IFilterItem client = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(client));
            f.FieldFilters.Add(ff_idserviceboxout.CreateField(CompareStringVariants.EndWith, id_Service, true, ":"));
            return f;
        }

        public static IList GetChildGroups(IGroup parentGroup, string id_Client)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterByChildsGroup(parentGroup, id_Client));
            // Set to -1 here and in GetUpperLevelGroups only. GetParentGroup and the service
            // lookups keep the QuerySpecificator's default.
            qs.maxSize = -1;
            IList res = NORROTO.NHiber.Home.Instance.GetGroups(qs);
            return res;
        }

        public static IList GetUpperLevelGroups(string id_Client)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterByUpperLevelGroup(id_Client));
            qs.maxSize = -1;
            IList res = NORROTO.NHiber.Home.Instance.GetGroups(qs);
            return res;
        }


        /// <summary>
        /// Returns the first group the query finds, or null when the list is empty; "as" also gives
        /// null if that element isn't an IGroup.
        /// </summary>
        public static IGroup GetParentGroup(IHome home, IGroup em)
        {
            IList l = home.GetGroups(new QuerySpecificator(Instance.GetFilterForParentGroup(em)));
            if (l.Count > 0)
                return l[0] as IGroup;
            return null;
        }

        /// <summary>
        /// Runs the same lookup against the shared Home.Instance repository.
        /// </summary>
        public static IGroup GetParentGroup(IGroup em)
        {
            return GetParentGroup(NORROTO.NHiber.Home.Instance, em);
        }


        public static IList GetGroupForServiceIn(string id_Client, string id_Service)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterForServiceIn(id_Client, id_Service));
            IList res = NORROTO.NHiber.Home.Instance.GetGroups(qs);
            return res;
        }

        public static IList GetGroupForServiceOut(string id_Client, string id_Service)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterForServiceOut(id_Client, id_Service));
            IList res = NORROTO.NHiber.Home.Instance.GetGroups(qs);
            return res;
        }
    }
}
