/*
 * Combines message, user, client, service document, log, table, time and custom query homes into
 * one session contract. On top of these it adds identity, contract, info and session-stopping
 * calls.
 */
using NORROTO.Extra;
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel
{
	public interface ISession: IMessageHome, IUserHome, IClientHome, IServiceDocHome, ILoggedHome, ITableHome, ITimeForExtraTablesHome, ICustomQueryHome
	{
		string WhoAmI();
		IUser WhereAmI();
		IServiceContracts GetMyContracts();
		string GetInfo();
		string GetSessionsInfo(string id_User);
		void StopUserSessions(string id_User);
		string GetSOSCertificateInfo();
	}
}
