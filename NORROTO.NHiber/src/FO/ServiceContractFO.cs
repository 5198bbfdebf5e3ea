/*
 * Declares the filterable properties of ServiceContract records and builds contract queries.
 * Besides sender, dates and the blocked flag, two sub-filters link contracts to ContragentFO specs
 * through Client and to ServiceBoxFO specs through ServiceBox. Each public getter asks the
 * singleton for a filter, wraps it in a QuerySpecificator with maxSize -1 and passes it to
 * Home.Instance.GetServiceContract. The client-and-box-owner query nests two wraps so that the
 * owner's id is checked through the contract's box.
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
    public class ServiceContractFO: BaseFO
    {


        private static FilterItemsNhSpecs _F = null;



        public static FilterItemsNhSpecs F
        {
            get {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("ServiceContract");
                }
                return _F;
            }
        }


        public static SFNhISpec ff_senderid;
        public static SFNhISpec ff_datestart  ;
        public static SFNhISpec ff_enabledtill  ;
        public static BFNhISpec ff_isblocked ;
        public static SubNhFilter ff_Client ;
        public static SubNhFilter ff_Service;

        static ServiceContractFO()
        {
            ff_senderid = new SFNhISpec(F, "SenderId", "Отправитель", SqlDbType.NVarChar, ":");
            ff_datestart = new SFNhISpec(F, "DateStart", "Дата", SqlDbType.DateTime, ":");
            // Maps the EnabledTill property as a DateTime value.
            ff_enabledtill = new SFNhISpec(F, "EnabledTill", "Транзакция", SqlDbType.DateTime, ":");
            ff_isblocked = new BFNhISpec(F, "isBlocked", "Заблокировано?", SqlDbType.Bit, ":");

            // Reading ContragentFO.F and ServiceBoxFO.F here runs those classes' static
            // initialization first, so their specs exist before the methods below use them.
            ff_Client = new SubNhFilter(F, ContragentFO.F, "Абонент", "Client", typeof(EconomicMember));
            ff_Service = new SubNhFilter(F, ServiceBoxFO.F, "Сервис", "ServiceBox", typeof(ServiceBox));

            // Created last, because the instance constructor reads F.
            Instance = new ServiceContractFO();
        }


        /// <summary>
        /// реализация синглетона
        /// </summary>
        public static ServiceContractFO Instance;

        public ServiceContractFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все сервисы");
            _all = AllFilter;
        }

        public NamedCustomDBFilter GetFilterContractForClient(string id_Client)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "Для выбранного абонента");
            // The contragent id condition, wrapped through Client, selects contracts whose Client
            // has this id.
            IFilterItem ffClient = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(ffClient));
            return f;
        }

        public NamedCustomDBFilter GetFilterContractByServiceBox(string id_ServiceBox)
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "По сервису");
            // The id spec comes from ServiceBoxFO and is wrapped through the contract's ServiceBox
            // property.
            IFilterItem ffService = ServiceBoxFO.ff_idservicebox.CreateField(CompareStringVariants.Equal, id_ServiceBox, true);
            f.FieldFilters.Add(ff_Service.Wrap(ffService));
            return f;
        }

        public NamedCustomDBFilter GetFilterContractForServiceBoxClient(string id_Client, string id_ServiceBoxClient)
        {
            // Unnamed filter that carries two field filters, one per id.
            NamedCustomDBFilter f = new NamedCustomDBFilter(F, "");
            IFilterItem ffClient = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_Client, true);
            f.FieldFilters.Add(ff_Client.Wrap(ffClient));

            // The same contragent id spec is used for both ids; only the wrapping differs.
            IFilterItem ffServiceBoxClient = ContragentFO.ff_idclient.CreateField(CompareStringVariants.Equal, id_ServiceBoxClient, true);
            // Nested wrap, read from inside out: the owner id is tested on the box's Client, and
            // that on the contract's ServiceBox. Example: id_Client "A" and id_ServiceBoxClient
            // "B" give one condition on the contract's client id "A" and one on its box's client
            // id "B".
            f.FieldFilters.Add(ff_Service.Wrap(ServiceBoxFO.ff_Client.Wrap(ffServiceBoxClient)));
            return f;
        }

        /// <summary>
        /// Получить список сервисов для сервисного абонента
        /// </summary>
        public static System.Collections.IList GetServiceContracts(string id_Client)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterContractForClient(id_Client));
            qs.maxSize = -1;
            return Home.Instance.GetServiceContract(qs);
        }

        /// <summary>
        /// Получить список сервисов с данным сервисным ящиком
        /// </summary>
        public static System.Collections.IList GetServiceContractsByServiceBox(string id_ServiceBox)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterContractByServiceBox(id_ServiceBox));
            qs.maxSize = -1;
            return Home.Instance.GetServiceContract(qs);
        }

        /// <summary>
        /// Получить список сервисов абонента для владельца сервисного ящика
        /// </summary>
        public static System.Collections.IList GetServiceContractsForServiceBoxClient(string id_Client, string id_ServiceBoxClient)
        {
            QuerySpecificator qs = new QuerySpecificator(Instance.GetFilterContractForServiceBoxClient(id_Client, id_ServiceBoxClient));
            qs.maxSize = -1;
            return Home.Instance.GetServiceContract(qs);
        }

    }
}
