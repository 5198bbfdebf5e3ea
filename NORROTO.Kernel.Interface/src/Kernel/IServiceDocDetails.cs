namespace NORROTO.Kernel
{
	/// <summary>
	/// Service document with its body and signatures.
	/// </summary>
	public interface IServiceDocDetails: IServiceDoc, IServiceDocContent, IServiceDocBase, IEnvelope, IRegisteredMessage, ISigned
	{
		string id_Diadoc { get; set; }
	}
}
