namespace NORROTO
{
    /// <summary>
    /// Объект, который может входить в группу.
    /// </summary>
    public interface IFolderable
    {
        /// <summary>
        /// Является ли объект пользовательской группой.
        /// </summary>
        bool isUserGroup { get; }

        /// <summary>
        /// Глобальное имя.
        /// </summary>
        string GlobalName { get; }

        /// <summary>
        /// ИНН.
        /// </summary>
        string INN { get; set; }

        /// <summary>
        /// КПП.
        /// </summary>
        string KPP { get; set; }

        /// <summary>
        /// ОГРН.
        /// </summary>
        string OGRN { get; set; }
    }
}
