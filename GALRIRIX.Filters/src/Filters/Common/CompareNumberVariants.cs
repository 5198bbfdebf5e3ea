/*
 * Number comparisons a filter can offer; each CompareVariant attribute holds a label, a
 * description template for the value and an SQL condition template whose {0} is the column.
 */
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Common
{
	/// <summary>
	/// Варианты сравнения чисел
	/// </summary>
	public enum CompareNumberVariants
	{
		[CompareVariant("равно", "равно {0}", "{0} = {1}")] Equal,
		[CompareVariant("больше", "больше {0}", "{0} > {1}")] More,
		[CompareVariant("больше или равно", "больше или равно {0}", "{0} >= {1}")] MoreOrEqual,
		[CompareVariant("меньше", "меньше {0}", "{0} < {1}")] Less,
		[CompareVariant("меньше или равно", "меньше или равно {0}", "{0} <= {1}")] LessOrEqual,
		/// <summary>
		/// Interval's condition takes three slots, column plus two bounds; every other variant
		/// takes two.
		/// </summary>
		[CompareVariant("в интервале", "в интервале между {0} и {1}", "({0} BETWEEN {1} AND {2})")] Interval,
		[CompareVariant("не равно", "не равно {0}", "{0} <> {1}")] NotEqual
	}
}
