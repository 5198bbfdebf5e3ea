namespace NORROTO
{
    /// <summary>
    /// Запись в кладр.
    /// </summary>
    public interface IKLADRBase
    {
        /// <summary>
        /// Код.
        /// </summary>
        long Id { get; set; }

        /// <summary>
        /// Имя записи.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Сокращенное наименование.
        /// </summary>
        string ShortName { get; set; }

        /// <summary>
        /// Код записи.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Индекс.
        /// </summary>
        string Index { get; set; }

        /// <summary>
        /// Название записи для формирования списка.
        /// </summary>
        string NameForList { get; }
    }
}
