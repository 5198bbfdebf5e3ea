namespace NORROTO
{
    /// <summary>
    /// Тип грида по умолчание
    /// </summary>
    enum GridStyleEnum
    {
        /// <summary>
        /// отображение разделяющих линий у элементов
        /// </summary>
        GridSheet,
        /// <summary>
        /// цветной грид
        /// </summary>
        GridColoured,
        /// <summary>
        /// Плоский стиль
        /// </summary>
        None,
        /// <summary>
        /// Стиль, принятый по умолчанию
        /// </summary>
        Default
    }
}
