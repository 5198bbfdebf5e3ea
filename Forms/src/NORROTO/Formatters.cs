/*
 * Supplies three custom formatters, each with a shared static instance that callers pass as the
 * IFormatProvider. When asked for ICustomFormatter, each returns itself, which makes composite
 * formatting send every argument to its Format method. Format blanks out DateTime.MinValue and
 * zero decimals and strips leading zeros from numbers. In all three, formatString is ignored.
 */
using System;
using GALRIRIX.Common;

namespace NORROTO
{
    class DateFormatProvider : IFormatProvider, ICustomFormatter
    {
        public static DateFormatProvider Instance = new DateFormatProvider();

        public object GetFormat(Type argType)
        {
            // Returning null for any other requested type lets the runtime fall back to its
            // default formatting.
            if (argType != typeof(ICustomFormatter))
                return null;

            return this;
        }

        public string Format(string formatString, object argToBeFormatted, IFormatProvider provider)
        {
            if (argToBeFormatted is IFormattable && argToBeFormatted is DateTime)
            {
                var val = (DateTime) argToBeFormatted;
                return val == DateTime.MinValue ? string.Empty : StringUtil.FormatDate(val);
            }

            return argToBeFormatted.ToString();
        }
    }

    class MoneyFormatProvider : IFormatProvider, ICustomFormatter
    {
        public static MoneyFormatProvider Instance = new MoneyFormatProvider();

        public object GetFormat(Type argType)
        {
            if (argType != typeof(ICustomFormatter))
                return null;

            return this;
        }

        public string Format(string formatString, object argToBeFormatted, IFormatProvider provider)
        {
            if (argToBeFormatted is IFormattable && argToBeFormatted is decimal)
            {
                var val = (decimal)argToBeFormatted;
                // Example: 1234.5m gives "1,234.50" using the current culture's separators, and 0m
                // gives an empty string.
                return val == 0 ? String.Empty : val.ToString("#,##0.00");
            }

            return argToBeFormatted.ToString();
     }
    }

    class NumberFormatProvider : IFormatProvider, ICustomFormatter
    {
        public static NumberFormatProvider Instance = new NumberFormatProvider();

        public object GetFormat(Type argType)
        {
            if (argType != typeof(ICustomFormatter))
                return null;

            return this;
        }

        public string Format(string formatString, object argToBeFormatted, IFormatProvider provider)
        {
            // Example: "007" becomes "7", while a value of 0 becomes an empty string because every
            // character is trimmed.
            return argToBeFormatted.ToString().TrimStart(new char[] { '0' });
        }
    }
}
