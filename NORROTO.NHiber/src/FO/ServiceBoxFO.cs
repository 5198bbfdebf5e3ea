/*
 * Declares the filterable properties of ServiceBox records for NHibernate queries and builds
 * ready-made filters over them. F holds the visible specs: name, reaction id, blocked flag and a
 * sub-filter into ContragentFO specs through the Client property. FInvisible holds the box id and
 * a current-user spec. ServiceContractFO reuses the box id spec from FInvisible. The static
 * getters build a filter through the singleton, wrap it in a QuerySpecificator with maxSize -1 and
 * pass it to Home.Instance.GetServiceBox.
 */
using System;
using System.Collections.Generic;

using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Interface;
using System.Data;

using NORROTO.NHiber;
using GALRIRIX.Filters.Common;

namespace NORROTO.FO
{
    public class ServiceBoxFO: BaseFO
    {


        private static FilterItemsNhSpecs _F = null;



        public static FilterItemsNhSpecs F
        {
            get {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("ServiceBox");
                }
                return _F;
            }
        }
        /// <summary>
        /// A static field initializer runs before the static constructor body, so this set already
        /// exists when the constructor adds specs to it.
        /// </summary>
        public static FilterItemsNhSpecs FInvisible = new FilterItemsNhSpecs("Letter");

        public static SFNhISpec ff_name ;
        public static SFNhISpec ff_id_Reaction;
        public static BFNhISpec ff_isblocked ;
        public static SFNhISpec ff_idservicebox;
        public static SubNhFilter ff_Client;
        public static ServiceForCurrentUserSpec ff_currentUser;

        static ServiceBoxFO()
        {
            ff_name = new SFNhISpec(F, "Name", "Название", SqlDbType.Char, ":");
            ff_id_Reaction = new SFNhISpec(F, "id_Reaction", "Транзакция", SqlDbType.Char, ":");
            ff_isblocked = new BFNhISpec(F, "isBlocked", "Заблокировано?", SqlDbType.Bit, ":");

            ff_idservicebox = new SFNhISpec(FInvisible, "id_ServiceBox", "Идентификатор", SqlDbType.NVarChar, ":");
            // Reading ContragentFO.F runs ContragentFO's static initialization first, if it has
            // not run yet.
            ff_Client = new SubNhFilter(F, ContragentFO.F, "Абонент", "Client", typeof(EconomicMember));

            ff_currentUser = new ServiceForCurrentUserSpec(FInvisible, "Для текущего пользователя");

            // Created after all specs exist, because the instance constructor reads F.
            Instance = new ServiceBoxFO();
        }


        /// <summary>
        /// реализация синглетона
        /// </summary>
        public static ServiceBoxFO Instance;

        public ServiceBoxFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все сервисы");
            _all = AllFilter;
        }

        public NamedCustomDBFilter GetFilterServiceBoxForClient(string id_Client)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Для выбранного абонента");
            // The id condition is built on the contragent spec and then wrapped, so it applies to
            // the box's Client instead of the box itself.
            IFilterItem ffClient = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(ffClient));
            return f;
        }

        public NamedCustomDBFilter GetFilterServiceBoxForUser()
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Для пользователя");
            // Unlike the client filter, this one takes no argument.
            f.FieldFilters.Add(ff_currentUser.CreateField());
            return f;
        }


        /// <summary>
        /// Получить список сервисных ящиков для сервисного абонента
        /// </summary>
        public static System.Collections.IList GetServiceBox(string id_Client)
        {
            // Reading Instance inside this class's own static method guarantees the static
            // constructor has finished.
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterServiceBoxForClient(id_Client));
            qs.maxSize = -1;
            return Home.Instance.GetServiceBox(qs);
        }

        public static System.Collections.IList GetServiceBoxForUser()
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterServiceBoxForUser());
            qs.maxSize = -1;
            return Home.Instance.GetServiceBox(qs);
        }
    }
}
