namespace NORROTO
{
  public interface IVersion
  {
    // Последние управляющие версии компонент
    string ActiveXVersion { get; }
    /// <summary>
    /// Version strings are compared as text, if at all; nothing here parses them.
    /// </summary>
    string ActiveXMinorVersion { get; }
    string MeoAppVersion { get; }
  }


}
