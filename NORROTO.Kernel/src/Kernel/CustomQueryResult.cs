/*
 * Pairs the rows a database query returned with the descriptions of their columns, and ResultSets
 * collects several such results. The interface setters cast to the concrete RowSet and
 * FieldSetDescr types, so other implementations are rejected with InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;

using NORROTO.Extra.Description;

namespace NORROTO.Kernel
{
    public class ResultSet: IResultSet
    {
        ///<summary>
        ///Набор строк, возвращенных запросом к базе данных
        ///</summary>
        public NORROTO.Extra.RowSet Rows { get; set; }
        NORROTO.Extra.IRowSet IResultSet.Rows { get { return Rows; } set { Rows = (NORROTO.Extra.RowSet)value; } }
        ///<summary>
        ///Описание столбцов, возвращенных запросом к базе данных
        ///</summary>
        public NORROTO.Extra.Description.FieldSetDescr Fields { get; set; }
        NORROTO.Extra.Description.IFieldSet IResultSet.Fields { get { return Fields; } set { Fields = (NORROTO.Extra.Description.FieldSetDescr)value; } }
    }

    public class ResultSets :  System.Collections.Generic.List< NORROTO.Kernel.ResultSet>, IResultSets
    {
	    System.Collections.Generic.IEnumerator<IResultSet> System.Collections.Generic.IEnumerable<IResultSet>.GetEnumerator()
	    {
		    // OfType yields only non-null items, so null entries are skipped when the list is
		    // enumerated as IResultSet.
		    return this.OfType<IResultSet>().GetEnumerator();
	    }
    }
}
