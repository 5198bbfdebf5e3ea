using System;
using NORROTO.Kernel;

namespace NORROTO
{
    /// <summary>
    /// прокси класс для ITestTimeHome
    /// прокси обращения ко всем методам
    /// </summary>
    public class ProxyTestTimeHome : ITestTimeHomeWithTime
    {
        /// <summary>
        /// обекрт к котормоу проксируем обращения DAL
        /// </summary>
        public ITestTimeHomeWithTime m_InnerTimeHome;


        /// <inheritdoc />
        public ITimeProvider TimeProvider
        {
            // m_InnerTimeHome must be set before any member is used, or each call throws
            // NullReferenceException.
            get
            {
                return m_InnerTimeHome.TimeProvider;
            }
        }

        /// <inheritdoc />
        public void UseTestTimer()
        {
            // After any clock switch, the last-cleanup time is moved to the new clock's now, so
            // the pause is measured on the new timeline rather than across a jump in time.
            m_InnerTimeHome.UseTestTimer();
            UpdateLastTimeOfAutoClearUnnecessaryExtraRowRevisions();
        }

        /// <inheritdoc />
        public void UseRealTimer()
        {
            m_InnerTimeHome.UseRealTimer();
            UpdateLastTimeOfAutoClearUnnecessaryExtraRowRevisions();
        }

        /// <inheritdoc />
        public void SetTestTime(DateTime dt)
        {
            m_InnerTimeHome.SetTestTime(dt);
            UpdateLastTimeOfAutoClearUnnecessaryExtraRowRevisions();
        }

        /// <inheritdoc />
        public int SetAutoClearUnnecessaryExtraRowRevisionsMinPause(int seconds)
        {
            return m_InnerTimeHome.SetAutoClearUnnecessaryExtraRowRevisionsMinPause(seconds);
        }

        /// <inheritdoc />
        public void ResetAutoClearUnnecessaryExtraRowRevisionsMinPause()
        {
            m_InnerTimeHome.ResetAutoClearUnnecessaryExtraRowRevisionsMinPause();
        }

        /// <inheritdoc />
        public int AutoClearUnnecessaryExtraRowRevisionsMinPause
        {
            get
            {
                return m_InnerTimeHome.AutoClearUnnecessaryExtraRowRevisionsMinPause;
            }
        }

        /// <summary>
        /// время для автоочистке ревизий дополнительных таблиц на данный момент
        /// это же время нужно записать в LastTimeOfAutoClearUnnecessaryExtraRowRevisions
        /// </summary>
        /// <returns></returns>
        protected DateTime GetTimeNowForAutoClearUnnecessaryExtraRowRevisions()
        {
            // Reads the test clock through QuietNow so this bookkeeping neither advances the
            // counter nor adds a stack trace to the test log.
            TestTimeProvider tp = TimeProvider as TestTimeProvider;
            if (tp != null)
            {
                return tp.QuietNow;
            }
            return TimeProvider.Now;
        }

        /// <inheritdoc />
        public DateTime LastTimeOfAutoClearUnnecessaryExtraRowRevisions
        {
            get { return m_InnerTimeHome.LastTimeOfAutoClearUnnecessaryExtraRowRevisions; }
            set { m_InnerTimeHome.LastTimeOfAutoClearUnnecessaryExtraRowRevisions = value; }
        }

        /// <summary>
        /// обновление значений с автоочисткой ревизий дополнительных таблиц
        /// </summary>
        protected void UpdateLastTimeOfAutoClearUnnecessaryExtraRowRevisions()
        {
            LastTimeOfAutoClearUnnecessaryExtraRowRevisions = GetTimeNowForAutoClearUnnecessaryExtraRowRevisions();
        }

    }
}
