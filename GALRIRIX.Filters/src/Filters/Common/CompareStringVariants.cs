using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Common
{
    /// <summary>
    /// Варианты сравнения строк
    /// </summary>
    public enum CompareStringVariants
    {
        /// <summary>
        /// Поиск всех записей, в которых есть вхождения строки
        /// </summary>
        [CompareVariant("содержит значение", "содержит '{0}'", "{0} LIKE {1}", "%{0}%")]
        Like,
        /// <summary>
        /// Поиск всех записей, в которых строка начинается с указанной
        /// </summary>
        [CompareVariant("начинается с", "начинается с '{0}'", "{0} LIKE {1}", "{0}%")]
        StartWith,
        /// <summary>
        /// Поиск всех записей, в которых строка заканчивается заданной
        /// </summary>
        [CompareVariant("заканчивается на", "заканчивается на '{0}'", "{0} LIKE {1}", "%{0}")]
        EndWith,
        /// <summary>
        /// Поиск всех записей, в которых строка равна заданной
        /// </summary>
        [CompareVariant("равно", "равно '{0}'", "{0}={1}", "{0}")]
        Equal
    }
}
