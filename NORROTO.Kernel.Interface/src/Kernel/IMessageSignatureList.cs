namespace NORROTO.Kernel
{
	/// <summary>
	/// Signatures of a message, one per signed attachment number.
	/// </summary>
	public interface IMessageSignatureList: ISignatureList
	{
	}
}
