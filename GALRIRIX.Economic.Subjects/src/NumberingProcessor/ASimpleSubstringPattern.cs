/*
 * The base for processors that replace one fixed placeholder in a number template with computed
 * text. Subclasses supply the text and may use the generation time.
 */
using System;

namespace GALRIRIX.Economic.Subjects.NumberingProcessor
{
    public abstract class ASimpleSubstringPattern : ITemplated
    {
        #region members and properties

        private string SubstringPattern;

        public abstract string TextToReplace
        {
            get;
        }

        public virtual DateTime GenerationTime
        {
            // By default the time is ignored. Only time- or date-aware subclasses store it.
            set { }
        }
        #endregion

        public ASimpleSubstringPattern(string pattern)
        {
            this.SubstringPattern = pattern;
        }

        #region public functions

        public bool Process(ref string templated_number)
        {
            // When the placeholder is absent, the template is left untouched and TextToReplace is
            // never read. For SimpleNumber this matters, because reading the text advances the
            // counter.
            if (!templated_number.Contains(this.SubstringPattern))
            {
                return false;
            }
            // TextToReplace is evaluated once, so every occurrence gets the same text. For example
            // "%NN%-%NN%" with counter 5 becomes "6-6".
            templated_number =
                templated_number.Replace(this.SubstringPattern, this.TextToReplace);
            return true;
        }
        #endregion
    }
}
