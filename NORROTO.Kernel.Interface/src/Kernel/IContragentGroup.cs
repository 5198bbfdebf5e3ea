namespace NORROTO.Kernel
{
	/// <summary>
	/// A user's own folder of contragents.
	/// </summary>
	public interface IContragentGroup: IUserBasedGroup, IGroupBase, IGroupWithId
	{
	}
}
