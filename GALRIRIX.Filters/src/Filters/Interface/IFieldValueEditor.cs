using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// The flag tells handlers whether the filter value actually changed.
	/// </summary>
	public delegate void OnModify(bool changed);

	/// <summary>
	/// Interface for all editors for filter values
	/// </summary>
	public interface IFieldValueEditor
	{
		event OnModify FilterChanged;
		IFilterItem FilterItem
		{
			get;
			set;
		}
		FilterItemSpec FilterItemSpec
		{
			get;
			set;
		}
		int ControlHeight
		{
			get;
		}
	}
}
