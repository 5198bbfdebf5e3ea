namespace NORROTO.Kernel
{
  /// <summary>
  /// Объект может быть/не быть заблокированным
  /// </summary>
  public interface IBlockable
  {
    /// <summary>
    /// Объект заблокирован
    /// </summary>
    bool isBlocked { get; set; }
  }
}
