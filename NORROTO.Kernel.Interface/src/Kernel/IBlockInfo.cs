namespace NORROTO.Kernel
{
  /// <summary>
  /// Информация о причинах блокировки объекта
  /// </summary>
  public interface IBlockInfo : IBlockable
  {
    /// <summary>
    /// Причина блокировки
    /// </summary>
    string BlockReason { get; set; }

    /// <summary>
    /// Кем заблокирован (id_User, id_Client) сочетание null-строк происходит при блокировке администратором
    /// </summary>
    string id_Blocker { get; set; }
  }
}
