// Stand-in for the correspondence web service: the services (report boxes) of the supervisory bodies
// and the clients' contracts with them, which the report form offers, over the folder storage.
using System;
using System.Linq;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public partial class Operations
    {
        /// <summary>A new service of the caller's client; it takes the server's id.</summary>
        public string AddService(string authToken, ServiceDetails s)
        {
            var user = UserOf(authToken);
            s.id_Service = Guid.NewGuid().ToString();
            s.id_Client = s.id_Client ?? user.Client.id_Client;
            storage.Save("services", s.id_Service, s);
            return s.id_Service;
        }

        public ServiceDetails GetServiceDetails(string authToken, string id_Service)
        {
            UserOf(authToken);
            return storage.Load<ServiceDetails>("services", id_Service);
        }

        public Service1[] GetServices(string authToken, ServiceConditions conditions)
        {
            UserOf(authToken);
            return storage.All<ServiceDetails>("services")
                .Where(s => (string.IsNullOrEmpty(conditions.id_Client) || s.id_Client == conditions.id_Client)
                    && (string.IsNullOrEmpty(conditions.id_Service) || s.id_Service == conditions.id_Service))
                .Select(s => Copy<Service1>(s)).ToArray();
        }

        /// <summary>The client's contracts with the services, as an operator of a service's owner sets them.</summary>
        public bool SetContractsForClient(string authToken, string id_Client, string id_Actor, ServiceContract[] contracts, string Reason)
        {
            UserOf(authToken);
            foreach (var c in contracts ?? new ServiceContract[0])
            {
                if (storage.Load<ServiceDetails>("services", c.id_Service) == null)
                    return false;
                storage.Save("contracts." + id_Client, c.id_Service, c);
            }
            return true;
        }

        public ServiceContract[] GetContractsForClient(string authToken, string id_Client)
        {
            UserOf(authToken);
            return storage.All<ServiceContract>("contracts." + id_Client).ToArray();
        }
    }
}
