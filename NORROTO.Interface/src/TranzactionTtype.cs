using System;

namespace NORROTO
{
	/// <summary>
	/// Constants for TranzactionTtype
	/// </summary>
	public static class TranzactionTtype
	{
		/// <summary>
		/// Codes and labels are mapped both ways in the two methods below; a new code needs a case
		/// in each.
		/// </summary>
		public const string t_1 = "1";

		public const string t_2 = "2.1";

		/// <summary>
		/// Get readable type
		/// </summary>
		/// <param name="type">type</param>
		/// <returns>readable type</returns>
		public static string GetReadableType(string type)
		{
			switch (type)
			{
				case TranzactionTtype.t_1: return "Транзакция 1";
				case TranzactionTtype.t_2: return "Транзакция 2";
			}
			// Unknown codes give an empty string, not the code itself.
			return string.Empty;
		}

		/// <summary>
		/// Get Type
		/// </summary>
		/// <param name="readableType">readable type</param>
		/// <returns>type</returns>
		public static string GetType(string readableType)
		{
			switch (readableType)
			{
				case "Транзакция 1": return TranzactionTtype.t_1;
				case "Транзакция 2": return TranzactionTtype.t_2;
			}
			// Matching is exact and case sensitive; an unknown label gives an empty string.
			return string.Empty;
		}
	}
}
