/*
 * Counter-based placeholder processors and their assembly into Default. SimpleNumber increments on
 * every substitution. YearBasedNumber restarts at 1 when the generation year differs from the
 * previous one. DefaultNumbers pairs one of each: Load copies stored counters in from an INumbers,
 * the template is processed, and Save writes back only the counters that were used. Default wires
 * the year, channel, province and two counter pairs into one Complex, sets all of them to the
 * current time, and falls back to "%NN%" for an empty template.
 */
using System;

namespace GALRIRIX.Economic.Subjects.NumberingProcessor
{
    public class SimpleNumber : ASimpleSubstringPattern
    {
        #region members and properties

        /// <summary>
        /// Becomes true once a number has been emitted and is never reset, which tells
        /// DefaultNumbers.Save whether to persist it.
        /// </summary>
        private bool m_Changed = false;

        public bool Changed
        {
            get { return this.m_Changed; }
        }

        public int Number
        {
            get;
            set;
        }

        public override string TextToReplace
        {
            get
            {
                // Reading the property has side effects: it advances the counter and marks it
                // changed. Read it only when substituting.
                this.BuildNextNumber();
                string res = this.Number.ToString();
                this.m_Changed = true;
                return res;
            }
        }
        #endregion

        protected virtual void BuildNextNumber()
        {
            // The stored number is the last one issued. With LastNumber 7 loaded, the next
            // substitution emits 8.
            this.Number += 1;
        }

        public SimpleNumber(string pattern)
            : base(pattern)
        {
            // Starts at 1 until Load overwrites it.
            this.Number = 1;
        }
    }

    public class DateBasedNumber : SimpleNumber
    {
        #region members and properties

        protected DateTime m_GenerationTime;

        public DateTime PreviousGenerationTime
        {
            get;
            set;
        }

        public override DateTime GenerationTime
        {
            set { this.m_GenerationTime = value; }
        }
        #endregion

        public DateBasedNumber(string pattern)
            : base(pattern)
        { }
    }

    public class YearBasedNumber : DateBasedNumber
    {
        #region constructor

        public YearBasedNumber(string pattern)
            : base(pattern)
        { }
        #endregion

        #region protected functions

        protected override void BuildNextNumber()
        {
            // Only the year is compared. With YearLastNumber 7 loaded, a generation in the same
            // year as the previous one gives 8, and one in any other year gives 1.
            if (this.PreviousGenerationTime.Year != this.m_GenerationTime.Year)
            {
                this.Number = 1;
                return;
            }
            // Note that PreviousGenerationTime is not updated here, so repeated substitutions in
            // one run compare against the loaded time.
            this.Number += 1;
        }
        #endregion
    }

    public class DefaultNumbers
    {
        public SimpleNumber SimpleNumberProcessor;
        public YearBasedNumber YearBasedNumberProcessor;

        #region members and properties

        /// <summary>
        /// True if either counter emitted a number.
        /// </summary>
        public bool Changed
        {
            get 
            {
                return SimpleNumberProcessor.Changed || YearBasedNumberProcessor.Changed; 
            }
        }
        #endregion

        public DefaultNumbers(string simple_pattern, string year_based_pattern)
        {
            SimpleNumberProcessor = new SimpleNumber(simple_pattern);

            YearBasedNumberProcessor = new YearBasedNumber(year_based_pattern);
        }

        /// <summary>
        /// Must run before processing, or the counters start from their default of 1 and the year
        /// processor compares against MinValue.
        /// </summary>
        public void Load(NumberingProcessor.INumbers n)
        {
            SimpleNumberProcessor.Number = n.LastNumber;
            YearBasedNumberProcessor.Number = n.YearLastNumber;
            YearBasedNumberProcessor.PreviousGenerationTime = n.LastGenerationTime;
        }

        /// <summary>
        /// GenerationTime should be the time used for processing (for example
        /// Default.GeneratingTime), so the next year comparison uses it.
        /// </summary>
        public void Save(NumberingProcessor.INumbers n, DateTime GenerationTime)
        {
            if (SimpleNumberProcessor.Changed)
            {
                n.LastNumber = SimpleNumberProcessor.Number;

            }
            // The stored time moves only when the year-based counter was used. A template with
            // only the simple pattern leaves it alone.
            if (YearBasedNumberProcessor.Changed)
            {
                n.YearLastNumber = YearBasedNumberProcessor.Number;
                n.LastGenerationTime = GenerationTime;
            }
        }
    }

    public class Default : Complex
    {
        #region definitions

        /// <summary>
        /// The fallback template when the caller passes null or empty.
        /// </summary>
        public const string Template = "%NN%";
        #endregion

        #region Provessors

        public Year YearProcessor = new Year();
        public ShortYear ShortYearProcessor = new ShortYear();
        public DispatchChannel DispatchChannelProcessor = new DispatchChannel();
        public Province ProvinceProcessor = new Province();
        /// <summary>
        /// The two pairs use distinct placeholders, so a template can include contragent and global
        /// counters side by side.
        /// </summary>
        public DefaultNumbers ContragentNumbers = new DefaultNumbers("%ng%", "%ny%");
        public DefaultNumbers GlobalNumbers = new DefaultNumbers("%NN%", "%NY%");
        #endregion

        #region members and properties

        private DateTime m_GeneratingTime;
        #endregion

        #region constructor

        public Default()
        {
            // This order is the order of substitution in Complex.Process.
            this.m_Processors = new ITemplated[] 
            { 
                this.YearProcessor,
                this.ShortYearProcessor,
                this.DispatchChannelProcessor,
                this.ProvinceProcessor,
                this.ContragentNumbers.SimpleNumberProcessor,
                this.ContragentNumbers.YearBasedNumberProcessor, 
                this.GlobalNumbers.SimpleNumberProcessor,
                this.GlobalNumbers.YearBasedNumberProcessor
            };
            // Set after m_Processors is assigned, because the base setter iterates the processors.
            // Callers may set it again before processing.
            this.GenerationTime = DateTime.Now;
        }
        #endregion

        public override bool Process(ref string templated_number)
        {
            // A null or empty template becomes "%NN%", so the global simple counter is always
            // applied.
            if (String.IsNullOrEmpty(templated_number))
            {
                templated_number = Default.Template;
            }
            return base.Process(ref templated_number);
        }

        public override DateTime GenerationTime
        {
            set
            {
                this.m_GeneratingTime = value;
                base.GenerationTime = value;
            }
        }

        /// <summary>
        /// Exposes the time last pushed to the processors, for passing to DefaultNumbers.Save.
        /// </summary>
        public DateTime GeneratingTime
        {
            get { return this.m_GeneratingTime; }
        }
    }
}
