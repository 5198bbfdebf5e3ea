 /*
  * Reports a received attachment's length as a long and its hash as a string.
  */
 namespace NORROTO.Kernel
{
	public interface IReceivedAttachment
	{
		long Length { get; set; }
		string Hash { get; set; }
	}
}
