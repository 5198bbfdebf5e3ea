/*
 * Lets callers fix a test time and switch between the test timer and the real timer.
 */
using System;

namespace NORROTO
{
  public interface ITestTimeHome
  {
    void SetTestTime(DateTime dt);
    void UseTestTimer();
    void UseRealTimer();
  }

}
