/*
 * Combines test-clock control with cleanup-pause settings, and adds the time of the last automatic
 * revision cleanup and a read-only minimum pause.
 */
using System;


namespace NORROTO
{
  public interface IInternalTestTimeHome : ITestTimeHome, ITimeForExtraTablesHome
  {
    DateTime LastTimeOfAutoClearUnnecessaryExtraRowRevisions { get; set; }
    int AutoClearUnnecessaryExtraRowRevisionsMinPause { get; }
  }

}
