namespace GALRIRIX.Merger
{
	/// <summary>
	/// Решение, принятое юзером по объекту, для которого есть конфликт
	/// </summary>
	public enum ConflictDecision
	{
		/// <summary>
		/// объединение с применением объединенного объекта к бд
		/// </summary>
		Merge,
		/// <summary>
		/// новая запись с применением объединенного объекта к бд
		/// </summary>
		Add,
		/// <summary>
		/// игнорировать
		/// </summary>
		Ignore,
		/// <summary>
		/// не разрешено (стартовое, без решения юзера)
		/// </summary>
		Conflicted,
		/// <summary>
		/// неразрешимый ПК в результате редактирования поправил значения больше чем в одной строке
		/// </summary>
		/// <remarks>
		/// не применяется
		/// </remarks>
		Equal
	}

}
