/*
 * Exposes a read-only list of signatures.
 */
namespace NORROTO.Kernel
{
	public interface ISigned
	{
		ISignatureList Signatures { get; }
	}
}
