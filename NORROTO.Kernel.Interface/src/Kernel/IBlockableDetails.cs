/*
 * Blockable object that also carries a BlockDetails with reason, blocker and date.
 */
namespace NORROTO.Kernel
{
  public interface IBlockableDetails : IBlockable
  {
    IBlockDetails BlockDetails { get; set; }
  }
}
