/*
 * Declares a filter item spec that exposes its column's SQL type.
 */
using System.Data;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
	public interface IFFilterItemSpec
	{
		SqlDbType DbType
		{
			get;
		}
	}
}
