using NORROTO.Extra;

namespace NORROTO.Extra
{
  /// <summary>
  /// Конкретное значение типа <see cref="Extra.Description.IField"/>. 
  /// </summary>
  public interface IField : IIdentity
  {
    /// <summary>
    /// Значение
    /// </summary>
    object Value { get; set; }
  }
}
