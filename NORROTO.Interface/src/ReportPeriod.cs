/*
 * Defines Russian labels for report period kinds and their subperiods, and converts between labels
 * and date ranges. GetPeriods and GetSubPeriod supply the choices. GetDatesOfReportPeriod turns a
 * kind, a subperiod and a year into start and end dates through one private helper per kind.
 * GetReadablePeriod(DateTime?, DateTime?) goes the other way and builds a label from a date range.
 */
using System;

namespace NORROTO
{
	// ReSharper disable once InconsistentNaming
	public static class ReportPeriod
	{
		// Value

		public const string Empty = "нет";

		/// <summary>
		/// These values also serve as switch labels in GetSubPeriod and GetDatesOfReportPeriod, so
		/// callers must pass exactly these strings.
		/// </summary>
		public const string Year = "Год";
		public const string Nine_month = "9 месяцев";
		public const string Half_year = "Полугодие";
		public const string Quarter = "Квартал";
		public const string Month = "Месяц";
		public const string Ten_day_period = "Декада";
		public const string Day = "Сутки";

		// Subperiod

		public const string Nine_month_First = "первые";
		public const string Nine_month_Last = "последние";

		public const string Half_year_First = "первое";
		public const string Half_year_Second = "второе";

		public const string Quarter_First = "первый";
		public const string Quarter_Second = "второй";
		public const string Quarter_Third = "третий";
		public const string Quarter_Fourth = "четвертый";

		public const string Month_January = "январь";
		public const string Month_February = "февраль";
		public const string Month_March = "март";
		public const string Month_April = "апрель";
		public const string Month_May = "май";
		public const string Month_June = "июнь";
		public const string Month_July = "июль";
		public const string Month_August = "август";
		public const string Month_September = "сентябрь";
		public const string Month_October = "октябрь";
		public const string Month_November = "ноябрь";
		public const string Month_December = "декабрь";

		/// <summary>
		/// Empty comes first, then the kinds from longest to shortest. Empty has no case in
		/// GetDatesOfReportPeriod, so choosing it leaves the dates as they were.
		/// </summary>
		public static string[] GetPeriods()
		{
			return new string[]
			{
				Empty,
				Year, Nine_month, Half_year, Quarter, Month,
				Ten_day_period, Day
			};
		}

		/// <summary>
		/// Only the ten-day and day kinds get a longer label; any other value, including null or an
		/// unknown string, is returned unchanged.
		/// </summary>
		public static string GetReadablePeriod(string type)
		{
			switch (type)
			{
				case Ten_day_period: return "Декада с даты";
				case Day: return "День";
			}
			return type;
		}

		/// <summary>
		/// Возвращает строковое значение периода по датам
		/// </summary>
		/// <param name="startDate">Дата начала периода</param>
		/// <param name="finishDate">Дата окончания периода</param>
		/// <returns></returns>
		public static string GetReadablePeriod(DateTime? startDate, DateTime? finishDate)
		{
			// Both null gives empty text. If only one is null, the equality test below is false
			// and the following .Value read throws InvalidOperationException, so callers pass both
			// dates or neither.
			if (!startDate.HasValue && !finishDate.HasValue) return string.Empty;

			// Equal dates, time parts included, print as a single dd.MM.yyyy date, which is how a
			// Day range from GetDatasForDay reads back.
			if (startDate == finishDate) // если один день - то дата сутки
				return startDate.Value.ToString("dd.MM.yyyy");

			// найдем декаду
			if (startDate.Value.Month == finishDate.Value.Month && finishDate.Value.Day - startDate.Value.Day <= 10)
			{
				// Same month and at most 10 days apart counts as a decade; years are not compared.
				// The decade number comes only from the start day: 1 gives 1, 11 gives 2, any
				// other day gives 3. So 11.03 to 20.03 gives "март 2 декада" followed by the start
				// year.
				var months = ReportPeriod.GetSubPeriod(ReportPeriod.Month);
				return string.Format("{0} {1} декада {2}", months[startDate.Value.Month - 1],
					startDate.Value.Day == 1 ? "1" : startDate.Value.Day == 11 ? "2" : "3", startDate.Value.Year);
			}

			// найдем месяц
			if (startDate.Value.Month == finishDate.Value.Month && finishDate.Value.Day - startDate.Value.Day >= 27)
			{
				// Same month and at least 27 days apart reads as a month. For example, 01.02 to
				// 28.02 is a difference of 27. A same-month span of 11 to 26 days matches none of
				// these checks and ends at the year label.
				var months = ReportPeriod.GetSubPeriod(ReportPeriod.Month);
				return string.Format("{0} {1}", months[startDate.Value.Month - 1], startDate.Value.Year);
			}

			// найдем квартал
			if (finishDate.Value.Month - startDate.Value.Month == 2)
			{
				// From here ranges are classified by month difference alone, ignoring days and
				// years. A difference of 2 is a quarter numbered from the start month (1 gives 1,
				// 4 gives 2, 7 gives 3, anything else 4), so 01.04 to 30.06 gives "2 квартал" and
				// the year.
				return string.Format("{0} квартал {1}",
					startDate.Value.Month == 1 ? "1" : startDate.Value.Month == 4 ? "2" : startDate.Value.Month == 7 ? "3" : "4",
					startDate.Value.Year);
			}

			// найти полугодие
			if (finishDate.Value.Month - startDate.Value.Month == 5)
			{
				// A month difference of 5 is a half-year: start month 1 gives 1, any other start
				// month gives 2.
				return string.Format("{0} полугодие {1}", startDate.Value.Month == 1 ? "1" : "2", startDate.Value.Year);
			}

			// найти 9 месяцев
			if (finishDate.Value.Month - startDate.Value.Month == 8)
			{
				// A month difference of 8 gives the first nine months when starting in January and
				// the last nine otherwise. These capitalised words differ from the lowercase
				// subperiod constants. Any other difference falls through to the year label built
				// from the start year.
				return string.Format("{0} 9 месяцев {1}", startDate.Value.Month == 1 ? "Первые" : "Последние", startDate.Value.Year);
			}

			// год
			return string.Format("{0} год", startDate.Value.Year);
		}

		/// <summary>
		/// Returns the subPeriod labels that GetDatesOfReportPeriod accepts for the given kind.
		/// Year, Ten_day_period, Day and unknown kinds get an empty array, because Year needs no
		/// subperiod and the ten-day and day kinds take a date string instead.
		/// </summary>
		public static string[] GetSubPeriod(string period)
		{
			switch(period)
			{
				case Nine_month: return ReportPeriod.GetSubPeriodForNineMonth();
				case Half_year: return ReportPeriod.GetSubPeriodForHalfYear();
				case Quarter: return ReportPeriod.GetSubPeriodForQuarter();
				case Month: return ReportPeriod.GetSubPeriodForMonth();
			}
			// A new empty array rather than null, so callers can loop over the result without a
			// null check.
			return new string[0];
		}

		private static string[] GetSubPeriodForNineMonth()
		{
			return new string[] { ReportPeriod.Nine_month_First, ReportPeriod.Nine_month_Last };
		}

		private static string[] GetSubPeriodForHalfYear()
		{
			return new string[] { ReportPeriod.Half_year_First, ReportPeriod.Half_year_Second };
		}

		private static string[] GetSubPeriodForQuarter()
		{
			return new string[] 
			{ 
				ReportPeriod.Quarter_First, ReportPeriod.Quarter_Second,
				ReportPeriod.Quarter_Third, ReportPeriod.Quarter_Fourth
			};
		}

		private static string[] GetSubPeriodForMonth()
		{
			// Keep the order January to December: GetReadablePeriod indexes this array with Month
			// - 1, so index 0 must be January.
			return new string[] { ReportPeriod.Month_January, ReportPeriod.Month_February, ReportPeriod.Month_March, 
				ReportPeriod.Month_April, ReportPeriod.Month_May, ReportPeriod.Month_June, ReportPeriod.Month_July,
				ReportPeriod.Month_August, ReportPeriod.Month_September, ReportPeriod.Month_October,
				ReportPeriod.Month_November, ReportPeriod.Month_December };
		}

		/// <summary>
		/// Fills startPeriod and endPeriod by dispatching on the kind. The year-based helpers parse
		/// year with int.Parse, so non-numeric text throws FormatException. The ten-day and day
		/// kinds ignore the year and read a date from subPeriod instead.
		/// </summary>
		public static void GetDatesOfReportPeriod(string period, string subPeriod, string year, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			// A missing year clears both dates and skips the dispatch. This applies even to the
			// ten-day and day kinds, which otherwise never use the year.
			if (string.IsNullOrEmpty(year))
			{
				startPeriod = endPeriod = endPeriod = null;
				return;
			}

			// An unknown kind, or an unknown subPeriod inside a helper, leaves both ref values
			// exactly as the caller passed them in.
			switch (period)
			{
				case Year: GetDatesForYear(year, ref startPeriod, ref endPeriod); break;
				case Nine_month: GetDatesForNineMonth(subPeriod, year, ref startPeriod, ref endPeriod); break;
				case Half_year: GetDatesForHalfYear(subPeriod, year, ref startPeriod, ref endPeriod); break;
				case Quarter: GetDatesForQuarter(subPeriod, year, ref startPeriod, ref endPeriod); break;
				case Month: GetDatesForMonth(subPeriod, year, ref startPeriod, ref endPeriod); break;
				case Ten_day_period: GetDatasForTenDayPeriod(subPeriod, ref startPeriod, ref endPeriod); break;
				case Day: GetDatasForDay(subPeriod, ref startPeriod, ref endPeriod); break;
			}
		}

		private static void GetDatesForYear(string year, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			// All dates here and in the other helpers are built at midnight, so the end value is
			// the start of its last day.
			startPeriod = new DateTime(int.Parse(year), 1, 1);
			endPeriod = new DateTime(int.Parse(year), 12, 31);
		}

		private static void GetDatesForNineMonth(string subPeriod, string syear, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			// The first nine months run from January to September and the last nine from April to
			// December, so the two overlap from April to September.
			var year = int.Parse(syear);
			switch(subPeriod)
			{
				case ReportPeriod.Nine_month_First:
					startPeriod = new DateTime(year, 1, 1);
					endPeriod = new DateTime(year, 9, DateTime.DaysInMonth(year, 9));
					break;
				case ReportPeriod.Nine_month_Last:
					startPeriod = new DateTime(year, 4, 1);
					endPeriod = new DateTime(year, 12, DateTime.DaysInMonth(year, 12));
					break;
			}
		}

		private static void GetDatesForHalfYear(string subPeriod, string syear, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			var year = int.Parse(syear);
			switch (subPeriod)
			{
				case ReportPeriod.Half_year_First:
					startPeriod = new DateTime(year, 1, 1);
					endPeriod = new DateTime(year, 6, DateTime.DaysInMonth(year, 6));
					break;
				case ReportPeriod.Half_year_Second:
					startPeriod = new DateTime(year, 7, 1);
					endPeriod = new DateTime(year, 12, DateTime.DaysInMonth(year, 12));
					break;
			}
		}

		private static void GetDatesForQuarter(string subPeriod, string syear, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			// Each quarter runs from the first day of its first month to the last day of its third
			// month. For example, the second quarter is 1 April to 30 June.
			var year = int.Parse(syear);
			switch (subPeriod)
			{
				case ReportPeriod.Quarter_First:
					startPeriod = new DateTime(year, 1, 1);
					endPeriod = new DateTime(year, 3, DateTime.DaysInMonth(year, 3));
					break;
				case ReportPeriod.Quarter_Second:
					startPeriod = new DateTime(year, 4, 1);
					endPeriod = new DateTime(year, 6, DateTime.DaysInMonth(year, 6));
					break;
				case ReportPeriod.Quarter_Third:
					startPeriod = new DateTime(year, 7, 1);
					endPeriod = new DateTime(year, 9, DateTime.DaysInMonth(year, 9));
					break;
				case ReportPeriod.Quarter_Fourth:
					startPeriod = new DateTime(year, 10, 1);
					endPeriod = new DateTime(year, 12, DateTime.DaysInMonth(year, 12));
					break;
			}
		}

		private static void GetDatesForMonth(string subPeriod, string syear, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			var year = int.Parse(syear);
			switch (subPeriod)
			{
				case ReportPeriod.Month_January:
					startPeriod = new DateTime(year, 1, 1);
					endPeriod = new DateTime(year, 1, DateTime.DaysInMonth(year, 1));
					break;
				case ReportPeriod.Month_February:
					// DaysInMonth moves February's end to the 29th in leap years, for example
					// 29.02 for year 2024 and 28.02 for 2023.
					startPeriod = new DateTime(year, 2, 1);
					endPeriod = new DateTime(year, 2, DateTime.DaysInMonth(year, 2));
					break;
				case ReportPeriod.Month_March:
					startPeriod = new DateTime(year, 3, 1);
					endPeriod = new DateTime(year, 3, DateTime.DaysInMonth(year, 3));
					break;
				case ReportPeriod.Month_April:
					startPeriod = new DateTime(year, 4, 1);
					endPeriod = new DateTime(year, 4, DateTime.DaysInMonth(year, 4));
					break;
				case ReportPeriod.Month_May:
					startPeriod = new DateTime(year, 5, 1);
					endPeriod = new DateTime(year, 5, DateTime.DaysInMonth(year, 5));
					break;
				case ReportPeriod.Month_June:
					startPeriod = new DateTime(year, 6, 1);
					endPeriod = new DateTime(year, 6, DateTime.DaysInMonth(year, 6));
					break;
				case ReportPeriod.Month_July:
					startPeriod = new DateTime(year, 7, 1);
					endPeriod = new DateTime(year, 7, DateTime.DaysInMonth(year, 7));
					break;
				case ReportPeriod.Month_August:
					startPeriod = new DateTime(year, 8, 1);
					endPeriod = new DateTime(year, 8, DateTime.DaysInMonth(year, 8));
					break;
				case ReportPeriod.Month_September:
					startPeriod = new DateTime(year, 9, 1);
					endPeriod = new DateTime(year, 9, DateTime.DaysInMonth(year, 9));
					break;
				case ReportPeriod.Month_October:
					startPeriod = new DateTime(year, 10, 1);
					endPeriod = new DateTime(year, 10, DateTime.DaysInMonth(year, 10));
					break;
				case ReportPeriod.Month_November:
					startPeriod = new DateTime(year, 11, 1);
					endPeriod = new DateTime(year, 11, DateTime.DaysInMonth(year, 11));
					break;
				case ReportPeriod.Month_December:
					startPeriod = new DateTime(year, 12, 1);
					endPeriod = new DateTime(year, 12, DateTime.DaysInMonth(year, 12));
					break;
			}
		}

		private static void GetDatasForTenDayPeriod(string subPeriod, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			// An empty subPeriod clears both dates instead of letting DateTime.Parse throw.
			if (string.IsNullOrEmpty(subPeriod))
			{
				startPeriod = endPeriod = endPeriod = null;
				return;
			}
			// subPeriod holds the decade's first date as text, and DateTime.Parse reads it with
			// the current culture. For a start day over 20, the code adds days-in-month minus day:
			// 21.02 in a non-leap year adds 28 - 21 = 7 and ends on 28.02. A start on 11.03 adds 9
			// and ends on 20.03.
			startPeriod = DateTime.Parse(subPeriod);
			// The decade ends 9 days after its start (01.03 - 10.03), the third at the month's end.
			endPeriod = startPeriod.Value.Day > 20 ? startPeriod.Value.AddDays(DateTime.DaysInMonth(startPeriod.Value.Year, startPeriod.Value.Month) - startPeriod.Value.Day) : startPeriod.Value.AddDays(9);
		}

		private static void GetDatasForDay(string subPeriod, ref DateTime? startPeriod, ref DateTime? endPeriod)
		{
			if(string.IsNullOrEmpty(subPeriod))
			{
				startPeriod = endPeriod = endPeriod = null;
				return;
			}
			// A day is one parsed date used as both start and end, so GetReadablePeriod prints it
			// back as that single date.
			startPeriod = endPeriod = DateTime.Parse(subPeriod);
		}
	}
}
