using NORROTO.Extra.Description;
using NORROTO.Extra;


namespace NORROTO.Kernel
{
	/// <summary>
	/// Tabular result made of rows and field descriptions.
	/// </summary>
	public interface IResultSet
	{
		IRowSet Rows { get; set; }
		IFieldSet Fields { get; set; }
	}
}
