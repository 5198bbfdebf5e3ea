namespace NORROTO.Kernel
{
	/// <summary>
	/// Paging pair: position is where the page starts and maxSize is how many rows it holds.
	/// </summary>
	public interface IListQueryConditions
	{
		/// <summary>
		/// Количество запрашиваемых строк.
		/// </summary>
		int maxSize { get; set; }
		/// <summary>
		/// Позиция запрашиваемых строк в выборке.
		/// </summary>
		int position { get; set; }
	}
}
