namespace NORROTO
{
	public class LegalPerson
	{
		#region "Статический функционал"

		/// <summary>
		/// name contragent for ueml list
		/// </summary>
		/// <param name="lp">Запись юрлица</param>
		/// <returns>Наименование юрлица отображаемое в списках</returns>
		public static string NameForList(GALRIRIX.Economic.Subjects.ILegalPerson lp)
		{
			// Only an exactly empty ShortName falls back to Name; a null or blank ShortName is
			// returned as is.
			return (lp.ShortName == string.Empty) ? lp.Name : lp.ShortName;
		}

		#endregion
	}
}
