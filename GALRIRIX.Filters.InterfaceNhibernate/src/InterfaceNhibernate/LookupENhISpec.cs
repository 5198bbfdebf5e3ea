/*
 * Binds a LookupEISpec filter item, which is given an enum type, to a table, column and SqlDbType.
 * These are exposed through TableName, FieldName and DbType for IFFilterItemSpec. The table is
 * copied from the owning FilterItemsNhSpecs at construction. The enum type and the optional
 * separator go to the base. GetObjectData and the protected constructor serialize this class's
 * three values alongside the base state.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.InterfaceNhibernate
{
    [Serializable]
    public class LookupENhISpec : LookupEISpec, IFFilterItemSpec
    {
        private string _TableName;
        private string _SourceColumn;
        private SqlDbType _DbType;

        /// <summary>
        /// specs must be non-null for its TableName to be read. enum_type goes straight to the
        /// base, with null as the base's second argument.
        /// </summary>
        public LookupENhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType,
            Type enum_type)
            : base(specs, null, _Title, enum_type)
        {
            this._TableName = specs.TableName;
            this._SourceColumn = _SourceColumn;
            this._DbType = _DbType;
        }

        /// <summary>
        /// Same as above, but the separator is also forwarded to the base constructor.
        /// </summary>
        public LookupENhISpec(FilterItemsNhSpecs specs, string _SourceColumn, string _Title, SqlDbType _DbType,
            Type enum_type, string separator)
            : base(specs, null, _Title, enum_type, separator)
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
        /// The column given to the constructor serves as the field name.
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
        /// Base state first, then three keys. The SqlDbType is written by name so the protected
        /// constructor can parse it.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("_TableName", this._TableName);
            info.AddValue("_SourceColumn", this._SourceColumn);
            info.AddValue("_DbType", this._DbType.ToString());
        }

        /// <summary>
        /// Keys must match GetObjectData. GetString throws SerializationException for one that is
        /// absent.
        /// </summary>
        protected LookupENhISpec(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this._TableName = info.GetString("_TableName");
            this._SourceColumn = info.GetString("_SourceColumn");
            // The SqlDbType enum is stored by name, as SoapFormatter (Mono) loses boxed enums.
            this._DbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), info.GetString("_DbType"));
        }
    }
}
