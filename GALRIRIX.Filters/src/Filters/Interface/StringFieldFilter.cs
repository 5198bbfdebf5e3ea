/*
 * Filters one string column by a CompareStringVariants comparison against ValueToCompareWith. The
 * same number must reach PrepareWhereCondition and PrepareParameters, because both build the
 * parameter name as FieldSpec.ParamName + number, and the SQL placeholder has to match the
 * parameter that is added. The templates come from the CompareVariant helper for the current
 * variant, and the value is formatted into the parameter rather than into the SQL text. The filter
 * survives cloning and ISerializable round trips with its variant and value intact.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
	/// <summary>
	/// Реализация строкового текстового фильтра.
	/// </summary>
	[Serializable]
	public class StringFieldFilter : FieldFilter, IStringFilter
	{
		protected SFISpec FieldSpec;

		/// <summary>
		/// A new filter matches by prefix unless the variant is changed.
		/// </summary>
		protected CompareStringVariants _CompareStringVariant = CompareStringVariants.StartWith;

		/// <summary>
		/// Тип сравнения значений данных
		/// </summary>
		public CompareStringVariants CompareStringVariant
		{
			get { return _CompareStringVariant; }
			set { _CompareStringVariant = value; }
		}
		protected string _ValueToCompareWith = "";

		/// <summary>
		/// Значение, с помощью которого происходит фильтрация
		/// </summary>
		public string ValueToCompareWith
		{
			get { return _ValueToCompareWith; }
			set { _ValueToCompareWith = value; }
		}

		/// <summary>
		/// isfilled is passed straight to the IsFilled member of FieldFilter.
		/// </summary>
		public StringFieldFilter(SFISpec FieldSpec, bool isfilled)
		{
			this.FieldSpec = FieldSpec;
			this.IsFilled = isfilled;
		}

		/// <summary>
		/// Спецификация поля.
		/// </summary>
		public override	FilterItemSpec Specification
		{
			get
			{
				return this.FieldSpec;
			}
		}

		/// <summary>
		/// Сформировать описание фильтра.
		/// </summary>
		/// <param name="text"></param>
		public override	void PrepareDescription(StringBuilder text)
		{
			// The variant's description template gets the raw value as {0}.
			text.AppendFormat(
				GALRIRIX.Common.DataMap.CompareVariant.GetDescription(CompareStringVariant),
				this.ValueToCompareWith);
		}

		/// <summary>
		/// Сформировать строку условия WHERE.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="text"></param>
		/// <param name="table"></param>
		/// <param name="table_number"></param>
		public override	void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
		{
		    // {0} becomes the qualified column and {1} the parameter name. For example, table name
		    // "T", FieldName "Name", ParamName "@n" and number 2 give "T.Name" and "@n2".
		    text.AppendFormat(
				GALRIRIX.Common.DataMap.CompareVariant.GetWhereCondition(CompareStringVariant),
		        FieldSpec.GetTableName(table_number) + "." + FieldSpec.FieldName, 
		        FieldSpec.ParamName + number);
		}

		/// <summary>
		/// Сформировать параметры.
		/// </summary>
		/// <param name="number"></param>
		/// <param name="parameters"></param>
		public override void PrepareParameters(int number, ArrayList parameters)
		{
		    // The value is put into the variant's parameter format. For the LIKE variants, the
		    // enum declares patterns that add % around or beside {0}.
		    string param_body = string.Format(
				GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(CompareStringVariant),
		        ValueToCompareWith);

		    // The parameter name repeats the one written into the WHERE text, such as "@n2" for
		    // number 2.
		    parameters.Add(new SqlParameter(FieldSpec.ParamName + number, param_body));
		}

        /// <summary>
        /// Сформировать параметры.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="parameters"></param>
		public override void PrepareParameters(int number, Hashtable parameters)
		{
            string param_body = string.Format(
				GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(CompareStringVariant),
                ValueToCompareWith);

            // Stores the value keyed by parameter name. Hashtable.Add throws if the same name and
            // number were already added.
            parameters.Add(FieldSpec.ParamName + number, param_body);
		}

		/// <summary>
		/// Клонировать объект.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// The clone gets the same FieldSpec and IsFilled plus the current variant and value.
			// It is a separate filter that can be edited alone.
			StringFieldFilter n = new StringFieldFilter(FieldSpec, IsFilled);
			n.CompareStringVariant = CompareStringVariant;
			n.ValueToCompareWith = ValueToCompareWith;
			return n;
		}

		#region Serialization

		public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("FieldSpec", FieldSpec);
			// The variant is stored by name, so renaming an enum member stops older data from
			// being read back.
			info.AddValue("_CompareStringVariant", _CompareStringVariant.ToString());
			info.AddValue("_ValueToCompareWith", _ValueToCompareWith);
		}

		protected StringFieldFilter(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			FieldSpec = (SFISpec)info.GetValue("FieldSpec", typeof(SFISpec));
			// Enum.Parse throws if the stored name is no longer a member of CompareStringVariants.
			_CompareStringVariant= (CompareStringVariants)Enum.Parse(typeof(CompareStringVariants), info.GetString("_CompareStringVariant"));
			_ValueToCompareWith = info.GetString("_ValueToCompareWith");
		}
		#endregion
	}
}
