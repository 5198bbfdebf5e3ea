/*
 * Enumerates a field chain by following UFieldD._next from the first field; a null current marks
 * the position before the start, which Reset restores.
 */
using System;
using System.Collections;

namespace GALRIRIX.Common.DataMap
{
	public class FieldDEnumerator:IEnumerator
	{
		private UFieldD _first;
		private UFieldD _current;

		public FieldDEnumerator(UFieldD _first)
		{
			this._first = _first;
			this._current = null;
		}

		public Object Current
		{
			get {return _current;}
		}

		public void Reset()
		{
			_current=null;
		}

		public Boolean MoveNext()
		{
			_current = (_current == null)? _first:_current._next;

			return (_current != null);
		}
	}
}
