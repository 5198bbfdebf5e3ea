using System;
using System.IO;

namespace NORROTO.Kernel
{
	/// <summary>
	/// Permissions class implemented IBasePermissions
	/// </summary>
	[Serializable]
	public class BasePermissions : IBasePermissions
	{
		/// <summary>
		/// Идентификатор клиента, от имени которого сформирован запрос
		/// Сертифицированный субъект/сотрудник безьопасности документов (СДБ), 
		/// если с последним установлены корреспондентские отношения
		/// </summary>
		public string id_User { get; set; }

		/// <summary>
		/// Идентификатор абонента, от имени которого сформирован запрос
		/// (абонент = учреждение = узел). 
		/// </summary>
		public string id_Client {get; set; }
		
		public string ClientType {get; set; }
		
		/// <summary>
		/// true - идентифицированный пользователь является администратором,
		/// false - клиент.
		/// </summary>
		public bool isAdministrator {get; set; }

    }

	[Serializable]
    public class Permissions : BasePermissions, IPermissions
    {
		public ServiceContractList Contracts { get; set; }
		/// <summary>
		/// Name of User
		/// </summary>
		public string UserName { get; set; }


		IServiceContracts IPermissions.Contracts { get { return Contracts; } }

		public Permissions()
		{
        }

        /// <summary>
        /// ai must actually be a Permissions instance, because the cast throws InvalidCastException
        /// for any other IPermissions implementation. Contracts are shared by reference, not
        /// copied.
        /// </summary>
        public Permissions(IPermissions ai)
        {
			CopyFromTo(ai,this);
			Contracts = ((Permissions)ai).Contracts;
        }

        /// <summary>
        /// Copies the identity fields and the user name. Contracts are not copied here.
        /// </summary>
        public static void CopyFromTo(IPermissions from, Permissions to) {
			
			to.id_User = from.id_User ;
	        to.id_Client        = from.id_Client;
	        to.ClientType       = from.ClientType;
	        to.isAdministrator  = from.isAdministrator;
			to.UserName = from.UserName;
		}
    }

    public static class PermissionsG
    {
    	public static void Trace(this IPermissions p, TextWriter writer)
    	{
    		writer.Write("usr_");
    		writer.WriteLine(p.id_User);
    		writer.Write("  adm_");
    		writer.WriteLine(p.isAdministrator);
    		writer.Write("abn_");
    		writer.WriteLine(p.id_Client);
    		writer.Write("  abt_");
    		writer.WriteLine(p.ClientType);
    	}

    	/// <summary>
    	/// Writes the MD5 of the token rather than the token itself.
    	/// </summary>
    	public static void Trace(this IPermissions p, TextWriter writer, byte[] token)
    	{
    		Trace(p,writer);
    		writer.Write("atk_");
    		writer.WriteLine(NORROTO.Cryptography.md5(token));
    	}
    }
}
