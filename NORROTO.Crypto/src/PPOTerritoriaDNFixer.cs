/*
 * Turns a comma-separated distinguished name into a normalized string that names each known
 * attribute by its dotted OID. NormalizeIssuerName splits the text on commas outside double quotes
 * and splits each part at its first '='. It looks the trimmed name up in a fixer table that is
 * built on first access and then cached, and each fixer rewrites the value and puts the OID in
 * front. Parts with unknown names are dropped, and the rest are joined with ", ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;

namespace NORROTO {
  public class PPOTerritoriaDNFixer {
    #region static members
    private static Dictionary<string, Func<string, string>> _ValueFixersByNames;
    #endregion
    #region static methods
    /// <summary>
    /// Splits only at commas outside double quotes. At each comma it counts the quotes since the
    /// last cut; an odd count means the comma is quoted, so the search moves on without resetting
    /// the count. For O="A, B",C=RU the first comma sees one quote and is skipped, and the second
    /// sees two and yields O="A, B". The tail is always yielded, so empty input gives one empty
    /// string.
    /// </summary>
    private static IEnumerable<string> ParseCommaSeparatedvalues(string txt) {
      var i = 0;
      var j = 0;
      var v = 0;
      var k = txt.IndexOf(',', i);
      while (-1 != k) {
        for (var l = j; l < k; ++l)
          if ('"' == txt[l]) ++v;
        if (0 != v % 2) {
          j = k + 1;
          k = txt.IndexOf(',', j);
          continue;
        } else
          yield return txt.Substring(i, k - i);
        i = k + 1;
        j = i;
        k = txt.IndexOf(',', i);
        v = 0;
      }
      yield return txt.Substring(i, txt.Length - i);
    }
    /// <summary>
    /// Splits at the first '=', so any later '=' stays in the value; a part with no '=' makes
    /// Substring throw.
    /// </summary>
    private static void ParseIssuerNamePart(string txt, out string name, out string value) {
      var k = txt.IndexOf('=');
      name = txt.Substring(0, k).Trim();
      value = txt.Substring(k + 1).Trim();
    }
    private static Func<string, string> FixName(string fixed_name, Func<string, string> value_fixer) {
      return (s) => {
        return string.Format("{0}={1}", fixed_name, value_fixer(s));
      };
    }
    /// <summary>
    /// Registers the alias, the OID and the "OID."-prefixed OID, so all three spellings print as
    /// OID=value; Dictionary.Add throws if a key is already present.
    /// </summary>
    private static void AddFixer(Dictionary<string, Func<string, string>> vfn, string right_name, string alter_name, Func<string, string> value_fixer) {
      vfn.Add(alter_name, FixName(right_name, value_fixer));
      vfn.Add(right_name, FixName(right_name, value_fixer));
      vfn.Add("OID." + right_name, FixName(right_name, value_fixer));
    }
    private static void AddFixer(Dictionary<string, Func<string, string>> vfn, string right_name, Func<string, string> value_fixer) {
      vfn.Add(right_name, FixName(right_name, value_fixer));
    }
    private static string DoNotFix(string txt) {
      return txt;
    }
    /// <summary>
    /// Only a value that starts and ends with a quote changes: its inner doubled quotes become
    /// backslash-escaped, so "A ""B""" becomes "A \"B\"".
    /// </summary>
    private static string FixQuotes(string txt) {
      if (txt.StartsWith("\"") && txt.EndsWith("\"") && 1 < txt.Length)
        return string.Format("\"{0}\"", txt.Substring(1, txt.Length - 2).Replace("\"\"", "\\\""));
      else
        return txt;
    }
    /// <summary>
    /// Values already starting with '#' pass through. Others become '#', then "12", then the length
    /// as two hex digits, then each char code in hex, so "123" gives #1203313233.
    /// </summary>
    private static string FixInnOgrnNumber(string txt) {
      if (txt.StartsWith("#"))
        return txt;
      var sb = new StringBuilder();
      sb.Append("#12");
      sb.Append(txt.Length.ToString("X2"));
      foreach (var chr in txt.ToCharArray()) {
        sb.Append(((int)chr).ToString("X2"));
      }
      return sb.ToString();
    }
    private static Dictionary<string, Func<string, string>> ValueFixersByNames { get {
        if (null == _ValueFixersByNames) {
          var vfn = new Dictionary<string, Func<string, string>>();
          AddFixer(vfn, "2.5.4.3", "CN", FixQuotes);
          AddFixer(vfn, "2.5.4.6", "C", DoNotFix);
          AddFixer(vfn, "2.5.4.7", "L", DoNotFix);
          AddFixer(vfn, "2.5.4.8", "S", DoNotFix);
          AddFixer(vfn, "2.5.4.9", "STREET", FixQuotes);
          AddFixer(vfn, "2.5.4.10", "O", FixQuotes);
          AddFixer(vfn, "2.5.4.11", "OU", DoNotFix);
          AddFixer(vfn, "1.2.840.113549.1.9.1", "E", DoNotFix);
          AddFixer(vfn, "1.2.643.3.131.1.1", "ИНН", FixInnOgrnNumber);
          AddFixer(vfn, "1.2.643.100.1", "ОГРН", FixInnOgrnNumber);
          _ValueFixersByNames = vfn;
        }
        return _ValueFixersByNames;
      }
    }
    /// <summary>
    /// An unknown or differently cased name yields an empty string, which NormalizeIssuerName
    /// treats as a part to drop.
    /// </summary>
    private static string NormalizeIssuerNamePart(string name, string value) {
      Func<string, string> fvalue;
      return ValueFixersByNames.TryGetValue(name, out fvalue) ? fvalue(value) : string.Empty;
    }
    private static string NormalizeIssuerNamePart(string txt) {
      string name;
      string value;
      ParseIssuerNamePart(txt, out name, out value);
      return NormalizeIssuerNamePart(name, value);
    }
    #endregion
    #region public static methods
    public static string NormalizeIssuerName(string txt) {
      var np = ParseCommaSeparatedvalues(txt);
      var sb = new StringBuilder();
      foreach (var item in np) {
        if (!string.IsNullOrEmpty(NormalizeIssuerNamePart(item))) {
          if (0 != sb.Length) sb.Append(", ");
          sb.Append(NormalizeIssuerNamePart(item));
        }
      }
      return sb.ToString();
    }
    #endregion

  }
}
