/*
 * Date comparisons a filter can offer; each member's CompareVariant attribute gives a label, a
 * description template and an SQL condition template whose {0} is the column.
 */
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Common
{
	/// <summary>
	/// Варианты сравнения дат
	/// </summary>
	public enum CompareDateVariants
	{
		[CompareVariant("точная дата", "равно {0}", "{0} = {1}")] Equal,
		[CompareVariant("позже или равно определенной дате", "позже или равно {0}", "{0} >= {1}")] MoreEqual,
		[CompareVariant("раньше или равно определенной дате", "раньше или равно {0}", "{0} <= {1}")] LessEqual,
		/// <summary>
		/// Interval is the one date variant whose condition needs three slots: column, lower bound,
		/// upper bound.
		/// </summary>
		[CompareVariant("в интервале дат", "в интервале между {0} и {1}", "({0} BETWEEN {1} AND {2})")] Interval
	}
}
