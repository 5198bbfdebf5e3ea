namespace NORROTO
{

    /// <summary>
    /// Константы для шаблона генерации Списка сертификатов
    /// </summary>
    public class ConstForListCertificate
    {
        /// <summary>
        /// Размер шрифта Win forms
        /// </summary>
        public const float FontSizeWinFormsLine1 = 8.25f;

        /// <summary>
        /// Размер шрифта Win forms
        /// </summary>
        public const float FontSizeWinFormsLine2 = 6.75f;

        /// <summary>
        /// Размер шрифта WPF
        /// </summary>
        public const float FontSizeWPF1 = 11f;

        /// <summary>
        /// Размер шрифта WPF
        /// </summary>
        public const float FontSizeWPF2 = 9f;

        /// <summary>
        /// Координата X
        /// </summary>
        public const int LocationXLine1 = 7;

        /// <summary>
        /// Координата Y
        /// </summary>
        public const int LocationYLine1 = 7;

        /// <summary>
        /// Координата Z
        /// </summary>
        public const int LocationZLine1 = 7;
    }
}
