/*
 * User administration. It queries users through conditions, fetches details, and adds, deletes and
 * changes users. It registers clients with users and returns certificate bytes, blocks users,
 * manages each user's certificates, and keeps per-user message and contragent groups. Queries
 * follow the message pattern: CreateUserConditions, then GetUsers or GetUsersCount with its out
 * total. Most changing calls report success as bool.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace NORROTO.Kernel
{
	public interface IUserHome
	{
		IUserConditions CreateUserConditions();
		IUserList GetUsers(IUserConditions conditions);
		IUserList GetUsersCount(IUserConditions conditions, out int maxCount);
		IUserDetails GetUserDetails(string id_User, string id_ViewerClient, string ViewerClientType);
		/// <summary>
		/// Takes the same arguments as GetUserDetails plus a DateTime threshold.
		/// </summary>
		IUserDetails GetUserDetailsIfChangedSince(string id_User, string id_ViewerClient, string ViewerClientType, DateTime dt);

		bool AddUser(IUserFields usr);
		bool DeleteUser(string id_Client, string id_User);
		bool ChangeUserFields(bool adminMode, IUserFields usr);

		/// <summary>
		/// Both client-and-user calls return raw certificate bytes, and the Profile variant adds a
		/// profile name. AddUserAndCreateCertificateRaw instead bundles the bytes with the new user
		/// and client ids.
		/// </summary>
		byte[] AddClientUserAndCreateCertificate(IClientFields client, IUserFields user);
		byte[] AddClientUserAndCreateCertificateProfile(IClientFields client, IUserFields user, string profile);
		IUserRegistrationInfo AddUserAndCreateCertificateRaw(IUserFields user);

		void SetUserBlocked(string id_Client, string id_User, IBlockInfo blockInfo);

		/// <summary>
		/// Certificate calls address a user by client id and user id together, and pass
		/// certificates as X509Certificate2.
		/// </summary>
		ICertificateList GetAllUserCertificates(string id_Client, string id_User);
		bool AddUserCertificate(string id_Client, string id_User, X509Certificate2 cert);
		bool SetActiveUserCertificate(string id_Client, string id_User, X509Certificate2 cert);
		bool DeleteUserCertificate(string id_Client, string id_User, X509Certificate2 cert);
		bool CheckCertificateForSignSTO(X509Certificate2 cert);
		bool SetSTOCertificateManager(X509Certificate2 cert);

		IMessageGroupList GetMessageGroups(string id_User);
		bool AddMessageGroup(IMessageGroup group);
		bool DeleteMessageGroup(string id_User, string id_Group);
		bool ChangeMessageGroup(IMessageGroup group);
		bool AddMessageToGroup(string id_User, string id_Message, string id_Group);
		bool RemoveMessageFromGroup(string id_User, string id_Message, string id_Group);

		IContragentGroupList GetContragentGroups(string id_User);
		bool AddContragentGroup(IContragentGroup group);
		bool DeleteContragentGroup(string id_User, string id_Group);
		bool ChangeContragentGroup(IContragentGroup group);
		bool AddContragentToGroup(string id_User, string id_Message, string id_Group);
		bool RemoveContragentFromGroup(string id_User, string id_Message, string id_Group);

		bool ApplySystemProfileToUser(string id_User, string ProfileName);
	}
}
