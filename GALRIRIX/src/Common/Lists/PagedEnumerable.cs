/*
 * Produces enumerators that skip pos items and then yield at most max items; a max of -1 means no
 * limit.
 */
namespace GALRIRIX.Common.Lists
{
	using System.Collections;

	public class PagedEnumerable:IEnumerable
	{
		protected IEnumerable _e;
		protected int _pos;
		protected int _max;
		public PagedEnumerable(IEnumerable e, int pos, int max)
		{
			 _e = e;
			 _pos = pos;
			 _max = max;
		}

		public IEnumerator GetEnumerator()
		{
			return new PagedEnumerator(_e.GetEnumerator(), _pos, _max);
		}

		public int Count
		{
			get
			{
				// Counts the non-null items from the start with no limit, ignoring this instance's
				// pos and max.
				PagedEnumerable e = new PagedEnumerable(_e, 0, -1);
				int res =0;
				foreach(object cur in e) if (cur != null) res++;
				return res;
			}
		}
	}
}
