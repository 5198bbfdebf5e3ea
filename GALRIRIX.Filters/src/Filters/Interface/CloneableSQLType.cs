using System;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Клонируемое значение, подставляемое в запрос SQL
	/// </summary>
	public interface CloneableSQLType : ICloneable
	{
		/// <summary>
		/// Returns the value in the form it is passed to the SQL query as a parameter.
		/// </summary>
		object PrepareSQLData();
	}
}
