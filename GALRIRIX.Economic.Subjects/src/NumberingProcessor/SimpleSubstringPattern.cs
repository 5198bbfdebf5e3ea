/*
 * Placeholder processors whose replacement text is set from outside: the base class with settable
 * text, plus the channel placeholder and the province placeholder.
 */
namespace GALRIRIX.Economic.Subjects.NumberingProcessor
{
    public class SimpleSubstringPattern : ASimpleSubstringPattern
    {
        #region members and properties

        /// <summary>
        /// Empty by default, so an unset placeholder is removed from the template.
        /// </summary>
        protected string m_TextToReplace = "";

        public override string TextToReplace
        {
            get { return this.m_TextToReplace; }
        }
        #endregion

        public SimpleSubstringPattern(string pattern)
            : base(pattern)
        { }
    }

    public class DispatchChannel : SimpleSubstringPattern
    {
        #region definitions

        public const string PrefixPost = "К";
        public const string PrefixFax = "ФК";
        #endregion

        /// <summary>
        /// Replaces "%s%" with whatever ChannelTxt last set.
        /// </summary>
        public DispatchChannel()
            : base("%s%")
        { }

        #region members and properties

        /// <summary>
        /// Write-only. Assign it before processing.
        /// </summary>
        public string ChannelTxt
        {
            set { this.m_TextToReplace = value; }
        }
        #endregion
    }

    public class Province : SimpleSubstringPattern
    {
        /// <summary>
        /// Replaces "%r%" with whatever ProvinceTxt last set.
        /// </summary>
        public Province()
            : base("%r%")
        { }

        #region members and properties

        public string ProvinceTxt
        {
            set { this.m_TextToReplace = value; }
        }
        #endregion
    }
}
