/*
 * Enumerator that wraps each item as it advances; Current returns the value wrapped in the last
 * MoveNext, so Wrap runs once per item.
 */
namespace GALRIRIX.Common.Lists
{
	using System.Collections;

	public class WrappedEnumerator:IEnumerator
	{
		protected IEnumerator _e;
		protected IWrapper _wrapper;

		protected object WrappedCurrent;
		public IEnumerator GetEnumerator()
		{
			return this;
		}
		public WrappedEnumerator(IEnumerator e, IWrapper w)
		{
			_e = e;
			_wrapper = w;
		}

		public object Current
		{
			get {return WrappedCurrent;}
		}

		public void Reset()
		{
			_e.Reset();
		}

		public bool MoveNext()
		{
			if(!_e.MoveNext()) return false;
			WrappedCurrent = _wrapper.Wrap(_e.Current);
			return true;
		}
	}
}
