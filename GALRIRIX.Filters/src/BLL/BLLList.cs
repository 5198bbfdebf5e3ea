using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace GALRIRIX.BLL
{
    ///<summary>
    ///Реализация напоминает BindingList<T>, но тип шаблона неизвестен на этапе компиляции.
    ///Кроме того, существует возможность выдачи сообщений о модификации структуры в кэше.
    ///</summary>
    [Serializable]
    public class BLLList : ArrayList, IBindingList, ITypedList
    {
        /// <summary>
        /// Item type that bound controls use to build their columns; the stored elements themselves
        /// are typed only as object.
        /// </summary>
        private Type _containedType = typeof(object);
        /// <summary>
        /// When true, Remove only records the item and CommitEvents takes it out; when false,
        /// Remove takes it out at once and RollbackEvents can put it back.
        /// </summary>
        private bool _DeleteOnCommit;
        private ListChangedEventHandler ListChangedEvent;
        /// <summary>
        /// Removals recorded since the last CommitEvents or RollbackEvents, in the order they were
        /// made.
        /// </summary>
        private ArrayList _deltas = new ArrayList();

        ///<summary>
        ///Конструктор
        ///<param name="containedType">Тип членов списка</param>
        ///</summary>
        public BLLList(Type containedType, bool DeleteOnCommit)
        {
            _containedType = containedType;
            _DeleteOnCommit = DeleteOnCommit;
        }

        ///<summary>Измените режим работы списка</summary>
        public void DoDeleteOnCommit(bool DeleteOnCommit)
        {
            _DeleteOnCommit = DeleteOnCommit;
        }

        #region ITypedList Members

        ///<summary>
        ///Описан в ITypedList.
        ///</summary>
        ///<param name="listAccessors">описан в ITypedList</param>
        ///<returns></returns>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return string.Empty;
        }

        ///<summary>
        ///Описан в ITypedList.
        ///</summary>
        ///<param name="listAccessors">описан в ITypedList</param>
        ///<returns></returns>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Returns the properties of the declared item type rather than of an actual element,
            // so columns can be built even when the list is empty.
            return TypeDescriptor.GetProperties(_containedType);
        }

        #endregion

        #region IBindingList Members

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        public event ListChangedEventHandler ListChanged
        {
            // Subscribing and unsubscribing are serialized by a lock on the list instance.
            add
            {
                lock (this)
                {
                    ListChangedEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    ListChangedEvent -= value;
                }
            }
        }

        #endregion

        #region IBindingList Members

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.AllowNew
        {
            // AddNew is not supported, so binders are told not to add rows.
            get { return false; }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.AllowRemove
        {
            get { return true; }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.SupportsSorting
        {
            // Sorting is reported as unsupported, and the sort members below throw
            // NotSupportedException.
            get { return false; }
        }


        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        bool IBindingList.IsSorted
        {
            get { throw new NotSupportedException(); }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        ListSortDirection IBindingList.SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        PropertyDescriptor IBindingList.SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Описан в IBindingList.
        ///</summary>
        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IList Members

        ///<summary>
        /// <p>Перегружено, чтобы отслеживать изменения.
        /// Все остальное как обычно.</p>
        ///</summary>
        ///<param name="o">Описан в IList.</param>
        public void Remove(object o)
        {
            // In deferred mode the item stays in the list and no event is raised; the index -1
            // means the position is looked up again at commit time.
            if (_DeleteOnCommit)
            {
                _deltas.Add(new DeltaDelete(-1, o));
            }
            else
            {
                // An item that is not in the list gives index -1, and RemoveAt then throws.
                int whichIndex = IndexOf(o);
                // The index is recorded before the removal so that a rollback can reinsert the
                // item at the same place.
                _deltas.Add(new DeltaDelete(whichIndex, o));
                RemoveAt(whichIndex);
                if (ListChangedEvent != null)
                {
                    ListChangedEvent(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, whichIndex));
                }
            }
        }

        /// <summary>
        /// Фиксирует отложенное удаление объектов.
        /// Сделано, чтобы не было ошибок при обработке событий во вложенных элементах управления 
        /// </summary>
        public void CommitEvents()
        {
            // In immediate mode the items are already gone, so only the record is cleared.
            if (_DeleteOnCommit)
            {
                foreach (DeltaDelete del in _deltas)
                {
                    // The position is found now, because earlier removals in this loop shift the
                    // remaining items.
                    int whichIndex = IndexOf(del._item);
                    RemoveAt(whichIndex);
                    if (ListChangedEvent != null)
                    {
                        ListChangedEvent(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, whichIndex));
                    }
                }
            }
            _deltas.Clear();
        }

        ///<summary>Это все. На возвратах элементы не удаляются из списка.</summary>
        public void RollbackEvents()
        {
            // In deferred mode nothing was taken out, so discarding the record is the whole
            // rollback.
            if (!_DeleteOnCommit)
            {
                // Reinserting in reverse order makes each recorded index valid again. With
                // [a,b,c,d], removing c (index 2) and then a (index 0) leaves [b,d]; inserting a
                // at 0 gives [a,b,d], then c at 2 gives [a,b,c,d].
                for (int i = (_deltas.Count) - 1; i >= 0; i--)
                {
                    DeltaDelete del = (DeltaDelete) _deltas[i];
                    Insert(del._index, del._item);
                    if (ListChangedEvent != null)
                    {
                        ListChangedEvent(this, new ListChangedEventArgs(ListChangedType.ItemAdded, del._index));
                    }
                }
            }
            _deltas.Clear();
        }

        ///<summary>
        /// <p>Перегружено, чтобы отслеживать изменения.
        /// Все остальное как обычно.</p>
        ///</summary>
        ///<param name="o">Описан в IList.</param>
        public void Add(object o)
        {
            // Items are expected to be BaseWrapper instances; each one is linked to this list so
            // its NotifyDelete can remove it from here.
            BaseWrapper bw = o as BaseWrapper;
            bw.link(this);
            int whichIndex = base.Add(o);
            if (ListChangedEvent != null)
            {
                ListChangedEvent(this, new ListChangedEventArgs(ListChangedType.ItemAdded, whichIndex));
            }
        }

        #endregion

        /// <summary>
        /// One recorded removal: the item and its index at removal time, or -1 in deferred mode.
        /// </summary>
        private struct DeltaDelete
        {
            public int _index;
            public object _item;

            public DeltaDelete(int _index, object _item)
            {
                this._index = _index;
                this._item = _item;
            }
        }
    }
}
