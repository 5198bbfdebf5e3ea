/*
 * Holds two independent numbering counters, one for incoming documents and one for outgoing ones.
 * Each is a NumberingSettings that is created on first read. NumberingSettings also implements
 * NumberingProcessor.INumbers, so DefaultNumbers.Load can seed its counters from it, and Save
 * writes the advanced counters back.
 */
using System;

namespace GALRIRIX.Economic.Subjects.Mock
{
    #region class FullNumberingSettings

    public class FullNumberingSettings : IFullNumberingSettings
    {
        private INumberingSettings _incomingNumberingSettings;

        public INumberingSettings IncomingNumberingSettings
        {
            get
            {
                // Lazy creation means the getter never returns null and repeated reads share one
                // instance.
                if (_incomingNumberingSettings == null)
                {
                    _incomingNumberingSettings = new NumberingSettings();
                }
                return this._incomingNumberingSettings;
            }
        }

        private INumberingSettings _originalNumberingSettings;

        public INumberingSettings OutcomingNumberingSettings
        {
            get
            {
                if (_originalNumberingSettings == null)
                {
                    _originalNumberingSettings = new NumberingSettings();
                }
                return this._originalNumberingSettings;
            }
        }
    }

    #endregion

    #region class NumberingSettings

    public class NumberingSettings : INumberingSettings, NumberingProcessor.INumbers
    {
        #region INumberingSettings Members

        /// <summary>
        /// The default template contains only the global simple-number pattern, the same as
        /// Default.Template.
        /// </summary>
        private string _template = "%NN%";

        public string Template
        {
            get { return _template; }
            set { _template = value; }
        }

        /// <summary>
        /// Both counters start at 1. Because SimpleNumber increments before it emits, the first
        /// generated number is 2 unless the counter is reset.
        /// </summary>
        private int _lastNumber = 1;

        public int LastNumber
        {
            get { return _lastNumber; }
            set { _lastNumber = value; }
        }

        private int _YearlastNumber = 1;

        public int YearLastNumber
        {
            get { return _YearlastNumber; }
            set { _YearlastNumber = value; }
        }

        /// <summary>
        /// MinValue has year 1, so YearBasedNumber sees a year change on first use and restarts its
        /// counter at 1.
        /// </summary>
        private DateTime _lastGenerationTime = DateTime.MinValue;

        public DateTime LastGenerationTime
        {
            get { return _lastGenerationTime; }
            set { _lastGenerationTime = value; }
        }
        #endregion

        public NumberingSettings()
        {
        }

        /// <summary>
        /// Copies every setting from ns through NumberingSettingsUtil.CopyFromTo.
        /// </summary>
        public NumberingSettings(INumberingSettings ns)
        {
            NumberingSettingsUtil.CopyFromTo(ns, this);
        }
    }
    #endregion
}
