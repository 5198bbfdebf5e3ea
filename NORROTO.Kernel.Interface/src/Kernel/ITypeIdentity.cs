 /*
  * Carries a type as a settable string.
  */
 namespace NORROTO.Kernel
{
	public interface ITypeIdentity
	{
		string Type { get; set; }
	}
}
