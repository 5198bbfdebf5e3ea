namespace NORROTO.Extra
{
  /// <summary>
  /// Имя общей таблицы
  /// </summary>
  public interface ITableIdentity : IIdentity
  {
    /// <summary>
    /// Name plus id_Supplier together make up the table identity passed to ITableHome.
    /// </summary>
    string id_Supplier { get; set; }
  }
}
