/*
 * Forwards every IList and ICollection member unchanged to a wrapped list, so subclasses can add
 * interfaces on top of an existing list while reads and writes still reach the original.
 */
using NORROTO;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Correspondence
{
	internal class ListWrapper : IList
	{
		#region fields

		/// <summary>
		/// Held by reference and never checked for null, so wrapping null makes each member throw
		/// NullReferenceException.
		/// </summary>
		internal IList wrappedList;

		#endregion

		#region constructor

		/// <summary>
		/// The wrapper shares the caller's list, so changes made through either one show up in
		/// both.
		/// </summary>
		public ListWrapper(IList l)
		{
			this.wrappedList = l;
		}
		#endregion

		#region IList Members

		public bool IsFixedSize
		{
			get { return wrappedList.IsFixedSize; }
		}

		public bool IsReadOnly
		{
			get { return wrappedList.IsReadOnly; }
		}

		public IEnumerator GetEnumerator()
		{
			return wrappedList.GetEnumerator();
		}

		public object this[int index]
		{
			get
			{
				return wrappedList[index];
			}
			set
			{
					wrappedList[index] = value;
			}
		}

		public int IndexOf(object v)
		{
			return wrappedList.IndexOf(v);
		}

		public bool Contains(object v)
		{
			return wrappedList.Contains(v);
		}

		public int Add(object v)
		{
			return wrappedList.Add(v);
		}

		public void Clear()
		{
			wrappedList.Clear();
		}

		public void Insert(int index, object value)
		{
			wrappedList.Insert(index, value);
		}

		public void Remove(object v)
		{
			wrappedList.Remove(v);
		}

		public void RemoveAt(int index)
		{
			wrappedList.RemoveAt(index);
		}
		#endregion

		#region ICollection Members

		public int Count
		{
			get { return wrappedList.Count; }
		}

		public bool IsSynchronized
		{
			get { return wrappedList.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return wrappedList.SyncRoot; }
		}

		public void CopyTo(Array array, int index)
		{
			wrappedList.CopyTo(array, index);
		}
		#endregion
	}
}
