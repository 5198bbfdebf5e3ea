/*
 * Maps the one-letter codes for what to do when an attachment file name already exists to display
 * phrases and back, so settings store the code while the user picks a phrase. GetReadable and
 * GetVariant undo each other on the three known values. PossibleVariants builds its list through
 * GetReadable, so the offered phrases always match what GetVariant accepts.
 */
namespace NORROTO.NHiber
{
    public class CoincidenceFileNameVariants
    {
        #region fields
        public const string None = "n";
        public const string Rename = "r";
        public const string Overwrite = "o";
        #endregion

        #region methods
        /// <summary>
        /// Возвращает читабельное значение для строчного
        /// </summary>
        /// <param name="value">Строчное значение</param>
        /// <returns>Читабельное значение</returns>
        public static string GetReadable(string value)
        {
            // A C# string switch sends null and unknown codes to default, so they give an empty
            // string, not an exception.
            switch (value)
            {
                case CoincidenceFileNameVariants.None:
                    return "ничего не делать";
                case CoincidenceFileNameVariants.Rename:
                    return "переименовать";
                case CoincidenceFileNameVariants.Overwrite:
                    return "заменить";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Возвращает строчное значение для читабельного
        /// </summary>
        /// <param name="readable">Читабельное значение</param>
        /// <returns>Строчное значение</returns>
        public static string GetVariant(string readable)
        {
            // Matching is exact and case-sensitive. Any other text, such as a phrase with a
            // trailing space, returns an empty string.
            switch (readable)
            {
                case "ничего не делать":
                    return CoincidenceFileNameVariants.None;
                case "переименовать":
                    return CoincidenceFileNameVariants.Rename;
                case "заменить":
                    return CoincidenceFileNameVariants.Overwrite;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Возвращает варианты на случай присутствия файла
        /// </summary>
        /// <returns>Возвращает варианты на случай присутствия файла</returns>
        public static string[] PossibleVariants()
        {
            // Order is None, Rename, Overwrite.
            return new[] { 
                CoincidenceFileNameVariants.GetReadable(CoincidenceFileNameVariants.None),
                CoincidenceFileNameVariants.GetReadable(CoincidenceFileNameVariants.Rename),
                CoincidenceFileNameVariants.GetReadable(CoincidenceFileNameVariants.Overwrite)
            };
        }
        #endregion
    }
}
