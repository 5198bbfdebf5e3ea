/*
 * A tabular result made of a row set and an Extra.Description field set.
 */
using NORROTO.Extra.Description;
using NORROTO.Extra;


namespace NORROTO.Kernel
{
	public interface IResultSet
	{
		IRowSet Rows { get; set; }
		Extra.Description.IFieldSet Fields { get; set; }
	}
}
