using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Список параметров фильтра одной таблицы: свои параметры, вложенные фильтры (SubFilter)
	/// и списки подклассов (с родителем и именем подкласса)
	/// </summary>
	[Serializable]
	public class FilterItemsSpecs : IEnumerable, ISerializable
	{
		private ITableD _Table;
		private FilterItemsSpecs _Parent;
		private string _SubClassName;
		private ArrayList _Specs = new ArrayList();
		private ArrayList _SubFilters = new ArrayList();
		private ArrayList _SubClasses = new ArrayList();

		public FilterItemsSpecs(ITableD _Table)
		{
			this._Table = _Table;
		}

		public FilterItemsSpecs(ITableD _Table, FilterItemsSpecs _Parent)
			: this(_Table, _Parent, null)
		{
		}

		/// <summary>
		/// Список подкласса: его параметры предлагаются в списке родителя под именем подкласса
		/// </summary>
		public FilterItemsSpecs(ITableD _Table, FilterItemsSpecs _Parent, string _SubClassName)
		{
			this._Table = _Table;
			this._Parent = _Parent;
			this._SubClassName = _SubClassName;
			if (_Parent != null) _Parent._SubClasses.Add(this);
		}

		public ITableD Table
		{
			get { return _Table; }
		}

		public FilterItemsSpecs Parent
		{
			get { return _Parent; }
		}

		public string SubClassName
		{
			get { return _SubClassName; }
		}

		public ICollection SubFilters
		{
			get { return _SubFilters; }
		}

		internal void Add(FilterItemSpec spec)
		{
			_Specs.Add(spec);
		}

		public void AddSubFilter(SubFilter subfilter)
		{
			_SubFilters.Add(subfilter);
		}

		public IEnumerator GetEnumerator()
		{
			return _Specs.GetEnumerator();
		}

		/// <summary>
		/// Передать список параметров в list. Id узла совпадает с id создаваемого им условия:
		/// для вложенного фильтра - "Имя вложенного фильтра/Параметр".
		/// </summary>
		public void Fill(IFilterSpecificatorList list)
		{
			Fill(list, string.Empty, null);
		}

		protected virtual void Fill(IFilterSpecificatorList list, string prefix, IWrapper wrapper)
		{
			foreach (FilterItemSpec spec in _Specs)
			{
				list.AddSpecNode(prefix + spec.Title, new NodeTag(spec, wrapper, prefix + spec.Title));
			}
			foreach (FilterItemsSpecs subclass in _SubClasses)
			{
				list.AddSpecNode(prefix + subclass.SubClassName, null);
				subclass.Fill(list, prefix, wrapper);
			}
			foreach (SubFilter sf in _SubFilters)
			{
				list.AddSpecNode(prefix + sf.SubfilterName, null);
				sf.Filters.Fill(list, prefix + sf.SubfilterName + "/", WrapperComposition.SafeCreate(sf, wrapper));
			}
		}

		/// <summary>
		/// Родитель не сохраняется: список подкласса сохраняется в списке родителя (_SubClasses),
		/// а обратная ссылка дала бы цикл, который SoapFormatter (Mono) не восстанавливает
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_Table", _Table);
			info.AddValue("_SubClassName", _SubClassName);
			info.AddValue("_Specs", _Specs);
			info.AddValue("_SubFilters", _SubFilters);
			info.AddValue("_SubClasses", _SubClasses);
		}

		protected FilterItemsSpecs(SerializationInfo info, StreamingContext context)
		{
			_Table = (ITableD)info.GetValue("_Table", typeof(ITableD));
			_SubClassName = info.GetString("_SubClassName");
			_Specs = (ArrayList)info.GetValue("_Specs", typeof(ArrayList));
			_SubFilters = (ArrayList)info.GetValue("_SubFilters", typeof(ArrayList));
			_SubClasses = (ArrayList)info.GetValue("_SubClasses", typeof(ArrayList));
		}
	}

	/// <summary>
	/// Фильтр: список условий (IFilterItem) над списком параметров
	/// </summary>
	[Serializable]
	public class CustomDBFilter
	{
		private FilterItemsSpecs _FieldSpecificators;
		private ArrayList _FieldFilters = new ArrayList();

		public CustomDBFilter(FilterItemsSpecs _FieldSpecificators)
		{
			this._FieldSpecificators = _FieldSpecificators;
		}

		public CustomDBFilter(FilterItemsSpecs _FieldSpecificators, ArrayList _FieldFilters)
		{
			this._FieldSpecificators = _FieldSpecificators;
			this._FieldFilters = _FieldFilters;
		}

		public FilterItemsSpecs FieldSpecificators
		{
			get { return _FieldSpecificators; }
		}

		public ArrayList FieldFilters
		{
			get { return _FieldFilters; }
			set { _FieldFilters = value; }
		}

		/// <summary>
		/// Число условий, значения которых запрашиваются при вызове фильтра
		/// </summary>
		public int CustomItemCount
		{
			get
			{
				int count = 0;
				foreach (CustomFilterItem item in _FieldFilters)
					if (!item.IsFilled) count++;
				return count;
			}
		}

		/// <summary>
		/// Условия по одному в строке: "Параметр: описание"
		/// </summary>
		public void PrepareDescription(StringBuilder text)
		{
			foreach (IFilterItem item in _FieldFilters)
			{
				if (text.Length > 0) text.Append(Environment.NewLine);
				text.Append(item.Title).Append(": ");
				item.PrepareDescription(text);
			}
		}

		/// <summary>
		/// Условия через AND; номер условия (с нуля, по порядку) - номер его параметров
		/// </summary>
		public void PrepareWhereCondition(ITableD table, StringBuilder text)
		{
			int i = 0;
			foreach (IFilterItem item in _FieldFilters)
			{
				if (i > 0) text.Append(" AND ");
				text.Append("(");
				item.PrepareWhereCondition(i++, text, table, -1);
				text.Append(")");
			}
		}
	}

	/// <summary>
	/// Именованный фильтр (системный или пользовательский)
	/// </summary>
	[Serializable]
	public class NamedCustomDBFilter : CustomDBFilter
	{
		private string _Name;

		public NamedCustomDBFilter(FilterItemsSpecs specs)
			: this(specs, string.Empty)
		{
		}

		public NamedCustomDBFilter(FilterItemsSpecs specs, string _Name)
			: base(specs)
		{
			this._Name = _Name;
		}

		public NamedCustomDBFilter(FilterItemsSpecs specs, ArrayList fieldFilters, string _Name)
			: base(specs, fieldFilters)
		{
			this._Name = _Name;
		}

		/// <summary>
		/// Копия фильтра с копиями его условий
		/// </summary>
		public NamedCustomDBFilter(NamedCustomDBFilter filter)
			: base(filter.FieldSpecificators)
		{
			this._Name = filter.Name;
			foreach (IFilterItem item in filter.FieldFilters)
				FieldFilters.Add(item.Clone());
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public override string ToString()
		{
			return _Name;
		}
	}
}
