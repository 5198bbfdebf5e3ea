using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Interface for filter items container
	/// </summary>
	public interface IFilterSpecificatorList
	{
		/// <summary>
		/// Adds one specification node with its display text and tag.
		/// </summary>
		void AddSpecNode(string text, NodeTag node_tag);
	}
}
