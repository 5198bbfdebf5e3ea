/*
 * A recipient with flags for blind copy and read-only copy.
 */
namespace NORROTO.Kernel
{
	public interface IRecipientBaseItem: IRecipientBase
	{
		bool isBlindCopy { get; set; }
		bool isReadonlyCopy { get; set; }
	}
}
