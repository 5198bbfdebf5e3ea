/*
 * Describes the kinds of filter parameters. Each spec registers itself in the FilterItemsSpecs
 * list given to its constructor. It builds a condition through CreateField and a value editor
 * through CreateEditor, and reports the tables a query needs through GetMandatoryTables.
 * FFilterItemSpec adds a mapped field, a title and a separator; subclasses choose the condition
 * and editor types, and several add CreateField overloads that preset the comparison and value.
 * Each class writes its fields by key in GetObjectData and reads them back in a protected
 * constructor, so the keys on both sides must match.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Описание параметра фильтра: создает условие и редактор его значения
	/// </summary>
	[Serializable]
	public abstract class FilterItemSpec : ISerializable
	{
		/// <summary>
		/// Спецификация регистрируется в своем списке параметров
		/// </summary>
		protected FilterItemSpec(FilterItemsSpecs specs)
		{
			// A null list leaves the spec unregistered. Registration happens here, before the
			// subclass constructor has set its own fields.
			if (specs != null) specs.Add(this);
		}

		public virtual string Title
		{
			// The base title is empty; only subclasses that store a title return one.
			get { return string.Empty; }
		}

		/// <summary>
		/// By default no tables are added, for specs not bound to any table.
		/// </summary>
		public virtual void GetMandatoryTables(Hashtable TableNames)
		{
		}

		/// <summary>
		/// Every override here builds a new condition object on each call, passing this spec to it.
		/// </summary>
		public abstract IFilterItem CreateField();

		/// <summary>
		/// Of the shown overrides, only the lookup spec passes home on to its editor; the rest
		/// ignore it.
		/// </summary>
		public abstract IFieldValueEditor CreateEditor(object home);

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		protected FilterItemSpec(SerializationInfo info, StreamingContext context)
		{
		}
	}

	/// <summary>
	/// Параметр фильтра, связанный с полем таблицы
	/// </summary>
	[Serializable]
	public abstract class FFilterItemSpec : FilterItemSpec
	{
		/// <summary>
		/// The mapped field, which supplies the table name, the field name and the parameter name.
		/// </summary>
		public UFieldD map;
		private string _Title;
		/// <summary>
		/// Empty by default. Set by the constructors and CreateField overloads that take a
		/// separator.
		/// </summary>
		private string _Separator = string.Empty;

		protected FFilterItemSpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs)
		{
			this.map = map;
			this._Title = _Title;
		}

		public override string Title
		{
			get { return _Title; }
		}

		public virtual string TableName
		{
			get { return map.Table.Name; }
		}

		public virtual string FieldName
		{
			get { return map.Name; }
		}

		/// <summary>
		/// Имя таблицы поля; table_number = -1 - сама таблица, иначе ее псевдоним Table_N
		/// </summary>
		public string GetTableName(int table_number)
		{
			// For a table named "Doc", -1 gives "Doc" and 2 gives the alias "Doc_2".
			return table_number == -1 ? TableName : TableName + "_" + table_number.ToString();
		}

		/// <summary>
		/// Префикс имени параметра SQL (к нему добавляется номер условия)
		/// </summary>
		public string ParamName
		{
			get
			{
				// Strips leading '@' from the mapped parameter name, turns each non-word character
				// into '_' and puts back one '@'. For example, "@Order.Date" becomes
				// "@Order_Date".
				string name = map != null ? map.ParameterName.TrimStart('@') : FieldName;
				return "@" + System.Text.RegularExpressions.Regex.Replace(name, @"\W", "_");
			}
		}

		public string Separator
		{
			get { return _Separator; }
			set { _Separator = value; }
		}

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			// A mapped table adds itself and whatever it depends on. Otherwise only the table name
			// is added, once, as both key and value, so repeated calls cause no duplicate-key
			// error.
			if (map != null && map.Table != null)
				map.Table.GetTables(TableNames);
			else if (!TableNames.ContainsKey(TableName))
				TableNames.Add(TableName, TableName);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// These keys must match the ones read in the protected constructor below.
			info.AddValue("map", map);
			info.AddValue("_Title", _Title);
			info.AddValue("_Separator", _Separator);
		}

		protected FFilterItemSpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads back the keys that GetObjectData wrote. A missing key makes SerializationInfo
			// throw.
			map = (UFieldD)info.GetValue("map", typeof(UFieldD));
			_Title = info.GetString("_Title");
			_Separator = info.GetString("_Separator");
		}
	}

	/// <summary>
	/// Строковое поле
	/// </summary>
	[Serializable]
	public class SFISpec : FFilterItemSpec
	{
		public SFISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public SFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title)
		{
			this.Separator = separator;
		}

		public override IFilterItem CreateField()
		{
			// A condition made this way starts as filled.
			return new StringFieldFilter(this, true);
		}

		/// <summary>
		/// Presets the comparison and the value. With isfilled false, the value is left to be asked
		/// for when the filter runs.
		/// </summary>
		public StringFieldFilter CreateField(CompareStringVariants compare, string value, bool isfilled)
		{
			StringFieldFilter new_field = new StringFieldFilter(this, isfilled);
			new_field.CompareStringVariant = compare;
			new_field.ValueToCompareWith = value;
			return new_field;
		}

		public StringFieldFilter CreateField(CompareStringVariants compare, string value, bool isfilled, string separator)
		{
			// Sets the separator on the spec itself, so it stays in effect for later calls too.
			this.Separator = separator;
			return CreateField(compare, value, isfilled);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditStringValue();
		}

		protected SFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Строка, сравниваемая с несколькими полями (имена полей через '%')
	/// </summary>
	[Serializable]
	public class SOrFISpec : FFilterItemSpec
	{
		/// <summary>
		/// True by default. Passed to EditStringValue each time an editor is created.
		/// </summary>
		private bool _VisibleCompareVariantEndWith = true;

		public SOrFISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public SOrFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title)
		{
			this.Separator = separator;
		}

		public bool VisibleCompareVariantEndWith
		{
			get { return _VisibleCompareVariantEndWith; }
			set { _VisibleCompareVariantEndWith = value; }
		}

		public override IFilterItem CreateField()
		{
			return new StringOrFieldFilter(this, true);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditStringValue(_VisibleCompareVariantEndWith);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Written so the flag survives serialization; the protected constructor reads it back
			// under the same key.
			info.AddValue("_VisibleCompareVariantEndWith", _VisibleCompareVariantEndWith);
		}

		protected SOrFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_VisibleCompareVariantEndWith = info.GetBoolean("_VisibleCompareVariantEndWith");
		}
	}

	/// <summary>
	/// Числовое поле
	/// </summary>
	[Serializable]
	public class NFISpec : FFilterItemSpec
	{
		public enum NFISubFormat
		{
			Integer,
			Decimal,
			Currency
		}

		private NFISubFormat _SubFormat;

		public NFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, NFISubFormat subformat)
			: base(specs, map, _Title)
		{
			// Fixed at construction, since the property has no setter.
			_SubFormat = subformat;
		}

		public NFISubFormat SubFormat
		{
			get { return _SubFormat; }
		}

		public override IFilterItem CreateField()
		{
			return new NumberFieldFilter(this, true);
		}

		public NumberFieldFilter CreateField(CompareNumberVariants compare, decimal value, bool isfilled, string separator)
		{
			// Like the SFISpec separator overload, changes the spec's separator before creating
			// the condition.
			this.Separator = separator;
			NumberFieldFilter new_field = new NumberFieldFilter(this, isfilled);
			new_field.CompareNumberVariant = compare;
			new_field.ValueToCompareWith = value;
			return new_field;
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditNumberValue();
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Stored as the member name and read back with Enum.Parse. Reordering the enum is
			// therefore harmless, but renaming a member stops saved data from loading.
			info.AddValue("_SubFormat", _SubFormat.ToString());
		}

		protected NFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_SubFormat = (NFISubFormat)Enum.Parse(typeof(NFISubFormat), info.GetString("_SubFormat"));
		}
	}

	/// <summary>
	/// Логическое поле (да/нет)
	/// </summary>
	[Serializable]
	public class BFISpec : FFilterItemSpec
	{
		public BFISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public BFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title)
		{
			this.Separator = separator;
		}

		public override IFilterItem CreateField()
		{
			return new BooleanFieldFilter(this, true);
		}

		public BooleanFieldFilter CreateField(bool value)
		{
			// Goes through the virtual CreateField, so a subclass override decides the condition
			// type before the value is set.
			BooleanFieldFilter new_field = (BooleanFieldFilter)CreateField();
			new_field.ValueToCompareWith = value;
			return new_field;
		}

		public BooleanFieldFilter CreateField(bool value, bool isfilled)
		{
			BooleanFieldFilter new_field = CreateField(value);
			// Set after creation, because CreateField always builds the condition as filled.
			new_field.IsFilled = isfilled;
			return new_field;
		}

		public BooleanFieldFilter CreateField(bool value, string separator)
		{
			// Changes the separator on the spec itself before creating the condition.
			this.Separator = separator;
			return CreateField(value);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditBooleanValue();
		}

		protected BFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Поле пусто (is null)
	/// </summary>
	[Serializable]
	public class BFNullISpec : BFISpec
	{
		public BFNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public BFNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title, separator)
		{
		}

		public override IFilterItem CreateField()
		{
			// Only the condition type changes; the editor stays the yes/no one inherited from
			// BFISpec.
			return new NullFieldFilter(this);
		}

		protected BFNullISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Поле заполнено (is not null)
	/// </summary>
	[Serializable]
	public class BFNotNullISpec : BFISpec
	{
		public BFNotNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public BFNotNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title, separator)
		{
		}

		public override IFilterItem CreateField()
		{
			// Same pattern as BFNullISpec with a not-null condition; the editor is inherited.
			return new NotNullFieldFilter(this);
		}

		protected BFNotNullISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Поле пусто (case ... is null ... as bit)
	/// </summary>
	[Serializable]
	public class BFIsNullISpec : BFISpec
	{
		public BFIsNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public BFIsNullISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title, separator)
		{
		}

		public override IFilterItem CreateField()
		{
			// Same pattern with an IsNullFilter condition.
			return new IsNullFilter(this);
		}

		protected BFIsNullISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Значение поля пусто (null или значение-маркер)
	/// </summary>
	[Serializable]
	public class BFIsNullIValueSpec : BFISpec
	{
		public BFIsNullIValueSpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public BFIsNullIValueSpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
			: base(specs, map, _Title, separator)
		{
		}

		public override IFilterItem CreateField()
		{
			// Same pattern with an IsNullFieldFilter condition.
			return new IsNullFieldFilter(this);
		}

		protected BFIsNullIValueSpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Существует запись, ссылающаяся на текущую
	/// </summary>
	[Serializable]
	public class BLinkIsExistISpec : BFISpec
	{
		/// <summary>
		/// This class offers only the three-argument constructor, with no separator overload.
		/// </summary>
		public BLinkIsExistISpec(FilterItemsSpecs specs, UFieldD map, string _Title)
			: base(specs, map, _Title)
		{
		}

		public override IFilterItem CreateField()
		{
			return new LinkIsExistFilter(this);
		}

		protected BLinkIsExistISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Поле, значения которого выбираются из списка
	/// </summary>
	[Serializable]
	public abstract class ALookupFISpec : FFilterItemSpec
	{
		/// <summary>
		/// Serialized as a whole object under the key "_LookupSpec".
		/// </summary>
		protected ILookupSpec _LookupSpec;

		protected ALookupFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, ILookupSpec lookupSpec)
			: base(specs, map, _Title)
		{
			_LookupSpec = lookupSpec;
		}

		public ILookupSpec LookupSpec
		{
			get { return _LookupSpec; }
		}

		public override IFilterItem CreateField()
		{
			return new LookupFieldFilter(this, true);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			// The one editor here that receives home.
			return new EditLookupValue(home);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_LookupSpec", _LookupSpec);
		}

		protected ALookupFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_LookupSpec = (ILookupSpec)info.GetValue("_LookupSpec", typeof(ILookupSpec));
		}
	}

	/// <summary>
	/// Значения из перечисления (код и описание - CodeAndDescriptionAttribute)
	/// </summary>
	[Serializable]
	public class LookupEISpec : ALookupFISpec
	{
		/// <summary>
		/// The enum type is wrapped in an EnumLookupSpec, which becomes LookupSpec.
		/// </summary>
		public LookupEISpec(FilterItemsSpecs specs, UFieldD map, string _Title, Type enum_type)
			: base(specs, map, _Title, new EnumLookupSpec(enum_type))
		{
		}

		public LookupEISpec(FilterItemsSpecs specs, UFieldD map, string _Title, Type enum_type, string separator)
			: base(specs, map, _Title, new EnumLookupSpec(enum_type))
		{
			this.Separator = separator;
		}

		protected LookupEISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Значения из именованного списка объектов
	/// </summary>
	[Serializable]
	public class LookupFISpec : ALookupFISpec
	{
		/// <summary>
		/// ListName, the shown field and the selected field are packed into a ListLookupSpec.
		/// </summary>
		public LookupFISpec(FilterItemsSpecs specs, UFieldD map, string _Title,
			string ListName, string FieldToShowInList, string FieldToSelect)
			: base(specs, map, _Title, new ListLookupSpec(ListName, FieldToShowInList, FieldToSelect))
		{
		}

		public LookupFISpec(FilterItemsSpecs specs, UFieldD map, string _Title,
			string ListName, string FieldToShowInList, string FieldToSelect, string separator)
			: base(specs, map, _Title, new ListLookupSpec(ListName, FieldToShowInList, FieldToSelect))
		{
			this.Separator = separator;
		}

		/// <summary>
		/// Same as above, but passes an array of fields to select to ListLookupSpec.
		/// </summary>
		public LookupFISpec(FilterItemsSpecs specs, UFieldD map, string _Title,
			string ListName, string FieldToShowInList, string[] FieldToSelect)
			: base(specs, map, _Title, new ListLookupSpec(ListName, FieldToShowInList, FieldToSelect))
		{
		}

		protected LookupFISpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Готовое условие WHERE, включаемое флажком
	/// </summary>
	[Serializable]
	public class SimpleTextFSpec : FilterItemSpec
	{
		/// <summary>
		/// This spec has no field map; the condition text comes from _where_condition.
		/// </summary>
		private string _Title;
		private ITableD _table;
		public string _where_condition;

		public SimpleTextFSpec(FilterItemsSpecs specs, ITableD _table, string _Title, string _where_condition)
			: base(specs)
		{
			this._table = _table;
			this._Title = _Title;
			this._where_condition = _where_condition;
		}

		public override string Title
		{
			get { return _Title; }
		}

		public override IFilterItem CreateField()
		{
			return new SimpleTextFilter(this);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			// Uses the yes/no editor.
			return new EditBooleanValue();
		}

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			// With no table, no tables are requested.
			if (_table != null) _table.GetTables(TableNames);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("_Title", _Title);
			info.AddValue("_table", _table);
			// The table is serialized as a whole object, alongside the title and the condition
			// text.
			info.AddValue("_where_condition", _where_condition);
		}

		protected SimpleTextFSpec(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			_Title = info.GetString("_Title");
			_table = (ITableD)info.GetValue("_table", typeof(ITableD));
			_where_condition = info.GetString("_where_condition");
		}
	}
}
