using System;
using System.Collections;
using System.Windows.Forms;
using NORROTO;

using IGroup = NORROTO.IGroup;
using IServiceContract = NORROTO.IServiceContract;

namespace Client
{
    /// <summary>The members of the facade that save the contacts' cards and contracts on the server.</summary>
    public static partial class Client
    {
        /// <summary>The services of the server, of one client or one service when given.</summary>
        public static NORROTO.Kernel.IServiceList GetServiceBox(string id_Client, string id_Service)
        {
            var conditions = connection.CreateServiceConditions();
            conditions.id_Client = id_Client;
            conditions.id_Service = id_Service;
            return connection.GetServices(conditions);
        }

        /// <summary>
        /// The client's contracts of the system services (simple letters) join the list: the local contract, or
        /// a new one around the local box or a new one.
        /// </summary>
        public static void GetSystemServiceContracts(IEconomicMember client, IList serviceContracts)
        {
            IHome home = NORROTO.NHiber.Home.Instance;
            foreach (string id in NORROTO.Kernel.id_SystemService.Items())
            {
                IServiceBox box = home.FindDuplicateServiceBox(id);
                IServiceContract contract = box == null ? null : home.FindDuplicateServiceContract(client, box);
                if (box == null)
                    box = new NORROTO.NHiber.ServiceBox { id_ServiceBox = id, Name = NORROTO.Kernel.id_SystemService.GetServiceName(id) };
                serviceContracts.Add(contract ?? new NORROTO.NHiber.ServiceContract { ServiceBox = box, Client = client });
            }
        }

        /// <summary>Stores the contragent's address (legal, postal or a branch's) on the server.</summary>
        public static bool SaveInServerAddressContact(string id_Client, IRussianAddress address, IWin32Window owner)
        {
            short type = ((IAddressType)address).addressType;
            var a = new NORROTO.Kernel.Address
            {
                id_Address = address.id_Address,
                Type = type == NORROTO.Mock.RussianAddress.address_type_Legal ? "l" : "p",
                Affiliate = type == NORROTO.Mock.RussianAddress.address_type_Filial ? address.Filial : null,
                Country = address.Country,
                ZipIndex = address.ZipCode,
                Province = address.Province,
                Area = address.Area,
                City = address.City,
                Locality = address.Locality,
                Street = address.Street,
                HouseNumber = address.HouseNumber,
                HousingNumber = address.HousingNumber,
                FlatNumber = address.FlatNumber,
                AddressText = address.AddressLine
            };
            return connection.StoreContragentAddress(id_Client, a);
        }

        /// <summary>Stores the contragent's card (names, codes, contacts) on the server.</summary>
        public static bool SaveInServerClient(IEconomicMember client, string id_ClientOwner, IWin32Window owner)
        {
            var fields = new NORROTO.Kernel.ClientFields
            {
                id_Client = client.id_Client,
                Name = client is ILegalPerson ? ((ILegalPerson)client).Name : ((INaturalPerson)client).LastName,
                Inn = client.INN,
                Kpp = client.KPP,
                OGRN = client.OGRN,
                Type = client.ClientType,
                isBlocked = client.isBlocked,
                phone = client.Phone,
                fax = client.Fax,
                mail = client.Email,
                site = client.Site,
                id_Diadoc = client.id_Diadoc,
                id_FnsParticipant = client.id_FnsParticipant,
                diadocEnabled = client.diadocEnabled
            };
            return connection.ChangeClientFields(fields);
        }

        /// <summary>
        /// Stores the user's card (names, e-mail) on the server; another user of the client is changed in the
        /// administrator's mode.
        /// </summary>
        public static bool SaveInServerUser(IUser user, IWin32Window owner)
        {
            var fields = new NORROTO.Kernel.UserFields
            {
                id_User = user.id_User,
                Name = user.UserName,
                LastName = user.LastName,
                FirstName = user.FirstName,
                MiddleName = user.MiddleName,
                Email = user.Email,
                isAdministrator = user.isAdministrator,
                isBlocked = user.isBlocked,
                Client = new NORROTO.Kernel.Client { id_Client = user.Client.id_Client }
            };
            return connection.ChangeUserFields(user.id_User != connection.Permissions.id_User, fields);
        }

        /// <summary>Sets the client's changed service contracts on the server, on behalf of the user.</summary>
        public static bool SaveInServerServiceContract(IList contracts, string id_Client, string id_User)
        {
            var list = new NORROTO.Kernel.ServiceContractList();
            foreach (IServiceContract c in contracts)
                list.Add(new NORROTO.Kernel.ServiceContract(c.ServiceBox.id_ServiceBox)
                {
                    id_ClientSender = id_Client,
                    DateStart = c.DateStart,
                    DateFinish = c.DateFinish,
                    isBlocked = c.isBlocked
                });
            return connection.SetContractsForClient(id_Client, id_User, list, null);
        }

        /// <summary>Adds the user group on the server (it takes the server's id) or changes it there.</summary>
        public static bool SaveInServerUserGroup(IGroup group, bool isNew)
        {
            var g = new NORROTO.Kernel.Group
            {
                id_Group = group.id_Group,
                Name = group.GroupName,
                Note = group.Note,
                id_ParentGroup = group.id_ParentGroup,
                id_ServiceBoxIn = group.id_ServiceBoxIn,
                Client = new NORROTO.Kernel.Client { id_Client = group.Client.id_Client }
            };
            if (!isNew)
                return connection.ChangeUserGroup(g);
            if (!connection.AddUserGroup(g))
                return false;
            group.id_Group = g.id_Group;
            return true;
        }
    }
}
