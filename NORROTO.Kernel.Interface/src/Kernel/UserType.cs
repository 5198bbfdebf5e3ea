using System.Collections.Generic;

namespace NORROTO.Kernel
{
  /// <summary>
  /// Тип, к которому относится объект (контрагент, пользователь)
  /// </summary>
  public static class UserType
  {
    /// <summary>
    /// Юридическое лицо
    /// </summary>
    public const string LegalPerson = "ul";
    /// <summary>
    /// Индивидуальный предприниматель
    /// </summary>
    public const string IndividualPerson = "ip";
    /// <summary>
    /// Информационная система
    /// </summary>
    public const string InformationSystem = "is";

    /// <summary>
    /// Yields the types lazily, always in this fixed order.
    /// </summary>
    public static IEnumerable<string> PossibleTypes() {
      yield return LegalPerson;
      yield return IndividualPerson;
      yield return InformationSystem;
    }

    /// <summary>
    /// Unknown or null codes give an empty string rather than an exception, so callers cannot tell
    /// them apart by the result.
    /// </summary>
    public static string ReadableType(string t) {
      switch (t) {
        case LegalPerson:
          return "юридическое лицо";
        case IndividualPerson:
          return "индивидуальный предприниматель";
        case InformationSystem:
          return "информационная система";
        default:
          return "";
      }
    }

  }


}
