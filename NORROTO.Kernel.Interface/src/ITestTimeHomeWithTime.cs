namespace NORROTO
{
  /// <summary>
  /// Test time switches together with the time provider they set.
  /// </summary>
  public interface ITestTimeHomeWithTime : ITimeHome, IInternalTestTimeHome
  {
  }
}
