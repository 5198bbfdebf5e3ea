 /*
  * A blockable user with a name, a type, and administrator, manager and public flags.
  */
 namespace NORROTO.Kernel
{
	public interface IUserNamedBase: IUserBase, IBlockable
	{
		string Name { get; set; }
		string Type { get; set; }

		bool isAdministrator { get; set; }
		bool isManager { get; set; }
		bool isPublic { get; set; }
	}
}
