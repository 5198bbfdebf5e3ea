/*
 * Holds the clock that tests switch between real and test time, plus the settings for automatic
 * clearing of extra row revisions: a minimum pause in seconds and the time of the last clearing.
 * Every switch to a test clock makes a new provider object, so the old counter and log are
 * dropped.
 */
using System;
using NORROTO.Kernel;

namespace NORROTO
{
    public class TestTimeHome : ITestTimeHomeWithTime
    {
        public ITimeProvider m_TimeProvider = new SimpleTimeProvider();
        /// <inheritdoc />
        public ITimeProvider TimeProvider { get { return m_TimeProvider; } }

        /// <inheritdoc />
        public void UseTestTimer()
        {
            // A new provider restarts at its default start date with count zero, even if a test
            // timer was already active.
            m_TimeProvider = new TestTimeProvider();
        }

        /// <inheritdoc />
        public void UseRealTimer()
        {
            // An existing real provider is kept instead of making another.
            if (!(m_TimeProvider is SimpleTimeProvider))
            {
                m_TimeProvider = new SimpleTimeProvider();
            }
        }

        /// <inheritdoc />
        public void SetTestTime(DateTime dt)
        {
            m_TimeProvider = new TestTimeProvider(dt);
        }

        private int m_AutoClearUnnecessaryExtraRowRevisionsMinPause = 3600;

        /// <inheritdoc />
        public int SetAutoClearUnnecessaryExtraRowRevisionsMinPause(int seconds)
        {
            // The old value is returned so a test can put it back after changing it; 3600 seconds
            // is the default that Reset restores.
            var old = m_AutoClearUnnecessaryExtraRowRevisionsMinPause;
            m_AutoClearUnnecessaryExtraRowRevisionsMinPause = seconds;
            return old;
        }

        /// <inheritdoc />
        public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause()
        {
            m_AutoClearUnnecessaryExtraRowRevisionsMinPause = 3600;
        }

        /// <inheritdoc />
        public int AutoClearUnnecessaryExtraRowRevisionsMinPause { get { return m_AutoClearUnnecessaryExtraRowRevisionsMinPause; } }

        /// <summary>
        /// MinValue stands for no clearing recorded yet.
        /// </summary>
        private DateTime m_LastTimeOfAutoClearUnnecessaryExtraRowRevisions = DateTime.MinValue;

        /// <inheritdoc />
        public DateTime LastTimeOfAutoClearUnnecessaryExtraRowRevisions { get { return m_LastTimeOfAutoClearUnnecessaryExtraRowRevisions; } set { m_LastTimeOfAutoClearUnnecessaryExtraRowRevisions = value; } }

    }

}
