namespace NORROTO.Kernel
{
  /// <summary>
  /// UserPermissionsG.isOperator treats ClientType "s" as operator.
  /// </summary>
  public interface IBasePermissions
  {
    /// <summary>
    /// Наименование пользователя
    /// </summary>
    string id_User { get; }

    /// <summary>
    /// Наименование организации
    /// </summary>
    string id_Client { get; }

    /// <summary>
    /// Тип организации
    /// </summary>
    string ClientType { get; }

    /// <summary>
    /// Пользователь - системный администратор организации
    /// </summary>
    bool isAdministrator { get; }
  }
}
