namespace NORROTO.Kernel
{
	/// <summary>
	/// A group recipient with the users it stands for.
	/// </summary>
	public interface IRecipientGroup: IRecipientBaseItem, IRecipientBase
	{
		string id_Group { get; set; }
		string[] id_Users { get; set; }
	}
}
