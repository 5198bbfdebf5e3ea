 /*
  * Lists member user ids as a settable string array.
  */
 namespace NORROTO.Kernel
{
	public interface IUserGroup
	{
		string[] id_Users { get; set; }
	}
}
