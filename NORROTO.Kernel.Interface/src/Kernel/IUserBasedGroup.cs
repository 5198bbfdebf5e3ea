/*
 * A group owned by a user and a system, with custom filter conditions.
 */
using NORROTO.Kernel.CustomFilter;

namespace NORROTO.Kernel
{
	public interface IUserBasedGroup: IGroupBase, IGroupWithId
	{
		string id_User { get; set; }
		string id_System { get; set; }
		IConditionList CustomConditions { get; set; }
	}
}
