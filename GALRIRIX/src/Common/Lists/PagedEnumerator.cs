/*
 * Skips pos source items on creation and again on Reset, then yields at most max further items,
 * with -1 removing the cap. E.g. pos 10 and max 5 yield items 11 to 15.
 */
namespace GALRIRIX.Common.Lists
{
	using System.Collections;

	public class PagedEnumerator: IEnumerator
	{
		protected IEnumerator _e;
		protected int _pos;
		protected int _max;
		protected int _i;
		public PagedEnumerator(IEnumerator e, int pos, int max)
		{
			_e = e;
			_pos = pos;
			_max = max;
			MoveToPos();
		}

		public object Current
		{
			get {return _e.Current;}
		}

		public void Reset()
		{
			_e.Reset();
			MoveToPos();
		}

		private void MoveToPos()
		{
            for (int i = 0; i < _pos; i++)
            {
                if (!_e.MoveNext()) break;
            }
			_i = 0;
        }

		public bool MoveNext()
		{
			// A pos of -1 yields nothing at all.
			if(_pos == -1 || (_max != -1 && _i >= _max)) return false;
			_i++;
			return _e.MoveNext();
		}
	}
}
