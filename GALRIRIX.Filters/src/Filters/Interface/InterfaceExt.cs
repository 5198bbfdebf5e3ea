/*
 * Holds simple filter items and the helpers they depend on. FieldFilter takes its title, identity
 * and required tables from the specification. BooleanFieldFilter binds one boolean parameter and,
 * for an FFilterItemSpec, writes table.field = parameter; its subclasses keep that binding but
 * replace the condition with a null test, an existence subquery or raw text. CustomFieldSpec
 * describes a custom field and creates CustomFieldFilter and its editor. CloneableGuid and
 * CloneableObject wrap the values that CustomFieldFilter clones and binds as its field id.
 */
namespace GALRIRIX.Filters.Interface
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Data;
	using System.Data.SqlClient;
	using GALRIRIX.Common.DataMap;
	using GALRIRIX.Filters.Common;
	using GALRIRIX.Filters.Controls;
    using System.Runtime.Serialization;

    [Serializable]
    public abstract class FieldFilter : CustomFilterItem
    {
        /// <summary>
        /// Titles come from the specification; the setter discards the value, so field filters
        /// cannot be renamed.
        /// </summary>
        public override string Title 
        {
            get 
            {
                return Specification.Title;
            }
            set 
            {
            }
        }
		/// <summary>
		/// Delegates to the specification so the query includes every table the field needs.
		/// </summary>
		public override void GetMandatoryTables(Hashtable TableNames)
		{
			Specification.GetMandatoryTables(TableNames);
		}

        public override string id 
        {
            get 
            { 
                return Specification.Title; 
            }
        }
        protected FieldFilter(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
        }
        protected FieldFilter()
        {
        }
    }
	[Serializable]
	public class BooleanFieldFilter : FieldFilter
	{
		protected FilterItemSpec FieldSpec;
		/// <summary>
		/// In this class the value is compared with the field itself; in subclasses that test a bit
		/// expression, true keeps rows where the test holds and false keeps the rest.
		/// </summary>
		public bool ValueToCompareWith;
		public override FilterItemSpec Specification
		{
			get {return FieldSpec;}
		}

		public BooleanFieldFilter(FilterItemSpec FieldSpec, bool isfilled)
		{
			this.FieldSpec=FieldSpec;
			this.IsFilled=isfilled;
		}

		public override void PrepareDescription(StringBuilder text)
		{
			if (ValueToCompareWith) text.Append("да");
			else text.Append("нет");
		}

		public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
            // A specification other than FFilterItemSpec supplies no names, so nothing is written
            // here and PrepareParameters adds nothing either.
            if (FieldSpec is FFilterItemSpec)
            {
                FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
				// таблица поля
				text.Append(filtSpec.GetTableName(table_number)).Append(".").Append(filtSpec.FieldName);
                // условие 
                text.Append(" = ").Append(filtSpec.ParamName).Append(number);
		    }
        }

		public override void PrepareParameters(int number, ArrayList parameters)
		{
            if (FieldSpec is FFilterItemSpec)
            {
                FFilterItemSpec filtSpec = (FFilterItemSpec) FieldSpec;
                // Binds the bool directly, so the parameter is inferred as a bit value.
                parameters.Add(new SqlParameter(filtSpec.ParamName + number.ToString(), ValueToCompareWith));
            }
        }

        public override void PrepareParameters(int number, Hashtable parameters)
        {
            if (FieldSpec is FFilterItemSpec)
            {
                FFilterItemSpec filtSpec = (FFilterItemSpec) FieldSpec;
                // Hashtable variant; a key already added by another item with the same number
                // throws.
                parameters.Add((filtSpec.ParamName + number.ToString()), ValueToCompareWith);
            }
        }

        public override object Clone()
		{
			// Shares the specification with the original.
			BooleanFieldFilter newFilter=new BooleanFieldFilter(FieldSpec,IsFilled);
			newFilter.ValueToCompareWith=this.ValueToCompareWith;
			return newFilter;
		}
        public override void  GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FieldSpec", FieldSpec);
            info.AddValue("ValueToCompareWith", ValueToCompareWith);
        }
        protected BooleanFieldFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Read as the base FilterItemSpec type, but deserialization restores whatever
            // specification subtype GetObjectData wrote.
            FieldSpec = (FilterItemSpec)info.GetValue("FieldSpec", typeof(FilterItemSpec));
            ValueToCompareWith = (bool)info.GetBoolean("ValueToCompareWith");
        }

    }

	[Serializable]
	public class IsNullFieldFilter : BooleanFieldFilter
	{
        /// <summary>
        /// Convenience constructor that creates a filled filter.
        /// </summary>
        public IsNullFieldFilter(FFilterItemSpec FieldSpec)
            : base(FieldSpec, true)
		{
		}

        public IsNullFieldFilter(FFilterItemSpec FieldSpec, bool IsFilled):
            base(FieldSpec, IsFilled)
		{
		}

        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
            // This cast throws InvalidCastException if FieldSpec is not an FFilterItemSpec; the
            // base class checks the type first instead.
            FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
			// таблица поля
            text.Append("cast(case isnull(");
            text.Append(filtSpec.GetTableName(table_number)).Append(".").Append(filtSpec.FieldName);
            text.Append(",'8167D740-6DAF-43C7-92AD-EA37FD4C36EC') when '8167D740-6DAF-43C7-92AD-EA37FD4C36EC' then 1 else 0 end as bit)");
			// условие 
            text.Append(" = ").Append(filtSpec.ParamName).Append(number);
		}

        public override object Clone()
		{
            // The cast only retypes the shared specification for the constructor; nothing is
            // copied.
            FFilterItemSpec newSpec = (FFilterItemSpec)FieldSpec;
			IsNullFieldFilter newFilter=new IsNullFieldFilter(newSpec,IsFilled);
			newFilter.ValueToCompareWith=this.ValueToCompareWith;
			return newFilter;
        }
        protected IsNullFieldFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            FieldSpec = (FilterItemSpec)info.GetValue("FieldSpec", typeof(FFilterItemSpec));
            ValueToCompareWith = (bool)info.GetBoolean("ValueToCompareWith");
        }
    }

	[Serializable]
	public class NullFieldFilter : BooleanFieldFilter
	{
        public NullFieldFilter(FFilterItemSpec FieldSpec)
            : base(FieldSpec, true)
		{
		}
        public NullFieldFilter(FFilterItemSpec FieldSpec, bool IsFilled)
            : base(FieldSpec, IsFilled)
		{
		}

        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
            // Uses the specification's TableName and ignores table_number. For example, column
            // Notes with ParamName @p and number 2 gives "cast((case when (T.Notes is null) then 1
            // else 0 end) as bit) = @p2", where T is that table name.
            FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
			// таблица поля
            text.Append("cast((case when (").Append(filtSpec.TableName).Append(".").Append(filtSpec.FieldName).Append(" is ");
            text.Append("null) then 1 else 0 end) as bit)");
			// условие 
            text.Append(" = ");
			text.Append(filtSpec.ParamName).Append(number);
		}

        public override object Clone()
		{
            FFilterItemSpec newSpec = (FFilterItemSpec)FieldSpec;
            NullFieldFilter newFilter = new NullFieldFilter(newSpec,IsFilled);
			newFilter.ValueToCompareWith=this.ValueToCompareWith;
			return newFilter;
        }
        /// <summary>
        /// Adds nothing beyond the base entries; the specification and value are written by
        /// BooleanFieldFilter.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        protected NullFieldFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class NotNullFieldFilter : BooleanFieldFilter
    {
        public NotNullFieldFilter(FFilterItemSpec FieldSpec)
            : base(FieldSpec, true)
        {
        }
        public NotNullFieldFilter(FFilterItemSpec FieldSpec, bool IsFilled)
            : base(FieldSpec, IsFilled)
        {
        }

        /// <summary>
        /// The bit is 1 for a non-null column, so binding true keeps rows with a value and false
        /// keeps rows where it is null.
        /// </summary>
        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
        {
            FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
            // таблица поля
            text.Append("cast((case when (");
            text.Append(filtSpec.TableName).Append(".").Append(filtSpec.FieldName);
            text.Append(" is not null");
            text.Append(") then 1 else 0 end) as bit)");
            // условие 
            text.Append(" = ");
            text.Append(filtSpec.ParamName).Append(number);
        }

        public override object Clone()
        {
            FFilterItemSpec newSpec = (FFilterItemSpec)FieldSpec;
            NotNullFieldFilter newFilter = new NotNullFieldFilter(newSpec, IsFilled);
            newFilter.ValueToCompareWith = this.ValueToCompareWith;
            return newFilter;
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        protected NotNullFieldFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class IsNullFilter : BooleanFieldFilter
    {
        public IsNullFilter(FFilterItemSpec FieldSpec)
            : base(FieldSpec, true)
        {
        }

        public IsNullFilter(FFilterItemSpec FieldSpec, bool IsFilled) :
            base(FieldSpec, IsFilled)
        {
        }

        /// <summary>
        /// Produces the same text as NullFieldFilter from a single format string, again using
        /// TableName rather than the numbered table.
        /// </summary>
        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
        {
            FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
            // условие
            string scond = string.Format("cast((case when ({0}.{1} is null) then 1 else 0 end) as bit) = ", filtSpec.TableName, filtSpec.FieldName);
            text.Append(scond).Append(filtSpec.ParamName).Append(number);
        }

        public override object Clone()
        {
            FFilterItemSpec newSpec = (FFilterItemSpec)FieldSpec;
            IsNullFilter newFilter = new IsNullFilter(newSpec, IsFilled);
            newFilter.ValueToCompareWith = this.ValueToCompareWith;
            return newFilter;
        }
        protected IsNullFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

	[Serializable]
	public class LinkIsExistFilter: BooleanFieldFilter
	{
        public LinkIsExistFilter(FFilterItemSpec FieldSpec)
            : base(FieldSpec, true)
		{
		}
        public LinkIsExistFilter(FFilterItemSpec FieldSpec, bool IsFiled)
            : base(FieldSpec, IsFiled)
        {
        }

        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
            // Requires the specification's map to be an FKGuidFieldD; any other field type throws
            // on this cast.
            FFilterItemSpec filtSpec = (FFilterItemSpec)FieldSpec;
            FKGuidFieldD FK = (FKGuidFieldD)filtSpec.map;
            ITableD linkedTable = FK.LinkTo;
            // The right side of the join uses the field that KFieldD.FindFirst returns from the
            // linked table's fields.
            KFieldD PKK = KFieldD.FindFirst(linkedTable.Fields);
            // False negates the test, keeping outer rows that no record in the foreign key's table
            // points to.
            if (!ValueToCompareWith) 
                text.Append("not ");
            // The subquery names the linked table unqualified and without a number, so that table
            // must appear in the enclosing FROM under its own name. For example, FK OrderId in
            // Lines linked to Orders.Id gives "exists (select OrderId from Lines where
            // Lines.OrderId=Orders.Id)".
            text.Append("exists (select ");
            text.Append(FK.Name);
            text.Append(" from ");
            text.Append(FK.Table.Name);
            text.Append(" where ");
            text.Append(FK.Table.Name).Append(".");
            text.Append(FK.Name).Append("=");
            text.Append(linkedTable.Name).Append(".").Append(PKK.Name);
            text.Append(")");
		}

        public override object Clone()
		{
            FFilterItemSpec newSpec = (FFilterItemSpec)FieldSpec;
            LinkIsExistFilter newFilter=new LinkIsExistFilter(newSpec,IsFilled);
            newFilter.ValueToCompareWith=this.ValueToCompareWith;
			return newFilter;
		}
        protected LinkIsExistFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
	[Serializable]
	public class SimpleTextFilter: BooleanFieldFilter
	{
		public SimpleTextFilter(SimpleTextFSpec FieldSpec)
            : base(FieldSpec, true)
		{
		}
        public SimpleTextFilter(SimpleTextFSpec FieldSpec, bool IsFilled)
            : base(FieldSpec, IsFilled)
        {
        }

        public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
            // True inserts the specification's condition text as is. False writes (1=1), which
            // matches every row, so the filter has no effect while the text still holds a
            // condition.
            SimpleTextFSpec filtSpec = (SimpleTextFSpec)FieldSpec;
            if (ValueToCompareWith)
                text.Append(filtSpec._where_condition);
            else text.Append("(1=1)");
		}
        public override object Clone()
        {
            SimpleTextFSpec newSpec = (SimpleTextFSpec)FieldSpec;
            SimpleTextFilter newFilter = new SimpleTextFilter(newSpec, IsFilled);
            newFilter.ValueToCompareWith = this.ValueToCompareWith;
            return newFilter;
        }
        protected SimpleTextFilter(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
	
	[Serializable]
	public class CustomFieldSpec: FilterItemSpec
	{
		/// <summary>
		/// Table whose GetTables fills the mandatory table list.
		/// </summary>
		private ITableD _table;
		private string _Title;
		/// <summary>
		/// Format string for the FROM clause; CustomFieldFilter.GetFromParts fills its {0} with an
		/// alias suffix such as _3.
		/// </summary>
		private string _FromPart;
		/// <summary>
		/// Column matched against the filter's field id; its Table.Name and ParameterName build the
		/// numbered alias and parameter.
		/// </summary>
		private UFieldD _Field_Name;
		/// <summary>
		/// Column compared with the user's value, with its alias and parameter named the same way
		/// as Field_Name.
		/// </summary>
		private UFieldD _Field_Value;
		/// <summary>
		/// Lookup description built from the list name, the display field and the field or fields
		/// to select; exposed through LookupSpec.
		/// </summary>
		private ListLookupSpec spec;

		public string FromPart
		{
			get{return _FromPart;}
		}
		public UFieldD Field_Name
		{
			get{return _Field_Name;}
		}
		public UFieldD Field_Value
		{
			get{return _Field_Value;}
		}
		
		public CustomFieldSpec(FilterItemsSpecs specs, string _Title, ITableD _table, UFieldD _Field_Name, 
			UFieldD _Field_Value, string ListName, string FieldToShowInList, string FieldToSelect,
			string _FromPart):base(specs)
		{
            this._Title = _Title;
            this._table = _table;
			this._FromPart = _FromPart;
			this._Field_Name =_Field_Name;
			this._Field_Value= _Field_Value;
			// The two constructors differ only in whether FieldToSelect is one name or an array,
			// which is passed straight to ListLookupSpec.
			this.spec= new ListLookupSpec(ListName,FieldToShowInList, FieldToSelect );
		}
		
		public CustomFieldSpec(FilterItemsSpecs specs, string _Title, ITableD _table, UFieldD _Field_Name, 
			UFieldD _Field_Value, string ListName, string FieldToShowInList, string[] FieldToSelect,
			string _FromPart):base(specs)
		{
			this._Title=_Title;
			this._table=_table;
			this._FromPart=_FromPart;
			this._Field_Name=_Field_Name;
			this._Field_Value= _Field_Value;
			this.spec= new ListLookupSpec(ListName,FieldToShowInList,FieldToSelect );
			
		}

		#region CustomFilterItemPrepare members

		public override string Title
		{
			get {return _Title;}
		}

		#endregion

		#region SelectableFilterItemSpec members
		public override IFilterItem CreateField()
		{
			// Each call creates a new filter with no field id, so no name condition is written
			// until CustomFieldId is set.
			return new CustomFieldFilter(this);
		}

		public override IFieldValueEditor CreateEditor(object home)
		{
			// The editor receives the home object passed in by the caller.
			return new EditCustomField(home);
		}
		
		public ILookupSpec LookupSpec
		{
			get {return this.spec;}
		}
		#endregion
		public override void GetMandatoryTables(Hashtable TableNames)
		{
			_table.GetTables(TableNames);
		}
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_Title", _Title);
            info.AddValue("_FromPart", _FromPart);
            info.AddValue("_table", _table);
            info.AddValue("_Field_Name", _Field_Name);
            info.AddValue("_Field_Value", _Field_Value);
            // The written entry names and the constructor below must use the same names.
            info.AddValue("spec", spec);
        }

        protected CustomFieldSpec(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _Title = (string)info.GetString("_Title");
            _FromPart = info.GetString("_FromPart");
            _table = (ITableD)info.GetValue("_table", typeof(ITableD));
            _Field_Name = (UFieldD)info.GetValue("_Field_Name", typeof(UFieldD));
            _Field_Value = (UFieldD)info.GetValue("_Field_Value", typeof(UFieldD));
            spec = (ListLookupSpec)info.GetValue("spec", typeof(ListLookupSpec));
        }
	}
    #region класс  CloneableGuid - для клонирования гуйдиков 
    [Serializable]
	public class CloneableGuid: CloneableSQLType, ICloneable
	{
		/// <summary>
		/// Guid is a value type, so Clone and PrepareSQLData hand out copies and wrappers never
		/// share state.
		/// </summary>
		private Guid guid;
		
		public CloneableGuid(Guid guid)
		{
            this.guid = guid;
        }

        public override string ToString()
        {
            return guid.ToString();
        }
        public object Clone()
        {
            return new CloneableGuid(this.guid);
        }
        public object PrepareSQLData()
        {
            // Returned boxed; CustomFieldFilter binds it as the field id parameter.
            return this.guid;
        }
	}
    #endregion

	[Serializable]
	public class CloneableObject: CloneableSQLType, ICloneable
	{
		private object _object;
		
		/// <summary>
		/// Holds the reference as given; no copy is made.
		/// </summary>
		public CloneableObject(object objectToClone)
		{
			_object=objectToClone;
		}

        public override string ToString()
        {
            return _object.ToString();
        }
        
		#region ICloneable Members

		public object Clone()
		{
			// Creates a new wrapper around the same reference, so a mutable wrapped object is
			// shared between the original and the clone.
			return new CloneableObject(_object);
		}

		#endregion

		#region CloneableSQLType Members
		
		public object PrepareSQLData()
		{
			// Returns the wrapped object unchanged, for use as a parameter value.
			return _object;
		}

		#endregion
	}	
}
