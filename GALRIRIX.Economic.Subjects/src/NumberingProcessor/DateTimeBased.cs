/*
 * Placeholder processors whose text comes from the generation time: the full time, the year, or
 * the two-digit year.
 */
using System;

namespace GALRIRIX.Economic.Subjects.NumberingProcessor
{
    public class DateTimeBased : ASimpleSubstringPattern
    {
        #region members and properties

        /// <summary>
        /// Stays DateTime.MinValue until GenerationTime is set, so an unset processor prints year
        /// 1.
        /// </summary>
        protected DateTime m_GenerationTime;

        public override DateTime GenerationTime
        {
            set
            {
                this.m_GenerationTime = value;
            }
        }

        public override string TextToReplace
        {
            get
            {
                // DateTime.ToString uses the current culture's format.
                return this.m_GenerationTime.ToString();
            }
        }
        #endregion

        public DateTimeBased(string pattern)
            : base(pattern)
        { }
    }

    public class Year : DateTimeBased
    {
        public Year()
            : base("%Y%")
        { }

        public override string TextToReplace
        {
            get
            {
                return this.m_GenerationTime.Year.ToString();
            }
        }
    }

    public class ShortYear : DateTimeBased
    {
        public ShortYear()
            : base("%y%")
        { }

        public override string TextToReplace
        {
            // Characters 2 and 3 of the year string: a four-digit year gives its last two digits.
            // A year with fewer than four digits makes Substring throw.
            get { return this.m_GenerationTime.Year.ToString().Substring(2, 2); }
        }
    }
}
