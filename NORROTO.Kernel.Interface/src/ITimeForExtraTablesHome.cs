/*
 * Sets in seconds, or resets, the minimum pause between automatic extra-row revision cleanups.
 */
namespace NORROTO
{
  public interface ITimeForExtraTablesHome
  {
    int SetAutoClearUnnecessaryExtraRowRevisionsMinPause(int seconds);
    void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause();
  }

}
