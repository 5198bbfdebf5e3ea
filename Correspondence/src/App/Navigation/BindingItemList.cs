/*
 * Wraps an untyped CollectionBase as an IBindingList for data binding. The CollectionBase
 * completion hooks turn inserts, removals, replacements and clears into ListChanged events. The
 * properties shown to bound controls come from the Type passed to the constructor, not from the
 * items. Editing and removal are allowed; creating rows, sorting, searching and indexing throw
 * NotSupportedException.
 */
using NORROTO;
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace App.Navigation
{
	internal class BindingItemList : CollectionBase, IBindingList, System.Collections.IEnumerable, ITypedList
	{
		public event ListChangedEventHandler ListChanged;
		/// <summary>
		/// One Reset argument object is reused for every Clear; its index of -1 means the whole
		/// list changed.
		/// </summary>
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
		private System.Type _type;

		public BindingItemList(Type type)
		{
			_type = type;
		}
		
		public BindingItemList(ICollection collection, Type type) : this (type)
		{
			AddItems (collection);
		}

		/// <summary>
		/// Adds straight to InnerList, which bypasses the CollectionBase hooks, so a bulk add
		/// raises no ListChanged event. AddItem goes through List and raises ItemAdded for its
		/// index.
		/// </summary>
		public void AddItems(ICollection c)
		{
			this.InnerList.AddRange(c);
		}

		public void AddItem(object c)
		{
			this.List.Add(c);
		}

		/// <summary>
		/// The index comes from IndexOf; a value not in the list gives -1, which the List indexer
		/// in DeleteItemAt rejects with ArgumentOutOfRangeException.
		/// </summary>
		public void Remove(object value)
		{
			DeleteItemAt(this.List.IndexOf(value));
		}

		public void DeleteItemAt(int index)
		{
			object v = this.List[index];
			// An item implementing IDeleteable is told to delete itself before it leaves the list;
			// if Delete throws, RemoveAt is not reached and the item stays.
			if (v is GALRIRIX.BLL.IDeleteable) {
				((GALRIRIX.BLL.IDeleteable) (v)).Delete(null);
			}
			RemoveAt(index);
		}

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (this.ListChanged != null)
			{
				this.ListChanged(this, ev);
			}
		}

		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			OnListChanged( 
				new ListChangedEventArgs( ListChangedType.ItemAdded, index ));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnListChanged( 
				new ListChangedEventArgs( ListChangedType.ItemDeleted, index ));
		}

		/// <summary>
		/// A replaced item is reported as ItemChanged at its index. Identity is compared, so
		/// assigning the same reference raises nothing.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if ( oldValue != newValue ) {
				OnListChanged( 
					new ListChangedEventArgs( ListChangedType.ItemChanged, index ));
			}
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return string.Empty;
		}

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// List accessors are ignored, so the columns always describe the element type, even
			// while the list is empty.
			return TypeDescriptor.GetProperties( _type );
		}

 
		/// <summary>
		/// These members throw instead of returning defaults, so a consumer has to read
		/// SupportsSorting, which is false, before touching them.
		/// </summary>
		bool IBindingList.IsSorted
		{ get { throw new NotSupportedException(); } }

		ListSortDirection IBindingList.SortDirection
		{ get { throw new NotSupportedException(); } }

		PropertyDescriptor IBindingList.SortProperty
		{ get { throw new NotSupportedException(); } }

		bool IBindingList.AllowEdit
		{ get { return true; } }

		bool IBindingList.AllowNew
		{ get { return false; } }

		bool IBindingList.AllowRemove
		{ get { return true; } }

		bool IBindingList.SupportsChangeNotification
		{ get { return true; } }

		bool IBindingList.SupportsSearching
		{ get { return false; } }

		bool IBindingList.SupportsSorting
		{ get { return false; } }

		object IBindingList.AddNew() { throw new NotSupportedException(); }

		void IBindingList.AddIndex(PropertyDescriptor property)
		{ throw new NotSupportedException(); }

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{ throw new NotSupportedException(); }

		int IBindingList.Find(PropertyDescriptor property, object key)
		{ throw new NotSupportedException(); }

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{ throw new NotSupportedException(); }

		void IBindingList.RemoveSort()
		{ throw new NotSupportedException(); }
	}
}
