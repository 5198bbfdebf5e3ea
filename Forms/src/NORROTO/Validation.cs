/*
 * Checks place-name text. It tests whether a city contains Moscow or Saint Petersburg, and whether
 * a country begins with the Russia stem or equals the abbreviation exactly, ignoring case.
 */
using System.Text.RegularExpressions;

namespace NORROTO
{
    /// <summary>
    /// Проверка значений по условиям
    /// </summary>
    public class Validation
    {
        public static bool IsMoscowOrSaintPeter(string text)
        {
            if (text == null)
                text = string.Empty;
            // Null becomes empty above, so ToUpper cannot throw, and a match anywhere in the text
            // counts.
            return text.ToUpper().Contains("МОСКВА") || text.ToUpper().Contains("САНКТ-ПЕТЕРБУРГ");
        }

        public static bool IsRussia(string country)
        {
            if (country == null)
                country = string.Empty;
            return ValidRegex(@"^Росси", country) || ValidRegex(@"^РФ$", country);
        }

        private static bool ValidRegex(string pattern, string text)
        {
            if (text != string.Empty || text != null)
                if (Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase))
                    return true;
            return false;
        }
    }
}
