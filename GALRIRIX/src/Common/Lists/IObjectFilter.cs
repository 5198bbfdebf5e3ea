namespace GALRIRIX.Common.Lists
{
	/// <summary>
	/// фильтр объектов
	/// </summary>
	public interface IObjectFilter
	{
		/// <summary>
		/// Returns true if the object passes the filter.
		/// </summary>
		bool IsOkFor(object o);
	}
}
