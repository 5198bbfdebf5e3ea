/*
 * Declares the kernel's client-management contract, covering services and their contracts,
 * clients, user groups, correspondents, addresses, blocking, notes, address books and extension
 * profiles. Queries follow one pattern. A caller gets an empty conditions object from a
 * Create...Conditions method, fills it in, and passes it to the matching Get method. Each ...Count
 * variant returns the same list type as its plain counterpart and also sets an out maxCount.
 */
using System;
namespace NORROTO.Kernel
{
	public interface IClientHome
	{
		bool AddService(IServiceDetails service);
		bool ChangeService(IServiceDetails service);
		bool RemoveService(string id_Client, string id_Service);
		void SetServiceBlocked(string id_Client, string id_Service, IBlockInfo blockInfo);
		IServiceList GetServices(IServiceConditions conditions);
		IServiceDetails GetServiceDetails(string id_Service);
		bool SetServiceExtraTables(string id_Service, string[] id_ExtraTables);
		IServiceContracts GetContractsForClient(string id_Client);
		bool SetContractsForClient(string id_Client, string id_Actor, IServiceContracts contracts, string Reason);
		/// <summary>
		/// These factory methods supply the conditions objects that GetServices, GetClients,
		/// GetGroups and GetCorrespondents take as input.
		/// </summary>
		IServiceConditions CreateServiceConditions();
		IClientConditions CreateClientConditions();
		IGroupConditions CreateGroupConditions();
		ICorrespondentConditions CreateCorrespondenConditions();
		IClientList GetClients(IClientConditions conditions);
		/// <summary>
		/// Takes the same conditions as GetClients and sets maxCount as an extra output alongside
		/// the returned list.
		/// </summary>
		IClientList GetClientsCount(IClientConditions conditions, out int maxCount);
		IGroupList GetGroups(IGroupConditions conditions);
		IGroupList GetGroupsCount(IGroupConditions conditions, out int maxCount);
		IClientDetails GetClientDetails(string id_ClientViewer, string ViewerClientType, string id_UserViewer, string id_Client);
		/// <summary>
		/// Takes the same viewer and client arguments as GetClientDetails, with an added DateTime
		/// dt.
		/// </summary>
		IClientDetails GetClientDetailsIfChangedSince(string id_ClientViewer, string ViewerClientType, string id_UserViewer, string id_Client, DateTime dt);
		/// <summary>
		/// Results come back through two out lists, one IGroupList and one IUserList, rather than
		/// through a return value.
		/// </summary>
		void GetCorrespondents(out IGroupList listGroup, out IUserList userGroup, ICorrespondentConditions conditions);
		void GetCorrespondentsCount(out IGroupList listGroup, out IUserList userGroup, ICorrespondentConditions conditions, out int maxCount);
		string[] GetIdClientsForGroup(string id_User, string id_ContragentGroup);
		bool AddClient(IClientFields client);
		bool DeleteClient(string id_Client);
		bool ChangeClientFields(IClientFields client);
		bool AddUserGroup(IGroup g);
		bool DeleteUserGroup(string id_Client, string id_Group);
		bool ChangeUserGroup(IGroup g);
		bool SetUserGroups(string id_Client, string id_User, string[] id_Groups);
		bool SetGroupUsers(string id_Client, string id_Group, string[] id_Users);
		bool StoreContragentAddress(string id_Client, IAddress address);
		bool ClearContragentAddress(string id_Client, string id_Address);
		void SetClientBlocked(string id_Client, IBlockInfo blockInfo);
		void StoreNoteForClient(string id_ClientNoter, string id_Client, string note);
		bool AddClientToAddressBook(string id_ClientViewer, string id_Client);
		bool RemoveClientFromAddressBook(string id_ClientViewer, string id_Client);
		string GetClientExtensionProfile(string id_Client, string extension_key);
		bool ChangeClientExtensionProfile(string id_Client, string extension_key, string profile);
	}
}
