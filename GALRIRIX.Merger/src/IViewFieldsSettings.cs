namespace GALRIRIX.Merger
{
	/// <summary>
	/// Определяет набор сведений о фильтре полей
	/// </summary>
	public interface IViewFieldsSettings
	{
		/// <summary>
		/// Показывать ли поля, значения которых устаревают при объединении
		/// </summary>
		bool ShowInfill { get; set;}

		/// <summary>
		/// Показывать ли поля, данные по которым взяты из неуказанного источника 
		/// </summary>
		bool ShowAbsent { get; set;}

		/// <summary>
		/// Показывать ли поля, имеющие пустые значения
		/// </summary>
		bool ShowEmpty { get; set;}

		/// <summary>
		/// Показывать ли поля, значения которых не подлежат объединению
		/// </summary>
		bool ShowEqual { get; set;}

		/// <summary>
		/// Можно ли редактировать ключевые поля
		/// </summary>
		/// <remarks>
		/// редактирование ключевых полей - зло, нужно разрешать разве что в редких случаях
		/// </remarks>
		bool EditKeyFields { get; set;}

		/// <summary>
		/// сбррасывается каждый раз при подготовке к обработке новой Conflict для отображения
		/// </summary>
		bool ShowNewColumn { get; set;}

	}
}
