/*
 * Enumerable that passes each source item through a wrapper during enumeration; SafeCreate skips
 * the wrapping and returns the source itself when no wrapper is given.
 */
namespace GALRIRIX.Common.Lists
{
	using System.Collections;
	public class WrappedEnumerable:IEnumerable
	{
		protected IEnumerable _e;
		protected IWrapper _wrapper;
		public IEnumerator GetEnumerator()
		{
			return new WrappedEnumerator(_e.GetEnumerator(),_wrapper);
		}
		public WrappedEnumerable(IEnumerable e, IWrapper w)
		{
			_e = e;
            _wrapper = w;
		}

        public static IEnumerable SafeCreate(IEnumerable e, IWrapper w)
        {
            if(w != null)
                return new WrappedEnumerable(e,w);
            else
                return e;
        }
	}
}
