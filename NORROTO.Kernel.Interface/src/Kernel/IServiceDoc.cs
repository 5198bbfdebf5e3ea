namespace NORROTO.Kernel
{
	/// <summary>
	/// Service document as one user sees it: whether he is to sign it and whether he has.
	/// </summary>
	public interface IServiceDoc: IServiceDocBase, IEnvelope, IRegisteredMessage
	{
		bool ToSign { get; set; }
		bool Signed { get; set; }
	}
}
