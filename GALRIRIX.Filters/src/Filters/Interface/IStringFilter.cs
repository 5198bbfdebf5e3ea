using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Фильтр для строковых значений
	/// </summary>
	public interface IStringFilter
	{
		/// <summary>
		/// Тип сравнения значений данных
		/// </summary>
		CompareStringVariants CompareStringVariant { get; set; }
		/// <summary>
		/// Значение, с помощью которого происходит фильтрация
		/// </summary>
		string ValueToCompareWith { get; set; }
	}
}
