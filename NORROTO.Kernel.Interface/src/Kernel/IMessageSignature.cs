/*
 * An ISignature tied to one attachment by its integer AttachmentNumber.
 */
namespace NORROTO.Kernel
{
	public interface IMessageSignature: ISignature
	{
		int AttachmentNumber { get; set; }
	}
}
