using System;
using System.Globalization;
using System.Text;

namespace GALRIRIX.Common
{
	/// <summary>
	/// Разбор и форматирование чисел, дат и сумм в текущей культуре; строковые функции Mid/Left/Right
	/// считают позиции с 1, как в VB.
	/// </summary>
	public sealed class StringUtil
	{
		private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy" };

		private StringUtil() {}

		public static int ParseInt(string s)
		{
			return int.Parse(s.Trim(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
		}

		public static string FormatInt(int val)
		{
			return val.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Пустая строка даёт DateTime.MinValue ("нет даты").
		/// </summary>
		public static DateTime ParseDate(string s)
		{
			return ParseDate(s, true);
		}

		/// <summary>
		/// Принимает ДД.ММ.ГГГГ и ДД.ММ.ГГ, затем формат текущей культуры; иначе FormatException.
		/// С allowEmpty пустая строка даёт DateTime.MinValue.
		/// </summary>
		public static DateTime ParseDate(string s, bool allowEmpty)
		{
			string text = s == null ? string.Empty : s.Trim();
			if (text.Length == 0)
			{
				if (allowEmpty)
					return DateTime.MinValue;
				throw new FormatException("Дата не задана");
			}
			DateTime dt;
			if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return dt;
			return DateTime.Parse(text, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// DateTime.MinValue ("нет даты") даёт пустую строку.
		/// </summary>
		public static string FormatDate(DateTime val)
		{
			return val == DateTime.MinValue ? string.Empty : val.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
		}

		public static decimal ParseCurrency(string s)
		{
			return decimal.Parse(s.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture);
		}

		public static string FormatCurrency(decimal val)
		{
			return val.ToString("N2", CultureInfo.CurrentCulture);
		}

		public static string FormatCurrency(double val)
		{
			return FormatCurrency((decimal)val);
		}

		/// <summary>
		/// "12,5%" или "12.5" дают 12,5.
		/// </summary>
		public static decimal ParsePercent(string s)
		{
			return decimal.Parse(s.Trim().TrimEnd('%').Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
		}

		public static bool IsNumeric(string s)
		{
			double d;
			return s != null && double.TryParse(s.Trim(), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out d);
		}

		public static bool IsCurrency(string s)
		{
			decimal d;
			return s != null && decimal.TryParse(s.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out d);
		}

		public static bool IsDate(string s)
		{
			if (s == null || s.Trim().Length == 0)
				return false;
			DateTime dt;
			return DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
				|| DateTime.TryParse(s.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out dt);
		}

		/// <summary>
		/// Подстрока с позиции start (с 1) до конца.
		/// </summary>
		public static string Mid(string s, int start)
		{
			return start > s.Length ? string.Empty : s.Substring(start - 1);
		}

		/// <summary>
		/// Подстрока длиной не более length с позиции start (с 1).
		/// </summary>
		public static string Mid(string s, int start, int length)
		{
			if (start > s.Length)
				return string.Empty;
			return s.Substring(start - 1, Math.Min(length, s.Length - start + 1));
		}

		public static string Left(string s, int length)
		{
			return length >= s.Length ? s : s.Substring(0, length);
		}

		public static string Right(string s, int length)
		{
			return length >= s.Length ? s : s.Substring(s.Length - length);
		}

		public static string DeleteCharsFromString(string s, char[] chars)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (Array.IndexOf(chars, c) < 0)
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Сводит повторы символа ch к одному: "a\\\\b" даёт "a\\b".
		/// </summary>
		public static string DeleteDoubleCharFromString(string s, char ch)
		{
			string doubled = new string(ch, 2);
			string single = new string(ch, 1);
			while (s.IndexOf(doubled) >= 0)
				s = s.Replace(doubled, single);
			return s;
		}
	}
}
