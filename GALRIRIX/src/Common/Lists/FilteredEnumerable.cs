/*
 * Enumerable view that passes on only the items the filter accepts; each GetEnumerator call starts
 * a new filtered pass over the source.
 */
namespace GALRIRIX.Common.Lists {
	using System.Collections;

	public class FilteredEnumerable:IEnumerable
	{
		internal IEnumerable _e;
		internal IObjectFilter _filter;

		public FilteredEnumerable(IEnumerable e, IObjectFilter filter)
		{
			_e      = e;
			_filter = filter;
		}


		public IEnumerator GetEnumerator()
		{
			return new FilteredEnumerator(_e.GetEnumerator(),_filter);
		}
	}
}
