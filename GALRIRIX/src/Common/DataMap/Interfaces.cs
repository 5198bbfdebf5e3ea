using System.Data;

namespace GALRIRIX.Common.DataMap
{
	/// <summary>
	/// внешний ключ
	/// </summary>
	public interface ForeignKey
	{
		/// <summary>
		/// Table that this foreign key refers to.
		/// </summary>
		ITableD LinkTo { get; }
	}

	/// <summary>
	/// корневой набор данных
	/// </summary>
	public interface IRootDataSet
	{
		DataSet RootDataSet { get; set; }
		string ConnectionString { get; set; }
	}
}
