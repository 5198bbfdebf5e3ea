/*
 * Returns each caption as a literal string, one per group of contractor fields. Nothing is read
 * from resource files at run time, so changing a caption means changing this code.
 */
namespace GALRIRIX.Economic.Subjects.Util
{
	/// <summary>
	/// Строки интерфейса: названия групп полей контрагента в мастере слияния
	/// </summary>
	internal static class Resources
	{
		internal static string Group_Contractor_Name			{ get { return "Наименование"; } }
		internal static string Group_Contractor_FIO				{ get { return "ФИО"; } }
		internal static string Group_Contractor_Description		{ get { return "Дополнительно"; } }
		internal static string Group_Contractor_Postal_Address	{ get { return "Почтовый адрес"; } }
		internal static string Group_Contractor_Legal_Address	{ get { return "Юридический адрес"; } }
		internal static string Group_Contractor_Actual_Address	{ get { return "Фактический адрес"; } }
	}
}
