/*
 * Declares the filterable properties of Users records and builds queries for users who have a
 * Diadoc box id. F covers the full name, the id_Diadoc property as a text spec and as a not-null
 * check, and a sub-filter into ContragentFO through Client. GetFilterForDiadoc builds the filter,
 * with or without a client condition. GetUserForDiadoc passes it to Home.Instance.GetUsers with
 * maxSize -1.
 */
using System.Collections.Generic;

namespace NORROTO.FO
{
    using GALRIRIX.Filters.InterfaceNhibernate;
    using GALRIRIX.Filters.Interface;
    using System.Data;

    using NORROTO.NHiber;
    using GALRIRIX.Filters.Common;

    public class UserFO : BaseFO
    {

        private static FilterItemsNhSpecs _F = null;

        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("Users");
                }
                return _F;
            }
        }

        public static SFNhISpec ff_fullname;
        public static SFNhISpec ff_iddiadoc;
        public static BFNotNullNhISpec ff_iddiadoc_not_null;
        public static SubNhFilter ff_Client;
        static UserFO()
        {

            ff_fullname = new SFNhISpec(F, "FullName", "Имя в списке", SqlDbType.NVarChar, ":");
            ff_iddiadoc = new SFNhISpec(F, "id_Diadoc", "Ящик Диадок", SqlDbType.NVarChar, ":");
            // Same id_Diadoc property as the text spec above, exposed as a not-null check.
            ff_iddiadoc_not_null = new BFNotNullNhISpec(F, "id_Diadoc", "Указан ящик Диадок?", SqlDbType.NVarChar, ":");
            ff_Client = new SubNhFilter(F, ContragentFO.F, "Абонент", "Client", typeof(EconomicMember));
            // Created after the specs because the instance constructor reads F.
            Instance = new UserFO();
        }
        public static UserFO Instance;

        public UserFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все пользователи");
            _all = AllFilter;
        }

        public static NamedCustomDBFilter GetAllUser()
        {
            // Builds a new filter on each call with no field filters, separate from AllFilter.
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Все пользователи");
            return f;
        }

        public static CustomDBFilter GetFilterForDiadoc(string id_client)
        {
            // The nested initializer has no 'new', so it calls Add on the filter's existing
            // FieldFilters collection and does not replace it.
            CustomDBFilter f = new CustomDBFilter(F)
                {
                    FieldFilters = 
                { 
                    ff_Client.Wrap(ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_client,true)),
                    ff_iddiadoc_not_null.CreateField(true, ":")
                }
                };
            return f;
        }

        public static System.Collections.IList GetUserForDiadoc(string id_client)
        {
            QuerySpecificator qs = new QuerySpecificator(GetFilterForDiadoc(id_client));
            qs.maxSize = -1;
            return Home.Instance.GetUsers(qs);
        }
        /// <summary>
        /// Overload with no client condition: only the not-null check on id_Diadoc is applied.
        /// </summary>
        public static CustomDBFilter GetFilterForDiadoc()
        {
            CustomDBFilter f = new CustomDBFilter(F)
                {
                    FieldFilters = 
                { 
                    ff_iddiadoc_not_null.CreateField(true, ":")
                }
                };
            return f;
        }

        public static System.Collections.IList GetUserForDiadoc()
        {
            QuerySpecificator qs = new QuerySpecificator(GetFilterForDiadoc());
            qs.maxSize = -1;
            return Home.Instance.GetUsers(qs);
        }
    }
}
