/*
 * Formats a natural person's name in two ways: the full "last first middle" text used for lists,
 * and a short form with initials.
 */
using System;
using System.Text;

namespace NORROTO
{
	public class NaturalPerson
	{
		#region "Статический функционал"

		public static string FIO(GALRIRIX.Economic.Subjects.INaturalPerson np)
		{
			// Missing parts format as empty text and Trim removes only the outer spaces, so a
			// missing first name leaves a double space inside.
			return string.Format("{0} {1} {2}", np.LastName, np.FirstName, np.MiddleName).Trim();
		}

		public static string NameForList(GALRIRIX.Economic.Subjects.INaturalPerson np)
		{
			return NaturalPerson.FIO(np);
		}

		public static string GetShortFIO(GALRIRIX.Economic.Subjects.INaturalPerson np)
		{
			StringBuilder result = new StringBuilder();
			// Each dot is appended even when its name part is missing. L, F, M gives "L F.M."; all
			// three null gives " ..".
			if (np.LastName != null) result.Append(np.LastName);
			result.Append(" ");
			if (np.FirstName != null && np.FirstName.Length > 0)
				result.Append(np.FirstName[0]);
			result.Append(".");
			if (np.MiddleName != null && np.MiddleName.Length > 0)
				result.Append(np.MiddleName[0]);
			result.Append(".");
			return result.ToString();
		}

		#endregion
	}
}
