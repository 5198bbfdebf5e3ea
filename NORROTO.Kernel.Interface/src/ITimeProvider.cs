/*
 * Declares a source of the current time and a policy of time limits for tokens and sessions:
 * maximum token age, decryption time and idle time.
 */
using System;


namespace NORROTO
{
  /// <summary>
  /// Поставщик текущего времени
  /// </summary>
  public interface ITimeProvider
  {
    DateTime Now { get; }
  }

  public interface ITokenSessionTimeUsingPolicy
  {
    TimeSpan MaxTokenAge { get; }
    TimeSpan MaxTimeToDecrypt { get; }
    TimeSpan MaxIdleTime { get; }
  }


}
