/*
 * Contract for a date filter: a comparison variant, two dates, and an IsCurrent flag paired with
 * each date.
 */
using System;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Typed filter for date-time values
	/// </summary>
	public interface IDateTimeFilter
	{
		CompareDateVariants CompareDateVariant { get; set; }
		DateTime Date1 { get; set; }
		DateTime Date2 { get; set; }
		bool Date1IsCurrent { get; set; }
		bool Date2IsCurrent { get; set; }
	}
}
