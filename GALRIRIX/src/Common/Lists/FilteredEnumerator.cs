/*
 * Advances the source until the filter accepts the current item; LookFor stops at the first
 * accepted item or at the end.
 */
namespace GALRIRIX.Common.Lists {
	using System.Collections;

	public class FilteredEnumerator : IEnumerator
	{
		internal IEnumerator _e;
		internal IObjectFilter _filter;

		public FilteredEnumerator(IEnumerator e, IObjectFilter filter)
		{
			_e = e;
			_filter = filter;
		}

		public object Current
		{
			get {return _e.Current;}
		}

		public bool MoveNext()
		{
			return (_e.MoveNext() &&  LookFor());
		}

		public void Reset()
		{
			// The next MoveNext finds the first accepted item.
			_e.Reset();
		}

		internal bool LookFor()
		{
			// A null item ends the search as if the sequence were over, even when more items
			// follow.
			for (object cur = Current; cur != null; cur = _e.MoveNext() ? _e.Current:null)
			{
				if(_filter.IsOkFor(cur)) return true;
			}
			return false;
		}
	}
}
