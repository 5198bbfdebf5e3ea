/*
 * Checks that a ten-day period starting on the 1st, 11th or 21st ends on the 10th, the 20th or the
 * last day of the month (30.04 for April). It also checks that the period reads back as month,
 * decade number and year. The culture is switched to ru-RU for the month names and restored
 * afterwards.
 */
using System;
using System.Globalization;
using System.Threading;
using NORROTO;
using Xunit;

namespace Tests.Data
{
    public class ReportPeriodTests
    {
        [Theory]
        [InlineData("01.03.2025", "10.03.2025", "март 1 декада 2025")]
        [InlineData("11.03.2025", "20.03.2025", "март 2 декада 2025")]
        [InlineData("21.04.2025", "30.04.2025", "апрель 3 декада 2025")]
        public void ATenDayPeriodEndsWithItsDecade(string start, string end, string readable)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                DateTime? from = null, to = null;
                ReportPeriod.GetDatesOfReportPeriod(ReportPeriod.Ten_day_period, start, "2025", ref from, ref to);

                Assert.Equal(DateTime.Parse(end), to);
                Assert.Equal(readable, ReportPeriod.GetReadablePeriod(from, to));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
