using System.Data.SqlClient;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
    /// <summary>
    /// Фильтр для специального поля записи в таблице фильтруемых данных
    /// </summary>
    public interface ICustomFieldFilter
    {
        /// <summary>
        /// Тип сравнения значений данных
        /// </summary>
        CompareStringVariants CompareStringVariant { get; set; }
        /// <summary>
        /// Значение, с помощью которого происходит фильтрация
        /// </summary>
        string ValueToCompareWith { get; set; }
        /// <summary>
        /// Код значения фильтра
        /// </summary>
        CloneableSQLType CustomFieldId { get; set; }
        /// <summary>
        /// Ярлык значения фильтра
        /// </summary>
        string Title { get; set; }
    }
}
