/*
 * Read-only IList view over any enumerable. Each read enumerates the source again from the start,
 * so indexing, IndexOf and Count each cost a full or partial pass. The setter and the mutating
 * members do nothing.
 */
namespace GALRIRIX.Common.Lists
{
	using System;
	using System.Collections;

	public class ListOverEnumerable:IList
	{
		internal IEnumerable _e;
		#region IList Members
		public ListOverEnumerable(IEnumerable e)
		{
			_e = e;
		}

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _e.GetEnumerator();
		}

		public object this[int index]
		{
			get
			{
				int i=0;
				// Walks forward to the index; an index that is negative or at or past the end
				// throws ArgumentOutOfRangeException after a full pass.
				foreach(object cur in this)
				{
					if(i==index) return cur;
					i++;
				}
				throw new System.ArgumentOutOfRangeException();
			}
			set
			{
			}
		}

		public int IndexOf(object v)
		{
			int i=0;
			foreach(object cur in this)
			{
				// Compares references with ==, so an equal but distinct object is not found.
				if(cur==v) return i;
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
				int res =0;
				foreach(object cur in this)
				{
					res++;
				}
				return res;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		public void CopyTo(Array array, int index)
		{
			int i=index;
			foreach(object cur in this)
			{
				array.SetValue(cur,i);
				i++;
			}
		}

		#endregion
	}
}
