/*
 * Describes one field that can name an attachment subfolder: its raw key, a type code and the
 * format variants offered for it. Title is looked up from the key on every read, and ToString
 * returns it so lists show the readable name.
 */
namespace NORROTO
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class FieldFolderName
    {
        #region fields
        /// <summary>
        /// Codes meant for Type; the Type setter takes any string and does not check it against
        /// them.
        /// </summary>
        public const string TypeValue = "v";
        public const string TypeText = "t";
        #endregion

        #region props
        public string Field { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Варианты формата
        /// </summary>
        public IList<FormatVariant> FormatVariants { get; set; }
        /// <summary>
        /// Определяет, названием поля
        /// </summary>
        public string Title
        {
            get { return FieldsFolderNameLetter.GetReadableField(this.Field); }
        }
        #endregion

        #region constructors
        public FieldFolderName(string field)
        {
            this.Field = field;
            // Starts with an empty list, so FormatVariants is not null unless a caller assigns
            // null.
            this.FormatVariants = new List<FormatVariant>();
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
