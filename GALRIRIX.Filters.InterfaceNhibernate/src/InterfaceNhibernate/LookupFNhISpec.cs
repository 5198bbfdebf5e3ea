/*
 * Binds a LookupFISpec filter item, configured with a list name, a display field and the field or
 * fields to select, to a table, column and SqlDbType. These are exposed through TableName,
 * FieldName and DbType for IFFilterItemSpec. The table comes from the owning FilterItemsNhSpecs at
 * construction. The list arguments are passed unchanged to the matching base constructor. Only
 * this class's three values are handled in GetObjectData and the protected constructor; the base
 * serializes its own.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
    [Serializable]
    public class LookupFNhISpec : LookupFISpec, IFFilterItemSpec
    {
		    private string _TableName;
        private string _SourceColumn;
        private SqlDbType _DbType;

        /// <summary>
        /// Single-field overload: FieldToSelect is one string, forwarded with ListName and
        /// FieldToShowInList. specs must be non-null, since its TableName is read.
        /// </summary>
        public LookupFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType,
		    string ListName, string FieldToShowInList, string FieldToSelect)
            : base(specs, null, _Title, ListName, FieldToShowInList, FieldToSelect)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        /// <summary>
        /// Like the single-field overload, but it also forwards the separator to the base.
        /// </summary>
        public LookupFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType,
		    string ListName, string FieldToShowInList, string FieldToSelect, string separator)
            : base(specs, null, _Title, ListName, FieldToShowInList, FieldToSelect, separator)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        /// <summary>
        /// Array overload: FieldToSelect lists several fields, and the base overload taking a
        /// string array is chosen at compile time.
        /// </summary>
        public LookupFNhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType,
		    string ListName, string FieldToShowInList, string[] FieldToSelect)
            : base(specs, null, _Title, ListName, FieldToShowInList, FieldToSelect)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        /// <summary>
        /// Returns the table copied from the group specs.
        /// </summary>
        public override string TableName
        {
            get
            {
                return _TableName;
            }
        }

        /// <summary>
        /// Field name is the source column passed to the constructor.
        /// </summary>
        public override string FieldName
        {
            get
            {
                return _SourceColumn;
            }
        }

        public SqlDbType DbType
        {
            get
            {
                return this._DbType;
            }
        }

        /// <summary>
        /// The base writes first, then three keys. The SqlDbType is saved as its enum name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_TableName", this._TableName);
            info.AddValue("_SourceColumn", this._SourceColumn);
            info.AddValue("_DbType", this._DbType.ToString());
        }

        /// <summary>
        /// Reads the keys written by GetObjectData. GetString throws SerializationException if one
        /// is missing.
        /// </summary>
        protected LookupFNhISpec(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this._TableName = info.GetString("_TableName");
            this._SourceColumn = info.GetString("_SourceColumn");
            // The SqlDbType enum is stored by name, as SoapFormatter (Mono) loses boxed enums.
            this._DbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), info.GetString("_DbType"));
        }
    }
}
