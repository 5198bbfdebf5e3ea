/*
 * Pairs a display title with a format string; ToString returns the title so a list control shows
 * it.
 */
namespace NORROTO
{
    using System;

    [Serializable]
    public class FormatVariant
    {
        public string Title { get; set; }
        public string Format { get; set; }

        #region constructors
        /// <summary>
        /// Leaves Title and Format null until they are set.
        /// </summary>
        public FormatVariant()
        {
        }

        public FormatVariant(string title, string format)
        {
            this.Title = title;
            this.Format = format;
        }
        #endregion

        #region methods
        /// <summary>
        /// Подпись
        /// </summary>
        /// <returns>Подпись</returns>
        public override string ToString()
        {
            return this.Title;
        }
        #endregion
    }
}
