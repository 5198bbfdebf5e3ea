/*
 * Applies one string comparison to several columns at once. FieldSpec.FieldName holds the column
 * names separated by '%', and one condition per column is joined with OR. All the conditions share
 * a single parameter named ParamName + number, so PrepareParameters adds just one value.
 * Description, cloning and serialization work the same way as in the single-column string filter.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using GALRIRIX.Filters.Common;

namespace GALRIRIX.Filters.Interface
{
	[Serializable]
	public class StringOrFieldFilter : FieldFilter, IStringFilter
	{
		protected SOrFISpec FieldSpec;

		/// <summary>
		/// Тип сравнения значений данных
		/// </summary>
		protected CompareStringVariants _CompareStringVariant;
		/// <summary>
		/// Without an assignment the variant is the enum's first member, Like, because the field is
		/// not initialized here.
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

		public StringOrFieldFilter(SOrFISpec FieldSpec, bool isfilled)
		{
			this.FieldSpec = FieldSpec;
			this.IsFilled = isfilled;
		}

		public override FilterItemSpec Specification
		{
			get
			{
				return this.FieldSpec;
			}
		}

		public override void PrepareDescription(StringBuilder text)
		{
			text.AppendFormat(
			  GALRIRIX.Common.DataMap.CompareVariant.GetDescription(this.CompareStringVariant),
			  this.ValueToCompareWith);
		}

		public override void PrepareWhereCondition(int number, StringBuilder text, GALRIRIX.Common.DataMap.ITableD table, int table_number)
		{
			text.Append("(");
			// Each '%'-separated name becomes one condition on the same table alias.
			foreach (string f in this.FieldSpec.FieldName.Split(new char[] { '%' }))
			{
				text.Append("(");
				text.AppendFormat(
					GALRIRIX.Common.DataMap.CompareVariant.GetWhereCondition(this.CompareStringVariant),
					this.FieldSpec.GetTableName(table_number) + "." + f,
					this.FieldSpec.ParamName + number);
				// Every condition is followed by " OR ", four characters that the step after the
				// loop removes once.
				text.Append(") OR ");
			}
			// Split always returns at least one element, so this removal always has a trailing "
			// OR " to strip. With FieldName "A%B", table "T" and parameter "@p1", the result is
			// "((cond on T.A) OR (cond on T.B))".
			text.Remove(text.Length - 4, 4);
			text.Append(")");
		}

		public override void PrepareParameters(int number, ArrayList parameters)
		{
			string param_body = string.Format(
				GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(this.CompareStringVariant),
				this.ValueToCompareWith);

			// A single parameter serves every OR branch, since each branch used the same name.
			parameters.Add(new SqlParameter(this.FieldSpec.ParamName + number, param_body));
		}

		public override void PrepareParameters(int number, Hashtable parameters)
		{
			string param_body = string.Format(
				GALRIRIX.Common.DataMap.CompareVariant.GetFormatParameterValue(this.CompareStringVariant),
				this.ValueToCompareWith);

			parameters.Add(this.FieldSpec.ParamName + number, param_body);
		}

		public override object Clone()
		{
			// The copy shares FieldSpec and takes the current variant and value.
			StringOrFieldFilter n = new StringOrFieldFilter(this.FieldSpec, this.IsFilled);
			n.CompareStringVariant = this.CompareStringVariant;
			n.ValueToCompareWith = this.ValueToCompareWith;
			return n;
		}

		#region Serialization
		public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FieldSpec", FieldSpec);
			info.AddValue("_CompareStringVariant", _CompareStringVariant.ToString());
			info.AddValue("_ValueToCompareWith", _ValueToCompareWith);
			
		}

		protected StringOrFieldFilter(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			FieldSpec = (SOrFISpec)info.GetValue("FieldSpec", typeof(SOrFISpec));
			// The variant is read back by name, matching how GetObjectData stored it.
			_CompareStringVariant = (CompareStringVariants)System.Enum.Parse(typeof(CompareStringVariants), info.GetString("_CompareStringVariant"));
			_ValueToCompareWith = info.GetString("_ValueToCompareWith");
		}
		#endregion
	}
}
