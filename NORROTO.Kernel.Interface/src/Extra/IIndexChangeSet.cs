using NORROTO.Kernel;

namespace NORROTO.Extra
{
  /// <summary>
  /// Внешние данные: изменения набора индексов
  /// </summary>
  public interface IIndexChangeSet : IIndexChangeSetParams
  {
    /// <summary>
    /// Набор обновлённых элементов
    /// </summary>
    IIndexChunks Chunks { get; set; }
  }
}
