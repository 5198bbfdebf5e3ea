/*
 * Lets a filter list reach into a related object. SubFilter describes a nested set of filter specs
 * together with the FROM fragments that join it, and as an IWrapper it turns any IFilterItem into
 * a SubFilterItem bound to the parent's table. SubFilterItem then forwards description and
 * parameters to the wrapped item, redirects the WHERE condition to a fixed table number, and
 * prefixes id and Title with the sub-filter name. Wrapped items can themselves be SubFilterItems,
 * and the collectors walk that chain, gathering FROM parts from the outer level inward.
 */
using System;
using System.Collections;
using System.Data.Common;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;
using System.Text;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Информация о вложенном фильтре (списке фильтров для фильтрации объекта, содержащегося в объекте)
	/// </summary>
	[Serializable]
	public class SubFilterItemsSpecs
   {
		/// <summary>
		/// FROM fragments for this nesting level, in the order given to the constructor.
		/// </summary>
		internal string[] _FromPart;
		internal string _SubfilterName;
		internal SubFilterItemsSpecs _next;
		internal FilterItemsSpecs _Filters;
		
		/// <summary>
		/// Блок AS... для запроса SQL
		/// </summary>
		public string[] FromPart
		{
			get { return _FromPart; }
		}

		public string SubfilterName
		{
			get { return _SubfilterName; }
		}

		public FilterItemsSpecs Filters
		{
			get { return _Filters; }
		}

		/// <summary>
		/// Internal, so only the derived SubFilter constructors in this assembly build these.
		/// </summary>
		internal SubFilterItemsSpecs(string _SubfilterName, string[] _FromPart, FilterItemsSpecs _filters)
		{
			this._SubfilterName = _SubfilterName;
			this._FromPart = _FromPart;
			this._Filters = _filters;
		}
	}

	[Serializable]
	public class SubFilter : SubFilterItemsSpecs, IWrapper
	{
		protected FilterItemsSpecs _Parent;
		/// <summary>
		/// -1 unless the five-string-argument constructor supplies a table number; it is passed on
		/// to each wrapped item.
		/// </summary>
		protected int real_table_number = -1; 

		public SubFilter(FilterItemsSpecs parent, FilterItemsSpecs filters, 
			string SubfilterName, string FromPart)
			:base(SubfilterName, new string[] { FromPart }, filters)
		{
			_Parent = parent;
			// Each constructor registers the new sub-filter with its parent, so creating one is
			// enough to attach it.
			parent.AddSubFilter(this);
			real_table_number = -1;
		}

		public SubFilter(FilterItemsSpecs parent, FilterItemsSpecs filters, 
			string SubfilterName, string FromPart1, string FromPart2)
			:base(SubfilterName, new string[] { FromPart1, FromPart2 }, filters)
		{
			_Parent = parent;
			parent.AddSubFilter(this);
			real_table_number = -1;
		}

		public SubFilter(FilterItemsSpecs parent, FilterItemsSpecs filters, 
			string SubfilterName, string FromPart1, string FromPart2, string FromPart3)
			:base(SubfilterName, new string[] { FromPart1, FromPart2, FromPart3 }, filters)
		{
			_Parent = parent;
			parent.AddSubFilter(this);
			real_table_number = -1;
		}

		public SubFilter(FilterItemsSpecs parent, FilterItemsSpecs filters, 
			string SubfilterName, string FromPart1, string FromPart2, string FromPart3, int real_table_number)
			:base(SubfilterName, new string[] { FromPart1, FromPart2, FromPart3 }, filters)
		{
			_Parent = parent;
			parent.AddSubFilter(this);
			// Assigned after AddSubFilter, so the parent already holds this object when the number
			// is set.
			this.real_table_number = real_table_number;
		}

		public SubFilter(FilterItemsSpecs parent, FilterItemsSpecs filters, 
			string SubfilterName, string[] FromParts)
			:base(SubfilterName, FromParts, filters)
		{
			_Parent = parent;
			parent.AddSubFilter(this);
			real_table_number = -1;
		}

		public object Wrap(object o)
		{
			return this.WrapSubFilter(o);
		}

		protected virtual object WrapSubFilter(object o)
		{
			// The cast throws InvalidCastException for anything that is not an IFilterItem. The
			// item is bound to the parent's table, not to a table of the nested filters.
			return new SubFilterItem(_Parent.Table, (IFilterItem)o, FromPart, SubfilterName, real_table_number);
		}
	}

	/// <summary>
	/// Представляет собой элемент вложенного фильтра (списка фильтров)
	/// </summary>
	[Serializable]
	public class SubFilterItem : CustomFilterItem, ISubFilterItem
	{
		protected ITableD _OriginalTable;
		protected IFilterItem _Original;
		protected string _SubFilterTitle;
		protected string[] _FromPart;
		protected int real_table_number = -1;

		public SubFilterItem(ITableD _OriginalTable, 
			IFilterItem _Original, 
			string[] _FromPart, 
			string _SubFilterTitle,
			int real_table_number)
		{
			this._Original = _Original;
			this._FromPart = _FromPart;
			this._SubFilterTitle = _SubFilterTitle;
			this._OriginalTable = _OriginalTable;
			this.real_table_number = real_table_number;
		}

		public override string id
		{
			get
			{
				// Nested wrapping chains the prefixes; for example, "Owner" around "Address"
				// around id "x" gives "Owner/Address/x".
				return _SubFilterTitle + "/" + _Original.id;
			}
		}

		public override void PrepareDescription(StringBuilder text)
		{
			_Original.PrepareDescription(text);
		}

		public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
		{
			// The caller's table and table_number are ignored; the wrapped item gets a null table
			// and this item's real_table_number, so it builds its column names from that number.
			this._Original.PrepareWhereCondition(number, text, null, this.real_table_number);
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			_Original.PrepareParameters(number, parameters);
		}

		public override void PrepareParameters(int number, Hashtable parameters)
		{
			_Original.PrepareParameters(number, parameters);
		}

		public override object Clone()
		{
			// The wrapped item is cloned, while the table, FROM array and title are shared;
			// IsFilled is copied separately because the constructor does not set it.
			SubFilterItem ret = new SubFilterItem(this._OriginalTable, (IFilterItem)_Original.Clone(), _FromPart, _SubFilterTitle, this.real_table_number);
			ret.IsFilled = this.IsFilled;
			return ret;
		}

		#region ISubFilterItem Members
		public void GetFromParts(ArrayList parts, int i)
		{

			// This level's fragments go in first, then the nested item's, so the parts run from
			// outer to inner; i is passed down unchanged.
			foreach (string f in this._FromPart)
			{
				parts.Add(f);
			}
			if (_Original is ISubFilterItem) ((ISubFilterItem)_Original).GetFromParts(parts, i);
		}

		public IFilterItem Original
		{
			get
			{
				// Follows the whole chain of SubFilterItems and returns the innermost real filter.
				SubFilterItem f = _Original as SubFilterItem;
				if (f != null) return f.Original;
				return _Original;
			}
		}

		public IFilterItem OriginalBase
		{
			get
			{
				// Returns only the item wrapped directly by this level, which may itself be a
				// SubFilterItem.
				return _Original;
			}
		}
		#endregion

		public override	FilterItemSpec Specification
		{
			get
			{
				return _Original.Specification;
			}
		}

		public override string Title
		{
			get
			{
				// An empty sub-filter title adds no prefix, so the item shows under its own title.
				if (_SubFilterTitle.Length > 0)
				{
					return _SubFilterTitle + "/" + _Original.Title;
				}
				else
				{
					return _Original.Title;
				}
			}
			// Setting Title has no effect, because the value is always derived from the sub-filter
			// name and the wrapped item.
			set
			{
			}
		}

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			// Adds only the parent table's name, at most once, and does not ask the wrapped item
			// for its tables.
			string s = _OriginalTable.Name;
			if (!TableNames.ContainsKey(s)) TableNames.Add(s, s);
		}


		#region Serialization
		public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_OriginalTable", _OriginalTable);
			info.AddValue("_Original", _Original);
			info.AddValue("_SubFilterTitle", _SubFilterTitle);
			info.AddValue("_FromPart", _FromPart);
			info.AddValue("real_table_number", real_table_number);
		}

		protected SubFilterItem(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			_OriginalTable = (ITableD)info.GetValue("_OriginalTable", typeof(ITableD));
			_Original = (IFilterItem)info.GetValue("_Original", typeof(IFilterItem));
			_SubFilterTitle = info.GetString("_SubFilterTitle");
			_FromPart = (string[]) info.GetValue("_FromPart", typeof(string[]));
			// The table number is read back as an int, so the value stored by GetObjectData must
			// be present.
			real_table_number = (int) info.GetValue("real_table_number", typeof(int));
		}
		#endregion

	}
}
