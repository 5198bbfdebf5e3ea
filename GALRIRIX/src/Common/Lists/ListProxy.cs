/*
 * Forwards every IList and ICollection member to the wrapped list, so the proxy behaves as that
 * list. Subclasses such as TypedProxyList use it to add interfaces without copying items.
 */
namespace GALRIRIX.Common.Lists
{
	using System;
	using System.Collections;

	public class ListProxy : IList
	{
		internal IList _l;
		public ListProxy(IList l)
		{
			_l=l;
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
			return _l.GetEnumerator();
		}

		public object this[int index]
		{
			get
			{
				return _l[index];
			}
			set
			{
				// Writes go straight to the wrapped list, so the change is visible through any
				// other reference to it.
				_l[index]=value;
			}
		}

		public int IndexOf(object v)
		{
			return _l.IndexOf(v);
		}

		public bool Contains(object v)
		{
			return _l.Contains(v);
		}

		public int Add(object v)
		{
			return _l.Add(v);
		}

		public void Clear()
		{
			_l.Clear();
		}

		public void Insert(int index, object value)
		{
			_l.Insert(index,value);
		}

		public void Remove(object v)
		{
			_l.Remove(v);
		}

		public void RemoveAt(int index)
		{
			_l.RemoveAt(index);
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
			_l.CopyTo(array,index);
		}

		#endregion
	}
}
