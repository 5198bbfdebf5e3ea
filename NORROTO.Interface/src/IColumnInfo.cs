using System;

namespace NORROTO
{
    /// <summary>
    /// Описывает состояние колонки.
    /// </summary>
    public interface IColumnInfo
    {
        /// <summary>
        /// Получить или установить имя колонки.
        /// </summary>
        String FieldName { get; set; }

        /// <summary>
        /// Получить или установить заголовок колонки.
        /// </summary>
        String Title { get; set; }

        /// <summary>
        /// Получить или установить длину колонки.
        /// </summary>
        Int32 Width { get; set; }

        /// <summary>
        /// Получить или установить видимость колонки.
        /// </summary>
        Boolean Visible { get; set; }

        /// <summary>
        /// Получить или установить индекс отображения.
        /// </summary>
        Int32 VisibleIndex { get; set; }
    }
}
