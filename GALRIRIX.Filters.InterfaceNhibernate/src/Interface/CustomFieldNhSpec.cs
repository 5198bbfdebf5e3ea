/*
 * Holds the names that CustomFieldNhFilter uses to build its SQL. One triple of table, column and
 * parameter serves the custom-field id, and a second triple (the _Value fields) serves the
 * compared value. All six are set only in the constructors and read through get-only properties.
 * GetObjectData and the protected constructor carry them through custom serialization under
 * matching keys. GetMandatoryTables registers the id table with a caller's table set.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

using GALRIRIX.Common.DataMap;


namespace GALRIRIX.Filters.Interface
{
    [Serializable]
    public class CustomFieldNhSpec : CustomFieldSpec
    {
        /// <summary>
        /// Table whose alias, this name plus "_" plus the filter number, qualifies SourceColumn in
        /// the id equality.
        /// </summary>
        private string _TableName;
        public string TableName
        {
            get
            {
                return _TableName;
            }
        }
        private string _SourceColumn;
        public string SourceColumn
        {
            get
            {
                return _SourceColumn;
            }
        }
        private string _ParameterName;
        public string ParameterName
        {
            get
            {
                return _ParameterName;
            }
        }
        /// <summary>
        /// Used for the value comparison, which is written whether or not a custom-field id is set.
        /// </summary>
        private string _TableName_Value;
        public string TableName_Value
        {
            get
            {
                return _TableName_Value;
            }
        }
        private string _SourceColumn_Value;
        public string SourceColumn_Value
        {
            get
            {
                return _SourceColumn_Value;
            }
        }
        private string _ParameterName_Value;
        public string ParameterName_Value
        {
            get
            {
                return _ParameterName_Value;
            }
        }

	
        /// <summary>
        /// Passes null for three of the base constructor's arguments; the six SQL names are kept in
        /// this class instead. The list arguments go to the base unchanged.
        /// </summary>
        public CustomFieldNhSpec(FilterItemsSpecs specs,
            string _Title, string _table_name, string _source_column, 
            string _parameter_name, string _table_name_value, 
            string _source_column_value, string _parameter_name_value,
            string ListName, string FieldToShowInList, string[] FieldToSelect, 
            string _FromPart)
            : base(specs, _Title, null, null, null, 
            ListName, FieldToShowInList, FieldToSelect, _FromPart)
        {
            this._TableName = _table_name;
            this._SourceColumn = _source_column;
            this._ParameterName = _parameter_name;
            this._TableName_Value = _table_name_value;
            this._SourceColumn_Value = _source_column_value;
            this._ParameterName_Value = _parameter_name_value;
        }

        /// <summary>
        /// Only _TableName is registered, with the name as both key and value. The ContainsKey
        /// check stops Hashtable.Add from throwing when another spec already added the same table.
        /// A null _TableName makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public override void GetMandatoryTables(System.Collections.Hashtable TableNames)
        {
            if (!TableNames.ContainsKey(_TableName))
            {
                TableNames.Add(_TableName, _TableName);
            }
        }

        /// <summary>
        /// Writes the base state first, then six keys whose names must match those read by the
        /// protected constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_TableName", this._TableName);
            info.AddValue("_SourceColumn", this._SourceColumn);
            info.AddValue("_ParameterName", this._ParameterName);
            info.AddValue("_TableName_Value", this._TableName_Value);
            info.AddValue("_SourceColumn_Value", this._SourceColumn_Value);
            info.AddValue("_ParameterName_Value", this._ParameterName_Value);
        }

        /// <summary>
        /// GetString throws SerializationException if a key is absent, so the stream must come from
        /// GetObjectData above.
        /// </summary>
        protected CustomFieldNhSpec(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this._TableName = info.GetString("_TableName");
            this._SourceColumn = info.GetString("_SourceColumn");
            this._ParameterName = info.GetString("_ParameterName");
            this._TableName_Value = info.GetString("_TableName_Value");
            this._SourceColumn_Value = info.GetString("_SourceColumn_Value");
            this._ParameterName_Value = info.GetString("_ParameterName_Value");
        }
    }
}
