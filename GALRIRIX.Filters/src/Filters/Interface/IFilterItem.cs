using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;

using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Базовый интерфейс определения фильтра
	/// </summary>
	public interface IFilterItem : ICloneable, global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Спецификация поля фильтра
		/// </summary>
		FilterItemSpec Specification { get; } 
		/// <summary>
		/// Сформировать описание фильтра
		/// </summary>
		/// <param name="text">Ссылка на строку, в которую фильтр добавляет описание</param>
		void PrepareDescription(StringBuilder text);
		/// <summary>
		/// Сформировать строку условия WHERE
		/// </summary>
		/// <param name="parameter_number">Номер параметра</param>
		/// <param name="text">Ссылка на строку, в которую добавляется WHERE</param>
		void PrepareWhereCondition(int parameter_number, StringBuilder text, ITableD table, int table_number);
		/// <summary>
		/// Сформировать параметры, подставляемые в запрос SQL
		/// </summary>
		/// <param name="number">Номер параметра</param>
		/// <param name="parameters">Ссылка на список параметров, в который надо добавить параметр</param>
		void PrepareParameters(int number, ArrayList parameters);
        /// <summary>
        /// Сформировать параметры, подставляемые в запрос SQL
        /// </summary>
        /// <param name="number">Номер параметра</param>
        /// <param name="parameters">Ссылка на список параметров, в который надо добавить параметр</param>
		void PrepareParameters(int number, Hashtable parameters);
		/// <summary>
		/// Ярлык фильтра
		/// </summary>
		string Title { get; set; }

		/// <summary>
		/// Adds the tables this filter needs to TableNames, keyed and valued by name. SubFilterItem
		/// skips names already present because Hashtable.Add throws on a duplicate key. It reports
		/// only its own table, not those of the filter it wraps.
		/// </summary>
		void GetMandatoryTables(Hashtable TableNames);
		/// <summary>
		/// Unique id only in current filter
		/// </summary>
		string id { get;}
	}
}
