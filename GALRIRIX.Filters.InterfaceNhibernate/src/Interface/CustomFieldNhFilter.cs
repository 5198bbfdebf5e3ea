/*
 * Builds the SQL where fragment and the matching parameters for a custom-field filter, taking
 * every table, column and parameter name from its CustomFieldNhSpec. PrepareWhereCondition writes
 * an optional equality on the custom-field id, then the value comparison. The two
 * PrepareParameters overloads add values under the names those placeholders use. Each name gets
 * the same number suffix, so the number passed to PrepareWhereCondition and PrepareParameters must
 * match for the parameters to bind.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient;

using GALRIRIX.Common.DataMap;

namespace GALRIRIX.Filters.Interface
{
    [Serializable]
    public class CustomFieldNhFilter : CustomFieldFilter
    {
        public CustomFieldNhFilter(CustomFieldNhSpec spec)
            : base(spec)
        {
        }

        public override void PrepareWhereCondition(int number, StringBuilder text, ITableD table, int table_number)
        {
            // The cast throws InvalidCastException if the spec given to the base constructor is
            // not a CustomFieldNhSpec.
            CustomFieldNhSpec my_spec = (CustomFieldNhSpec)spec;
            // Without a custom-field id, only the value comparison is written, with no leading
            // "and".
            if (_CustomFieldId != null)
            {
                text.Append(my_spec.TableName).Append("_").Append(number).Append(".").Append(my_spec.SourceColumn);
                text.Append("=").Append(my_spec.ParameterName + number.ToString());
                text.Append(" and ");
            }
            // The variant's format string receives the qualified value column as its first
            // argument and the value parameter name as its second.
            text.AppendFormat(CompareVariant.GetWhereCondition(CompareStringVariant), my_spec.TableName_Value + "_" + number.ToString() + "." + my_spec.SourceColumn_Value, my_spec.ParameterName_Value + number.ToString());
        }

        public override void PrepareParameters(int number, ArrayList parameters)
        {
            CustomFieldNhSpec my_spec = (CustomFieldNhSpec)spec;
            if (_CustomFieldId != null)
            {
                // This name must equal the one written into the where text, or the placeholder
                // stays unbound.
                parameters.Add(new SqlParameter(my_spec.ParameterName + number.ToString(), _CustomFieldId.PrepareSQLData()));
            }

            // The user's value is passed through the variant's format pattern before binding. A
            // pattern such as "{0}%" would turn "ab" into "ab%".
            string ValueToCompareWithModified = string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant),this.ValueToCompareWith);
            parameters.Add(new SqlParameter(my_spec.ParameterName_Value + number.ToString(), ValueToCompareWithModified));
        }
        /// <summary>
        /// Adds the same names and values as the ArrayList overload, but as raw name/value pairs.
        /// Hashtable.Add throws ArgumentException on a duplicate key, so two filters with the same
        /// number and names cannot share one table.
        /// </summary>
        public override void PrepareParameters(int number, Hashtable parameters)
        {
            CustomFieldNhSpec my_spec = (CustomFieldNhSpec)spec;
            if (_CustomFieldId != null)
            {
                parameters.Add(my_spec.ParameterName + number.ToString(), _CustomFieldId.PrepareSQLData());
            }

            string ValueToCompareWithModified = string.Format(CompareVariant.GetFormatParameterValue(CompareStringVariant),this.ValueToCompareWith);
            parameters.Add(my_spec.ParameterName_Value + number.ToString(), ValueToCompareWithModified);
        }
    }
}
