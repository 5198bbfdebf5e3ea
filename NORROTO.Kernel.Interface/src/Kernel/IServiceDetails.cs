/*
 * A service with blocking details and a free-text note.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDetails : IService, IBlockable, IBlockableDetails
	{
		string Note { get; set; }
	}
}
