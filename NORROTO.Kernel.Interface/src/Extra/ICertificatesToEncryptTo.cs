namespace NORROTO.Extra
{
  /// <summary>
  /// Список сертификатов для шифрования данных, предназначенных
  /// для передачи между клиентом и поставщиком услуг через общую таблицу
  /// </summary>
  public interface ICertificatesToEncryptTo
  {
    /// <summary>
    /// Клиент организации-инициатора
    /// </summary>
    Kernel.ICertificatesToEncrypt ToClient { get; set; }

    /// <summary>
    /// Организация-поставщик услуг (обслуживающая организация)
    /// </summary>
    Kernel.ICertificatesToEncrypt ToSupplier { get; set; }
  }
}
