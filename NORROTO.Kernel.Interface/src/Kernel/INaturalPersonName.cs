 /*
  * Holds a person's first, last and middle name as separate strings.
  */
 namespace NORROTO.Kernel
{
	public interface INaturalPersonName
	{
		string FirstName { get; set; }
		string LastName { get; set; }
		string MiddleName { get; set; }
	}
}
