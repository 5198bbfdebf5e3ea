/*
 * Defines two filter items that turn user input into SQL text and parameters. CustomFieldFilter
 * matches a custom field's value column, optionally narrowed to one field id. DateTimeFieldFilter
 * compares a date column against one or two dates, and DFISpec is the date field specification
 * that creates those filters and supplies table, field and parameter names. For either filter the
 * caller must pass the same number to PrepareWhereCondition and PrepareParameters, because
 * parameter names are built from that number and must match between the text and the parameter
 * list. Both classes write their fields to SerializationInfo by name and read them back in
 * protected constructors.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using GALRIRIX.Common;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.Controls;
using System.Runtime.Serialization;

namespace GALRIRIX.Filters.Interface
{
	[Serializable]
	public class CustomFieldFilter : CustomFilterItem, ICustomFieldFilter, ISubFilterItem
	{
		/// <summary>
		/// Specification shared with clones; supplies the column names, the FROM fragment and the
		/// table list.
		/// </summary>
		protected CustomFieldSpec spec=null;
		/// <summary>
		/// When set, the WHERE text gains an equality on the name column and a matching parameter
		/// is emitted; when null, both are skipped.
		/// </summary>
		protected CloneableSQLType _CustomFieldId=null;
		/// <summary>
		/// Identifies the item by its specification's title, not by the Title override below.
		/// </summary>
		public override string id 
        {
            get 
            { 
                return Specification.Title; 
            }
        }

		#region CustomFieldFilter members
		private CompareStringVariants _CompareStringVariant = CompareStringVariants.StartWith;
		private string _ValueToCompareWith = "";
		private string _Title;

		public CustomFieldFilter(CustomFieldSpec spec)
		{
			this.spec=spec;
		}
		#region ICustomFieldFilter Members

		public CompareStringVariants CompareStringVariant
		{
			get
			{
				return _CompareStringVariant;
			}
			set
			{
				_CompareStringVariant=value;
			}
		}

		public string ValueToCompareWith
		{
			get
			{
				return _ValueToCompareWith;
			}
			set
			{
				_ValueToCompareWith = value;
			}
		}

		public CloneableSQLType CustomFieldId
		{
			get
			{
				return _CustomFieldId;
			}
			set
			{
				_CustomFieldId=value;
			}
		}

		public override FilterItemSpec Specification
		{
			get {return spec;}
		}
		#endregion
		#endregion
		#region CustomFilterItem members

		public override string Title
		{
			get 
			{
				// A title assigned through the setter wins; otherwise the specification's title is
				// shown.
				if (_Title != null)
				{
					return _Title;
				}
				return spec.Title;
			}
			set
			{
				this._Title = value;
			}
		
		}
		#endregion
		#region IFilterItem Members

		public override void GetMandatoryTables(Hashtable TableNames)
		{
			spec.GetMandatoryTables(TableNames);
		}

		public override void PrepareDescription(StringBuilder text)
		{
			// The description template for the chosen variant receives the compare value as its
			// only format argument.
			text.AppendFormat(CompareVariant.GetDescription(CompareStringVariant), ValueToCompareWith);
		}

		public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
			// Alias and parameter name both carry the number. For example, number 3, table CF,
			// field Name and parameter @n give "CF_3.Name=@n3 and ". The alias must match the one
			// GetFromParts produced for the same index.
			if (_CustomFieldId!=null)
			{
				text.Append(spec.Field_Name.Table.Name).Append("_").Append(number).Append(".").Append(spec.Field_Name.Name);
			    text.Append("=").Append(spec.Field_Name.ParameterName+number.ToString());
			    text.Append(" and ");
			}
			// The variant's template gets the qualified value column and its parameter name as its
			// two format arguments, so the template decides the operator.
			text.AppendFormat(CompareVariant.GetWhereCondition(CompareStringVariant),
				spec.Field_Value.Table.Name+"_"+number.ToString()+"."+spec.Field_Value.Name,
				spec.Field_Value.ParameterName+number.ToString());
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			if (_CustomFieldId!=null)
			{
				parameters.Add(new SqlParameter(spec.Field_Name.ParameterName+number.ToString(),
					_CustomFieldId.PrepareSQLData()));
			}
			// The value is passed through the variant's format string before binding, so any
			// decoration the comparison needs goes into the parameter value rather than into the
			// SQL text.
			string parameterValue=string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant),
				ValueToCompareWith);
			parameters.Add(new SqlParameter(spec.Field_Value.ParameterName+number.ToString(),
				parameterValue));
		}

        /// <summary>
        /// Same names and values as the ArrayList overload, keyed in a Hashtable. Hashtable.Add
        /// throws if another item already added a key with the same number.
        /// </summary>
        public override void PrepareParameters(int number, Hashtable parameters)
        {
            if (_CustomFieldId != null)
            {
                parameters.Add((spec.Field_Name.ParameterName + number.ToString()),
                    _CustomFieldId.PrepareSQLData());
            }
            string parameterValue = string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant),
                ValueToCompareWith);
            parameters.Add((spec.Field_Value.ParameterName + number.ToString()),
                parameterValue);
        }

        public override object Clone()
		{
			CustomFieldFilter newFilter=new CustomFieldFilter(this.spec);
			newFilter.CompareStringVariant =this.CompareStringVariant;
			// String.Clone returns the same immutable instance; the call throws if
			// ValueToCompareWith is null.
			newFilter.ValueToCompareWith = (string)this.ValueToCompareWith.Clone();
			if (this.CustomFieldId==null)
				newFilter.CustomFieldId=null;
			else
			{
				object cl=this.CustomFieldId.Clone();
				// If the id's clone is not a CloneableSQLType, the new filter keeps a null id and
				// so writes no name condition.
				if (cl is CloneableSQLType)
                    newFilter.CustomFieldId = (CloneableSQLType)cl;
			}
			// Reading Title here copies the specification's title into the clone's own field when
			// this filter has none.
			newFilter.Title=this.Title;
			newFilter.IsFilled=this.IsFilled;
			return newFilter;
		}
		#endregion
		#region ISubFilterItem Members

		/// <summary>
		/// FromPart is a format string whose {0} receives the alias suffix; for example, index 3
		/// gives _3, matching the alias used in PrepareWhereCondition.
		/// </summary>
		public void GetFromParts(ArrayList parts, int i)
		{
            parts.Add(string.Format(spec.FromPart, "_" + i.ToString()));
		}

		#endregion

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("spec", spec);
            // The variant is written as its name and restored with Enum.Parse, so renaming an enum
            // member breaks reading data written under the old name.
            info.AddValue("_CompareStringVariant", _CompareStringVariant.ToString());
            info.AddValue("_ValueToCompareWith", _ValueToCompareWith);
            info.AddValue("_Title", _Title);
            info.AddValue("_CustomFieldId", _CustomFieldId);
        }

        protected CustomFieldFilter(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            // Entry names must match those written in GetObjectData.
            spec = (CustomFieldSpec)info.GetValue("spec", typeof(CustomFieldSpec));
            _CompareStringVariant = 
                (CompareStringVariants)Enum.Parse(typeof(CompareStringVariants), info.GetString("_CompareStringVariant"));
            ValueToCompareWith = info.GetString("_ValueToCompareWith");
            _Title = info.GetString("_Title");
            _CustomFieldId = (CloneableSQLType)info.GetValue("_CustomFieldId", typeof(CloneableSQLType));
        }
    }

    #region БЛОК КЛАССОВ, НУЖНЫХ ДЛЯ ФИЛЬТРАЦИИ ПО ДАТАМ (ДАТОВРЕМЕННЫМ ПОЛЯМ)
    [Serializable]
	public class DFISpec: FFilterItemSpec 
	{
        /// <summary>
        /// Clock shared by every date filter. It supplies the default dates of new
        /// DateTimeFieldFilter instances and the value bound when Date1IsCurrent or Date2IsCurrent
        /// is set, so replacing it changes all of them.
        /// </summary>
        public static ITimeProvider TimeProvider = new SimpleTimeProvider();

        public DFISpec(FilterItemsSpecs specs, UFieldD map, string _Title) :
            base(specs, map, _Title)
		{
		}
        
        public DFISpec(FilterItemsSpecs specs, UFieldD map, string _Title, string separator)
            : base(specs, map, _Title)
		{
            // Separator is stored on the specification itself, not on any one filter.
            this.Separator = separator;
		}
		
		public override IFilterItem CreateField()
		{
			// Creates a filled filter with the default LessEqual comparison and today's date in
			// both dates.
			return new DateTimeFieldFilter(this,true);
		}

		public DateTimeFieldFilter CreateField(CompareDateVariants compare, DateTime dateStart, DateTime dateEnd, bool isfilled)
		{
			DateTimeFieldFilter new_field = new DateTimeFieldFilter(this, isfilled);
			new_field.CompareDateVariant=compare;
			new_field.Date1=dateStart;
			new_field.Date2=dateEnd;
			return new_field;
		}

		public DateTimeFieldFilter CreateField(CompareDateVariants compare, DateTime dateStart, DateTime dateEnd, 
			bool isfilled, string separator)
		{
			// Setting Separator here changes it for every filter that shares this specification,
			// not only the one returned.
			this.Separator=separator;
			DateTimeFieldFilter new_field = new DateTimeFieldFilter(this, isfilled);
			new_field.CompareDateVariant=compare;
			new_field.Date1=dateStart;
			new_field.Date2=dateEnd;
			return new_field;
		}

		/// <summary>
		/// Only Date1 is set; Date2 keeps today's date from the field initializer and is bound only
		/// for Interval.
		/// </summary>
		public DateTimeFieldFilter CreateField(CompareDateVariants compare, DateTime date, bool isfilled)
		{
			DateTimeFieldFilter new_field = new DateTimeFieldFilter(this, isfilled);
			new_field.CompareDateVariant=compare;
			new_field.Date1=date;
			return new_field;
		}

		public DateTimeFieldFilter CreateField(CompareDateVariants compare, DateTime date, bool isfilled, string separator)
		{
			this.Separator=separator;
			DateTimeFieldFilter new_field = new DateTimeFieldFilter(this, isfilled);
			new_field.CompareDateVariant=compare;
			new_field.Date1=date;
			return new_field;
		}
		
		public override IFieldValueEditor CreateEditor(object home)
		{
			return new EditDateValue();
		}

        protected DFISpec(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
        }
    }

	[Serializable]
	public class DateTimeFieldFilter: FieldFilter, IDateTimeFilter
	{
		/// <summary>
		/// When set, the stored date is ignored: the description shows a placeholder and the
		/// current date is taken at the moment parameters are prepared.
		/// </summary>
		private bool _Date1IsCurrent;
		private bool _Date2IsCurrent;
		
		/// <summary>
		/// Supplies table, field and parameter names; shared with clones.
		/// </summary>
		protected DFISpec FieldSpec;
		private CompareDateVariants _CompareDateVariant=CompareDateVariants.LessEqual; //LessEqual
		/// <summary>
		/// Initialized from the shared TimeProvider when the filter is constructed, truncated to
		/// midnight.
		/// </summary>
		private DateTime _Date1 = DFISpec.TimeProvider.Now.Date;
		private DateTime _Date2 = DFISpec.TimeProvider.Now.Date;
		
		#region IDateTimeFilter members
		public CompareDateVariants CompareDateVariant
		{
			get 
			{
				return _CompareDateVariant;
			}
			set 
			{
				_CompareDateVariant=value;
			}
		}
		
		public DateTime Date1
		{
			get 
			{
				return _Date1;
			}
			set 
			{

				_Date1=value;
			}
		}
		public DateTime Date2
		{
			get 
			{
				return _Date2;
			}
			set 
			{
				_Date2=value;
			}
		}	
	
		public bool Date1IsCurrent
		{
			get 
			{
				return _Date1IsCurrent;
			}
			set 
			{
				_Date1IsCurrent=value;
			}
		}
		
		public bool Date2IsCurrent
		{
			get 
			{
				return _Date2IsCurrent;
			}
			set 
			{
				_Date2IsCurrent=value;
			}
		}

		#endregion
		#region FieldFilter members
		
		public override FilterItemSpec Specification
		{
			get {return FieldSpec;}
		}
		#endregion
		#region различные функции
		public DateTimeFieldFilter(DFISpec FieldSpec, bool isfilled)
		{
			this.FieldSpec=FieldSpec;
			this.IsFilled=isfilled;
		}
		
		public override void PrepareDescription(StringBuilder text)
		{
			string d1, d2;
			// The placeholder text appears instead of a date when the flag is set, so the
			// description never shows a stale date.
			d1=Date1IsCurrent?"[текущая дата]":Date1.ToShortDateString();
			d2=Date2IsCurrent?"[текущая дата]":Date2.ToShortDateString();
			text.AppendFormat(CompareVariant.GetDescription(CompareDateVariant),d1,d2);
		}

		public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
			// The variant's template receives three arguments: the column qualified by the
			// numbered table name, and two parameter names ending in 1 and 2. For example, number
			// 4 with ParamName @d gives @d41 and @d42.
			text.AppendFormat(CompareVariant.GetWhereCondition(CompareDateVariant),
                FieldSpec.GetTableName(table_number) + "." + FieldSpec.FieldName,
				FieldSpec.ParamName+number.ToString()+"1",
				FieldSpec.ParamName+number.ToString()+"2");
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			DateTime d1,d2;
			// .Date drops the time of day, so both a stored and a current date are bound at
			// midnight.
			d1=(Date1IsCurrent?DFISpec.TimeProvider.Now:Date1).Date;
			d2=(Date2IsCurrent?DFISpec.TimeProvider.Now:Date2).Date;
			parameters.Add(new SqlParameter(FieldSpec.ParamName+number.ToString()+"1",d1));
			// The second parameter exists only for Interval, so templates for other variants must
			// reference only the first name.
			if (CompareDateVariant==CompareDateVariants.Interval)
				parameters.Add(new SqlParameter(FieldSpec.ParamName+number.ToString()+"2",d2));
		}

        /// <summary>
        /// Mirrors the ArrayList overload with the same names and values in a Hashtable.
        /// </summary>
        public override void PrepareParameters(int number, Hashtable parameters)
        {
            DateTime d1, d2;
            d1 = (Date1IsCurrent ? DFISpec.TimeProvider.Now : Date1).Date;
            d2 = (Date2IsCurrent ? DFISpec.TimeProvider.Now : Date2).Date;
            parameters.Add((FieldSpec.ParamName + number.ToString() + "1"), d1);
            if (CompareDateVariant == CompareDateVariants.Interval)
                parameters.Add((FieldSpec.ParamName + number.ToString() + "2"), d2);
        }

        public override object Clone()
		{
			// The specification is shared with the original, not copied.
			DateTimeFieldFilter newFilter=new DateTimeFieldFilter(this.FieldSpec,this.IsFilled);
			newFilter.CompareDateVariant=this.CompareDateVariant;
			newFilter.Date1=this.Date1;
			newFilter.Date2=this.Date2;
			newFilter.Date1IsCurrent=this.Date1IsCurrent;
			newFilter.Date2IsCurrent=this.Date2IsCurrent;
			return newFilter;
		}
		#endregion
        #region clonedeser
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FieldSpec", FieldSpec);
            // Enum and dates are stored as text: SoapFormatter (Mono) loses boxed enums and
            // cannot read dates back.
            info.AddValue("CompareDateVariant", CompareDateVariant.ToString());
            // The round-trip format keeps full ticks and the DateTimeKind, so the parse below
            // restores the exact value.
            info.AddValue("Date1", Date1.ToString("o"));
            info.AddValue("Date2", Date2.ToString("o"));
            info.AddValue("Date1IsCurrent", Date1IsCurrent);
            info.AddValue("Date2IsCurrent", Date2IsCurrent);
        }

        protected DateTimeFieldFilter(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            FieldSpec = (DFISpec)info.GetValue("FieldSpec", typeof(DFISpec));
            CompareDateVariant = 
                (CompareDateVariants)Enum.Parse(typeof(CompareDateVariants), 
                info.GetString("CompareDateVariant"));
            // RoundtripKind restores the Kind written by the o format, so a Local or Utc date
            // comes back with the same Kind.
            Date1 = DateTime.Parse(info.GetString("Date1"), null, System.Globalization.DateTimeStyles.RoundtripKind);
            Date2 = DateTime.Parse(info.GetString("Date2"), null, System.Globalization.DateTimeStyles.RoundtripKind);
            Date1IsCurrent = info.GetBoolean("Date1IsCurrent");
            Date2IsCurrent = info.GetBoolean("Date2IsCurrent");
        }
        #endregion
    }
    #endregion
    }
