/*
 * Keeps a keyed collection of NamedCustomDBFilter objects on top of DictionaryBase. It reports
 * each Add or Remove to ListChanged subscribers, passing the key and an Add or Del tag from
 * FilterListTypeEvent. Writes through the indexer change the collection without raising the event.
 */
using System;
using System.Collections;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	#region NamedDBFilter
    /// <summary>
    /// String tags carried by FilterListEventArgs.FilterListTypeEvent; subscribers compare against
    /// these constants to tell an addition from a removal.
    /// </summary>
    public sealed class FilterListTypeEvent
    {
        public const string Add = "Add";
        public const string Del = "Del";
        public FilterListTypeEvent()
        { }
    }

	public class FilterListEventArgs: EventArgs
	{
		private object _key;
		private string _listTypeEvent;

		public FilterListEventArgs(object key, string listTypeEvent)
		{
			_key = key;
			_listTypeEvent = listTypeEvent;
		}

		public Object Key
		{
			get
			{
				return _key;
			}
		}

		public string FilterListTypeEvent
		{
			get
			{
				return _listTypeEvent;
			}
		}
	}
    
    /// <summary>
    /// Класс FilterList - объект класса содержит набор фильтров NamedDBFilter
    /// </summary>
	/// 

	#region GeneratedFilterList
	public class FilterList: DictionaryBase
	{
		public event FilterListEventHandler ListChanged;
		
		public NamedCustomDBFilter this[object key]
		{
			get{
				return (NamedCustomDBFilter)Dictionary[key];
			}
			set{
				Dictionary[key] = value;
			}
		}

		public ICollection Keys
		{
			get{
				return Dictionary.Keys ;
			}
		}

		public ICollection Values
		{
			get{
				return Dictionary.Values ;
			}
		}

		public void Add(Object key, NamedCustomDBFilter value)
		{
			// Hashtable rules apply: a duplicate or null key throws here, so the Add event is
			// raised only after a successful insert.
			Dictionary.Add(key, value);
            FilterListEventChange(key, FilterListTypeEvent.Add);
		}

		public bool Contains(Object key)
		{
			return Dictionary.Contains(key);
		}

		public void Remove(Object key)
		{
			Dictionary.Remove(key);
            FilterListEventChange(key, FilterListTypeEvent.Del);
		}


		private void FilterListEventChange(object key, string listTypeEvent)
		{
			if (ListChanged != null)
			{
				this.ListChanged(this, new FilterListEventArgs(key, listTypeEvent));
			}
		}

	}
	#endregion
    #endregion
    

}
