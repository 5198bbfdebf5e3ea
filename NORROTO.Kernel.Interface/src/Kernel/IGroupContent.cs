namespace NORROTO.Kernel
{
	/// <summary>
	/// Users that make up one recipient group.
	/// </summary>
	public interface IGroupContent
	{
		string id_Group { get; set; }
		string[] id_Users { get; set; }
	}
}
