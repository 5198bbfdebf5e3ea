/*
 * List view that wraps items on the way out. Indexing, enumeration and CopyTo pass each item
 * through the wrapper, while Count and the sync members come straight from the wrapped list. The
 * setter and the mutating members do nothing.
 */
namespace GALRIRIX.Common.Lists
{
	using System;
	using System.Collections;

	public class WrappedList : IList
	{
		protected IWrapper _w;
		protected IList    _l;
		public WrappedList(IList l, IWrapper w)
		{
			_l=l;
			_w = w;
		}


		#region IList Members

		public bool IsFixedSize
		{
			get
			{
				return _l.IsFixedSize;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _l.IsReadOnly;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new WrappedEnumerator(_l.GetEnumerator(),_w);
		}

		public object this[int index]
		{
			get
			{
				// Wrap runs on each read, so two reads of the same index may give distinct wrapper
				// objects.
				return _w.Wrap(_l[index]);
			}
			set
			{
			}
		}

		public int IndexOf(object v)
		{
			int i=0;
			// Items from this enumeration are already wrapped, so they are compared with v as they
			// are.
			foreach(object cur in this)
			{
				if (Equals(cur, v)) return i;
				i++;
			}
			return -1;
		}

		public bool Contains(object v)
		{
			return IndexOf(v) != -1;
		}

		public int Add(object v)
		{
			return -1;
		}

		public void Clear()
		{
		}

		public void Insert(int index, object value)
		{
		}

		public void Remove(object v)
		{
		}

		public void RemoveAt(int index)
		{
		}

		#endregion

		#region ICollection Members

		public int Count
		{
			get
			{
				return _l.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return _l.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return _l.SyncRoot;
			}
		}

		public void CopyTo(Array array, int index)
		{
			int i=index;
			// Wraps each source item before storing it, so the array holds the same values that
			// enumeration gives.
			foreach(object cur in _l)
			{
				array.SetValue(_w.Wrap(cur), i);
				i++;
			}
		}

		#endregion
	}
}
