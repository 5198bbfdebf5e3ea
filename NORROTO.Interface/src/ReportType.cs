/*
 * Lists the report types and maps each to a default value: Corrected gives "1", while Primary or
 * any other string gives null.
 */
namespace NORROTO
{
	// ReSharper disable once InconsistentNaming
	public static class ReportType
	{
		public const string Primary = "Первичный";
		public const string Corrected = "Корректирующий";

		public static string[] GetTypes()
		{
			return new string[] { Primary, Corrected };
		}

		public static string GetDefaultValue(string type)
		{
			switch (type)
			{
				case Primary: return null;
				case Corrected: return "1";
			}
			return null;
		}

	}

}
