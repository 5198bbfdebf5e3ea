namespace NORROTO.Extra
{
  /// <summary>
  /// Инициатор обращения к общей таблице (идентификаторы организации и пользователя)
  /// </summary>
  public interface IInitiator
  {
    /// <summary>
    /// Идентификатор организации-пользователя
    /// </summary>
    string id_Client { get; set; }

    /// <summary>
    /// Идентификатор пользователя
    /// </summary>
    string id_User { get; set; }
  }
}
