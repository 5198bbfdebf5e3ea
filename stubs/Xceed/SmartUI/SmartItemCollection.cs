// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the items of a control or of an item, with their margins.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.SmartUI
{
	public class Margins
	{
		private int m_left;
		private int m_top;
		private int m_right;
		private int m_bottom;

		public Margins()
		{
		}

		public Margins(int left, int top, int right, int bottom)
		{
			m_left = left;
			m_top = top;
			m_right = right;
			m_bottom = bottom;
		}

		public int Left { get { return m_left; } set { m_left = value; } }
		public int Top { get { return m_top; } set { m_top = value; } }
		public int Right { get { return m_right; } set { m_right = value; } }
		public int Bottom { get { return m_bottom; } set { m_bottom = value; } }
	}

	public class SmartItemCollection : IList
	{
		private readonly List<SmartItem> m_list = new List<SmartItem>();
		private readonly SmartItem m_ownerItem;
		private readonly SmartControl m_ownerControl;
		private Margins m_margins = new Margins(2, 2, 2, 2);
		private Margins m_innerMargins = new Margins(0, 0, 0, 0);

		internal SmartItemCollection(SmartItem owner)
		{
			m_ownerItem = owner;
		}

		internal SmartItemCollection(SmartControl owner)
		{
			m_ownerControl = owner;
		}

		internal SmartItem OwnerItem
		{
			get { return m_ownerItem; }
		}

		internal SmartControl OwnerControl
		{
			get { return m_ownerControl; }
		}

		/// <summary>Space around the items inside the control.</summary>
		public Margins Margins
		{
			get { return m_margins; }
			set
			{
				m_margins = value ?? new Margins();
				Changed();
			}
		}

		/// <summary>Space between the items.</summary>
		public Margins InnerMargins
		{
			get { return m_innerMargins; }
			set
			{
				m_innerMargins = value ?? new Margins();
				Changed();
			}
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public SmartItem this[int index]
		{
			get { return m_list[index]; }
		}

		public SmartItem this[string key]
		{
			get
			{
				foreach (SmartItem item in m_list)
				{
					if (item.Key == key)
						return item;
				}
				return null;
			}
		}

		public int Add(SmartItem item)
		{
			Insert(m_list.Count, item);
			return m_list.IndexOf(item);
		}

		/// <summary>Adds items given as objects (each must be a SmartItem).</summary>
		public void AddRange(object[] items)
		{
			foreach (SmartItem item in items)
				Insert(m_list.Count, item);
		}

		public void Insert(int index, SmartItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			if (item.m_ownerCollection != null)
				item.m_ownerCollection.Detach(item);
			if (index > m_list.Count)
				index = m_list.Count;
			m_list.Insert(index, item);
			item.m_ownerCollection = this;
			Changed();
			item.AddedToCollection();
		}

		public void Remove(SmartItem item)
		{
			if (item == null || !m_list.Contains(item))
				return;
			Detach(item);
			item.RemovedFromCollection();
		}

		public void RemoveAt(int index)
		{
			Remove(m_list[index]);
		}

		public void Clear()
		{
			SmartItem[] items = m_list.ToArray();
			m_list.Clear();
			foreach (SmartItem item in items)
			{
				item.m_ownerCollection = null;
				item.RemovedFromCollection();
			}
			Changed();
		}

		public bool Contains(SmartItem item)
		{
			return m_list.Contains(item);
		}

		public int IndexOf(SmartItem item)
		{
			return m_list.IndexOf(item);
		}

		internal void Move(SmartItem item, int index)
		{
			if (!m_list.Remove(item))
				return;
			index = Math.Max(0, Math.Min(index, m_list.Count));
			m_list.Insert(index, item);
			Changed();
		}

		private void Detach(SmartItem item)
		{
			m_list.Remove(item);
			item.m_ownerCollection = null;
			Changed();
		}

		private void Changed()
		{
			SmartControl control = m_ownerControl ?? (m_ownerItem != null ? m_ownerItem.ParentSmartControl : null);
			if (control != null)
				control.ItemsChanged();
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.ToArray().GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)m_list).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return m_list; } }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }

		object IList.this[int index]
		{
			get { return m_list[index]; }
			set { throw new NotSupportedException(); }
		}

		int IList.Add(object value)
		{
			return Add((SmartItem)value);
		}

		bool IList.Contains(object value)
		{
			return m_list.Contains(value as SmartItem);
		}

		int IList.IndexOf(object value)
		{
			return m_list.IndexOf(value as SmartItem);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (SmartItem)value);
		}

		void IList.Remove(object value)
		{
			Remove(value as SmartItem);
		}
	}
}
