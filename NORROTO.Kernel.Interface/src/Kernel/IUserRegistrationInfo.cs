 /*
  * Carries a new user's certificate bytes together with its user and client ids.
  */
 namespace NORROTO.Kernel
{
	public interface IUserRegistrationInfo
	{
		byte[] certificate { get; set; }
		string id_User { get; set; }
		string id_Client { get; set; }
	}
}
