/*
 * A user-based message group that adds an optional integer GroupIndex.
 */
namespace NORROTO.Kernel
{
	public interface IMessageGroup: IUserBasedGroup, IGroupBase, IGroupWithId
	{
		int? GroupIndex { get; set; }
	}
}
