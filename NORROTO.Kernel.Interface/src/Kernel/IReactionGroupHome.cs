/*
 * Returns an IGroup's details looked up by its string id.
 */
namespace NORROTO.Kernel
{
	public interface IReactionGroupHome
	{
		IGroup GetGroupDetails(string id_Group);
	}
}
