/*
 * Block information extended with a settable block type string.
 */
namespace NORROTO.Kernel
{
  public interface IBlockMessageInfo : IBlockInfo
  {
    string BlockType { get; set; }
  }
}
