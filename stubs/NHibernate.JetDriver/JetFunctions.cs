// Stand-in for NHibernate.JetDriver (see JetDriver.cs): the Jet SQL functions and literals that the program's own SQL uses,
// registered in SQLite for every connection Mono.Data.Sqlite opens.
using System;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace NHibernate.JetDriver
{
	public static class JetFunctions
	{
		private static bool registered;

		public static void Register()
		{
			lock (typeof(JetFunctions))
			{
				if (registered) return;
				SqliteFunction.RegisterFunction(typeof(Len));
				SqliteFunction.RegisterFunction(typeof(Like));
				registered = true;
			}
		}

		private static readonly Regex guidLiteral = new Regex(
			@"'?\{([0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12})\}'?", RegexOptions.Compiled);

		/// <summary>Jet reads {guid} and '{guid}' as the GUID itself; here a GUID is its text.</summary>
		public static string GuidLiterals(string sql)
		{
			if (sql == null || sql.IndexOf('{') < 0) return sql;
			return guidLiteral.Replace(sql, m => "'" + m.Groups[1].Value.ToLowerInvariant() + "'");
		}

		/// <summary>Jet's LIKE (ANSI-92 wildcards % and _, classes [..] and [!..]), case-insensitive as Jet compares text.</summary>
		public static bool IsLike(string value, string pattern)
		{
			StringBuilder re = new StringBuilder("^");
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '%') re.Append(".*");
				else if (c == '_') re.Append('.');
				else if (c == '[')
				{
					int end = pattern.IndexOf(']', i + 2);
					if (end < 0) { re.Append(Regex.Escape(pattern.Substring(i))); break; }
					string cls = pattern.Substring(i + 1, end - i - 1);
					bool not = cls.StartsWith("!") && cls.Length > 1;
					if (not) cls = cls.Substring(1);
					re.Append(not ? "[^" : "[").Append(cls.Replace("\\", "\\\\").Replace("^", "\\^").Replace("[", "\\[")).Append(']');
					i = end;
				}
				else re.Append(Regex.Escape(c.ToString()));
			}
			re.Append('$');
			return Regex.IsMatch(value, re.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		}

		[SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
		private class Len : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] == null || args[0] is DBNull) return DBNull.Value;
				return (long)Convert.ToString(args[0]).Length;
			}
		}

		/// <summary>SQLite calls like(pattern, value) for "value LIKE pattern".</summary>
		[SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
		private class Like : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return DBNull.Value;
				return IsLike(Convert.ToString(args[1]), Convert.ToString(args[0])) ? 1L : 0L;
			}
		}
	}
}
