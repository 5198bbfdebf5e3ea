using NHibernate.Criterion;

namespace GALRIRIX.BLL
{
	/// <summary>
	/// Both arguments are passed by ref, so a handler may replace the DetachedCriteria or change
	/// the table name used when building field names. The caller then continues with whatever the
	/// handler left in them. A handler that only adds restrictions can leave both references
	/// untouched.
	/// </summary>
	public delegate void CustomFilterPrepareAction(ref DetachedCriteria criteria, ref string tableNameForField);

	/// <summary>
	/// Способ получения имени поля в выражениях фильтрации/сортировки. В пользовательских фильтрах и сортировках в 
	/// выражениях фильтрации/сортировки указывается ПОЛНОЕ имя класса сущности, хранимого в ORM. Для поддержания 
	/// этого соглашения создан удобный, скрытый способ получения имени свойства. Он полезен в том случае, если 
	/// разработчик в команде определил сокращения имен классов на жесткие константы и отчаянно ими пользуется.
	/// </summary>
	public delegate string GetPropertyName(string tableName, string tableNameRoot);

	/// <summary>
	/// Общий интерфейс для любого класса, который осуществляет задание критериев фильтрации, для одной таблицы
	/// </summary>
	public interface INhibernateFilter
	{
		/// <summary>
		/// Заполняет расширение класа выполнения запроса (Criteria), необходимыми уточнениями
		/// </summary>
		/// <param name="criteria">Сущность класа выполнения запроса (Criteria)</param>
		/// <param name="parentAlias">Идентификатор, по которому можно делать выборки из класа выполнения запроса (Criteria)</param>
		void PrepareCriteria(DetachedCriteria criteria, string parentAlias);
	}

	/// <summary>
	/// Общий интерфейс для любого класса, который осуществляет задание условий сортировки, для одной таблицы
	/// </summary>
	public interface IOrderBySpecificator
	{
		/// <summary>
		/// Заполняет расширение класа выполнения запроса (Criteria), необходимыми уточнениями
		/// </summary>
		/// <param name="criteria">Сущность класа выполнения запроса (Criteria)</param>
		void PrepareCriteria(object criteria);

		/// <summary>
		/// Возвращает количество условий сортировки
		/// </summary>
		int OrderConditionCount { get; }
	}

	/// <summary>
	/// Типы сортировок
	/// </summary>
	public enum OrderType
	{
        /// <summary>
        /// По возрастанию
        /// </summary>
	    [GALRIRIX.Common.DataMap.CodeAndDescriptionAttribute("A", "ASC")]
		Asc = 0, 

        /// <summary>
        /// По убыванию
        /// </summary>
        [GALRIRIX.Common.DataMap.CodeAndDescriptionAttribute("D", "DESC")]
        Desc = 1, 
	}
}
