/*
 * Two flags: whether an item is to be signed and whether it is signed.
 */
namespace NORROTO.Kernel
{
	public interface ISignable
	{
		bool ToSign { get; set; }
		bool Signed { get; set; }
	}
}
