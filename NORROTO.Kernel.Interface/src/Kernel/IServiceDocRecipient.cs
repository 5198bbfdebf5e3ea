/*
 * A user reference with a ToSign flag.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocRecipient: IUserBase
	{
		bool ToSign { get; set; }
	}
}
