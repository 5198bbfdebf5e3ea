/*
 * Signature for handlers of filter-list events, given the sender and FilterListEventArgs.
 */
namespace GALRIRIX.Filters.Interface
{
	public delegate void FilterListEventHandler(object sender, FilterListEventArgs e);
}
